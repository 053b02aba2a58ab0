using System;
using Player;
using UnityEngine;

// Tests of the gameplay level: the Player lays out tests/Scenes/<folder>/start.txt (the level of
// tests/Scenes/game/Bodyboard_Gameplay.txt with the folder's changes) and runs it; the tests reach into
// the engine that the level's launcher starts.
public abstract class GameplayTest : GameTest
{
	protected ScenePlayer Scene;

	protected ScenePlayer StartScene(string folder)
	{
		Scene = Player(folder);
		Scene.Start();
		Scene.Run("frames 2");
		return Scene;
	}

	protected static YREngineController Controller { get { return YREngineController.Instance; } }
	protected static YRGameEngine Engine { get { return Controller.engine; } }
	protected static YRRiderCtrl Rider { get { return Controller.riderCtrl; } }

	protected void Run(params string[] lines)
	{
		foreach (string line in lines)
			Scene.Run(line);
	}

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
