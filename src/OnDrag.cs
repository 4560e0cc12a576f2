/*
 * Pans the camera object found by the name "MapCamera" sideways in response to drag events on this
 * object, keeping its local x between a left and a right bound. Awake reads the bounds and an
 * easing speed from the config entry with key 1 and subscribes Drag and EndDrag. While dragging,
 * the camera moves at once by a small share of the event's x value. On release, EndDrag sets a
 * target further along, and LateUpdate eases the camera toward it until it is within 0.1 units. A
 * new drag cancels that easing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OnDrag : MonoBehaviour
{
    Transform mapCamera;

    private float smallX;
    private float bigX;
    private int speed;

    /// <summary>
    /// Set by EndDrag. Cleared by Drag, or by LateUpdate once the camera is within 0.1 of endP.
    /// </summary>
    bool canLerp = false;
    Vector3 endP = Vector3.zero;
    public string ConfigParentPath { get { return Bundle.BundleCommon.LoadGameResData().AssetResParentPath; } }
    void Awake()
    {
       MapMoveConfig config = BaseMonoInstance<ConfigManager>.Instance.MapMoveConfigDic[1];
        smallX = config.mapLeft;
        bigX = config.mapRight;
        speed = config.cameraSpeed;
        EventTriggerListener.Get(gameObject).onDrag += Drag;
        EventTriggerListener.Get(gameObject).onEndDrag += EndDrag;
        // GameObject.Find returns null when no such object exists, and reading transform would
        // then throw.
        mapCamera = GameObject.Find("MapCamera").transform;
    }

    void Drag(GameObject go, Vector2 v)
    {
        canLerp = false;
        // A positive x lowers the camera's x, so at the left bound further positive input is
        // ignored. The mirror case applies at the right bound.
        if (v.x > 0)
        {
            if (mapCamera.localPosition.x <= smallX)
            {
                return;
            }
        }
        if (v.x < 0)
        {
            if (mapCamera.localPosition.x >= bigX)
            {
                return;
            }
        }

        // For example, x = 2 and v.x = 50 give 2 - 0.5 = 1.5, which is then clamped into [smallX,
        // bigX].
        float x = mapCamera.localPosition.x - v.x / 100;
        x = x < smallX ? smallX : x;
        x = x > bigX ? bigX : x;
        mapCamera.localPosition = new Vector3(x, mapCamera.localPosition.y, mapCamera.localPosition.z);

    }

    void EndDrag(GameObject go, Vector2 v)
    {
        if (v.x > 0)
        {
            if (mapCamera.localPosition.x <= smallX)
            {
                return;
            }
        }
        if (v.x < 0)
        {
            if (mapCamera.localPosition.x >= bigX)
            {
                return;
            }
        }
        // On release the divisor is 20 rather than 100, so the same v.x = 50 sets a target 2.5
        // units away instead of 0.5.
        float x = mapCamera.localPosition.x - v.x / 20;
        x = x < smallX ? smallX : x;
        x = x > bigX ? bigX : x;
        endP = new Vector3(x, mapCamera.localPosition.y, mapCamera.localPosition.z);

        canLerp = true;


    }

    void LateUpdate()
    {
        if (canLerp)
        {
            if (Vector3.Distance(mapCamera.localPosition, endP) > 0.1f)
            {
                // The factor is deltaTime * speed. With speed 5 at 0.02 s per frame, each frame
                // closes 10% of the remaining gap. Once the factor reaches 1, the camera lands on
                // endP.
                mapCamera.localPosition = Vector3.Lerp(mapCamera.localPosition, endP, Time.deltaTime * speed);
            }
            else
            {
                canLerp = false;
            }
        }
    }
}
