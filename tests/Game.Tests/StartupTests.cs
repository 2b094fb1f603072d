/*
 * Covers the path from launch to the first run: the language prompt, the story captions leading
 * into the game scene, the first-launch defaults, the title buttons for new and returning players,
 * the quit prompt, and choosing a hero under New Game. `Buttons` reads the "buttons:" line of the
 * host's screen text, and `Caption` compares the Story label with its localized text.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartupTests
{
	// The clickable buttons the screen lists, in order.
	internal static string Buttons(TestHost host) =>
		host.Screen().Split('\n').FirstOrDefault(l => l.StartsWith("buttons:"))?.Substring(8).Trim() ?? "";

	static void Caption(string key)
	{
		Assert.Equal(Localization.instance.Get(key), TestHost.Label("Story"));
		// Also rules out the label simply showing the key.
		Assert.NotEqual(key, TestHost.Label("Story"));
	}

	[Fact]
	public void FirstLaunchAsksForTheLanguage()
	{
		// No Language key is saved, so this counts as a first launch.
		TestHost host = new TestHost("game").Type("wait 2");
		Assert.True(TestHost.Shown("LanguagePanel"));
		host.Type("click Button_France", "wait 1");
		Assert.Equal("French", PlayerPrefs.GetString("Language"));
		Assert.False(TestHost.Shown("LanguagePanel"));
		Assert.Equal("Un voleur masqué a dérobé le trésor du roi.", Localization.instance.Get("cutscene2"));
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void StorySlideshowLeadsToTheGame()
	{
		TestHost host = new TestHost("game", ("Language", "English")).Type("wait 1");
		Caption("cutscene2");
		host.Type("click Button_ContinueCutscene", "wait 1.5");
		Caption("cutscene3");
		host.Type("click Button_ContinueCutscene", "wait 1.5");
		Caption("cutscene4");
		host.Type("click Button_ContinueCutscene", "wait 2");
		// Build index 1 is the game scene.
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void GameBootWritesTheFirstLaunchKeysAndTapEndsTheFlyBy()
	{
		TestHost host = TestHost.Game(("Language", "English"));
		// The defaults written on a first boot into the game scene.
		Assert.Equal((0, 5, 1f, 1f, "Protection", 1), (PlayerPrefs.GetInt("CoinTotal"), PlayerPrefs.GetInt("GemTotal"),
			PlayerPrefs.GetFloat("MusicVolume"), PlayerPrefs.GetFloat("SoundVolume"), PlayerPrefs.GetString("RageAbility"), PlayerPrefs.GetInt("pGems")));
		// No buttons are offered until a tap ends the fly-by.
		Assert.Equal("", Buttons(host));
		host.Type("tap", "wait 0.5");
		Assert.Equal("Button_NewGame", Buttons(host));

		// a second launch, by a player who has chosen a hero since
		var saved = PlayerPrefs.All().Select(kv => (kv.Key, kv.Value)).Append(("Sting", (object)1)).Append(("CoinTotal", (object)40)).ToArray();
		host = TestHost.Game(saved).Type("tap", "wait 0.5");
		Assert.Equal(2, PlayerPrefs.GetInt("pGems"));
		Assert.Equal(40, PlayerPrefs.GetInt("CoinTotal"));
		// A player who owns a hero gets Play, Menu and language buttons instead of New Game.
		Assert.Equal("Button_Play Button_Menu Button_SetLocalization", Buttons(host));
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void ARunStartedAfterALongWaitOnTheTitleStartsInLevel0()
	{
		// Nine seconds idle on the title before Play.
		TestHost.Title().Type("wait 9", "click Button_Play", "wait 5");
		Assert.StartsWith("L0_", Player_Controller.instance.current_piece.name);
	}

	[Fact]
	public void EscapeAsksBeforeQuitting()
	{
		TestHost host = TestHost.Title().Type("key escape");
		// Escape opens a quit alert; No keeps the game open, and Yes asks the engine to quit.
		Assert.Contains("[alert] Quit", host.output.ToString());
		host.Type("answer No", "wait 0.5");
		Assert.False(EngineLoop.quitRequested);
		host.Type("key escape", "answer Yes");
		Assert.True(EngineLoop.quitRequested);
	}

	[Fact]
	public void NewGamePicksTheFirstHeroAndStartsTheRun()
	{
		foreach (string hero in new[] { "Sting", "Lioness" })
		{
			TestHost host = TestHost.Game(("Language", "English")).Type("tap", "wait 0.5", "click Button_NewGame", "wait 0.5", "click Button_" + hero);
			// Choosing a hero first asks for confirmation; No goes back to the hero list without
			// saving anything.
			Assert.Equal("Button_YesCharacter Button_NoCharacter", Buttons(host));
			host.Type("click Button_NoCharacter");
			Assert.Equal("Button_Sting Button_Lioness", Buttons(host));
			Assert.False(PlayerPrefs.HasKey(hero));

			host.Type("click Button_" + hero, "click Button_YesCharacter");
			// Yes saves the hero as owned, active and at level 1.
			Assert.Equal((1, hero, 1), (PlayerPrefs.GetInt(hero), PlayerPrefs.GetString("ActivePlayer"), PlayerPrefs.GetInt("Level_" + hero)));
			float t = 0;
			// Polls in half-second steps for at most fourteen seconds; `t` holds the time waited.
			for (; t < 14 && Player_Controller.instance.state != "Running"; t += 0.5f) host.Type("wait 0.5");
			Assert.Equal("Running", Player_Controller.instance.state);
			Assert.True(t > 9, "the run starts after the camera's way out");
			Assert.Empty(EngineLoop.errors);
		}
	}
}
