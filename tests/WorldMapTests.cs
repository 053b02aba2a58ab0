/*
 * Tests reach the world map with WalkToWorldMap, or with a Player input file, and click with the
 * 80-frame Click of WorldMapTest, then read screens, camera positions and the saved profile.
 * ComeBackFrom skips the run itself: it makes the spot's SpotResult inside the host and loads the
 * world map level, so the result tests never enter the gameplay scene. Spot ids start at 0 for
 * Spot 1 and at 100 for the second region's first spot.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The world map (regions, spots, camera, buttons, the location challenge and Play) and the spot results that
// come back from a run.
public class WorldMapTests : WorldMapTest
{
	const string Result = Challenge + "RESULT/";

	// Back from a run on the spot: the result that GameplayManager.StopGameplay hands to the GameManager (the
	// mission's first challenges as given, the other slots done), then the world map level.
	void ComeBackFrom(string spot, int score, params bool[] challenges)
	{
		// Opening the spot first makes it the GameManager's CurrentSpot, whose id and mission the
		// result is built from.
		OpenSpot(R01, spot);
		Host.Call(() =>
		{
			GameManager gm = Singleton<GameManager>.Instance;
			gm.SaveCurrentSpotAndWorldMapState(false);
			SpotResult result = new SpotResult(gm.CurrentSpot.SpotUniqueID);
			result.Score = score;
			// Stars come from the spot's mission for the score given.
			result.Stars = gm.CurrentSpot.Mission.StarsEarned(score);
			// Every slot past the given flags counts as done; for example ComeBackFrom("Spot 1",
			// 1700, false) gives false, true, true, true, true, so only the first challenge fails.
			for (int i = 0; i < 5; i++)
				result.Challenges[i] = i >= challenges.Length || challenges[i];
			gm.SetLastSpotResult(result);
			Application.LoadLevel(SceneNames.WorldMap);
		});
		Run("frames 60");
	}

	// ---- the world map walk ----

	[Fact]
	public void SpotRunInputGoesFromTheBootToTheSpotsResult()
	{
		Scene = Player("game");
		Scene.Start();
		// The asserts read the print lines that this input writes to the log.
		Scene.RunFile(Path.Combine(AppContext.BaseDirectory, "Inputs", "spot-run.txt"));

		string log = Log.ToString();
		Assert.Contains("World Map/r02_caribbean RegionMap.IsLocked = True", log);
		Assert.Contains("Challenge(Clone)/Label - Challenge UILabel.text = Ride the wave for 10s", log);
		Assert.Contains("RESULT/FAILURE GameObject.activeSelf = True", log);
		Assert.Contains("RESULT/SUCCESS GameObject.activeSelf = True", log);
		Assert.Contains("Spot 2/Unlocked GameObject.activeSelf = True", log);
		Assert.Equal(19, Profile().GetNbLives());
		Assert.Equal(2, Profile().GetStarsInSpot(0));
		Assert.True(Profile().GetScoreInSpot(0) >= 1000);
		Assert.True(Profile().IsSpotUnlocked(1));
		Assert.Contains("<SpotResult spot_unique_id=\"0\" score=\"" + Profile().GetScoreInSpot(0) + "\" nb_stars=\"2\" />", SavedProfile());
	}

	// ---- spot results ----

	[Fact]
	public void ReachedMissionKeepsTheBestResultAndAMissedOneCostsALife()
	{
		WalkToWorldMap();
		// 1600 gives 3 stars. The later 700 still shows SUCCESS but no high score badge, and the
		// 1700 with its first challenge failed shows FAILURE; neither replaces 1600 and its 3
		// stars, and the runs end with 18 lives.
		ComeBackFrom("Spot 1", 1600);
		Assert.Equal("1600", Text(Result + "SCORE/Label - Score"));
		// Stars won in the region over the stars it offers.
		Assert.Equal("3 / 45", Text(R01 + "Region Pin/Unlocked/Icon/Label - Stars"));
		Assert.Contains("Won't show again : challenge_success", Log.ToString());
		Click(Result + "Button - Close");
		Assert.Equal("World Map Interface", Top());
		Assert.True(Obj(WMI + "BOTTOM RIGHT/Region Back Button").activeSelf);
		Assert.Null(Singleton<GameManager>.Instance.LastSpotResult);

		ComeBackFrom("Spot 1", 700);
		Assert.True(Obj(Result + "SUCCESS").activeSelf);
		Assert.False(Obj(Result + "SCORE/HIGH SCORE BADGE").activeSelf);
		Click(Result + "Button - Close");
		ComeBackFrom("Spot 1", 1700, false);
		Assert.True(Obj(Result + "FAILURE").activeSelf);
		Click(Result + "Button - Close");
		ComeBackFrom("Spot 1", 400);

		Assert.Equal(1600, Profile().GetScoreInSpot(0));
		Assert.Equal(3, Profile().GetStarsInSpot(0));
		Assert.Equal(18, Profile().GetNbLives());
		Assert.Contains("Won't show again : challenge_fail", Log.ToString());
	}

	[Fact]
	public void LastSpotOfARegionOpensTheNextRegionOnce()
	{
		// Unlocking id 14 opens Spot 15, the region's last spot, so that finishing it unlocks
		// r02_caribbean and its first spot, id 100.
		Profile(user => user.UnlockSpot(14));
		WalkToWorldMap();

		ComeBackFrom("Spot 15", 2000);
		Assert.True(Profile().IsRegionUnlocked(Enumerations.RegionID.r02_caribbean));
		Assert.True(Profile().IsSpotUnlocked(100));
		Assert.False(Get<RegionMap>(R02.TrimEnd('/')).IsLocked);
		Assert.Equal("regionmap_popup_newregion_title", PopupTitle());
		// The new-region popup waits on the screen stack under the result.
		Assert.True(Singleton<UIController>.Instance.StackContainsScreen(Get<UIScreen>(UI + "Popup")));

		Click(Result + "Button - Close");
		Assert.Contains("Won't show again : region_lastspot", Log.ToString());
		Click(UI + "Popup/Buttons/Button - 2");
		// A second finish of Spot 15 leaves no popup on the stack: the next region opens only
		// once.
		ComeBackFrom("Spot 15", 2000);
		Assert.False(Singleton<UIController>.Instance.StackContainsScreen(Get<UIScreen>(UI + "Popup")));
	}

	[Fact]
	public void ChallengeAndResultExitsClearTheRunAndGoOn()
	{
		Profile(user => user.RemoveLives(1));
		WalkToWorldMap();
		ComeBackFrom("Spot 1", 1200);

		Click(Result + "SUCCESS/Button - Next Spot");
		Assert.Equal("World Map Interface", Top());
		Assert.Null(Singleton<GameManager>.Instance.LastSpotResult);
		// Next Spot moves the camera to x 160, the spot that the arrows test also reaches at 160.
		Assert.Equal(160f, Camera.main.transform.position.x);
		Assert.Contains("Won't show again : region_lives", Log.ToString());

		Click(R01 + "Panel/Spot 1/Unlocked/Button - Challenge");
		Assert.Equal("1", Text(Challenge + "Label - Level Number"));
		Click(Challenge + "PRESENTATION/Button - Close");
		Assert.Equal("World Map Interface", Top());
		Assert.False(Obj(UI + "Location Challenge").activeSelf);
	}

	// ---- the map ----

	[Fact]
	public void LockedRegionAndSpotAnswerWithTheirPopUps()
	{
		WalkToWorldMap();

		Click(R02 + "Region Pin/Overlay");
		Assert.Equal(R02.TrimEnd('/'), "World Map/" + UICameraAnimator.Instance.CurrentRegion.name);
		Assert.True(Obj(R02 + "Region Pin/Locked").activeSelf);
		Click(R02 + "Region Pin/Locked/Image Button");
		Assert.Equal("Popup", Top());
		Assert.Equal("worldmap_popup_locked_title", PopupTitle());
		Click(UI + "Popup/Buttons/Button - 2");

		// The first click on an overlay selects its region, as the click on R02 shows; a second
		// one comes before Spot 3's locked button is clicked.
		Click(R01 + "Region Pin/Overlay");
		Click(R01 + "Region Pin/Overlay");
		Click(R01 + "Panel/Spot 3/Locked/Image Button");
		Assert.Equal("regionmap_popup_locked_title", PopupTitle());
		Assert.Equal(240f, Camera.main.transform.position.x);
	}

	[Fact]
	public void ArrowsStepThroughRegionsOnTheMapAndThroughSpotsInARegion()
	{
		WalkToWorldMap();
		const string Arrows = WMI + "BOTTOM LEFT/";

		Click(Arrows + "Button - Next");
		Click(Arrows + "Button - Next");
		Click(Arrows + "Button - Next");
		Assert.Equal(Enumerations.RegionID.r03_usa_norcal, UICameraAnimator.Instance.CurrentRegion.RegionUniqueID);
		Click(Arrows + "Button - Previous");
		Assert.Equal(Enumerations.RegionID.r02_caribbean, UICameraAnimator.Instance.CurrentRegion.RegionUniqueID);
		Assert.True(UICameraAnimator.Instance.CurrentRegion.IsSelected);

		Click(Arrows + "Button - Previous");
		Click(R01 + "Region Pin/Unlocked/Image Button");
		Assert.True(UICameraAnimator.Instance.InRegionMap);
		Assert.False(Obj(R01 + "Region Pin").activeSelf);
		Click(Arrows + "Button - Next");
		Click(Arrows + "Button - Next");
		Assert.Equal(240f, Camera.main.transform.position.x);
		Click(Arrows + "Button - Previous");
		Assert.Equal(160f, Camera.main.transform.position.x);

		Click(WMI + "BOTTOM RIGHT/Region Back Button");
		Assert.False(UICameraAnimator.Instance.InRegionMap);
		Assert.True(Obj(R01 + "Region Pin").activeSelf);
		Assert.False(Obj(R01 + "Panel/Spot 1").activeSelf);
		Assert.False(Obj(WMI + "BOTTOM RIGHT/Region Back Button").activeSelf);
	}

	[Fact]
	public void ScrollAndDragOnTheMapZoomAndPanTheCameraInsideTheMap()
	{
		WalkToWorldMap();
		Camera camera = Camera.main;
		float x = camera.transform.position.x;

		// A scroll of 10 sets the size to 1400 and a drag of -100 moves the camera right.
		Run("send \"" + R02 + "Region Pin/Overlay\" OnScroll 10", "send \"" + R02 + "Region Pin/Overlay\" OnDrag -100,0", "frames 1");
		Assert.Equal(1400f, camera.orthographicSize);
		Assert.True(camera.transform.position.x > x);

		// The size is still 1400 after a scroll of -100, and a drag of -5000 leaves y at 400.
		Run("send \"" + R02 + "Region Pin/Overlay\" OnScroll -100", "send \"" + R02 + "Region Pin/Overlay\" OnDrag 0,-5000");
		Assert.Equal(1400f, camera.orthographicSize);
		Assert.Equal(400f, camera.transform.position.y);
	}

	[Fact]
	public void CompetitionSpotWithNoMissionReadsItsSettingsFromJson()
	{
		WalkToWorldMap();
		FullCompetition boss = Get<FullCompetition>(R02 + "Panel/Spot Competition");
		// With its Mission removed and nulled, the spot takes ScoreFor10 (20000) into
		// scoreForMaxPoints and WaveFrequency (600) into timeBetweenWaves from the JSON.
		Host.Call(() =>
		{
			UnityEngine.Object.DestroyImmediate(boss.GetComponent<Mission>());
			boss.Mission = null;
			boss.InitFromJson(JSONObject.Create("{\"SpotGOName\": \"Spot Competition\", \"Position\": {\"x\": 640, \"y\": 160}, \"PositionReal\": {\"x\": 640, \"y\": 160}, \"ScoreFor10\": 20000, \"WaveFrequency\": 600}"), new WorldmapImportHelper());
		});
		Assert.Equal(20000f, boss.scoreForMaxPoints);
		Assert.Equal(600, boss.timeBetweenWaves);
	}

	[Fact]
	public void PlayChecksTheLivesThenLoadsTheSpotsWave()
	{
		WalkToWorldMap();
		OpenSpot(R01, "Spot 1");
		// Removing 20 lives sends Play to No More Lives and keeps the world map level; after one
		// life is added and that screen popped, Play loads the gameplay level with the spot's
		// wave, within 90 frames.
		Host.Call(() => Profile().RemoveLives(20));
		Click(Challenge + "PRESENTATION/Button - Play");
		Assert.Equal("No More Lives", Top());
		Assert.Equal(SceneNames.WorldMap, Application.loadedLevelName);

		Host.Call(() => Profile().AddLives(1));
		Host.Call(() => Get<UIScreen>(UI + "No More Lives").PopScreen());
		Click(Challenge + "PRESENTATION/Button - Play", 90);
		Assert.Equal(SceneNames.Gameplay, Application.loadedLevelName);
		Assert.Equal("Supersuck", GameplayManager.Instance.GetWaveIDFromSelectedSpot());
	}
}
