/*
 * Startup component. Awake copies its inspector settings into GameSet, loads the resource
 * database, sets the frame rate and keeps the screen awake, then, unless single play is on, picks
 * server URLs by network type. StartAssetUpdate creates the UI canvas and the asset update UI and
 * starts the asset check. When that check completes, OnAssetUpdateComplete attaches the Lua UI
 * manager, has Lua load the login scene, and attaches the sound manager.
 */
using Bundle;
using System.Collections.Generic;
using UnityEngine;

namespace ValviRia.Game {
    public class EnterPoint : MonoBehaviour {
        /// <summary>
        /// Order matters: values 3 and above, including syvanex, take InnerServerUrl.
        /// </summary>
        public enum NetWorkType {
            外网测试服 = 1,
            外网正式服 = 2,
            内网 = 3,
            syvanex = 4
        }

        public bool IsAccountLogin = true;
        public bool IsDebug = true;
        public bool IsSinglePlay = false;
        public NetWorkType netWorkType;

        GameObject AssetUpdateObj;
        GameObject CanvasObj;

        public static int TownTargetFrame = 30;
        public static int GameTargetFrame = 30;

        GameResDataBase mGameResDataBase;

        void Awake() {
            // GameSet is filled first, so later steps and Lua read these inspector values.
            GameSet.IsSinglePlay = IsSinglePlay;
            GameSet.NetWorkType = (int)netWorkType;
            GameSet.IsAccountLogin = IsAccountLogin;
            GameSet.IsDebug = IsDebug;

            mGameResDataBase = BundleCommon.LoadGameResData();
            ApplicationLog applicationLog = ApplicationLog.Instance;
            Application.targetFrameRate = TownTargetFrame;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            // In single play, no server is chosen and no canvas or asset update UI is created
            // here.
            if (IsSinglePlay) {
                return;
            }
            SelectServerUrl();
        }

        void SelectServerUrl() {
            if (netWorkType >= NetWorkType.内网) {
                Debug.Log("连接内网");
                StartAssetUpdate(mGameResDataBase.InnerServerUrl);
            } else {
                Debug.Log("连接外网");
                List<string> serverUrl = new List<string>();
                foreach (var t in mGameResDataBase.OutServerUrl) {
                    // Each external base URL gets "release/" appended for value 2 and "dev/" for
                    // value 1.
                    serverUrl.Add(t + ((netWorkType == NetWorkType.外网正式服) ? "release/" : "dev/"));
                }
                StartAssetUpdate(serverUrl);
            }
        }

        void StartAssetUpdate(List<string> url) {
            Object obj = Resources.Load("CommonPrefab/UICanvas");
            CanvasObj = Instantiate(obj as GameObject);
            GameObject prefab = Resources.Load("CommonPrefab/AssetUpdateUI") as GameObject;
            AssetUpdateObj = GameObject.Instantiate(prefab);
            AssetUpdateUI update = AssetUpdateObj.GetComponent<AssetUpdateUI>();
            // True only when reachable over a local area network. BeginCheckAsset receives the
            // negation, so carrier data or no connection passes true.
            bool isLocal = Application.internetReachability == UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork;
            update.BeginCheckAsset(!isLocal, url, OnAssetUpdateComplete);
            // worldPositionStays false keeps the prefab's local layout under the canvas.
            AssetUpdateObj.transform.SetParent(CanvasObj.transform, false);
            // Drops the "(Clone)" suffix that Instantiate adds.
            AssetUpdateObj.name = prefab.name;
        }

        void OnAssetUpdateComplete() {
            AssetBundleLoad.SetGameID(101);
            // CanvasObj comes from StartAssetUpdate, which must have run first. UIManager is
            // attached before the Lua call that loads the login scene.
            LuaComponent.AddLuaComponent(CanvasObj, "ValviRia/GameResources/LuaFile/UIManager/UIManager");
            LuaManager.Instance.DoString("ScenesManager.LoadScenes(ScenesID.LoginScenes)", string.Empty);

            LuaComponent.AddLuaComponent(CanvasObj, "ValviRia/GameResources/LuaFile/GameModule/SoundManager");
        }

        /// <summary>
        /// Editor context-menu helper that logs and opens the persistent data folder.
        /// </summary>
        [ContextMenu("ShowUserPath")]
        void ShowUserPath() {
            Debug.Log(Application.persistentDataPath);
            Application.OpenURL(Application.persistentDataPath);
        }
    }
}
