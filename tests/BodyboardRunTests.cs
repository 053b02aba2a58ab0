using UnityEngine;
using Object = UnityEngine.Object;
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

		float rotation = Rider.rotationY;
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
}

public class GameplayLevelTests : GameplayTest
{
	[Fact]
	public void RunEndsWithTheSpotResultAndTheWorldMap()
	{
		Scene = Player("game");
		Host.Call(() =>
		{
			Add<GameManager>("GameManager");
			Spot spot = Add<Spot>("Spot");
			spot.SpotUniqueID = 7;
			spot.Region = Add<RegionMap>("Spot/Region");
			spot.Mission = Add<Mission>("Spot/Mission");
			spot.Mission.m_WaveID = "Supersuck";
			spot.Mission.ScoreForStar1 = 1;
			spot.Mission.m_Challenges.Add(new Challenge { challengeType = YRChallengeType.WAVE_LENGTH, thresholdValue = 1000f });
			Object.DontDestroyOnLoad(spot.gameObject);
			Singleton<GameManager>.Instance.CurrentSpot = spot;
			Application.LoadLevel(SceneNames.Gameplay);
		});
		Run("frames 2");
		Assert.Equal(SceneNames.Gameplay, Application.loadedLevelName);

		TakeOff();
		Run("key Y", "frames 1");
		SpotResult result = Singleton<GameManager>.Instance.LastSpotResult;
		Assert.Equal(7, result.SpotUniqueID);
		Assert.Equal("FALL", result.ExitReason);
		Assert.True(GameObject.Find("GameplayManager/GameOver").activeSelf);
		Assert.True(RunUntil(() => Application.loadedLevelName == SceneNames.WorldMap, 400));
	}
}
