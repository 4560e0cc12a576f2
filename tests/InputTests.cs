/*
 * Drives input components with synthetic pointer events and scripted mouse frames. It covers map
 * dragging with bounds and a glide, and world taps passed to a Lua callback unless a UI panel is
 * open. It also covers click cooldowns, alpha hit thresholds, link and image clicks in rich text,
 * render queue, scale on instantiation and pause handlers. Checks that depend on timing rely on
 * Frames advancing the engine by a fixed time step.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ValviRia.Game;
using XLua;
using Xunit;

public class InputTests : GameTest
{
    /// <summary>
    /// Sends a drag event, or an end-drag event when end is set, carrying only a horizontal delta.
    /// </summary>
    static void Drag(GameObject go, float deltaX, bool end = false)
    {
        PointerEventData data = new PointerEventData { delta = new Vector2(deltaX, 0) };
        if (end) ExecuteEvents.Execute(go, data, ExecuteEvents.endDragHandler);
        else ExecuteEvents.Execute(go, data, ExecuteEvents.dragHandler);
    }

    [Fact]
    public void MapDragMovesTheCameraWithinBoundsAndGlides()
    {
        // The camera object is never handed to OnDrag; it is created before the map so the
        // component can find it.
        Transform mapCamera = new GameObject("MapCamera").transform;
        GameObject map = new GameObject("map");
        map.AddComponent<OnDrag>();
        // A drag of 200 moves the camera to x = -2, against the drag at one unit per 100; -5000
        // would give +50 but is held at the right bound 10.
        Drag(map, 200);
        Assert.Equal(-2, mapCamera.localPosition.x, 3);
        Drag(map, -5000);
        Assert.Equal(10, mapCamera.localPosition.x, 3);
        // Releasing with a delta starts a glide: after 30 frames of 0.1 s the camera has eased
        // from 10 to between 5 and 5.1.
        Drag(map, 100, true);
        Frames(30);
        Assert.InRange(mapCamera.localPosition.x, 5, 5.1f);
        Frames(5);
        // A large drag the other way is clamped at the left bound -10.
        Drag(map, 5000);
        Assert.Equal(-10, mapCamera.localPosition.x, 3);
    }

    static (Camera, LuaFunction) TapScene()
    {
        // The camera sits at z = -10 facing a 2D box collider at the origin; the Lua callback
        // stores the hit object's name in the global tapped.
        Camera camera = new GameObject("Camera").AddComponent<CameraRayCast>().GetComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        new GameObject("house").AddComponent<BoxCollider2D>();
        return (camera, (LuaFunction)LuaManager.Instance.DoString("return function(go) tapped = go.name end", "tap")[0]);
    }

    static void Tap(Vector3 down, Vector3 up)
    {
        // The button goes down on one frame and up on the next, so the component sees a press and
        // then a release.
        Engine.SetMouse(down, true);
        Engine.RunFrame(0.1f);
        Engine.SetMouse(up, false);
        Engine.RunFrame(0.1f);
    }

    [Fact]
    public void TapOnAWorldObjectGoesToLua()
    {
        (Camera camera, LuaFunction callback) = TapScene();
        camera.GetComponent<CameraRayCast>().SetHitCallBack(callback);
        Lua("tapped = nil");
        // Moving 20 pixels between down and up is not a tap, so tapped stays nil; a tap without
        // movement reports house.
        Tap(new Vector3(970, 540, 0), new Vector3(990, 540, 0));
        Assert.Null(Lua("return tapped")[0]);
        Tap(new Vector3(970, 540, 0), new Vector3(970, 540, 0));
        Assert.Equal("house", Lua("return tapped")[0]);
    }

    [Fact]
    public void AnOpenPanelBlocksTaps()
    {
        GameObject canvas = CommonTool.LoadResource("CommonPrefab/UICanvas", "prefab").NewGameObject();
        GameObject panel = new GameObject("BagPanel");
        // The panel goes under the canvas's first child; while it is active the tap is swallowed,
        // and deactivating it lets the same tap reach the house.
        panel.transform.SetParent(canvas.transform.GetChild(0), false);
        (Camera camera, LuaFunction callback) = TapScene();
        camera.GetComponent<CameraRayCast>().SetHitCallBack(callback);
        Lua("tapped = nil");
        Tap(new Vector3(960, 540, 0), new Vector3(960, 540, 0));
        Assert.Null(Lua("return tapped")[0]);
        panel.SetActive(false);
        Tap(new Vector3(960, 540, 0), new Vector3(960, 540, 0));
        Assert.Equal("house", Lua("return tapped")[0]);
    }

    [Fact]
    public void ButtonLimitBlocksClicksForItsLimitTime()
    {
        GameObject button = new GameObject("button");
        Image image = button.AddComponent<Image>();
        GameObject label = new GameObject("label");
        label.transform.SetParent(button.transform);
        Text text = label.AddComponent<Text>();
        button.AddComponent<ButtonLimit>();
        // A click turns off raycast targets on the image and its child text; they are still off
        // after 0.4 s and back on by 0.6 s, so the limit lies between the two.
        ExecuteEvents.Execute(button, new PointerEventData(), ExecuteEvents.pointerClickHandler);
        Assert.False(image.raycastTarget || text.raycastTarget);
        Frames(4);
        Assert.False(image.raycastTarget);
        Frames(2);
        Assert.True(image.raycastTarget && text.raycastTarget);
    }

    [Fact]
    public void ButtonRaySetsTheAlphaThresholdAtStart()
    {
        GameObject button = new GameObject("button");
        Image image = button.AddComponent<Image>();
        button.AddComponent<ButtonRay>().threshold = 0.3f;
        // The threshold is applied in the first frame, not when the component is added.
        Assert.Equal(0, image.alphaHitTestMinimumThreshold);
        Frames(1);
        Assert.Equal(0.3f, image.alphaHitTestMinimumThreshold);
    }

    [Fact]
    public void LinkAndImageClicksAreLogged()
    {
        GameObject go = new GameObject("text");
        LinkImageText text = go.AddComponent<LinkImageText>();
        text.fontSize = 10;
        // At font size 10 the text holds a link to shop and a coin quad; only two of the four
        // clicks along the line hit, each logging one line.
        text.text = "go <a href=shop>Shop</a> <quad name=coin size=10 width=1 />!";
        go.AddComponent<LInkImageClickTest>();
        string image = null;
        text.onImageClick.AddListener(name => image = name);
        foreach (float x in new[] { 5f, 35f, 85f, 95f })
            ExecuteEvents.Execute(go, new PointerEventData { position = new Vector2(x, -5) }, ExecuteEvents.pointerClickHandler);
        Assert.Equal(new[] { "点击了 shop", "点击了 coin" }, Log);
        Assert.Equal("coin", image);
    }

    [Fact]
    public void RenderQueueIsSetAtTheEndOfTheFirstFrame()
    {
        GameObject hero = new GameObject("hero");
        SkinnedMeshRenderer renderer = hero.AddComponent<SkinnedMeshRenderer>();
        // The queue reaches the renderer's first material only after one frame has run.
        hero.AddComponent<SetRenderQueue>().queue = 3100;
        Frames(1);
        Assert.Equal(3100, renderer.materials[0].renderQueue);
    }

    [Fact]
    public void TransScaleTakesThePrefabsScale()
    {
        GameObject prefab = new GameObject("prefab");
        // The prefab stays inactive so TransScale runs only when the clone is activated; the
        // prefab keeps a scale of one.
        prefab.SetActive(false);
        prefab.AddComponent<TransScale>().scaleNum = 2;
        GameObject clone = Object.Instantiate(prefab);
        clone.SetActive(true);
        Assert.Equal(Vector3.one * 2, clone.transform.localScale);
        Assert.Equal(Vector3.one, prefab.transform.localScale);
    }

    [Fact]
    public void GamePauseIsOneComponentCallingItsHandlers()
    {
        // Get returns a single component, and SendMessage delivers OnApplicationPause directly:
        // true calls onPause and false calls onResume.
        GamePause pause = GamePause.Get();
        Assert.Same(pause, GamePause.Get());
        string state = null;
        pause.onPause = () => state = "paused";
        pause.gameObject.SendMessage("OnApplicationPause", true);
        Assert.Equal("paused", state);
        pause.onResume = () => state = "resumed";
        pause.gameObject.SendMessage("OnApplicationPause", false);
        Assert.Equal("resumed", state);
    }
}
