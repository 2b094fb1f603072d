using System.Linq;
using UnityEngine;
using Xunit;

public class UIRulesTests
{
	[Fact]
	public void GameOverShowsThePanelForTheCase()
	{
		TestHost.Game(TestHost.Returning);
		UIManager ui = UIManager.instance;
		// revive, canShowGem, canGetGem → plain, save-me, count-down, buy-gems
		var cases = new (bool, bool, bool, bool[])[]
		{
			(true, false, false, new[] { false, false, true, false }),
			(false, true, false, new[] { false, true, false, false }),
			(false, false, false, new[] { true, false, false, false }),
			(false, true, true, new[] { false, false, false, true }),
		};
		foreach (var (revive, canShowGem, canGetGem, shown) in cases)
		{
			ui.revive = revive;
			ui.canShowGem = canShowGem;
			ui.canGetGem = canGetGem;
			ui.EnableGameOverUI();
			Assert.True(ui.UIPanels[1].activeSelf);
			Assert.Equal(shown, ui.gameOverPanels.Take(4).Select(p => p.activeSelf).ToArray());
		}
	}

	[Fact]
	public void CountDownResumesAfterThreeRealSeconds()
	{
		TestHost host = TestHost.Game(TestHost.Returning);
		UIManager ui = UIManager.instance;
		Time.timeScale = 0.0001f;
		ui.revive = true;
		ui.EnableGameOverUI();
		ui.StartCoroutine("CountDown");
		Assert.Equal("3", ui.countDownNumber.text);
		host.Type("wait 1.05");
		Assert.Equal("2", ui.countDownNumber.text);
		host.Type("wait 1");
		Assert.Equal("1", ui.countDownNumber.text);
		Assert.Equal(0.0001f, Time.timeScale);
		host.Type("wait 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(ui.revive);
		Assert.False(ui.UIPanels[1].activeSelf);
		Assert.True(ui.pauseButtons[1].activeSelf);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void SetPrefsKeepsSavedValuesAndFillsMissingOnes()
	{
		TestHost.Game(("Language", "English"), ("Damage_Lioness", 3), ("RageMultiplier_Lioness", 2));
		GameManager.instance.activePlayer = "Lioness";
		UIManager.instance.SetPrefs();
		string[] keys = { "CurrentArmor_", "CurrentWeapon_", "Damage_", "Life_", "RageMultiplier_", "Thievery_" };
		Assert.Equal(new[] { 0, 0, 3, 1, 2, 0 }, keys.Select(k => PlayerPrefs.GetInt(k + "Lioness", -1)).ToArray());
		Assert.Equal((3, 2), (Player_Battle.instance.damage, RageManager.instance.rageMultiplier));
	}

	[Fact]
	public void LocalizationAnswersInTheChosenLanguage()
	{
		TestHost.Game(("Language", "Italian"));
		Assert.Equal("Italian", Localization.instance.currentLanguage);
		Assert.Equal("Corri, combatti e riprenditi il tesoro!", Localization.instance.Get("cutscene4"));
		Localization.instance.currentLanguage = "Japanese";
		Assert.Equal("走れ、戦え、宝を取り戻せ！", Localization.instance.Get("cutscene4"));
		Assert.Equal("no_such_key", Localization.instance.Get("no_such_key"));
	}
}
