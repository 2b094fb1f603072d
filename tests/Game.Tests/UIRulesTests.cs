/*
 * Checks the game-over screen: for each mix of revive and gem flags, panel 1 opens and exactly one
 * of the first four game-over panels shows.
 */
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
		// The cases share one UIManager, so all three flags are reset before each call.
		foreach (var (revive, canShowGem, canGetGem, shown) in cases)
		{
			ui.revive = revive;
			ui.canShowGem = canShowGem;
			ui.canGetGem = canGetGem;
			ui.EnableGameOverUI();
			Assert.True(ui.UIPanels[1].activeSelf);
			// For example, canShowGem with canGetGem expects buy-gems, not save-me.
			Assert.Equal(shown, ui.gameOverPanels.Take(4).Select(p => p.activeSelf).ToArray());
		}
	}
}
