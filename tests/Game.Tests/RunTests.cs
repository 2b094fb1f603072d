/*
 * Runs whole games through TestHost. Each test starts a returning Sting at the title, and
 * `Playing` adds the Play click and the five-second fly-out. It then mixes typed commands, timed
 * `Run` or `RunUntil` stretches, and checks on the live singletons and saved PlayerPrefs. With the
 * pilot on, the runner swipes, jumps, slides and taps as hazards come ahead; with `pilot: false`
 * nothing is answered, which is how deaths and misses are staged. `Die`, `GameOver` and `UntilOn`
 * chain together: a death plays out, the save-me offer is skipped, and new runs start until a
 * chosen piece is laid again.
 */
using System;
using UnityEngine;
using Xunit;
using static TestHost;

public class RunTests
{
	/// <summary>
	/// Re-reads the singleton on every use, so after a new host is built the tests see that host's
	/// runner, not one captured earlier.
	/// </summary>
	static Player_Controller Runner => Player_Controller.instance;

	// A returning Sting, running after the intro fly-out.
	static TestHost Playing(params (string, object)[] prefs) => TestHost.Title(prefs).Type("click Button_Play", "wait 5");

	[Fact]
	public void PlayStartsARunThatScores()
	{
		// 1.2 seconds lands inside the intro, before the runner takes control.
		TestHost host = TestHost.Title().Type("click Button_Play", "wait 1.2");
		Assert.Equal("IntroForward", Runner.state);
		// The returning prefs have no TotalGames key, so 1 means this Play click was counted.
		Assert.Equal(1, Pref("TotalGames"));
		// 1.2 + 4 seconds passes the five seconds `Playing` waits, so the intro is over.
		host.Type("wait 4");
		Assert.Equal("Running", Runner.state);
		// The score is read from its on-screen label; one piloted second must raise it.
		float score = float.Parse(TestHost.Label("ScoreLabel"));
		host.Run(1);
		Assert.True(float.Parse(TestHost.Label("ScoreLabel")) > score);
		// `EngineLoop.errors` collects errors logged while the test ran; none are allowed.
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void ThePilotedRunnerJumpsSlidesTurnsAndChangesLevel()
	{
		// in armor that takes six hits: some layouts lay a blow no jump avoids (a barrier just
		// before a hydra's fire)
		TestHost host = Playing(("Life_Sting", 6));
		// Fifty piloted seconds must reach level 3 and earn the kill, coin, rage and swing counts
		// below.
		host.Run(50);
		Assert.Equal("Running", Runner.state);
		Assert.True(TrackPool.instance.RealLevel >= 3);
		Assert.Equal("SwampRun", PlayerPrefs.GetString("SwampRun"));
		// The key only has to exist; its value is not checked.
		Assert.True(PlayerPrefs.HasKey("SwampKing"));
		Assert.True(StatsManager.instance.killCount > 0);
		Assert.True(CoinManager.instance.coinCount > 0);
		Assert.True(RageManager.instance.rageSlider.sliderValue > 0);
		Assert.True(StatsManager.instance.swingCount > 0);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void AMissedTurnEndsInTheSafetyNet()
	{
		TestHost host = Playing();
		// The condition is checked after each frame, so the loop stops on the first frame a turn
		// piece near its start is current, before the pilot's next step could swipe for it.
		RunUntil(host, () => (Runner.current_piece.type == TriggerState.turnLeft || Runner.current_piece.type == TriggerState.turnRight) && Runner.node <= 1);
		// With the pilot off no swipe comes, so the runner carries on past the turn.
		RunUntil(host, () => Runner.state == "Dead", pilot: false);
		Assert.True(Runner.fall_off_cliff);
		// A fall ends well below the track, under y = -30.
		Assert.True(Runner.transform.position.y < -30);
		// The track is frozen once the runner has gone off it.
		Assert.True(TrackPool.instance.Frozen);
	}

	[Fact]
	public void ATurnMissedOnceIsTakenWhenItsPieceComesRound()
	{
		TestHost host = Playing();
		// The pilot swipes this turn; the piece object is kept so it can be recognised when it is
		// laid again.
		RunUntil(host, () => Runner.current_piece.type == TriggerState.turnLeft || Runner.current_piece.type == TriggerState.turnRight);
		PiecePrefab turn = Runner.current_piece;
		// With the pilot off, the runner is killed by whatever it meets. The save-me offer is then
		// skipped and a new run started.
		GameOver(Die(host)).Type("click Button_RunAgain", "wait 5");
		// The same pooled piece object must come round in a later run (`UntilOn` allows five
		// runs).
		UntilOn(host, turn.transform);
		// The pilot answers the turn this time, and the runner leaves the piece still running.
		RunUntil(host, () => Runner.current_piece != turn);
		Assert.Equal("Running", Runner.state);
	}

	[Fact]
	public void TiltMovesTheRunnerSideways()
	{
		// A float value is saved with the "f" type, so the game reads it as a float.
		TestHost host = Playing(("Sensitivity", 1f));
		// A straight piece near its start, so the sideways move is not mixed up with a turn.
		RunUntil(host, () => Runner.current_piece.type == TriggerState.straight && Runner.node <= 1);
		Transform piece = Runner.current_piece.transform;
		// Local x of the piece is sideways relative to the track, whichever way the piece is
		// heading.
		float before = piece.InverseTransformPoint(Runner.transform.position).x;
		host.Type("tilt 1").Run(0.4f);
		// 0.4 seconds of full tilt must move the runner more than one unit sideways.
		Assert.True(piece.InverseTransformPoint(Runner.transform.position).x - before > 1f);
	}

	[Fact]
	public void AnEnemyNotAttackedStrikesTheRunnerDown()
	{
		TestHost host = Playing();
		RunUntil(host, () => Runner.current_piece.GetComponentInChildren<Enemy>() != null);
		Enemy enemy = Runner.current_piece.GetComponentInChildren<Enemy>();
		// Two seconds with no tap leave the enemy alive to strike.
		host.Run(2, pilot: false);
		Assert.Equal("Dead", Runner.state);
		Assert.Equal(0, StatsManager.instance.killCount);
		Assert.False(enemy.Dead);
	}

	[Fact]
	public void AGoblinKilledOnceIsFoughtAgainWhenItsPieceComesRound()
	{
		// Six lives, so hits taken on the way do not end the run before the kill.
		TestHost host = Playing(("Life_Sting", 6));
		RunUntil(host, () => StatsManager.instance.killCount == 1);
		// The enemy already killed on the current piece is the one that must be fought again.
		FoughtAgain(host, Array.Find(Runner.current_piece.GetComponentsInChildren<Enemy>(), e => e.Dead));
		Assert.Equal(6, Player_Life.instance.lifeCount);
	}

	[Fact]
	public void AGoblinThatHitTheRunnerIsFoughtAgainWhenItsPieceComesRound()
	{
		TestHost host = Playing();
		RunUntil(host, () => Runner.current_piece.GetComponentInChildren<Enemy>() != null);
		Enemy goblin = Runner.current_piece.GetComponentInChildren<Enemy>();
		// The runner dies unpiloted on the goblin's piece, then a new run starts.
		GameOver(Die(host)).Type("click Button_RunAgain", "wait 5");
		FoughtAgain(host, goblin);
	}

	// Plays on until the goblin's piece is retired and laid again, then until it is killed there.
	static void FoughtAgain(TestHost host, Enemy goblin)
	{
		// The goblin's object goes inactive when its piece is retired behind the runner; only then
		// can the piece be laid again.
		RunUntil(host, () => !goblin.gameObject.activeInHierarchy);
		UntilOn(host, goblin.transform.parent);
		// The loop also stops if the piece is retired again, so the assert tells a kill apart from
		// passing it by.
		RunUntil(host, () => goblin.Dead || !goblin.gameObject.activeInHierarchy);
		Assert.True(goblin.Dead);
	}

	[Fact]
	public void GemsRaiseExperienceUntilALevelUp()
	{
		TestHost host = Playing();
		float xp = XPManager.instance.xpSlider.sliderValue;
		host.Run(2);
		// A level-up may reset the bar, so a lower bar value together with a higher level also
		// passes.
		Assert.True(XPManager.instance.xpSlider.sliderValue > xp || XPManager.instance.level > 1);
		host.Run(6);
		// By eight seconds in, the level has been saved as 2 or more.
		Assert.True(PlayerPrefs.GetInt("Level_Sting") >= 2);
		Assert.Equal(XPManager.instance.level.ToString(), TestHost.Label("LevelLabel"));
	}

	[Fact]
	public void AFullRageBarAndADoubleTapFireTheSavedAbility()
	{
		// gems fill the bar: 50 of them at the highest multiplier
		TestHost host = Playing(("RageAbility", "FrenziedBlade"), ("RageMultiplier_Sting", 4), ("GemTotal", 2));
		RunUntil(host, () => RageManager.instance.rageSlider.sliderValue >= 1 && Runner.state == "Running");
		host.Type("tap");
		// A single tap only attacks; the saved ability needs the double tap.
		Assert.False(Runner.frenziedBlade);
		host.Type("doubletap");
		Assert.True(Runner.frenziedBlade);
		// a death ends the drain: after a revive the bar only fills
		Die(host).Type("click Button_GemRevive", "wait 3.5");
		float before = RageManager.instance.rageSlider.sliderValue;
		// Twelve one-second checks: each reading must be no lower than the one before.
		for (int i = 0; i < 12; i++)
		{
			host.Run(1);
			Assert.True(RageManager.instance.rageSlider.sliderValue >= before);
			before = RageManager.instance.rageSlider.sliderValue;
		}
	}

	[Fact]
	public void DeathOffersTheSaveMePanelThenGameOver()
	{
		TestHost host = Die(Playing());
		Assert.True(TestHost.Shown("Button_GemRevive"));
		// The first revive of a run costs two gems.
		Assert.Equal("x2", TestHost.Label("GemCostLabel"));
		// Six seconds without an answer lets the offer lapse into the game-over panel.
		host.Type("wait 6");
		Assert.False(TestHost.Shown("Button_GemRevive"));
		Assert.True(TestHost.Shown("GameOverPanel"));
		Assert.Equal("Idle", Runner.state);
	}

	[Fact]
	public void GemsBuyARevivePricedByTheDeathCount()
	{
		// Five gems: the first revive costs 2 (5 → 3), the second costs 3 (3 → 0), and the third
		// cannot be paid.
		TestHost host = Die(Playing(("GemTotal", 5)));
		host.Type("click Button_GemRevive");
		Assert.Equal(3, Pref("GemTotal"));
		host.Type("wait 3.5");
		Assert.Equal("Running", Runner.state);
		Die(host);
		Assert.Equal("x3", TestHost.Label("GemCostLabel"));
		host.Type("click Button_GemRevive");
		Assert.Equal(0, Pref("GemTotal"));
		Die(host.Type("wait 3.5"));
		host.Type("click Button_GemRevive");
		// An unaffordable revive opens the gem shop and takes nothing.
		Assert.True(TestHost.Shown("BuyGemsPanel"));
		Assert.Equal(0, Pref("GemTotal"));
	}

	[Fact]
	public void ARunAfterARevivedOneCanStillWinTheNoReviveChallenges()
	{
		TestHost host = Die(Playing(("GemTotal", 5)));
		host.Type("click Button_GemRevive", "wait 3.5");
		GameOver(Die(host)).Type("click Button_RunAgain", "wait 5");
		// The revived run did not earn SwampKing.
		Assert.False(PlayerPrefs.HasKey("SwampKing"));
		// The next run reaches level 3 without a revive and earns it.
		RunUntil(host, () => TrackPool.instance.RealLevel == 3);
		Assert.True(PlayerPrefs.HasKey("SwampKing"));
	}

	[Fact]
	public void ADeathOnTheFrameTheRunnerReachesAPieceIsRevived()
	{
		TestHost host = Playing(("GemTotal", 5));
		// `node` 0 is the first frame on a newly reached piece.
		RunUntil(host, () => Runner.node == 0);
		// killed before the piece's first Update, as a contact in the next fixed step would
		Runner.state = "Dead";
		// Starts the death coroutine by name, as the game's own death would.
		Player_Life.instance.StartCoroutine("OnDeath");
		// 2.5 seconds for the offer to show, a paid revive (5 → 3 gems), then 3.5 seconds to run
		// again.
		host.Type("wait 2.5", "click Button_GemRevive", "wait 3.5");
		Assert.Equal(3, Pref("GemTotal"));
		Assert.Equal("Running", Runner.state);
	}

	[Fact]
	public void DecliningTheReviveLeadsToGameOver()
	{
		// With no gems, the revive button opens the gem shop, and Back returns to the same offer.
		TestHost host = Die(Playing(("GemTotal", 0)));
		host.Type("click Button_GemRevive");
		Assert.True(TestHost.Shown("BuyGemsPanel"));
		host.Type("click Button_BackToGameOver");
		Assert.True(TestHost.Shown("Button_GemRevive"));
		GameOver(host);
		Assert.True(TestHost.Shown("Button_RunAgain"));
		Assert.False(TestHost.Shown("Button_GemRevive"));
	}

	[Fact]
	public void GameOverSavesTheRun()
	{
		// MostKills 0 so any kill is a new best; 100 coins are already banked.
		TestHost host = Playing(("MostKills", 0), ("CoinTotal", 100));
		host.Run(30);
		host = GameOver(Die(host));
		// The run's counts are read after game over, once they have been saved.
		int kills = StatsManager.instance.killCount, coins = CoinManager.instance.coinCount, score = ScoreManager.instance.endScore;
		Assert.True(kills > 0 && coins > 0 && score > 0);
		Assert.Equal(kills, Pref("MostKills"));
		// TotalKills had no saved value, so it holds just this run's kills.
		Assert.Equal(kills, Pref("TotalKills"));
		// The run's coins are added to the 100 already banked.
		Assert.Equal(100 + coins, Pref("CoinTotal"));
		Assert.Equal(score, Pref("Score"));
		Assert.Equal(score, Pref("ScoreNR"));
		Assert.Equal(score, Pref("ChallengeScore"));
		Assert.True(Pref("TotalSwings") > 0);
		Assert.Equal(score.ToString(), ScoreManager.instance.scoreLabelGameOverGO.GetComponent<UILabel>().text);
	}

	[Fact]
	public void GameOverLeadsToANewRunOrTheMenu()
	{
		// Three runs are started: from the title, from the menu and by Run Again, so TotalGames
		// ends at 3.
		TestHost host = GameOver(Die(Playing()));
		host.Type("click Button_MenuGameOver");
		Assert.True(TestHost.Shown("Button_Armor"));
		host.Type("click Button_PlayGameFromMenu", "wait 5");
		Assert.Equal("Running", Runner.state);
		GameOver(Die(host)).Type("click Button_RunAgain", "wait 5");
		Assert.Equal("Running", Runner.state);
		Assert.Equal(3, Pref("TotalGames"));
		GameOver(Die(host)).Type("click Button_Upgrade");
		Assert.True(TestHost.Shown("Button_Armor"));
	}

	[Fact]
	public void PauseFreezesTheRunAndResumeCountsDown()
	{
		TestHost host = Playing();
		host.Type("click Button_Pause");
		// Pause slows time to 0.0001 rather than stopping it fully.
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.True(TestHost.Shown("Button_Resume"));
		Vector3 at = Runner.transform.position;
		// While paused the pause button is gone, so the host prints that it found nothing to
		// click.
		host.Type("click Button_Pause", "wait 2");
		Assert.Contains("nothing named Button_Pause", host.output.ToString());
		// Two paused seconds move the runner less than 0.1 units.
		Assert.True(Vector3.Distance(at, Runner.transform.position) < 0.1f);
		host.Type("click Button_Resume", "wait 1");
		// One second into the count-down, its number reads 2.
		Assert.Equal("2", TestHost.Label("CountDownNumber"));
		// leaving the app during the count-down does not open the pause menu over the run that
		// resumes behind it
		host.Type("background", "foreground");
		Assert.False(TestHost.Shown("Button_Resume"));
		// 2.2 more seconds end the count-down and restore full speed.
		host.Type("wait 2.2");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("Running", Runner.state);
		// The escape key pauses as well.
		host.Type("key escape");
		Assert.Equal(0.0001f, Time.timeScale);
		// After the count-down ends, going to the background while running pauses the game.
		host.Type("click Button_Resume", "wait 3.5", "background");
		Assert.Equal(0.0001f, Time.timeScale);
	}

	[Fact]
	public void PauseLeadsToTheMenuOrARestart()
	{
		// 100 banked coins, and fifteen seconds of running collect more.
		TestHost host = Playing(("CoinTotal", 100));
		host.Run(15);
		Assert.True(CoinManager.instance.coinCount > 0);
		// Answering No to the menu prompt closes it and keeps the pause.
		host.Type("click Button_Pause", "click Button_MenuPause", "click Button_NoMenu");
		Assert.False(TestHost.Shown("Button_YesMenu"));
		// No cancels the restart; a second try with Yes starts a new run, the second counted game.
		host.Type("click Button_Restart", "click Button_NoRestart", "click Button_Restart", "click Button_YesRestart", "wait 5");
		Assert.Equal("Running", Runner.state);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(2, Pref("TotalGames"));
		host.Type("click Button_Pause", "click Button_MenuPause", "click Button_YesMenu");
		Assert.True(TestHost.Shown("Button_Armor"));
		// Coins from a run left through the menu are not banked, so the total stays at 100.
		Assert.Equal(100, Pref("CoinTotal"));
		Assert.Equal(1f, Time.timeScale);
		// a restart from a pause in the middle of a rope swing lets go of the rope
		host.Type("click Button_PlayGameFromMenu", "wait 5");
		RunUntil(host, () => Runner.state == "Swing");
		// Pauses 0.4 seconds into a rope swing and restarts from there.
		host.Type("wait 0.4", "click Button_Pause", "click Button_Restart", "click Button_YesRestart", "wait 5");
		Assert.True(Runner.gameObject.activeInHierarchy);
		Assert.Equal("Running", Runner.state);
	}

	[Fact]
	public void ARunStartedAfterQuittingToTheMenuAtALevelsEndStaysOnTheTrack()
	{
		TestHost host = Playing();
		// Plays until the runner is on the level-0 end piece, then quits to the menu and starts
		// again.
		RunUntil(host, () => Runner.current_piece.name == "L0_End");
		host.Type("click Button_Pause", "click Button_MenuPause", "click Button_YesMenu", "click Button_PlayGameFromMenu", "wait 5");
		Assert.Equal("Running", Runner.state);
		Assert.True(Runner.character_controller.isGrounded);
	}

	[Fact]
	public void TheTutorialTeachesStepByStepAndEndsByItself()
	{
		// A null value drops the Tutorial key, which turns the tutorial on.
		TestHost host = Playing(("Tutorial", null));
		Assert.True(GameManager.instance.tutorial);
		Assert.True(TestHost.Shown("Tutorial0"));
		// Four seconds move from the first tutorial card to the second; the attack button skips on
		// to card 5.
		host.Type("wait 4");
		Assert.True(TestHost.Shown("Tutorial1"));
		host.Type("click Button_AttackTutorial");
		Assert.True(TestHost.Shown("Tutorial5"));

		// the tutorial's gems fill a new hero's rage bar
		RunUntil(host, () => TestHost.Shown("Button_RageTutorial"));
		// The rage card holds the game at 0.0001 speed until it is clicked.
		Assert.Equal(0.0001f, Time.timeScale);
		host.Type("click Button_RageTutorial");
		Assert.Equal(1f, Time.timeScale);

		// a death in the tutorial starts the runner again on the same piece
		RunUntil(host, () => Runner.state == "Dead", pilot: false);
		PiecePrefab piece = Runner.current_piece;
		// 2.5 seconds after the death a tutorial card shows. Two more seconds restart the run on
		// the same piece, with no revive offer.
		host.Type("wait 2.5");
		Assert.True(TestHost.Shown("Tutorial10"));
		host.Type("wait 2");
		Assert.Equal("Running", Runner.state);
		Assert.Equal(piece, Runner.current_piece);
		Assert.False(TestHost.Shown("Button_GemRevive"));

		// Thirty piloted seconds finish the tutorial, which saves its key.
		host.Run(30);
		Assert.True(PlayerPrefs.HasKey("Tutorial"));
		Assert.False(GameManager.instance.tutorial);
		// the tutorial's free revives do not raise the price of the first paid one
		Die(host);
		Assert.Equal("x2", TestHost.Label("GemCostLabel"));
	}

	[Fact]
	public void EveryFallInTheTutorialEndsAndPutsTheRunnerBackWithoutTheTurnSwipedInTheFall()
	{
		TestHost host = Playing(("Tutorial", null));
		// Two falls in a row, each ending back in a run.
		for (int fall = 0; fall < 2; fall++)
		{
			// Stops on a left turn near its start, before the pilot swipes.
			RunUntil(host, () => Runner.current_piece.type == TriggerState.turnLeft && Runner.node <= 1);
			// The swipe comes only once `node` has dropped below zero, too late to take the turn.
			RunUntil(host, () => Runner.node < 0, pilot: false);
			host.Type("swipe left");
			RunUntil(host, () => Runner.state == "Dead", pilot: false);
			Assert.True(Runner.fall_off_cliff);
			host.Type("wait 4.5");
			// 4.5 seconds after the fall, the runner is running again.
			Assert.Equal("Running", Runner.state);
		}
	}

	[Fact]
	public void ATutorialRetryAtTheBarrierMeetsItAgain()
	{
		TestHost host = Playing(("Tutorial", null));
		RunUntil(host, () => Runner.state == "Dead", pilot: false);
		// The piece of the first unpiloted death, which the retry must meet again.
		PiecePrefab piece = Runner.current_piece;
		RunUntil(host, () => Runner.state == "Running", pilot: false);
		RunUntil(host, () => Runner.state == "Dead", pilot: false);
		Assert.Equal(piece, Runner.current_piece);
	}

	[Fact]
	public void AnAttackedChestPaysOnce()
	{
		TestHost host = Playing(("Tutorial", null));
		// Stops with the chest less than six units from the runner.
		RunUntil(host, () => Runner.current_piece.GetComponentInChildren<TreasureBox>() is TreasureBox chest
			&& Vector3.Distance(chest.transform.position, Runner.transform.position) < 6);
		// One tap opens the chest for 50 coins, shown on the coin label.
		host.Type("tap", "wait 1.5");
		Assert.Equal(50, CoinManager.instance.coinCount);
		Assert.Equal("50", TestHost.Label("CoinLabel"));
		// A second tap on the opened chest pays nothing more.
		host.Type("tap", "wait 1");
		Assert.Equal(50, CoinManager.instance.coinCount);
	}

	[Fact]
	public void TheScoreMultiplierStepsUpAt100k()
	{
		TestHost host = Playing();
		// 500 points short of 100,000: 0.4 seconds does not close the gap, but 0.6 seconds does.
		ScoreManager.instance.score = 99500;
		host.Run(0.4f);
		Assert.Equal(1, ScoreManager.instance.multiplier);
		host.Run(0.2f);
		Assert.Equal(2, ScoreManager.instance.multiplier);
		float before = ScoreManager.instance.score;
		host.Run(1);
		// At multiplier 2 one second adds about 2,000 points, twice the rate below 100k.
		Assert.InRange(ScoreManager.instance.score - before, 1900, 2100);
		Assert.True(PlayerPrefs.HasKey("Achievement_noHit100k"));
	}

	[Fact]
	public void ABarrierCostsALifeSpikesKillAndProtectionAbsorbsHits()
	{
		TestHost host = Playing(("Life_Sting", 3));
		// `only` limits the run-in to one hazard object; when null, any of type T on the piece is
		// taken.
		void RunInto<T>(T only = null) where T : Component
		{
			// Distance of the hazard ahead, along the runner's facing direction.
			float Ahead(Transform hazard) => Vector3.Dot(hazard.position - Runner.transform.position, Runner.transform.forward);
			// on its piece, on the ground before it (a jump from the piece before may carry over it)
			RunUntil(host, () => Runner.current_piece.GetComponentInChildren<T>() is T h && (only == null || h == only) && Runner.character_controller.isGrounded && Ahead(h.transform) > 5);
			Transform hazard = Runner.current_piece.GetComponentInChildren<T>().transform;
			// on past it, with no jump
			RunUntil(host, () => Ahead(hazard) < -2 || Runner.state != "Running", pilot: false);
		}
		RunInto<DeathObstacle>();
		// A barrier takes one of three lives (3 → 2) and the run goes on.
		Assert.Equal(2, Player_Life.instance.lifeCount);
		Assert.Equal("Running", Runner.state);
		// With protection set, the second barrier costs no life.
		Runner.protection = true;
		RunInto<DeathObstacle>();
		Assert.Equal(2, Player_Life.instance.lifeCount);
		// spikes from a fresh run, with every level of the lap ahead
		host = Playing(("Life_Sting", 3));
		RunInto<KillTrigger>();
		Assert.Equal("Dead", Runner.state);
		// the same spikes kill again in a later run
		KillTrigger spikes = Runner.current_piece.GetComponentInChildren<KillTrigger>();
		GameOver(host.Type("wait 2.5")).Type("click Button_RunAgain", "wait 5");
		// Plays new runs until the spikes' piece is current, then runs into those same spikes.
		UntilOn(host, spikes.transform.parent);
		RunInto(spikes);
		Assert.Equal("Dead", Runner.state);
	}
}
