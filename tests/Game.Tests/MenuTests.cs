/*
 * Checks the title and menu screens through the test host. Each test starts the game with saved
 * prefs seeded as key and value pairs, types click, wait and slide commands, and then checks which
 * panels are shown, label texts, PlayerPrefs values and the engine's error list. The tests cover
 * switching screens, spending coins on armor, confirming abilities, the stats page, the option
 * sliders, language choice, challenge rewards, character choice and the store pages.
 */
using UnityEngine;
using Xunit;
using static TestHost;

public class MenuTests
{
	/// <summary>
	/// Gives the names of the visible buttons joined by spaces, as the exact match against the
	/// hub's three buttons shows.
	/// </summary>
	static string Buttons(TestHost host) => StartupTests.Buttons(host);

	[Fact]
	public void MenuAndHomeSwitchBetweenTitleAndHub()
	{
		TestHost host = Menu(("CoinTotal", 120));
		Assert.False(TestHost.Shown("MainUI"));
		Assert.Contains("Button_Armor", Buttons(host));
		Assert.Equal("120", TestHost.Label("WalletCoins"));
		host.Type("click Button_Home");
		Assert.False(TestHost.Shown("MenuUI"));
		Assert.Equal("Button_Play Button_Menu Button_SetLocalization", Buttons(host));
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void ArmorUpgradeSpendsCoinsOrOpensTheStore()
	{
		// The price label reads coins over cost, here 600/250; confirming and waiting 1.5 s takes
		// the cost, so 600 − 250 = 350 coins are left, and Sting's armor level, life and rage
		// multiplier become 1, 1 and 2.
		TestHost host = Menu(("CoinTotal", 600)).Type("click Button_Armor", "click Button_UpgradeArmor");
		Assert.Equal("600/250", TestHost.Label("ArmorPrice"));
		host.Type("click Button_UpgradeArmorYes", "wait 1.5");
		Assert.Equal((350, 1, 1, 2), (PlayerPrefs.GetInt("CoinTotal"), PlayerPrefs.GetInt("Armor0Level_Sting"),
			PlayerPrefs.GetInt("Life_Sting"), PlayerPrefs.GetInt("RageMultiplier_Sting")));
		Assert.Equal("350", TestHost.Label("WalletCoins"));
		Assert.False(TestHost.Shown("ArmorUpgradePopup"));
		host.Type("click Button_BackArmor");
		Assert.True(TestHost.Shown("MenuUI"));

		// With 100 coins, below the 250 cost, confirming opens the store instead, and neither the
		// coins nor the armor level key are written.
		host = Menu(("CoinTotal", 100)).Type("click Button_Armor", "click Button_UpgradeArmor", "click Button_UpgradeArmorYes");
		Assert.True(TestHost.Shown("StorePage"));
		Assert.False(TestHost.Shown("ArmorUI"));
		Assert.Equal(100, PlayerPrefs.GetInt("CoinTotal"));
		Assert.False(PlayerPrefs.HasKey("Armor0Level_Sting"));
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void WeaponsScreenShowsTheEquippedWeapon()
	{
		// Seeding weapon index 2 makes that weapon the equipped one, so its name and stats are
		// listed and only its preview model is shown.
		TestHost host = Menu(("CurrentWeapon_Sting", 2)).Type("click Button_Weapons");
		Assert.Equal(("Flame Sword", "2", "1", "Equipped"), (TestHost.Label("WeaponName"), TestHost.Label("WeaponDamage"),
			TestHost.Label("WeaponThievery"), TestHost.Label("WeaponCaption")));
		Assert.True(TestHost.Shown("WeaponPreview2"));
		Assert.False(TestHost.Shown("WeaponPreview0"));
		host.Type("click Button_BackWeapons");
		Assert.True(TestHost.Shown("MenuUI"));
		Assert.False(TestHost.Shown("WeaponsUI"));
	}

	[Fact]
	public void AbilityChoiceIsSavedOnlyWhenConfirmed()
	{
		// Picking an ability only opens a yes/no prompt, so those two buttons are the only ones
		// visible.
		TestHost host = Menu().Type("click Button_Abilities", "click FrenziedBlade");
		Assert.Equal("Button_YesAbility Button_NoAbility", Buttons(host));
		host.Type("click Button_YesAbility", "wait 1.5");
		Assert.Equal("FrenziedBlade", PlayerPrefs.GetString("RageAbility"));
		Assert.Equal(("Selected", "Select"), (TestHost.Label("FrenziedBladeState"), TestHost.Label("ProtectionState")));

		// Declining keeps the saved ability unchanged and leaves the declined ability unselected
		// and still offered.
		host.Type("click SwiftRunner", "click Button_NoAbility");
		Assert.Equal("FrenziedBlade", PlayerPrefs.GetString("RageAbility"));
		Assert.Equal("Select", TestHost.Label("SwiftRunnerState"));
		Assert.Contains("SwiftRunner", Buttons(host));
		host.Type("click Button_BackAbilities");
		Assert.True(TestHost.Shown("MenuUI"));
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void StatsShowTheSavedStatistics()
	{
		Menu(("Score", 1200), ("ScoreNR", 800), ("MostCoins", 55), ("TotalCoinsStat", 900), ("MostKills", 7), ("TotalKills", 40),
			("TotalGames", 12), ("TotalSwings", 3)).Type("click Button_Stats");
		string[] names = { "BestScore", "BestScoreNoRevive", "MostCoins", "TotalCoins", "MostKills", "TotalKills", "GamesPlayed", "RopeSwings" };
		// The names and the expected values line up index by index with the stats seeded above,
		// for example MostKills 7 shown on the MostKills label.
		Assert.Equal(new[] { "1200", "800", "55", "900", "7", "40", "12", "3" }, System.Array.ConvertAll(names, TestHost.Label));
	}

	[Fact]
	public void OptionsLoadAndSaveTheSliders()
	{
		TestHost host = Menu(("Sensitivity", 0.3f), ("MusicVolume", 0.4f), ("SoundVolume", 0.7f)).Type("click Button_Options");
		// The sliders start at the seeded values; moving only the music slider to 0.2 and going
		// back saves all three, leaving the other two as seeded.
		Assert.Contains("OptionsMain/SensitivitySlider: 0.3\n  OptionsMain/MusicSlider: 0.4\n  OptionsMain/SoundSlider: 0.7\n", host.Screen());
		host.Type("slide MusicSlider 0.2", "click Button_BackOptions");
		Assert.Equal((0.3f, 0.2f, 0.7f), (PlayerPrefs.GetFloat("Sensitivity"), PlayerPrefs.GetFloat("MusicVolume"), PlayerPrefs.GetFloat("SoundVolume")));
		Assert.True(TestHost.Shown("MenuUI"));
	}

	[Fact]
	public void LanguageCanBeChangedFromTheTitle()
	{
		// Title starts on the title screen rather than in the menu, so the language button is
		// reachable.
		TestHost host = TestHost.Title().Type("click Button_SetLocalization");
		Assert.True(TestHost.Shown("LanguagePanel"));
		host.Type("click Button_Germany", "wait 1");
		Assert.Equal("German", PlayerPrefs.GetString("Language"));
		Assert.Equal("germany_square_icon_64", TestHost.Find<UISprite>("LanguageIcon").spriteName);
		// Choosing German switches the localization table, checked here against one German string.
		Assert.Equal("Lauf, kämpfe und hol dir den Schatz zurück!", Localization.instance.Get("cutscene4"));
		host.Type("click Button_CancelLocalization");
		Assert.False(TestHost.Shown("LanguagePanel"));
		Assert.Contains("Button_Play", Buttons(host));
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void TheTitleShowsTheSavedLanguagesFlag()
	{
		// On start the title's flag sprite follows the saved Language pref.
		Assert.Contains(" germany_square_icon_64", TestHost.Title(("Language", "German")).Screen());
	}

	[Fact]
	public void FinishedChallengePaysOnce()
	{
		// A ChallengeScore of 10000000 leaves the challenge finished and ready to collect; its 250
		// reward gives 100 + 250 = 350 coins and a lifetime TotalCoinsStat of 0 + 250 = 250.
		TestHost host = Menu(("CoinTotal", 100), ("ChallengeScore", 10000000)).Type("click Button_Challenges");
		Assert.Contains("Button_Collect/Label: Collect\n", host.Screen());
		host.Type("click Button_Collect", "wait 1.5");
		Assert.Contains("Button_Collect/Label: Collected", host.Screen());
		Assert.Equal((350, 250), (PlayerPrefs.GetInt("CoinTotal"), PlayerPrefs.GetInt("TotalCoinsStat")));
		Assert.Equal("350", TestHost.Label("WalletCoins"));
		host.Type("click Button_Collect", "wait 1.5");
		// A second Collect pays nothing, so both totals stay at 350 and 250.
		Assert.Equal((350, 250), (PlayerPrefs.GetInt("CoinTotal"), PlayerPrefs.GetInt("TotalCoinsStat")));
		// the lifetime stat shows the reward and keeps it through a run's game over
		host.Type("click Button_BackChallenges", "click Button_Stats");
		Assert.Equal("250", TestHost.Label("TotalCoins"));
		// After a run ends in game over, the lifetime stat must equal the reward plus the coins
		// picked up in that run, so saving the run's stats keeps the reward.
		GameOver(Die(host.Type("click Button_BackStats", "click Button_PlayGameFromMenu", "wait 5")));
		Assert.Equal(250 + CoinManager.instance.coinCount, PlayerPrefs.GetInt("TotalCoinsStat"));
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void RewardsCollectedQuicklyOrLeftMidCountAreAllKept()
	{
		// challenges 1 and 2 pay 250 coins each, challenge 3 five gems
		TestHost host = Menu(("CoinTotal", 100), ("GemTotal", 5), ("ChallengeScore", 10000000), ("TotalKills", 1000), ("TotalGames", 1000));
		// The second challenge is collected only 0.2 s after the first, during its count, and both
		// still pay: 100 + 250 + 250 = 600, both in the pref and in the coin manager.
		host.Type("click Button_Challenges", "click Button_Collect", "wait 0.2", "click Button_Collect", "wait 1.5");
		Assert.Equal((600, 600), (Pref("CoinTotal"), CoinManager.instance.coinTotal));
		// Leaving the page right after the third Collect still adds its five gems: 5 + 5 = 10.
		host.Type("click Button_Collect", "click Button_BackChallenges", "wait 1.5");
		Assert.Equal((10, 10), (Pref("GemTotal"), CoinManager.instance.gemCount));
	}

	[Fact]
	public void CharacterSelectTakesAnOwnedHeroAndSendsALockedOneToTheStore()
	{
		// Seeding Lioness as 1 marks her owned; one move right, with 1.2 s for the slide, shows
		// her with a Choose button, and choosing saves her as ActivePlayer and sets her Life pref
		// to 1.
		TestHost host = Menu(("Lioness", 1)).Type("click Button_Characters", "click Button_MoveCharacterRight", "wait 1.2");
		Assert.Equal(("Lioness", "Choose"), (TestHost.Label("CharacterTitle"), TestHost.Label("CharacterSelectLabel")));
		host.Type("click Button_SelectCharacter");
		Assert.Equal(("Lioness", "Lioness"), (PlayerPrefs.GetString("ActivePlayer"), GameManager.instance.activePlayer));
		Assert.Equal(1, PlayerPrefs.GetInt("Life_Lioness"));

		// Without that key the same hero shows Unlock and a lock; choosing opens the store and
		// Sting stays the active player.
		host = Menu().Type("click Button_Characters", "click Button_MoveCharacterRight", "wait 1.2");
		Assert.Equal(("Lioness", "Unlock"), (TestHost.Label("CharacterTitle"), TestHost.Label("CharacterSelectLabel")));
		Assert.True(TestHost.Shown("Lock"));
		host.Type("click Button_SelectCharacter");
		Assert.True(TestHost.Shown("StorePage"));
		Assert.False(TestHost.Shown("CharactersUI"));
		Assert.Equal("Sting", PlayerPrefs.GetString("ActivePlayer"));
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void StorePagesOpenAndClose()
	{
		TestHost host = Menu(("CoinTotal", 75)).Type("click Button_Store");
		Assert.True(TestHost.Shown("StorePage"));
		Assert.False(TestHost.Shown("MenuUI"));
		Assert.Equal("75", TestHost.Label("WalletCoins"));
		// Buying the gem pack fails in this host, and the failure page replaces the store until
		// its back button is pressed.
		host.Type("click Item_gem5", "wait 0.1");
		Assert.Equal("Purchase Failed", TestHost.Label("PurchaseTitle"));
		Assert.False(TestHost.Shown("StorePage"));
		host.Type("click Button_BackPurchase");
		Assert.True(TestHost.Shown("StorePage"));
		Assert.False(TestHost.Shown("PurchaseMessagePage"));
		host.Type("click Button_Shop");
		Assert.True(TestHost.Shown("StorePage"));
		Assert.False(TestHost.Shown("OffersPage"));
		host.Type("click Button_BackStore");
		Assert.False(TestHost.Shown("StoreUI"));
		Assert.True(TestHost.Shown("MenuUI"));
		Assert.Empty(EngineLoop.errors);
	}
}
