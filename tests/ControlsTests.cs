/*
 * Checks that the on-screen controls feed CnInputManager and move or turn the player when driven
 * by pointer and touch commands. Each test starts in the game scene with player input already
 * enabled, without waiting for the intro.
 */
using System.Linq;
using CnControls;
using UnityEngine;
using Xunit;

public class ControlsTests : Play
{
	public ControlsTests()
	{
		Load("game");
		Do("enable Player vp_FPInput");
	}

	static float Yaw => Get("Main Camera").transform.eulerAngles.y;

	[Fact]
	public void ButtonsPressByNameWhileShown()
	{
		Do("hold RunButton");
		Assert.True(CnInputManager.GetButton("Run"));
		Do("release RunButton");
		Assert.False(CnInputManager.GetButton("Run"));
		// A pointer entering the button presses it again, and hiding the button releases it.
		Get<SimpleButton>("RunButton").PointerEnter();
		Assert.True(CnInputManager.GetButton("Run"));
		Get("RunButton").SetActive(false);
		Assert.False(CnInputManager.GetButton("Run"));
	}

	[Fact]
	public void JoystickWalksThePlayer()
	{
		// A 25-unit drag reads as half the axis, and a drag of -100 stops at -1.
		Do("hold Joystick", "drag Joystick 25 0");
		Assert.Equal(0.5f, CnInputManager.GetAxis("Horizontal"));
		float x = Get("Player").transform.position.x;
		Do("wait 1");
		Assert.InRange(Get("Player").transform.position.x - x, 1.4f, 1.6f);
		Do("drag Joystick -100 0");
		Assert.Equal(-1f, CnInputManager.GetAxis("Horizontal"));
		Do("release Joystick");
		Assert.Equal(0f, CnInputManager.GetAxis("Horizontal"));
	}

	[Fact]
	public void JoystickCurveKeepsTheSign()
	{
		// With tangents of 0 at 0 and 2 at 1, the curve maps 0.5 to 0.5 - 0.125·2 = 0.25, so -0.5
		// must come out as -0.25.
		Get<SensitiveJoystick>("Joystick").SensitivityCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 2f, 2f));
		Do("hold Joystick", "drag Joystick 25 -25");
		Assert.Equal(0.25f, CnInputManager.GetAxis("Horizontal"), 3);
		Assert.Equal(-0.25f, CnInputManager.GetAxis("Vertical"), 3);
	}

	[Fact]
	public void TouchpadTurnsTheViewByFingerOrMouse()
	{
		// A 50-pixel move gives 15° and 20 mouse pixels add 6°, which is 0.3° per pixel; moves
		// after mouse up turn nothing.
		Do("touch 1 900 300 began", "touch 1 950 300 moved", "wait 0.1");
		Assert.Equal(15f, Yaw, 2);
		Do("touch 1 950 300 ended", "mouse 900 300 down", "mouse 920 300 move", "wait 0.1");
		Assert.Equal(21f, Yaw, 2);
		Do("mouse 920 300 up", "mouse 960 300 move", "wait 0.1");
		Assert.Equal(21f, Yaw, 2);
	}

	[Fact]
	public void TouchpadTracksOnlyTheFingerThatBeganInside()
	{
		// Finger 1 began outside the pad and turns nothing. Finger 2 turns 10 pixels (3°), and
		// finger 3, which never began, is ignored.
		Do("touch 1 100 600 began", "touch 1 150 600 moved", "wait 0.1");
		Assert.Equal(0f, Yaw, 2);
		Do("touch 2 900 300 began", "touch 1 150 600 ended", "touch 2 910 300 moved", "wait 0.1");
		Assert.Equal(3f, Yaw, 2);
		Do("touch 2 910 300 ended", "touch 3 900 300 moved", "wait 0.1");
		Assert.Equal(3f, Yaw, 2);
	}

	[Fact]
	public void DpadPressesTheAxisUnderThePoint()
	{
		// An end from finger 3 does not release the press that finger 2 made.
		Do("touch 2 425 125 began");
		Assert.Equal(1f, CnInputManager.GetAxis("Horizontal"));
		Do("touch 3 425 125 ended");
		Assert.Equal(1f, CnInputManager.GetAxis("Horizontal"));
		Do("touch 2 425 125 ended");
		Assert.Equal(0f, CnInputManager.GetAxis("Horizontal"));
		Do("mouse 375 75 down");
		Assert.Equal(-1f, CnInputManager.GetAxis("Vertical"));
		Do("mouse 375 75 up");
		Assert.Equal(0f, CnInputManager.GetAxis("Vertical"));
	}
}
