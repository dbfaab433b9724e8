using UnityEngine;
using Xunit;

public class RunTests
{
	[Fact]
	public void FirstPlayRunsTheTutorialByPickupsToItsFinalMessageAndTheRealRun()
	{
		using var play = new Play();
		play.StartPlay();
		Assert.Equal(Difficulty.basic, GameManager.Instance.difficulty);
		Assert.Contains("STEP 1", play.Look());
		play.Collect(13);
		play.Do("wait 3");
		Assert.Contains("YOU ARE READY", play.Look());
		play.Do("wait 5");
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialPlayed"));
		Assert.False(PlayerStateManager.inTutorial);
		Assert.True(GameManager.pointScoringEnabled);
		Assert.True(play.Reach());
		Assert.Equal(100, GameManager.score);
	}
}
