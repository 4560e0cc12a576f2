/*
 * Turns a left click released exactly where it was pressed into a 2D hit test at that point and
 * passes the first hit collider's GameObject to a Lua function. Awake caches the camera and
 * OnEnable looks up the middle panel root once. Update calls hitCallback directly, so
 * SetHitCallBack must be given a function before the first qualifying click.
 */
using UnityEngine;
using XLua;

[RequireComponent(typeof(Camera))]
[LuaCallCSharp(GenFlag.No)]
public class CameraRayCast : MonoBehaviour {
    private Camera mCamera;
    private LuaFunction hitCallback;
    private GameObject midlePanelRoot;
    private Vector3 downP;

    private void Awake() {
        mCamera = gameObject.GetComponent<Camera>();
    }

    private void OnEnable() {
        if (midlePanelRoot == null) {
            midlePanelRoot = GameObject.Find("UICanvas(Clone)/MidlePanelRoot");
        }
    }

    public void SetHitCallBack(LuaFunction callBack) {
        hitCallback = callBack;
    }

    private void Update() {
        if (Input.GetMouseButtonDown(0)) {
            downP = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0)) {
            // Exact Vector3 equality means any pointer movement between press and release, even
            // one pixel, cancels the hit, so drags never trigger it.
            if (downP == Input.mousePosition) {
                if (CanRayCast()) {
                    Collider2D[] hits = Physics2D.OverlapPointAll(mCamera.ScreenToWorldPoint(Input.mousePosition));
                    if (hits.Length > 0) {
                        // Only element 0 is reported; with overlapping colliders the one passed is
                        // whichever Physics2D lists first.
                        hitCallback.Call(hits[0].gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 界面是否都被关闭
    /// </summary>
    /// <returns></returns>
    private bool CanRayCast() {
        if (midlePanelRoot == null) {
            return true;
        }
        // Returns false as soon as any direct child is active. Inactive children and deeper
        // descendants are ignored, and a root that was not found allows the cast.
        if (midlePanelRoot.transform.childCount > 0) {
            for (int i = 0; i < midlePanelRoot.transform.childCount; i++) {
                if (midlePanelRoot.transform.GetChild(i).gameObject.activeSelf) {
                    return false;
                }
            }
        }
        return true;
    }
}
