/*
 * Drives both cameras of scene 2 through typed commands and checks the result: the follow camera
 * keeps a fixed offset and zooms with the scroll wheel, and the main camera stays behind the
 * player, zooms on a pinch and turns on a one-finger drag. xUnit builds a new instance for each
 * test, so the constructor logs in afresh every time.
 */
using UnityEngine;
using Xunit;

/// The Main Camera (MainCameraMove) and the FollowCamera (CameraFollow) in scene 2.
public class CameraTests
{
    readonly Transform m_Player;
    readonly Camera m_Main;

    public CameraTests()
    {
        Play.Login();
        m_Player = GameMgr.Instance.Player.transform;
        m_Main = Camera.main;
    }

    [Fact]
    public void CameraFollowKeepsItsOffsetAndTheScrollWheelZoomsWithin30To90()
    {
        Transform follow = GameObject.Find("FollowCamera").transform;
        Play.Run("axis Horizontal 1", "axis Vertical 1", "frames 20", "axis Horizontal 0", "axis Vertical 0", "frames 1");
        Assert.True(m_Player.position != Vector3.zero);
        // Unity's Vector3 == allows a tiny tolerance, so the follow camera passes at 10 up and 6
        // back even with float drift.
        Assert.True(follow.position - m_Player.position == new Vector3(0, 10, -6));

        Play.Run("axis Mouse ScrollWheel 0.5", "frames 1", "axis Mouse ScrollWheel 0", "frames 1");
        Assert.Equal(64f, m_Main.fieldOfView, 3);
        Play.Run("axis Mouse ScrollWheel 5", "frames 1");
        Assert.Equal(90f, m_Main.fieldOfView);
        // Overshooting in either direction clamps the field of view to the 30 to 90 range.
        Play.Run("axis Mouse ScrollWheel -20", "frames 1");
        Assert.Equal(30f, m_Main.fieldOfView);
    }

    [Fact]
    public void MainCameraStaysBehindThePlayerTwoFingersZoomWithin30To90AndOneDragOrbits()
    {
        Play.Run("axis Vertical 1", "frames 20", "axis Vertical 0", "frames 1");
        // Rotating (0, 0, -8) by 20 degrees about x gives about (0, 2.74, -7.52): eight units from
        // the player, behind and above.
        Assert.True(m_Main.transform.position == m_Player.position + Quaternion.Euler(20, 0, 0) * new Vector3(0, 0, -8));

        Play.Run("touch 900 500 1000 500");
        Assert.Equal(68f, m_Main.fieldOfView);
        // Widening the pinch from 100 to 200 pixels adds 8 degrees and narrowing it again takes
        // them back, so zoom follows the change in finger distance.
        Play.Run("touch 850 500 1050 500");
        Assert.Equal(76f, m_Main.fieldOfView);
        Play.Run("touch 900 500 1000 500");
        Assert.Equal(68f, m_Main.fieldOfView);
        Play.Run("touch 800 500 1100 500", "touch 700 500 1200 500", "touch 600 500 1300 500");
        Assert.Equal(90f, m_Main.fieldOfView);

        // One still touch with Mouse X at 1 turns the yaw to 0.4 and leaves the zoom alone.
        Play.Run("axis Mouse X 1", "touch 900 500 1000 500 still");
        Assert.Equal(0.4f, m_Main.transform.eulerAngles.y, 3);
        Assert.Equal(90f, m_Main.fieldOfView);
    }
}
