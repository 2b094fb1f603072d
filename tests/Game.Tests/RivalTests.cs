/*
 * Plays runs through the test host and checks the rivals: the thief leaving and rejoining his
 * track piece, the first rival's leap and cheer in level 0 of every run, the thief in nightmare
 * mode, the two-hit boss fight, a revive during it, the finishing-blow swipes and nightmare mode
 * opening after the win. The helpers build on each other: Playing starts a run, AtTheBoss runs it
 * until level 5 and FinishingBlow plays the cutscene after the win. RunUntil advances the game
 * until its condition holds, within the given seconds.
 */
using System;
using UnityEngine;
using Xunit;
using static TestHost;

public class RivalTests
{
	static Player_Controller Runner => Player_Controller.instance;
	static NimusBattleManager Battle => NimusBattleManager.instance;
	/// <summary>
	/// The boss is the Nimus_Controller on the battle manager's nimus object.
	/// </summary>
	static Nimus_Controller Boss => Battle.nimus.GetComponent<Nimus_Controller>();

	// A returning Sting in armor that takes six hits, running after the intro fly-out.
	static TestHost Playing() => TestHost.Title(("Life_Sting", 6)).Type("click Button_Play", "wait 5");

	// Into the boss level; a test that is not about the fight wins it at once.
	static TestHost AtTheBoss(bool winTheFight)
	{
		TestHost host = Playing();
		RunUntil(host, () => TrackPool.instance.RealLevel == 5);
		// Setting the hit count to 2 ends the fight at once, since two hits win it.
		if (winTheFight) Battle.hitCount = 2;
		return host;
	}

	// Through the finishing-blow cutscene with its two swipes.
	static TestHost FinishingBlow(TestHost host)
	{
		// The runner's state is null once the finishing-blow cutscene has begun; the swipes come
		// after 10 s and after 12 more.
		RunUntil(host, () => Runner.state == null);
		host.Type("wait 10", "swipe down", "wait 12", "swipe up", "wait 6");
		return host;
	}

	[Fact]
	public void TheThiefRunsAheadFromHisPieceAndVanishes()
	{
		TestHost host = Playing();
		// the thief of level 3 or 4, whichever piece the track lays first
		RunUntil(host, () => Array.Exists(GameManager.instance.nimus2_3, t => t.activeInHierarchy));
		GameObject thief = Array.Find(GameManager.instance.nimus2_3, t => t.activeInHierarchy);
		Transform piece = thief.transform.parent;
		Assert.Null(thief.GetComponent<Nimus_Controller>().state);
		// The thief has no state until his start, then runs as Running with his parent piece
		// cleared, and the screen lists him with that state.
		RunUntil(host, () => thief.GetComponent<Nimus_Controller>().state == "Running", seconds: 10);
		Assert.Null(thief.transform.parent);
		Assert.Matches($@"\nrival {thief.name}: \(.+\) state Running\n", host.Screen());
		float ahead = Vector3.Distance(thief.transform.position, Runner.transform.position);
		RunUntil(host, () => !thief.activeSelf, seconds: 15);
		Assert.True(ahead > 1);
		// His distance ahead is taken as he starts running; once hidden he is back under the piece
		// he started on.
		Assert.Equal(piece, thief.transform.parent);
	}

	[Fact]
	public void TheFirstRivalRunsAheadAndVanishesInLevel0OfEveryRun()
	{
		TestHost host = TestHost.Title().Type("click Button_Play");
		Nimus_Controller rival = GameObject.Find("Nimus1").GetComponent<Nimus_Controller>();
		Animation model = rival.GetComponentInChildren<Nimus_Animation>().GetComponent<Animation>();
		Vector3 spawn = rival.transform.position;
		for (int run = 0; run < 2; run++)
		{
			// his leap rises only as high as its speed carries him (v²/2g), then he cheers
			float top = spawn.y;
			RunUntil(host, () => { top = Math.Max(top, rival.transform.position.y); return rival.isCheering; }, seconds: 10);
			// The rise is bounded by v²/2g with jumpHeight used as the take-off speed; for
			// jumpHeight 10 that is 100 / 19.62 ≈ 5.1, plus 0.1 of slack.
			Assert.InRange(top - spawn.y, 0.1f, rival.jumpHeight * rival.jumpHeight / (2 * 9.81f) + 0.1f);
			host.Run(0.1f);
			Assert.True(model["NimusCheer"].enabled);
			RunUntil(host, () => rival.state == "Running" && rival.transform.position.z > Runner.transform.position.z, seconds: 10);
			RunUntil(host, () => !rival.gameObject.activeSelf, seconds: 10);
			Assert.Equal(0, TrackPool.instance.RealLevel);
			// Once hidden he is back at his spawn point, so the second run repeats the same
			// checks.
			Assert.Equal(spawn, rival.transform.position);
			GameOver(Die(host)).Type("click Button_RunAgain");
		}
	}

	[Fact]
	public void InNightmareModeTheThiefOnlyLaughs()
	{
		TestHost host = Playing();
		// Nightmare mode is switched on mid-run, before the track reaches the thief's piece.
		GameManager.instance.nightmareMode = true;
		// through his piece
		RunUntil(host, () => Runner.current_piece.name.EndsWith("_Thief"));
		RunUntil(host, () => !Runner.current_piece.name.EndsWith("_Thief"));
		Assert.DoesNotContain(GameManager.instance.nimus2_3, t => t.activeSelf);
	}

	[Fact]
	public void TheBossFightTakesTwoHitsBetweenBombsAndLasers()
	{
		TestHost host = AtTheBoss(winTheFight: false);
		RunUntil(host, () => Runner.state == "Hub", seconds: 10);
		RunUntil(host, () => Boss.bossFight && Runner.state == "Running", seconds: 10);
		RunUntil(host, () => Battle.hitCount == 1);
		// At the first hit the bomb count is accepted only as at least 6 or as 0.
		Assert.True(Battle.bombTossCount >= 6 || Battle.bombTossCount == 0);
		RunUntil(host, () => Battle.hitCount == 2);
		RunUntil(host, () => TrackPool.instance.RealLevel == 6, seconds: 30);
		Assert.Equal("Running", Runner.state);
	}

	[Fact]
	public void AReviveInTheFightPutsTheBossBackOnTheTrack()
	{
		TestHost host = AtTheBoss(winTheFight: false);
		RunUntil(host, () => Boss.bossFight && Battle.bombTossCount > 0);
		// One life left, so the next hit kills; the loop runs at most 300 steps of 0.1 s, or 30 s,
		// with the host's pilot off.
		Player_Life.instance.lifeCount = 1;
		for (int i = 0; i < 300 && Runner.state != "Dead"; i++) host.Run(0.1f, pilot: false);
		host.Type("wait 2.5", "click Button_GemRevive", "wait 3.5");
		Assert.Equal("Running", Runner.state);
		Assert.Equal("Running", Boss.state);
		Assert.True(Boss.canRun);
		// After the gem revive the boss runs again, with his bomb count back at 0 and within 120
		// units of the runner.
		Assert.Equal(0, Battle.bombTossCount);
		Assert.True(Vector3.Distance(Boss.transform.position, Runner.transform.position) < 120);
	}

	[Fact]
	public void TheFinishingBlowTakesASwipeDownThenUp()
	{
		TestHost host = AtTheBoss(winTheFight: true);
		RunUntil(host, () => Runner.state == null);
		host.Type("wait 10");
		Assert.Contains("sprites: SwipeDown\n", host.Screen());
		// the cutscene's trigger stays off until the runner is back on the track
		Assert.False(CutsceneManager.instance.triggerCutscene.enabled);
		host.Type("swipe up", "wait 1");
		// A swipe up before the swipe down finishes nothing, so the KillNimus pref is still
		// absent.
		Assert.False(PlayerPrefs.HasKey("KillNimus"));
		host.Type("swipe down", "wait 13");
		Assert.Contains("sprites: SwipeUp\n", host.Screen());
		host.Type("swipe up", "wait 6");
		Assert.Equal("KillNimus", PlayerPrefs.GetString("KillNimus"));
		Assert.True(PlayerPrefs.HasKey("NimusKing"));
		Assert.True(Battle.nimusDefeated);
		Assert.Equal("Running", Runner.state);
		Assert.InRange(Runner.running_speed, 40, 41);
		Assert.True(CutsceneManager.instance.triggerCutscene.enabled);
		// tilt steers again
		Transform piece = Runner.current_piece.transform;
		// The runner's sideways offset is measured in the current piece's local x, so one second
		// of tilt must move him over 1 unit across the track.
		float before = piece.InverseTransformPoint(Runner.transform.position).x;
		host.Type("tilt 1", "wait 0.4", "tilt 0");
		Assert.True(piece.InverseTransformPoint(Runner.transform.position).x - before > 1f);
	}

	[Fact]
	public void DefeatingTheBossOpensNightmareMode()
	{
		TestHost host = FinishingBlow(AtTheBoss(winTheFight: true));
		// After the win the run goes on to level 2 with its level-up banner; nightmare mode stays
		// off until the runner reaches the cutscene piece again.
		RunUntil(host, () => TrackPool.instance.RealLevel == 2);
		Assert.Equal(Localization.instance.Get("levelup2"), TestHost.Label("LevelUpBanner"));
		Assert.False(GameManager.instance.nightmareMode);
		// the next time the runner reaches the cutscene piece it opens nightmare mode
		RunUntil(host, () => GameManager.instance.nightmareMode, seconds: 120);
		Assert.True(TrackPool.instance.Levels[4].lastlevel);
		// In nightmare mode level 4 is the last one, and the run goes from it back to level 2
		// without showing the banner.
		RunUntil(host, () => TrackPool.instance.RealLevel == 4, seconds: 120);
		RunUntil(host, () => TrackPool.instance.RealLevel == 2, seconds: 60);
		Assert.False(TestHost.Shown("LevelUpBanner"));
	}
}
