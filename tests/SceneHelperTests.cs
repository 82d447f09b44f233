/*
 * Tests for scene helpers: a door with a following camera, an offscreen arrow, a touch pad and a
 * free-flying camera. The tests drive input by setting Input.touches, Input.axes and Input.keys
 * before each Host.Run. They clear that input afterwards, so the next step starts from rest.
 */
using UnityEngine;
using Xunit;

public class SceneHelperTests : SceneTest
{
    [Fact]
    public void DoorOpensWhileThePlayerIsInsideAndTheCameraFollows()
    {
        var gm = NewGame();
        var door = Add<Door>();
        door.DLeft = Make("Left", door.transform);
        door.DRight = Make("Right", door.transform);
        var follow = Add<MainCamera>();
        // The camera keeps its (0, 10, -8) offset from the player. With smoothTime 0.1, it is
        // expected at (5, 10, -3) a second after the player moves to (5, 0, 5).
        follow.transform.localPosition = new Vector3(0f, 10f, -8f);
        follow.m_PlayerToFollow = gm.m_Player.transform;
        follow.smoothTime = 0.1f;
        Play();
        door.OnTriggerEnter(PlayerBody(gm));
        gm.m_Player.transform.position = new Vector3(5f, 0f, 5f);
        Host.Run(1f);
        // Opening is expected to turn the wings from 90 degrees to 210 and 150, sixty degrees each
        // way, within one degree.
        Assert.InRange(Quaternion.Angle(door.DLeft.transform.rotation, Quaternion.Euler(0f, 210f, 0f)), 0f, 1f);
        Assert.InRange(Quaternion.Angle(door.DRight.transform.rotation, Quaternion.Euler(0f, 150f, 0f)), 0f, 1f);
        Assert.InRange(Vector3.Distance(follow.transform.position, new Vector3(5f, 10f, -3f)), 0f, 0.01f);
        door.OnTriggerExit(PlayerBody(gm));
        Host.Run(1f);
        Assert.InRange(Quaternion.Angle(door.DLeft.transform.rotation, Quaternion.Euler(0f, 90f, 0f)), 0f, 1f);
        // Leaving before the door is fully open closes it, and coming back while it closes opens it.
        door.OnTriggerEnter(PlayerBody(gm));
        Host.Run(0.05f);
        door.OnTriggerExit(PlayerBody(gm));
        Host.Run(1f);
        Assert.InRange(Quaternion.Angle(door.DLeft.transform.rotation, Quaternion.Euler(0f, 90f, 0f)), 0f, 1f);
        door.OnTriggerEnter(PlayerBody(gm));
        Host.Run(1f);
        door.OnTriggerExit(PlayerBody(gm));
        Host.Run(0.05f);
        door.OnTriggerEnter(PlayerBody(gm));
        Host.Run(1f);
        Assert.InRange(Quaternion.Angle(door.DLeft.transform.rotation, Quaternion.Euler(0f, 210f, 0f)), 0f, 1f);
    }

    [Theory]
    [InlineData(0f, 10f, false, 0f, 0f)]
    [InlineData(100f, 10f, true, 1030f, 960f)]
    [InlineData(-100f, 10f, true, 50f, 960f)]
    [InlineData(10f, -10f, true, 831f, 50f)]
    public void OffscreenArrowStandsAtTheScreenEdgeTowardTheTarget(float x, float z, bool shown, float arrowX, float arrowY)
    {
        var cam = Add<Camera>();
        cam.tag = "MainCamera";
        var indicator = Add<OffscreenIndicator>();
        indicator.m_Arrow = Make("Arrow", indicator.transform).transform;
        indicator.m_Target = Make("Target", null, x, z).transform;
        Play();
        Assert.Equal(shown, indicator.m_Arrow.gameObject.activeSelf);
        if (shown)
        {
            Assert.InRange(indicator.m_Arrow.position.x, arrowX - 1f, arrowX + 1f);
            Assert.InRange(indicator.m_Arrow.position.y, arrowY - 1f, arrowY + 1f);
        }
    }

    [Fact]
    public void TouchPadAnchorsOnTheFirstTouchAndAimsPastFiftyPixels()
    {
        // The canvas is 1080 by 1600, and the pad reads touches against it.
        var canvas = new GameObject("Canvas", typeof(RectTransform));
        canvas.transform.SetParent(root, false);
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1080f, 1600f);
        var pad = canvas.AddComponent<UITouchPad>();
        pad.m_MainCanvas = canvas.AddComponent<Canvas>();
        pad.m_Front = (RectTransform)new GameObject("Front", typeof(RectTransform)).transform;
        pad.m_Front.SetParent(canvas.transform, false);
        Play();
        // The first touch at (500, 500) anchors the pad, and the front is expected at (500, 660),
        // 160 higher in anchored units.
        Input.touches = new[] { new Touch { position = new Vector2(500f, 500f) } };
        Host.Run(0f);
        Assert.True(pad.m_Front.gameObject.activeSelf);
        Assert.Equal(new Vector2(500f, 660f), pad.m_Front.anchoredPosition);
        // This touch is 30 by 40, exactly 50 pixels, from the anchor, which is not past the
        // threshold, so speed is 0.
        Input.touches = new[] { new Touch { position = new Vector2(470f, 460f) } };
        Host.Run(0f);
        Assert.Equal(0f, pad.GetSpeed());
        // Now the touch is 60 by 80, 100 pixels, below-left of the anchor. The direction is (0.6,
        // 0.8), the unit vector from touch to anchor, and the speed is 1.
        Input.touches = new[] { new Touch { position = new Vector2(440f, 420f) } };
        Host.Run(0f);
        Assert.Equal(new Vector2(0.6f, 0.8f), pad.GetDirection());
        Assert.Equal(1f, pad.GetSpeed(), 4);
        // With no touches, the front is hidden again.
        Input.touches = new Touch[0];
        Host.Run(0f);
        Assert.False(pad.m_Front.gameObject.activeSelf);
    }

    [Fact]
    public void FlycamTurnsWithTheMouseFliesAndClimbs()
    {
        var cam = Add<ExtendedFlycam>();
        Play();
        // A mouse X axis of 1 for one second turns the camera about 90 degrees. Forward with
        // LeftShift for one second then moves it 30 along x, the turned forward. Q for one second
        // then raises it by 4.
        Input.axes["Mouse X"] = 1f;
        Host.Run(1f);
        Input.axes["Mouse X"] = 0f;
        Assert.InRange(cam.transform.rotation.eulerAngles.y, 89f, 91f);
        Input.axes["Vertical"] = 1f;
        Input.keys.Add(KeyCode.LeftShift);
        Host.Run(1f);
        Input.axes["Vertical"] = 0f;
        Input.keys.Clear();
        Assert.InRange(cam.transform.position.x, 29.9f, 30.1f);
        Input.keys.Add(KeyCode.Q);
        Host.Run(1f);
        Input.keys.Clear();
        Assert.InRange(cam.transform.position.y, 3.9f, 4.1f);
    }
}
