/*
 * Keeps one "GamePause" object that forwards application pause and resume to two delegates, which
 * Lua can assign through the CSharpCallLua delegate type. Get finds that object by name or creates
 * it, adds the component if it is missing, and marks only a newly created object
 * DontDestroyOnLoad.
 */
using UnityEngine;
using XLua;

namespace ValviRia.Game {
    public class GamePause : MonoBehaviour {
        [CSharpCallLua]
        public delegate void PauseDelegate();

        public PauseDelegate onPause;
        public PauseDelegate onResume;

        public static GamePause Get() {
            GameObject root = GameObject.Find("GamePause");
            if (root == null) {
                root = new GameObject("GamePause");
                GameObject.DontDestroyOnLoad(root);
            }
            GamePause gamePause = root.GetComponent<GamePause>();
            if (gamePause == null) {
                gamePause = root.AddComponent<GamePause>();
            }
            return gamePause;
        }

        private void OnApplicationPause(bool isPause) {
            if (isPause) {
                // A null delegate makes that event a no-op.
                if (onPause != null) onPause();
            } else {
                if (onResume != null) onResume();
            }
        }
    }
}
