using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static GameRun;

/// Play in the ActionPhase scene, from the start command: endless mode with the starter car.
/// The engine seeds Random the same way at every start, so a script plays the same game each time.
public class PlayTests
{
	internal const string Endless = "wait 3\nclick MainMenu.OnNewGameBtnClicked\nclick MenuSelectGameMode.OnEndlessModeClicked\nclick MenuEndlessGarageController.OnBuyButtonClicked\n";
	const string ToGameOver = "wait 250\n";

	static int Score(string output)
	{
		return int.Parse(Regex.Match(Menu(output, "IngameHUDMenuController"), "ScoreText: (\\d+)").Groups[1].Value);
	}

	[Fact]
	public void HudShowsThePlayAndPauseStopsIt()
	{
		string output = Run(Endless + "wait 10\nshow\nclick IngameHUDMenuController.OnPauseButtonClicked\nwait 5\nshow\n"
			+ "click IngameMainMenuController.OnBackButtonClicked\nwait 2\nshow\nquit\n", NewDataDir(Ann));
		string[] times = Regex.Matches(output, "GameTime: (\\S+)").Select(m => m.Groups[1].Value).ToArray();
		Assert.Equal(new[] { "00:09", "00:11" }, times);
		Assert.Contains("scene: ActionPhase\nmenu: IngameMainMenuController", output);
		Assert.Contains("NukeText: 0", Menu(output, "IngameHUDMenuController"));
	}

	[Fact]
	public void ThePlayersGunsKillEnemiesForScore()
	{
		string idle = Run(Endless + "wait 10\nwait 30\nshow\nquit\n", NewDataDir(Ann));
		string shooting = Run(Endless + "wait 10\nclick VehicleStandardInput.OnShoot\nwait 30\nshow\nquit\n", NewDataDir(Ann));
		Assert.Equal(0, Score(idle));
		Assert.True(Score(shooting) > 0, shooting);

		// Each of the first level's two waves plays once, then the next level's background loads.
		string[] steps = Regex.Matches(idle, "Start CreateWaveEnemy|Load Background").Select(m => m.Value).ToArray();
		Assert.Equal(new[] { "Start CreateWaveEnemy", "Start CreateWaveEnemy", "Load Background" }, steps.Take(3));
	}

	[Fact]
	public void APlaneShotDownScoresOnceThoughItsWreckThenHitsTheGround()
	{
		// With the guns raised, a plane is shot down about 16 s after the shooting starts and its
		// wreck hits the ground a second later.
		string output = Run(Endless + "wait 10\nset ETCJoystick.axisY.axisValue 0.3\nclick VehicleStandardInput.OnMoveCanon\nclick VehicleStandardInput.OnShoot\n"
			+ "wait 17\nshow\nwait 3\nshow\nquit\n", NewDataDir(Ann));
		string[] scores = Regex.Matches(output, "ScoreText: (\\d+)").Select(m => m.Groups[1].Value).ToArray();
		Assert.NotEqual("0", scores[0]);
		Assert.Equal(scores[0], scores[1]);
	}

	[Fact]
	public void TheNukeKillsTheEnemiesOnTheRoad()
	{
		// A Nuke pickup drops one lane left of the car about 95 s into the run.
		string pickup = Endless + "wait 12\nclick VehicleStandardInput.OnShoot\nwait 80\nclick VehicleStandardInput.OnWheelLeft\nwait 4\n";
		string kept = Run(pickup + "wait 6\nshow\nquit\n", NewDataDir(Ann));
		string fired = Run(pickup + "click IngameHUDMenuController.OnNukeClicked\nwait 6\nshow\nquit\n", NewDataDir(Ann));
		Assert.Contains("NukeText: 1", Menu(kept, "IngameHUDMenuController"));
		Assert.Contains("NukeText: 0", Menu(fired, "IngameHUDMenuController"));
		Assert.True(Score(fired) > Score(kept), fired);
	}

	[Fact]
	public void APickupTurnsTheCarIntoTheMonsterTruckWithItsTimer()
	{
		string output = Run(Endless + "wait 61\nclick VehicleStandardInput.OnWheelLeft\nwait 5\nshow\nwait 30\nshow\nquit\n", NewDataDir(Ann));
		Assert.Contains("effectText: Monster Truck", output);
		Assert.Contains("effectText: \n", Menu(output, "IngameHUDMenuController"));
	}

	[Fact]
	public void GameOverUploadsTheBestTimeAndEveryThirdPlayShowsTheFullScreenAd()
	{
		string output = Run(Endless + ToGameOver + "show\nclick IngameGameOverController.OnShareFaceBookButtonClicked\n"
			+ "click IngameGameOverController.OnRetryButtonClicked\n" + ToGameOver + "click IngameGameOverController.OnRetryButtonClicked\n" + ToGameOver + "quit\n", NewDataDir(Ann));
		string over = Menu(output, "IngameGameOverController");
		Match best = Regex.Match(over, "highScoreText: (\\d+):(\\d+)");
		Assert.Contains("\"ModeID\":2,\"Score\":" + (int.Parse(best.Groups[1].Value) * 60 + int.Parse(best.Groups[2].Value)) + "}", output);
		Assert.Contains("would post to FACEBOOK", output);
		Assert.Single(Regex.Matches(output, "interstitial .* shown full screen"));
		Assert.True(output.IndexOf("shown full screen") > output.LastIndexOf("Start Game"));
	}

	[Fact]
	public void HighScoreListShowsTheServersScoresForTheModePlayed()
	{
		string output = Run(Endless + ToGameOver + "click IngameGameOverController.OnMainMenuButtonClicked\nwait 3\nclick MainMenu.OnHighScoreBtnClicked\nwait 2\nshow\nquit\n", NewDataDir(Ann));
		Assert.Contains("getTopHighScoreWithModeID/2", output);
		Assert.Matches("Name: Ann\n  score: \\d\\d:\\d\\d\\(s\\)", Menu(output, "MenuHighScoreController"));
	}
}
