/*
 * Loads the surf scene, checks that it brings up the surf engine and rider, then takes off and
 * steers with the up arrow, which lowers the rider's Y rotation. It then waits for a fall and for
 * the return to paddling.
 */
using UnityEngine;
using Xunit;

public class SurfRunTests : GameplayTest
{
	[Fact]
	public void SurferTakesOffFromTheBottomRidesAndFallsThenTheEngineResets()
	{
		StartScene("surf");
		Assert.IsType<YRGameEngineSurf>(Engine);
		Assert.IsType<YRRiderCtrlSurf>(Rider);
		Assert.True(AppParams.Instance.surf);
		TakeOff("LeftShift+RightArrow");
		Assert.Equal(YRRiderState.ON_WAVE, Rider.GetState());
		Assert.True(GameObject.Find("Engine/RiderControl").animation.IsPlaying("R_BS_pose_normal"));

		float rotation = Rider.rotationY;
		Run("key UpArrow 20");
		Assert.True(Rider.rotationY < rotation);

		Assert.True(RunUntil(() => Rider.isFalling(), 3000));
		Assert.True(RunUntil(() => Rider.GetState() == YRRiderState.PADDLING, 400));
	}
}
