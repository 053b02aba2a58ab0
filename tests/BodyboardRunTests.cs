/*
 * These tests drive a run scene with key presses and frame steps and check the rider's state
 * machine. The rider goes from paddling, to on the wave, to in the air, to falling, and back to
 * paddling once the engine resets. Position, rotation, speed and wave area are read after each
 * input. Each RunUntil call has a limit, so a state that never comes fails its assert instead of
 * waiting forever.
 */
using UnityEngine;
using Xunit;

public class BodyboardRunTests : GameplayTest
{
	[Fact]
	public void RiderPaddlesTakesOffRidesAndFallsThenTheEngineResets()
	{
		StartScene("run");
		Assert.Equal(YRRiderState.PADDLING, Rider.GetState());
		TakeOff();
		Assert.Equal(YRRiderState.ON_WAVE, Rider.GetState());
		Assert.True(Rider.getSpeed() > 1f);

		float rotation = Rider.rotationY;
		// Holding UpArrow must lower rotationY. DownArrow then turns back, so that holding S can
		// show that braking lowers the speed.
		Run("key UpArrow 20");
		Assert.True(Rider.rotationY < rotation);
		Run("key DownArrow 40");
		float speed = Rider.getSpeed();
		Run("key S 30");
		Assert.True(Rider.getSpeed() < speed);

		Assert.True(RunUntil(() => Rider.isFalling(), 3000));
		Assert.True(RunUntil(() => Rider.GetState() == YRRiderState.PADDLING, 400));
		Assert.Contains("[YRGameEngine] - Reset", Log.ToString());
	}

	[Fact]
	public void BottomTakeOffGoesDownTheFaceThenTurnsAlongIt()
	{
		StartScene("run");
		// LeftShift with RightArrow takes off at the bottom. The rider starts at rotation 0,
		// straight down the face, and must turn into the range above 0 and up to 270 within 120
		// steps.
		Run("frames 30", "key LeftShift+RightArrow", "frames 20");
		Assert.Equal(YRRiderState.ON_WAVE, Rider.GetState());
		Assert.Equal(0f, Rider.rotationY);
		Assert.True(RunUntil(() => Rider.rotationY > 0f && Rider.rotationY <= 270f, 120));
	}

	[Fact]
	public void AirTrickAtTheLipFliesToItsPredictedLandingAndComesDown()
	{
		StartScene("run");
		TakeOff();
		Assert.True(RunUntil(() => Rider.y > Rider.getHeight() - 0.6f, 200, "UpArrow"));
		Run("key E", "frames 1", "key V");
		Assert.True(RunUntil(() => Rider.GetState() == YRRiderState.IN_AIR, 30));
		// top tracks the highest y seen while in the air. The flight must rise above the launch
		// height and then land between 0 and that height.
		float launch = Rider.y, top = launch;
		Assert.True(RunUntil(() =>
		{
			top = Mathf.Max(top, Rider.y);
			return Rider.GetState() != YRRiderState.IN_AIR;
		}, 60));
		Assert.True(top > launch);
		Assert.True(Rider.y > 0f && Rider.y < launch);
	}

	[Fact]
	public void StallingUnderTheLipRidesTheTubeUntilItsDepthThrowsTheRider()
	{
		StartScene("run");
		TakeOff();
		Run("frames 30");
		bool tube = false;
		Assert.True(RunUntil(() =>
		{
			// tube is OR-ed on every step, so being in the tube at any point counts, even if the
			// rider has left it by the time of the fall.
			tube |= Rider.currentArea == YRWaveArea.TUBE_AREA;
			return Rider.isFalling();
		}, 600, "S"));
		Assert.True(tube);
		Assert.Equal("TOO DEEP", GameObject.Find("Action Alert/Labels/Label - Subtitle").GetComponent<UILabel>().text);
		// The action alert is read at the moment of the fall, but the HUD tube labels are read
		// only after one more frame.
		Run("frames 1");
		Assert.Equal("Too Deep!", Text("GameplayManager/HUD/TubeInfo/Panel/Score"));
		Assert.Equal("0", Text("GameplayManager/HUD/TubeInfo/Panel/TimeBonus"));
	}
}
