using System;
using System.IO;
using UnityEngine;

namespace Bundle
{
    /// <summary>
    /// Loads the game's assets from the shipped Resources; a Lua file brought by the asset update
    /// (under Application.persistentDataPath) is taken before the shipped one.
    /// </summary>
    public class AssetBundleLoad
    {
        private static AssetBundleLoad _instance;

        public static AssetBundleLoad Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AssetBundleLoad();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The game whose assets are in use, set once its assets are up to date.
        /// </summary>
        public static int GameID { get; private set; }

        public static void SetGameID(int gameID)
        {
            GameID = gameID;
        }

        /// <summary>
        /// Loads the asset at path of the given LoadBundleType name; newFileName becomes the path
        /// that was loaded, and stays as it was when nothing is there.
        /// </summary>
        public UnityEngine.Object LoadResources(string path, string type, ref string newFileName)
        {
            UnityEngine.Object obj = Resources.Load(path, GetAssetType(type));
            if (obj != null)
            {
                newFileName = path;
            }
            return obj;
        }

        private static Type GetAssetType(string type)
        {
            LoadBundleType bundleType;
            if (!Enum.TryParse(type, out bundleType))
            {
                return typeof(UnityEngine.Object);
            }
            return bundleType == LoadBundleType.ttf ? typeof(Font) : typeof(ScriptableObject);
        }

        /// <summary>
        /// The Lua text of fileName (without .lua), or "" when there is none.
        /// </summary>
        public static string LoadLuaFile(string fileName)
        {
            string updatedFile = Path.Combine(Application.persistentDataPath, fileName + ".lua");
            if (File.Exists(updatedFile))
            {
                return File.ReadAllText(updatedFile);
            }
            TextAsset shipped = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;
            return shipped == null ? string.Empty : shipped.text;
        }
    }
}
