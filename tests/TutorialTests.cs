using UnityEngine;
using Xunit;

// Tutorials on the world map: the sequences under the TutorialManager, their steps' messages, highlights and
// buttons, the OK and skip buttons, and the profile that marks them read.
public class TutorialTests : MapScreenTest
{
	const string Right = UI + "GUI Tutorial/TOP RIGHT/";
	const string Left = UI + "GUI Tutorial/TOP LEFT/";
	const string Tricks = WMI + "BOTTOM LEFT/Button - Tricks";

	[Fact]
	public void WelcomeTutorialShowsItsStepsHoldsTheOtherButtonsAndRunsOnce()
	{
		Login();
		Assert.Equal("tutorial_world_welcome_1", Text(Right + "Label - Text"));
		Assert.True(Obj(Right + "Button - OK").activeSelf);

		Click(WMI + "BOTTOM LEFT/Button - Keys");
		Assert.Equal("World Map Interface", Top());
		Ok();
		Assert.Equal("tutorial_world_welcome_2", Text(Right + "Label - Text"));
		Ok();

		Assert.False(Obj(Right).activeSelf);
		Assert.Contains("world_welcome", SavedProfile());
		Click(WMI + "BOTTOM LEFT/Button - Keys");
		Assert.Equal("Keys", Top());

		Host.Reset();
		Login();
		Assert.False(Obj(Right).activeSelf);
		Assert.Contains("Won't show again : world_welcome", Log.ToString());
	}

	// A sequence that can't start (here with no steps) is not left under way: the region's spots still answer.
	[Fact]
	public void SequenceThatFailsToStartIsNotLeftUnderWay()
	{
		Walk();
		Run("set Tutorials/region_welcome TutorialSequence TutorialSteps");
		Click(R01 + "Region Pin/Unlocked/Image Button");
		Run("frames 60");
		Assert.Contains("This tutorial has no steps", Log.ToString());

		Click(R01 + "Panel/Spot 1/Unlocked/Image Button");

		Assert.Equal("Location Challenge", Top());
	}

	// The third region with its first spot open: going into it starts the tutorial of the tricks button.
	void IntoTheThirdRegion()
	{
		Profile(user =>
		{
			user.UnlockSpot(2);
			user.UnlockRegion(Enumerations.RegionID.r03_usa_norcal);
			user.UnlockSpot(200);
		});
		Walk();
		Click("World Map/r03_usa_norcal/Region Pin/Unlocked/Image Button");
		Run("frames 60");
		Assert.Equal("tutorial_worldmap_trick_1", Text(Right + "Label - Text"));
	}

	[Fact]
	public void HighlightStepLightsItsButtonUpAndGoesOnOnlyWithIt()
	{
		IntoTheThirdRegion();
		Assert.True(Obj(Tricks + "/Highlight").activeSelf);
		Assert.False(Obj(Right + "Button - OK").activeSelf);
		Click(WMI + "BOTTOM LEFT/Button - Keys");
		Assert.Equal("World Map Interface", Top());

		Click(Tricks);

		Assert.False(Obj(Tricks + "/Highlight").activeSelf);
		Assert.Contains("worldmap_trick", SavedProfile());
		Assert.Equal("Tricks", Top());
		Assert.Equal("tutorial_trick_welcome_1", Text(Left + "Label - Text"));
	}

	// The east coast with its fourth spot open: its challenge starts the tutorial of the stars, on the left.
	void IntoTheFourthSpot()
	{
		Profile(user =>
		{
			user.UnlockSpot(1);
			user.UnlockSpot(2);
			user.UnlockSpot(3);
		});
		Walk();
		Click(R01 + "Region Pin/Unlocked/Image Button");
		Run("frames 60");
		Click(R01 + "Panel/Spot 4/Unlocked/Image Button");
		Assert.Equal("tutorial_challenge_star_1", Text(Left + "Label - Text"));
	}

	[Fact]
	public void SkipsFirstClickMovesTheTutorialOnAndLightsUpItsSecondEndsIt()
	{
		IntoTheFourthSpot();

		Click(Left + "Button - Skip");
		Assert.Equal("tutorial_challenge_star_2", Text(Left + "Label - Text"));
		Assert.Equal(Color.white, Get<UISprite>(Left + "Button - Skip/Background").color);
		Click(Left + "Button - Skip");

		Assert.False(Obj(Left).activeSelf);
		Assert.Contains("challenge_star", SavedProfile());
	}

	[Fact]
	public void StepOfTheLeaderboardIsPassedOver()
	{
		IntoTheFourthSpot();

		Ok("TOP LEFT");
		Ok("TOP LEFT");
		Ok("TOP LEFT");

		Assert.Equal("tutorial_challenge_star_5", Text(Left + "Label - Text"));
		Assert.Contains("tutorial_step_index=4, tutorial_message_key=tutorial_challenge_star_5", Log.ToString());
	}

	[Fact]
	public void TutorialStartedWhenARunEndsShowsOverTheResult()
	{
		Profile(user =>
		{
			user.UnlockSpot(2);
			user.FinishTutorial("challenge_welcome");
		});
		Walk();
		Click(R01 + "Region Pin/Unlocked/Image Button");
		Run("frames 60");
		Click(R01 + "Panel/Spot 1/Unlocked/Image Button");
		Click(UI + "Location Challenge/PRESENTATION/Button - Play");
		Run("frames 60", "key RightArrow", "frames 40", "key Y", "frames 400");
		Assert.Equal(SceneNames.WorldMap, Application.loadedLevelName);

		Assert.Equal("tutorial_challenge_fail_1", Text(Right + "Label - Text"));
		Assert.True(Obj(Right).activeSelf);
		Ok();
		Assert.False(Obj(Right).activeSelf);
		Assert.Contains("challenge_fail", SavedProfile());
	}

	// A new player's first run on the east coast's first spot: the wave's welcome, then a second after the
	// take-off the intro; each stops the run until it is read.
	[Fact]
	public void FirstRunShowsTheWaveWelcomeThenTheIntroAfterTheTakeOffEachPausingTheRun()
	{
		WalkToWorldMap();
		Click(R01 + "Region Pin/Unlocked/Image Button", 60);
		Click(R01 + "Panel/Spot 1/Unlocked/Image Button", 60);
		Click(UI + "Location Challenge/PRESENTATION/Button - Play", 90);
		Assert.Equal("tutorial_wave_welcome_1", Text(Right + "Label - Text"));
		Assert.Equal(0f, AppParams.Instance.engineSpeed);
		Ok();
		Assert.False(Obj(Right).activeSelf);
		Assert.Equal(1f, AppParams.Instance.engineSpeed);

		Run("key RightArrow", "frames 30");
		Assert.False(Obj(Right).activeSelf);
		Run("frames 40");
		Assert.Equal("tutorial_ingame_intro_1", Text(Right + "Label - Text"));
		Assert.Equal(0f, AppParams.Instance.engineSpeed);
		Ok();
		Assert.False(Obj(Right).activeSelf);
		Assert.Equal(1f, AppParams.Instance.engineSpeed);
		Assert.True(Profile().IsTutorialRead("ingame_intro"));
	}
}
