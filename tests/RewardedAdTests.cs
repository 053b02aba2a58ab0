/*
 * Walks the new user through input-ads.txt with no network offering a video, then reads the greyed
 * ad buttons, the swapped inactive background and the log line each network leaves.
 */
using UnityEngine;
using Xunit;

// Rewarded ads through AdManager, with no video from any network.
public class RewardedAdTests : ShopTest
{
	[Fact]
	public void AdButtonsShowThemselvesUnavailableAndTheDebugKeysAskEachNetwork()
	{
		Walk("input-ads.txt");

		Assert.Equal(Color.grey, Get<UISprite>(UI + "Skip Bot Wave/Button - Play Ad/Background").color);
		Assert.Contains("[AdManager] Video asked for reward SKIP_BOT_WAVE on placement BOSS", Log.ToString());
		Assert.Contains("[AdManager] No video available from any provider", Log.ToString());
		Assert.Equal(Color.grey, Get<UISprite>(UI + "No More Lives/Button - Watch Advert/Background").color);
		Assert.False(Obj(UI + "No More Lives/Button - VidCoin/Background").activeSelf);
		Assert.True(Obj(UI + "No More Lives/Button - VidCoin/Background - Inactive").activeSelf);
		// Splitting on the text gives one piece more than its matches, so minus one counts two
		// no-video popups.
		Assert.Equal(2, Log.ToString().Split("UILabel.text = common_no_video_title").Length - 1);
		Assert.Contains("[AdManager] No VidCoin video available", Log.ToString());
		Assert.Contains("[AdManager] No AdColony video available", Log.ToString());
		Assert.Contains("[AdManager] No Unity Ads video available", Log.ToString());
		// With no video watched, the lives count reads 20.
		Assert.Equal(20, Profile().GetNbLives());
	}
}
