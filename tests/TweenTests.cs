/*
 * Checks tween components over fixed time steps, mostly 0.25 s per frame, so four frames make one
 * second. It covers float tweens with Lua callbacks, reuse on a second Begin, and position
 * ping-pong and stop. It also covers world and local start points, quick play for rotation and
 * scale, and a countdown marker's path. Near compares vectors within 0.01.
 */
using UnityEngine;
using XLua;
using Xunit;

public class TweenTests : GameTest
{
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
    }

    [Fact]
    public void TweenFloatEasesInToLuaCallbacks()
    {
        // Begin reports the start value 0 at once; with ease-in, 0.5 s of a 1 s tween gives 10 ×
        // 0.5² = 2.5, and after 1 s the value is 10 and the finish callback has set done.
        Lua("tweened = CS.UnityEngine.GameObject('f')\n"
            + "CS.TweenFloat.Begin(tweened, 0, 10, 1, 'EasyIn', CS.TweenLoopType.Once, function(v) last = v end, function() done = true end)");
        Assert.Equal(0.0, Lua("return last")[0]);
        Frames(2, 0.25f);
        Assert.Equal(2.5, (double)Lua("return last")[0], 3);
        Assert.Null(Lua("return done")[0]);
        Frames(2, 0.25f);
        Assert.Equal(new object[] { 10.0, true }, Lua("return last, done"));
    }

    [Fact]
    public void SecondBeginReusesTheTween()
    {
        GameObject go = new GameObject("f");
        float value = 0;
        TweenFloat.Begin(go, 0, 1, 1, v => value = v);
        // A second Begin reuses the one TweenFloat and reports its new start value 5 immediately.
        TweenFloat.Begin(go, 5, 6, 1, v => value = v);
        Assert.Single(go.GetComponentsInChildren<TweenFloat>());
        Assert.Equal(5, value);
    }

    [Fact]
    public void TweenPositionPingPongsAndStops()
    {
        GameObject go = new GameObject("p");
        TweenPosition.Begin(go, Vector3.zero, new Vector3(4, 2, 0), 1, "Line", TweenLoopType.PingPong, null);
        // 1.75 s of ping-pong is one second out and 0.75 s back, leaving the object a quarter of
        // the way: 0.25 × (4, 2, 0) = (1, 0.5, 0); Stop keeps it there.
        Frames(7, 0.25f);
        Near(new Vector3(1, 0.5f, 0), go.transform.localPosition);
        TweenPosition.Stop(go);
        Frames(1, 0.25f);
        Near(new Vector3(1, 0.5f, 0), go.transform.localPosition);
    }

    [Fact]
    public void TweenPositionInWorldSpaceStartsFromWorldPosition()
    {
        GameObject parent = new GameObject("parent");
        parent.transform.localPosition = new Vector3(10, 0, 0);
        GameObject go = new GameObject("p");
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(1, 0, 0);
        bool finished = false;
        // With the local flag false the tween starts from world x 11 (parent 10 plus local 1);
        // halfway to 21 is 16, and at one second it reaches 21 and runs the finish callback.
        TweenPosition.Begin(go, new Vector3(21, 0, 0), 1, () => finished = true, false);
        Frames(2, 0.25f);
        Near(new Vector3(16, 0, 0), go.transform.position);
        Frames(2, 0.25f);
        Near(new Vector3(21, 0, 0), go.transform.position);
        Assert.True(finished);
    }

    [Fact]
    public void TweenPositionInLocalSpaceStartsFromLocalPosition()
    {
        GameObject parent = new GameObject("parent");
        parent.transform.localPosition = new Vector3(10, 0, 0);
        GameObject go = new GameObject("p");
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(1, 0, 0);
        // Begin itself does not move the object; going from local 1 to 5, half a second gives 3.
        TweenPosition.Begin(go, new Vector3(5, 0, 0), 1, null, true);
        Near(new Vector3(1, 0, 0), go.transform.localPosition);
        TweenPosition.Begin(go, new Vector3(5, 0, 0), 1, "Line", null, true);
        Near(new Vector3(1, 0, 0), go.transform.localPosition);
        Frames(2, 0.25f);
        Near(new Vector3(3, 0, 0), go.transform.localPosition);
    }

    [Fact]
    public void TweenRotationTurnsAndQuickPlaysToTheEnd()
    {
        GameObject go = new GameObject("r");
        bool finished = false;
        // After 0.5 s the turn is half of 90°; QuickPlayAllAnim jumps to 90 and runs the finish
        // callback.
        TweenRotation.Begin(go, new Vector3(0, 0, 90), 1, () => finished = true);
        Frames(2, 0.25f);
        Assert.Equal(45, go.transform.localRotation.eulerAngles.z, 1);
        TweenRotation.QuickPlayAllAnim(go);
        Assert.Equal(90, go.transform.localRotation.eulerAngles.z, 1);
        Assert.True(finished);
    }

    [Fact]
    public void TweenRotationDoesNotOvershootTheTarget()
    {
        GameObject go = new GameObject("r");
        // A standard out-back curve rises past 1 near the end, yet after 0.75 s the angle reads
        // 90, so the rotation holds at its target.
        TweenRotation.Begin(go, Vector3.zero, new Vector3(0, 0, 90), 1, "OutBack");
        Frames(3, 0.25f);
        Assert.Equal(90, go.transform.localRotation.eulerAngles.z, 1);
    }

    [Fact]
    public void TweenScaleLoopsAndQuickPlaysOnlyWhenEnabled()
    {
        GameObject go = new GameObject("s");
        // In Loop mode 1.25 s restarts the cycle at 0.25, giving scale 1.25; QuickPlayAllAnim
        // skips a disabled tween and sends an enabled one to 2.
        TweenScale.Begin(go, Vector3.one, Vector3.one * 2, 1, "Line", TweenLoopType.Loop);
        Frames(5, 0.25f);
        Near(Vector3.one * 1.25f, go.transform.localScale);
        go.GetComponent<TweenScale>().enabled = false;
        TweenScale.QuickPlayAllAnim(go);
        Near(Vector3.one * 1.25f, go.transform.localScale);
        go.GetComponent<TweenScale>().enabled = true;
        TweenScale.QuickPlayAllAnim(go);
        Near(Vector3.one * 2, go.transform.localScale);
    }

    [Fact]
    public void CountdownMarkerRunsRoundTheRoundedRectangle()
    {
        GameObject marker = new GameObject("cd");
        TimeCDPosSet cd = marker.AddComponent<TimeCDPosSet>();
        // The marker starts at (2, 0, 0) and is checked after 0.5 s and after 1 s along its path;
        // Stop hides the object.
        cd.Play(0, 60, 1);
        Near(new Vector3(2, 0, 0), marker.transform.localPosition);
        Frames(2, 0.25f);
        Near(new Vector3(2, 1.1547f, 0), marker.transform.localPosition);
        Frames(2, 0.25f);
        Near(new Vector3(1.7107f, 2.9534f, 0), marker.transform.localPosition);
        cd.Stop();
        Assert.False(marker.activeSelf);
    }
}
