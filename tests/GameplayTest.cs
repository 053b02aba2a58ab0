using System;
using Player;
using UnityEngine;
using Object = UnityEngine.Object;

// Tests of the gameplay level: the Player lays out tests/Scenes/<folder>/start.txt (the level of
// tests/Scenes/game/Bodyboard_Gameplay.txt with the folder's changes) and runs it; the tests reach into
// the engine that the level's launcher starts.
public abstract class GameplayTest : GameTest
{
	protected ScenePlayer StartScene(string folder)
	{
		Scene = Player(folder);
		Scene.Start();
		Scene.Run("frames 2");
		return Scene;
	}

	// The gameplay level as the game loads it from the world map: a beginner's profile, spot 7 with its mission
	// on the Supersuck wave (a ride of 1000 to do), changed by the action, then the level.
	protected Mission StartLevel(Action<Mission> change = null)
	{
		Scene = Player("game");
		Mission mission = null;
		Host.Call(() =>
		{
			Add<GameManager>("GameManager");
			Singleton<GameManager>.Instance.SetUserProfile(Beginner());
			Spot spot = Add<Spot>("Spot");
			spot.SpotUniqueID = 7;
			spot.Region = Add<RegionMap>("Spot/Region");
			spot.Mission = mission = Add<Mission>("Spot/Mission");
			mission.m_WaveID = "Supersuck";
			mission.m_Challenges.Add(new Challenge { challengeType = YRChallengeType.WAVE_LENGTH, thresholdValue = 1000f });
			Object.DontDestroyOnLoad(spot.gameObject);
			Singleton<GameManager>.Instance.CurrentSpot = spot;
			if (change != null) change(mission);
			Application.LoadLevel(SceneNames.Gameplay);
		});
		Run("frames 2");
		return mission;
	}

	protected static YREngineController Controller { get { return YREngineController.Instance; } }
	protected static YRGameEngine Engine { get { return Controller.engine; } }
	protected static YRRiderCtrl Rider { get { return Controller.riderCtrl; } }

	// Runs frames, holding the keys (`A+B`, or none), until the condition holds; false if it never does.
	protected bool RunUntil(Func<bool> done, int maxFrames, string keys = null)
	{
		for (int i = 0; i < maxFrames; i++)
		{
			if (done()) return true;
			Scene.Run(keys == null ? "frames 1" : "key " + keys);
		}
		return done();
	}

	// A take-off on the wave's open side (the right arrow), then the frames until the rider rides.
	protected void TakeOff(string keys = "RightArrow")
	{
		Run("frames 30", "key " + keys);
		RunUntil(() => Rider.GetState() == YRRiderState.ON_WAVE, 60);
		Run("frames 40");
	}
}
