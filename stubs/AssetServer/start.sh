#!/usr/bin/env bash
# Stand-in for the game's asset server: a static file server on 127.0.0.1 (Python's http.server)
# over files/, whose folders inner/, dev/ and release/ are the inner, outer test and outer release
# servers. Each gets the AssetList.txt the game reads ("md5  ./path" lines) made anew here.
# Usage: start.sh [port]   (the game's settings, src/Resources/GameResData.asset, name port 8710)
set -e
cd "$(dirname "$0")/files"
for dir in */; do
    (cd "$dir" && find . -type f ! -name AssetList.txt | sort | xargs md5sum > AssetList.txt)
done
exec python3 -m http.server "${1:-8710}" --bind 127.0.0.1
