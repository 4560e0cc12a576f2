using UnityEngine;

/// <summary>
/// One T per game, on a GameObject of its own that survives scene loads; created on first use.
/// </summary>
public abstract class BaseMonoInstance<T> : MonoBehaviour, InstanceInterFace where T : BaseMonoInstance<T>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            // Unity's == also reports a destroyed holder as null, so a lost one is made again.
            if (_instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<T>();
            }
            return _instance;
        }
    }

    public abstract void CleanUpData();
}
