/*
 * The gameplay controls are driven through the Player's touches, clicks, sends and keys, and by
 * setting NGUI's hovered object. Each test then reads the rider's state, rotation and speed, the
 * current input layout, the swipe controller's direction, the camera in use, and the trick counts
 * in the log. The "touch" and "run" scene folders start a laid-out level; StartLevel loads it with
 * a beginner's profile.
 */
using UnityEngine;
using Xunit;

public class InputTests : GameplayTest
{
	private static YRInputLayoutManager Layouts { get { return Get<YRInputLayoutManager>("GameplayManager/Controls"); } }

	// A finger over a button: NGUI says so each frame while it stays there.
	private void Hover(string button, int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			// Set before every frame, as each frame of NGUI's hover is needed for the button to
			// keep turning the rider.
			UICamera.hoveredObject = Obj("GameplayManager/ButtonsInputs/" + button);
			Run("frames 1");
		}
	}

	private void Swipe(int x0, int y0, int x1, int y1)
	{
		// One finger, id 1, begins at the start point, moves to the end and ends there, with one
		// frame after each step: three frames a swipe.
		Run("touch 1 " + x0 + " " + y0 + " Began", "frames 1", "touch 1 " + x1 + " " + y1 + " Moved", "frames 1",
			"touch 1 " + x1 + " " + y1 + " Ended", "frames 1");
	}

	[Fact]
	public void TouchRunTakesOffTurnsSwipesATrickStallsAndSwitchesTheCamera()
	{
		StartScene("touch");
		Assert.Same(Get<YRWaveStartInputLayout>("GameplayManager/Controls/Start"), Layouts.currentLayout);
		// The take-off button swaps the start layout for the right-hand gameplay layout and hides
		// the start controls.
		Run("click GameplayManager/Controls/Start/Right", "frames 40");
		Assert.Equal(YRRiderState.ON_WAVE, Rider.GetState());
		Assert.Same(Get<YRGameplayInputLayout>("GameplayManager/Controls/Right"), Layouts.currentLayout);
		Assert.False(Obj("GameplayManager/Controls/Start").activeSelf);

		float rotation = Rider.rotationY;
		Hover("RightUp", 10);
		Assert.True(Rider.rotationY < rotation);

		// A swipe of +100, +10 pixels reads as east, which then performs one forward spin.
		Swipe(800, 360, 900, 370);
		Assert.Equal(YRSwipeDirection.E, Get<YRAnalogInputsController>("GameplayManager/Controls/Swipes").swipeDirection);
		Run("frames 80");
		Assert.Contains("Nb FORWARD_SPIN_BODYBOARD performed 1", Log.ToString());

		float speed = Rider.getSpeed();
		// Holding the stall for 20 frames must lower the speed; the release comes before the
		// camera click.
		Run("send GameplayManager/Controls/Right/Stall OnPress true", "frames 20");
		Assert.True(Rider.getSpeed() < speed);
		Run("send GameplayManager/Controls/Right/Stall OnPress false");
		int camera = Controller.cameraCtrl.getActiveCam();
		Run("click GameplayManager/Controls/Right/Camera", "frames 1");
		Assert.NotEqual(camera, Controller.cameraCtrl.getActiveCam());

		// The stick (shown at its place) and the touch area follow a finger on the left of the screen.
		Assert.True(Obj("GameplayManager/Stick/Joystick/Background").activeSelf);
		// A second finger, id 2, moves 70 pixels to the right on the left side of the screen.
		Run("touch 2 130 150 Began", "frames 1", "touch 2 200 150 Moved", "frames 1");
		Assert.True(StickTouchInputManager.Instance.GetRightValue() > 0.5f);
		Assert.True(AreaTouchInputManager.Instance.GetLeftValue() > 0f);
	}

	[Fact]
	public void KeyPairsAreReadInOrderWithinTheirTimeAndControlKeysTakeNoPart()
	{
		StartScene("run");
		TakeOff();
		// R then E one frame apart makes a reverse spin.
		Run("frames 30", "key R", "frames 1", "key E");
		Assert.Contains("Nb REVERSE_SPIN_BODYBOARD performed 1", Log.ToString());
		// E then R, 100 frames apart, is too slow and makes no trick.
		Run("frames 120", "key E", "frames 100", "key R");
		Assert.DoesNotContain("FORWARD_SPIN_BODYBOARD performed", Log.ToString());
		// E then R with S between them, one frame apart each, still makes the forward spin.
		Run("frames 100", "key E", "frames 1", "key S", "frames 1", "key R");
		Assert.Contains("Nb FORWARD_SPIN_BODYBOARD performed 1", Log.ToString());
	}

	[Fact]
	public void LayoutsShowOnlyTheMovesAndTricksTheProfileHasUnlocked()
	{
		StartLevel();
		Assert.True(Obj("GameplayManager/Controls/Start/Right").activeSelf);
		// A beginner's start layout has the right take-off button but not the bottom-right one.
		Assert.False(Obj("GameplayManager/Controls/Start/BottomRight").activeSelf);
		Host.Call(() => Profile().UnlockRegion(Enumerations.RegionID.r03_usa_norcal));
		TakeOff("LeftArrow");
		Assert.Same(Get<YRGameplayInputLayout>("GameplayManager/Controls/Left"), Layouts.currentLayout);
		// None of these four buttons can be touched on the left layout.
		foreach (string button in new[] { "Camera", "Tube", "Cutback", "Stall" })
			Assert.False(Get<BoxCollider>("GameplayManager/Controls/Left/" + button).enabled);
		// Only the forward spin (east) is open.
		Assert.True(Obj("GameplayManager/Controls/Left/TrickWheel/Active Zones/E").activeSelf);
		Assert.False(Obj("GameplayManager/Controls/Left/TrickWheel/Disabled Zones/E").activeSelf);
		Assert.False(Obj("GameplayManager/Controls/Left/TrickWheel/Active Zones/N").activeSelf);
		Assert.True(Obj("GameplayManager/Controls/Left/TrickWheel/Disabled Zones/N").activeSelf);
	}

	[Fact]
	public void TakeOffLayoutClearsTheHoverOfItsBottomButtonsWhenShown()
	{
		StartScene("touch");
		// Unlocking spot 13 shows the bottom-right take-off button. Its colour is taken while
		// hovered, and it must differ once the layout is shown again after the second F4.
		Host.Call(() => Profile().UnlockSpot(13));
		Run("key F4", "send GameplayManager/Controls/Start/BottomRight OnHover true");
		UISprite bottom = Get<UISprite>("GameplayManager/Controls/Start/BottomRight");
		Color hover = bottom.color;
		Run("frames 1", "key F4");
		Assert.True(bottom.gameObject.activeSelf);
		Assert.NotEqual(hover, bottom.color);
	}

	// Before the take-off the swipes are read from the left half; a swipe within 1% of the screen's width is none.
	[Fact]
	public void SwipeIsOneOfEightDirectionsBeyondItsDeadZone()
	{
		StartScene("touch");
		YRAnalogInputsController swipes = Get<YRAnalogInputsController>("GameplayManager/Controls/Swipes");
		// Moves from (300, 300): (70, 70) is NE, (0, 100) is N, (-70, -70) is SW, and (8, 8) falls
		// inside the dead zone as NONE.
		int[][] moves = { new[] { 70, 70 }, new[] { 0, 100 }, new[] { -70, -70 }, new[] { 8, 8 } };
		YRSwipeDirection[] directions = { YRSwipeDirection.NE, YRSwipeDirection.N, YRSwipeDirection.SW, YRSwipeDirection.NONE };
		for (int i = 0; i < moves.Length; i++)
		{
			Swipe(300, 300, 300 + moves[i][0], 300 + moves[i][1]);
			Assert.Equal(directions[i], swipes.swipeDirection);
		}
	}
}
