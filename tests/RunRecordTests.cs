/*
 * Checks YRRunLog twice: once from a played run, through its text log and the JSON from
 * GenerateCompleteLog, and once on a log filled by hand, whose entries must come back in order,
 * each with its own content.
 */
using UnityEngine;
using Xunit;

public class RunRecordTests : GameplayTest
{
	[Fact]
	public void RunLogsItsTrickCutbackAndFallAsTextAndJson()
	{
		StartScene("run");
		TakeOff();
		// Twenty frames of riding, the E and R keys giving the forward spin, the left arrow held
		// 60 frames for the cutback, and Y ending the run, which the log records as the fall.
		Run("frames 20", "key E", "frames 1", "key R", "frames 120", "key LeftArrow 60", "frames 60", "key Y", "frames 1");

		YRRun run = Controller.run;
		YRRunLog log = Controller.runLog;
		Assert.True(run.duration > 3f);
		Assert.True(run.totalScore > 0f);
		Assert.Contains("TotalScore : " + run.totalScore, log.log);
		Assert.Contains("Forward Spin", log.log);
		Assert.Contains("Cutback", log.log);
		Assert.Contains("ingame_gameover_txt_gameover", log.log);

		JSONObject json = JSONObject.Create(log.GenerateCompleteLog());
		Assert.Equal(3, json.list.Count);
		Assert.Equal("TRICK", json.list[0].GetField("type").str);
		Assert.Equal("FORWARD_SPIN_BODYBOARD", json.list[0].GetField("content").GetField("TrickName").str);
		Assert.Equal("CUTBACK", json.list[1].GetField("type").str);
		Assert.Equal("FALL", json.list[2].GetField("type").str);
	}

	[Fact]
	public void EachEntryKeepsItsOwnContent()
	{
		YRRunLog log = new YRRunLog();
		log.AddCutbackEntry(100f);
		log.AddFallEntry();
		log.AddCutbackEntry(200f);
		JSONObject json = JSONObject.Create(log.GenerateCompleteLog());
		Assert.Equal("100", json.list[0].GetField("content").GetField("score").str);
		Assert.Equal("TODO", json.list[1].GetField("content").GetField("reason").str);
		Assert.Equal("200", json.list[2].GetField("content").GetField("score").str);
	}
}
