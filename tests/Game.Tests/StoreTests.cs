/*
 * Tests the store and offers from a returning Sting in the menu hub. `Buy` clicks an item, has
 * `GoogleIABManager` pay the pending purchase, expects the success title, then backs out. The
 * checks confirm that saved totals, CoinManager's counts and the wallet labels agree after
 * purchases, rewarded videos, likes and follows, ads and challenge rewards. `Printed` returns only
 * the host output written after a recorded length.
 */
using Prime31;
using UnityEngine;
using Xunit;
using static TestHost;

public class StoreTests
{
	static TestHost Store(params (string, object)[] prefs) => Menu(prefs).Type("click Button_Store");
	static string Text(string key) => Localization.instance.Get(key);

	static TestHost Offers(TestHost host) => host.Type("click OffersTab");

	// A click on the store item, then the billing's answer for a paid purchase of its SKU.
	static void Buy(TestHost host, string sku)
	{
		host.Type("click Item_" + sku);
		// Without this payment the purchase stays unpaid and fails, as the next test shows.
		GoogleIABManager.PayLastPurchase();
		host.Type("wait 1");
		Assert.Equal(Text("store84"), TestHost.Label("PurchaseTitle"));
		host.Type("click Button_BackPurchase");
	}

	/// <summary>
	/// Output after the first `from` characters, so earlier lines do not count.
	/// </summary>
	static string Printed(TestHost host, int from) => host.output.ToString().Substring(from);

	[Fact]
	public void AnUnpaidPurchaseShowsTheFailureAndChangesNoTotal()
	{
		// No payment follows the click, so the billing reports the item as not paid.
		TestHost host = Store(("CoinTotal", 100), ("GemTotal", 7)).Type("click Item_coins750", "wait 0.1");
		Assert.Contains("coins750: not paid", host.output.ToString());
		Assert.Equal((Text("store85"), Text("store69")), (TestHost.Label("PurchaseTitle"), TestHost.Label("PurchaseMessage")));
		// Saved and in-memory coins and gems all stay at 100 and 7.
		Assert.Equal((100, 7, 100, 7), (Pref("CoinTotal"), Pref("GemTotal"), CoinManager.instance.coinTotal, CoinManager.instance.gemCount));
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void APaidPurchaseGrantsItsItem()
	{
		TestHost host = Store(("CoinTotal", 100), ("GemTotal", 7));
		Buy(host, "gem5");
		// 7 + 5 gems = 12, matching in prefs, the manager and the label.
		Assert.Equal((12, 12, "12"), (Pref("GemTotal"), CoinManager.instance.gemCount, TestHost.Label("WalletGems")));
		Buy(host, "coins750");
		// 100 + 750 coins = 850.
		Assert.Equal((850, 850, "850"), (Pref("CoinTotal"), CoinManager.instance.coinTotal, TestHost.Label("WalletCoins")));
		Buy(host, "proversion");
		Assert.True(PlayerPrefs.HasKey("ProVersion"));
		Assert.False(PluginsManager.canDisplayAd);
		Buy(host, "lionessmaxed");
		// The maxed Lioness is owned at level 10, and her item leaves the store.
		Assert.Equal((1, 10), (Pref("Lioness"), Pref("Level_Lioness")));
		Assert.True(PlayerPrefs.HasKey("MaxLioness") && PlayerPrefs.HasKey("Faedora"));
		Assert.DoesNotContain("Item_lionessmaxed", StartupTests.Buttons(host));
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void AWatchedVideoGivesAGem()
	{
		TestHost host = Offers(Store(("GemTotal", 7))).Type("click Button_WatchVideo");
		Assert.Contains("(rewarded)", host.output.ToString());
		// One watched video adds a gem: 7 → 8.
		Assert.Equal((8, 8, "8"), (Pref("GemTotal"), CoinManager.instance.gemCount, TestHost.Label("WalletGems")));

		// with no ad cached (a Pro player's game asks for none) the click does nothing
		host = Offers(Store(("GemTotal", 7), ("ProVersion", "ProVersion"))).Type("click Button_WatchVideo");
		Assert.DoesNotContain("[adcolony]", host.output.ToString());
		Assert.Equal(7, Pref("GemTotal"));
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void ALikeOrAFollowPaysOnceOnReturn()
	{
		TestHost host = Offers(Store(("CoinTotal", 100))).Type("click Button_LikeFacebook");
		Assert.Contains("[application] open url https://www.facebook.com/", host.output.ToString());
		// Only the page opens on the click; nothing is paid yet.
		Assert.Equal(100, Pref("CoinTotal"));
		// Returning from the background pays 50 coins: 100 → 150.
		host.Type("background", "foreground", "wait 0.5");
		Assert.Equal((150, 150, "150"), (Pref("CoinTotal"), CoinManager.instance.coinTotal, TestHost.Label("WalletCoins")));
		Assert.Equal(Text("store64"), TestHost.Label("PurchaseMessage"));
		// A second return pays nothing more.
		host.Type("background", "foreground", "wait 0.5");
		Assert.Equal(150, Pref("CoinTotal"));
		// The follow pays its own 50: 150 → 200.
		Offers(host).Type("click Button_FollowTwitter", "background", "foreground", "wait 0.5");
		Assert.Equal(200, Pref("CoinTotal"));
		Assert.Equal(Text("store65"), TestHost.Label("PurchaseMessage"));
		Offers(host);
		// Both offers are gone once paid.
		Assert.DoesNotContain("Button_LikeFacebook", StartupTests.Buttons(host));
		Assert.DoesNotContain("Button_FollowTwitter", StartupTests.Buttons(host));
		Assert.Empty(EngineLoop.errors);
		// after a relaunch the saved keys pay nothing more, and the pages still open
		host = Offers(Store(("CoinTotal", 200), ("fb1101", "fb1101"), ("twitter1101", "twitter1101")));
		host.Type("click Button_LikeFacebook", "click Button_FollowTwitter", "background", "foreground", "wait 0.5");
		Assert.Contains("open url https://www.facebook.com/\n[application] open url https://twitter.com/", host.output.ToString());
		Assert.Equal(200, Pref("CoinTotal"));
	}

	[Fact]
	public void AdsShowUntilProVersionIsBought()
	{
		// One run from the title, ended by a death and game over.
		TestHost host = GameOver(Die(TestHost.Title().Type("click Button_Play", "wait 5")));
		Assert.Contains("[admob] banner <", host.output.ToString());
		Assert.Contains("[adcolony] video ad <adcolony-interstitial-zone-id>", host.output.ToString());
		// Without Pro, both the coin and the XP penalty are on.
		Assert.True(CoinManager.instance.coinPenalty && XPManager.instance.xpPenalty);

		host.Type("click Button_MenuGameOver", "click Button_Store");
		Buy(host, "proversion");
		Assert.False(CoinManager.instance.coinPenalty || XPManager.instance.xpPenalty);
		// Records the output length so the later checks see only what comes after the purchase.
		int from = host.output.ToString().Length;
		GameOver(Die(host.Type("click Button_BackStore", "click Button_PlayGameFromMenu", "wait 5")));
		Assert.True(TestHost.Shown("Button_RunAgain"));
		Assert.DoesNotContain("[admob]", Printed(host, from));
		Assert.DoesNotContain("[adcolony]", Printed(host, from));
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void TheServicesShowWhatWasReported()
	{
		TestHost host = Menu(("Score", 1234), ("ScoreNR", 900), ("SwampRun", "SwampRun"));
		int from = host.output.ToString().Length;
		host.Type("click Button_GCAchievements", "click Button_GCLeaderboards");
		// The services list the saved challenge and both scores.
		Assert.Contains("[social]   SwampRun 100%", Printed(host, from));
		Assert.Contains("[social]   Score 1234", Printed(host, from));
		Assert.Contains("[social]   ScoreNR 900", Printed(host, from));
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void OnlyABetterRunReplacesTheBestScore()
	{
		// A saved best of 1 is beaten by any scoring run, so both keys take the new score.
		TestHost host = GameOver(Die(TestHost.Title(("Score", 1)).Type("click Button_Play", "wait 5")));
		int score = ScoreManager.instance.endScore;
		Assert.True(score > 1);
		Assert.Equal((score, score), (Pref("Score"), Pref("ScoreNR")));
		host.Type("click Button_MenuGameOver", "click Button_Stats");
		Assert.Equal(score.ToString(), TestHost.Label("BestScore"));

		// A saved best of 100,000,000 is not beaten, so it stays.
		host = GameOver(Die(TestHost.Title(("Score", 100000000)).Type("click Button_Play", "wait 5")));
		Assert.True(ScoreManager.instance.endScore < 100000000);
		Assert.Equal(100000000, Pref("Score"));
		host.Type("click Button_MenuGameOver", "click Button_Stats");
		Assert.Equal("100000000", TestHost.Label("BestScore"));
	}

	[Fact]
	public void ChallengeGemsOutliveAGemRevive()
	{
		// 1000 games played make a challenge reward collectable: 5 → 10 gems.
		TestHost host = Menu(("GemTotal", 5), ("TotalGames", 1000)).Type("click Button_Challenges", "click Button_Collect", "wait 1.5");
		Assert.Equal((10, 10), (Pref("GemTotal"), CoinManager.instance.gemCount));
		Die(host.Type("click Button_BackChallenges", "click Button_PlayGameFromMenu", "wait 5"));
		int gems = CoinManager.instance.gemCount;
		// The gem count in the run is at least the 10 collected.
		Assert.True(gems >= 10);
		host.Type("click Button_GemRevive");
		// The revive costs two gems from that count, so the collected gems are kept.
		Assert.Equal(gems - 2, Pref("GemTotal"));
	}
}
