namespace Bundle
{
    public static class BundleCommon
    {
        const string GameResDataPath = "GameResData";

        /// <summary>
        /// The game's resource settings: asset server URLs and the asset parent path.
        /// </summary>
        public static GameResDataBase LoadGameResData()
        {
            return CommonTool.LoadResource(GameResDataPath, LoadBundleType.asset) as GameResDataBase;
        }
    }
}
