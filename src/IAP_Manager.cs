/*
 * Handles Google Play in-app billing for the store. Awake subscribes to the purchase success and
 * failure events, queries inventory for every product, and consumes the currency packs once
 * inventory arrives. Purchase caches the current coin and gem totals into oldC/oldG and then
 * launches the purchase. PurchaseSuccessful switches on the product id: it writes the reward to
 * PlayerPrefs, refreshes CoinManager or XPManager and the matching store button, and shows a
 * result panel. The counter coroutines animate a menu label from the cached total up to the new
 * one, then re-cache the totals.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class IAP_Manager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened manager.
	/// </summary>
	public static IAP_Manager instance;
	public Transform storeViewCam;
	/// <summary>
	/// g and c hold the new gem and coin totals computed in PurchaseSuccessful. oldG and oldC hold
	/// the totals cached before a purchase, and the counter coroutines also step them toward the
	/// new total each frame.
	/// </summary>
	int g, c, oldG, oldC;
	/// <summary>
	/// buttons and purchaseLabels share indices per product: 0–3 are the XP multipliers 2, 3, 5 and
	/// 10, 4 is double coins, 5 is triple coins, 6 is lioness, 7 is sting, 8 is lioness maxed, 9 is
	/// sting maxed, and 10 is epic runner.
	/// </summary>
	public Collider[] buttons;
	/// <summary>
	/// menuLabels[0] shows the coin count and menuLabels[1] the gem count while a counter animates.
	/// </summary>
	public UILabel[] purchaseLabels, menuLabels;
	/// <summary>
	/// The back button's collider is switched off while a counter runs and switched back on when
	/// the counter ends.
	/// </summary>
	public Collider buttonBack;
	
	void Awake()
	{
		instance = this;
		
		// Handlers are added here and never removed by this class.
		GoogleIABManager.purchaseSucceededEvent += PurchaseSuccessful;
		GoogleIABManager.purchaseFailedEvent += PurchaseFailed;
		
		// The list holds both consumable packs and one-time unlocks. The index comments are only
		// labels; nothing in this class indexes the array.
		var skus = new string[]
		{
		"com.fensarix.xpmultiplier10", 		//0
		"com.fensarix.xpmultiplier5",			//1	
		"com.fensarix.coinsdb",				//2	
		"com.fensarix.xpmultiplier2",			//3
		"com.fensarix.gem5",					//4
		"com.fensarix.coins7500",				//5
		"com.fensarix.gem500",				//6
		"com.fensarix.coins750",				//7
		"com.fensarix.lionessmaxed",			//8	
		"com.fensarix.coins20k",				//9
		"com.fensarix.gem100",				//10
		"com.fensarix.gem20",					//11
		"com.fensarix.proversion",			//12
		"com.fensarix.coins2500",				//13
		"com.fensarix.coins250",				//14
		"com.fensarix.stingmaxed",			//15
		"com.fensarix.epicrunner",			//16
		"com.fensarix.coinstrp",				//17
		"com.fensarix.xpmultiplier3",			//18
		"com.fensarix.lioness",				//19
		"com.fensarix.sting"					//20
		
		};
		// Grab all the inventory so we know which things are unlocked
		GoogleIAB.queryInventory( skus );
		
		GoogleIABManager.queryInventorySucceededEvent += CheckConsumables;
	}
	
	// A store item buys the SKU named after it; the totals are cached first for PurchaseSuccessful.
	public void Purchase(string item)
	{
		CachePrefs();
		GoogleIAB.purchaseProduct("com.fensarix." + item);
	}
	
	//OLD PREFS TO CACHE ON NOT IN STORE
	public void CachePrefs()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install caches 0 coins and 0
		// gems.
		oldC = PlayerPrefs.GetInt("CoinTotal");
		oldG = PlayerPrefs.GetInt("GemTotal");
	}
	
	void CheckConsumables(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		// The purchase and SKU lists from the inventory result are ignored; every currency pack is
		// consumed regardless of what the query returned.
		Consume();
	}
	
	void Consume()
	{
		// Only the nine gem and coin packs are consumed. Multipliers, characters and the pro
		// version stay owned, because consuming a Google Play purchase ends ownership and lets it
		// be bought again.
		var skus = new string[] {
			"com.fensarix.gem5",					//0
			"com.fensarix.coins7500",				//1
			"com.fensarix.gem500",				//2
			"com.fensarix.coins750",				//3
			"com.fensarix.coins20k",				//4
			"com.fensarix.gem100",				//5
			"com.fensarix.gem20",					//6		
			"com.fensarix.coins2500",				//7
			"com.fensarix.coins250"				//8
		};

		foreach (var sku in skus)
		{
			GoogleIAB.consumeProduct(sku);
		}
	}

	void PurchaseSuccessful(GooglePurchase transaction)
	{
		// An id that matches no case changes nothing here, but the panel switch and sound after
		// the switch still run.
		switch(transaction.productId)
		{
		case "com.fensarix.xpmultiplier2":
			// The key is written before XPManager.XPMod runs, so that call can read it. The
			// product's button is then disabled and relabelled with store62.
			PlayerPrefs.SetString("XPMod2", "XPMod2");
			UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store70");
			XPManager.instance.XPMod();
			buttons[0].enabled = false;
			purchaseLabels[0].text = Localization.instance.Get("store62");
			break;
			
		case "com.fensarix.xpmultiplier3":
			PlayerPrefs.SetString("XPMod3", "XPMod3");
			UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store71");
			XPManager.instance.XPMod();
			buttons[1].enabled = false;
			purchaseLabels[1].text = Localization.instance.Get("store62");
			break;
			
		case "com.fensarix.xpmultiplier5":
			PlayerPrefs.SetString("XPMod5", "XPMod5");
			UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store72");
			XPManager.instance.XPMod();
			buttons[2].enabled = false;
			purchaseLabels[2].text = Localization.instance.Get("store62");
			break;
			
		case "com.fensarix.xpmultiplier10":
			PlayerPrefs.SetString("XPMod10", "XPMod10");
			UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store73");
			XPManager.instance.XPMod();
			buttons[3].enabled = false;
			purchaseLabels[3].text = Localization.instance.Get("store62");
			break;

		case "com.fensarix.gem5":
			// Gem packs add to the total cached by Purchase, not to a fresh read. With 40 gems
			// cached, g = 45 is saved, copied into CoinManager.gemCount, and shown in the message.
			g = oldG + 5;
			PlayerPrefs.SetInt("GemTotal", g);	
			CoinManager.instance.gemCount = PlayerPrefs.GetInt("GemTotal");
			// If UIPanels[1] is inactive, the message goes to purchaseMessage[0] and IncreaseGem
			// animates the menu label. If it is active, only purchaseMessage[1] is set and no
			// counter runs.
			if(!UIManager.instance.UIPanels[1].activeSelf)
			{
			   UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store74")+" "+PlayerPrefs.GetInt("GemTotal")+" "+Localization.instance.Get("store75");
			   // The coroutine is started by name, which passes g as its single argument.
			   StartCoroutine("IncreaseGem", g);
			}
			else
			{
			   UIManager.instance.purchaseMessage[1].text = Localization.instance.Get("store74")+" "+PlayerPrefs.GetInt("GemTotal")+" "+Localization.instance.Get("store75");
			}
			// Consumed right after crediting, so the same pack can be bought again.
			GoogleIAB.consumeProduct(transaction.productId);
			break;
			
		case "com.fensarix.gem20":
			g = oldG + 20;
			PlayerPrefs.SetInt("GemTotal", g);	
			CoinManager.instance.gemCount = PlayerPrefs.GetInt("GemTotal");
			if(!UIManager.instance.UIPanels[1].activeSelf)
			{
			   UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store74")+" "+PlayerPrefs.GetInt("GemTotal")+" "+Localization.instance.Get("store75");
			   StartCoroutine("IncreaseGem", g);
			}
			else
			{
			   UIManager.instance.purchaseMessage[1].text = Localization.instance.Get("store74")+" "+PlayerPrefs.GetInt("GemTotal")+" "+Localization.instance.Get("store75");
			}
			GoogleIAB.consumeProduct(transaction.productId);
			break;
			
		case "com.fensarix.gem100":
			g = oldG + 100;
			PlayerPrefs.SetInt("GemTotal", g);
			CoinManager.instance.gemCount = PlayerPrefs.GetInt("GemTotal");
			if(!UIManager.instance.UIPanels[1].activeSelf)
			{
			   UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store74")+" "+PlayerPrefs.GetInt("GemTotal")+" "+Localization.instance.Get("store75");
			   StartCoroutine("IncreaseGem", g);
			}
			else
			{
			   UIManager.instance.purchaseMessage[1].text = Localization.instance.Get("store74")+" "+PlayerPrefs.GetInt("GemTotal")+" "+Localization.instance.Get("store75");
			}
			GoogleIAB.consumeProduct(transaction.productId);
			break;
			
		case "com.fensarix.gem500":
			g = oldG + 500;
			PlayerPrefs.SetInt("GemTotal", g);
			CoinManager.instance.gemCount = PlayerPrefs.GetInt("GemTotal");
			if(!UIManager.instance.UIPanels[1].activeSelf)
			{
			   UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store74")+" "+PlayerPrefs.GetInt("GemTotal")+" "+Localization.instance.Get("store75");
			   StartCoroutine("IncreaseGem", g);
			}
			else
			{
			   UIManager.instance.purchaseMessage[1].text = Localization.instance.Get("store74")+" "+PlayerPrefs.GetInt("GemTotal")+" "+Localization.instance.Get("store75");
			}
			GoogleIAB.consumeProduct(transaction.productId);
			break;
			
		case "com.fensarix.coins250":
			// Coin packs work like gem packs, except the message always goes to purchaseMessage[0]
			// and IncreaseCoin always runs. With 1200 coins cached, 1450 is saved.
			c = oldC + 250;
			PlayerPrefs.SetInt("CoinTotal", c);
			CoinManager.instance.coinTotal = PlayerPrefs.GetInt("CoinTotal");
			UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store74")+" "+PlayerPrefs.GetInt("CoinTotal")+" "+Localization.instance.Get("store76");
			StartCoroutine("IncreaseCoin", c);
			GoogleIAB.consumeProduct(transaction.productId);	
			break;
			
		case "com.fensarix.coins750":
			c = oldC + 750;
			PlayerPrefs.SetInt("CoinTotal", c);
			CoinManager.instance.coinTotal = PlayerPrefs.GetInt("CoinTotal");
			UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store74")+" "+PlayerPrefs.GetInt("CoinTotal")+" "+Localization.instance.Get("store76");
			StartCoroutine("IncreaseCoin", c);
			GoogleIAB.consumeProduct(transaction.productId);	
			break;
			
		case "com.fensarix.coins2500":
			c = oldC + 2500;
			PlayerPrefs.SetInt("CoinTotal", c);
			CoinManager.instance.coinTotal = PlayerPrefs.GetInt("CoinTotal");
			UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store74")+" "+PlayerPrefs.GetInt("CoinTotal")+" "+Localization.instance.Get("store76");
			StartCoroutine("IncreaseCoin", c);
			GoogleIAB.consumeProduct(transaction.productId);	
			break;
			
		case "com.fensarix.coins7500":
			c = oldC + 7500;
			PlayerPrefs.SetInt("CoinTotal", c);
			CoinManager.instance.coinTotal = PlayerPrefs.GetInt("CoinTotal");
			UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store74")+" "+PlayerPrefs.GetInt("CoinTotal")+" "+Localization.instance.Get("store76");
			StartCoroutine("IncreaseCoin", c);
			GoogleIAB.consumeProduct(transaction.productId);	
			break;
			
		case "com.fensarix.coins20k":
			c = oldC + 20000;
			PlayerPrefs.SetInt("CoinTotal", c);
			CoinManager.instance.coinTotal = PlayerPrefs.GetInt("CoinTotal");
			UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store74")+" "+PlayerPrefs.GetInt("CoinTotal")+" "+Localization.instance.Get("store76");
			StartCoroutine("IncreaseCoin", c);
			GoogleIAB.consumeProduct(transaction.productId);	
			break;

		case "com.fensarix.coinsdb":
			// The multiplier value is stored as an int. CoinManager.CacheMultiplier is then called
			// after the write. Unlike currency packs, this product is not consumed.
			PlayerPrefs.SetInt("DoubleCoins", 2);
			UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store77");
			CoinManager.instance.CacheMultiplier();
			buttons[4].enabled = false;
			purchaseLabels[4].text = Localization.instance.Get("store62");
			break;
			
		case "com.fensarix.coinstrp":
			PlayerPrefs.SetInt("TripleCoins", 3);
			UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store78");
			CoinManager.instance.CacheMultiplier();
			buttons[5].enabled = false;
			purchaseLabels[5].text = Localization.instance.Get("store62");
			break;
			
		case "com.fensarix.lioness":
			// Unlocking sets the character flag and starts it at level 1.
			PlayerPrefs.SetInt("Lioness", 1);
		    PlayerPrefs.SetInt("Level_Lioness", 1);
		    UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store79");
		    buttons[6].enabled = false;
   		    purchaseLabels[6].text = Localization.instance.Get("store62");
			break;
			
		case "com.fensarix.sting":
			PlayerPrefs.SetInt("Sting", 1);
			PlayerPrefs.SetInt("Level_Sting", 1);
			UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store80");
			buttons[7].enabled = false;
		    purchaseLabels[7].text = Localization.instance.Get("store62");
		    break;
			
		case "com.fensarix.lionessmaxed":
			// The maxed bundle sets level 10, unlocks both armors and all five weapons, and resets
			// experience to 0 before XPManager.CachePlayerLevel runs. It disables both the base
			// lioness button (6) and its own (8), since it also grants the base character.
			PlayerPrefs.SetString("MaxLioness","MaxLioness");
		    PlayerPrefs.SetInt("Lioness", 1);
		    PlayerPrefs.SetInt("Level_Lioness", 10);
		    PlayerPrefs.SetString("FrenziedBlade","FrenziedBlade");
		    PlayerPrefs.SetString("SwiftRunner","SwiftRunner");
            PlayerPrefs.SetString("KingOfThieves","KingOfThieves");
            PlayerPrefs.SetString("FavorOfGods","FavorOfGods");
		    PlayerPrefs.SetString("Faedora","Faedora");
		    PlayerPrefs.SetInt("Armor_Lioness1", 1);
		    PlayerPrefs.SetInt("Armor_Lioness2", 1);
		    PlayerPrefs.SetInt("Weapon1_Lioness", 1);
		    PlayerPrefs.SetInt("Weapon2_Lioness", 1);
		    PlayerPrefs.SetInt("Weapon3_Lioness", 1);
		    PlayerPrefs.SetInt("Weapon4_Lioness", 1);
		    PlayerPrefs.SetInt("Weapon5_Lioness", 1);
		    PlayerPrefs.SetFloat("Experience_Lioness", 0f);
		    XPManager.instance.CachePlayerLevel();
		    UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store81");
		    buttons[6].enabled = false;
		    buttons[8].enabled = false;
		    purchaseLabels[6].text = Localization.instance.Get("store62");
		    purchaseLabels[8].text = Localization.instance.Get("store62");
		    break;
			
		case "com.fensarix.stingmaxed":
			// The sting equivalent of the maxed bundle disables button 7 for the base character
			// and button 9 for itself.
			PlayerPrefs.SetString("MaxSting","MaxSting");
		    PlayerPrefs.SetInt("Sting", 1);
		    PlayerPrefs.SetInt("Level_Sting", 10);
		    PlayerPrefs.SetString("FrenziedBlade","FrenziedBlade");
		    PlayerPrefs.SetString("SwiftRunner","SwiftRunner");
            PlayerPrefs.SetString("KingOfThieves","KingOfThieves");
            PlayerPrefs.SetString("FavorOfGods","FavorOfGods");
		    PlayerPrefs.SetString("Faedora","Faedora");
		    PlayerPrefs.SetInt("Armor_Sting1", 1);
		    PlayerPrefs.SetInt("Armor_Sting2", 1);
		    PlayerPrefs.SetInt("Weapon1_Sting", 1);
		    PlayerPrefs.SetInt("Weapon2_Sting", 1);
		    PlayerPrefs.SetInt("Weapon3_Sting", 1);
		    PlayerPrefs.SetInt("Weapon4_Sting", 1);
		    PlayerPrefs.SetInt("Weapon5_Sting", 1);
		    PlayerPrefs.SetFloat("Experience_Sting", 0f);
		    XPManager.instance.CachePlayerLevel();
		    UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store82");
		    buttons[7].enabled = false;
		    buttons[9].enabled = false;
		    purchaseLabels[7].text = Localization.instance.Get("store62");
		    purchaseLabels[9].text = Localization.instance.Get("store62");
		    break;
			
		case "com.fensarix.epicrunner":
			// The bundle grants both characters at level 10 with all gear. It disables buttons 6,
			// 7 and 10, while buttons 8 and 9 stay enabled.
			PlayerPrefs.SetString("EpicRunner", "EpicRunner");
			PlayerPrefs.SetInt("Sting", 1);
		    PlayerPrefs.SetInt("Level_Sting", 10);
		    PlayerPrefs.SetInt("Lioness", 1);
		    PlayerPrefs.SetInt("Level_Lioness", 10);
		    PlayerPrefs.SetString("FrenziedBlade","FrenziedBlade");
		    PlayerPrefs.SetString("SwiftRunner","SwiftRunner");
            PlayerPrefs.SetString("KingOfThieves","KingOfThieves");
            PlayerPrefs.SetString("FavorOfGods","FavorOfGods");
		    PlayerPrefs.SetString("Faedora","Faedora");
		    PlayerPrefs.SetInt("Armor_Sting1", 1);
		    PlayerPrefs.SetInt("Armor_Sting2", 1);
		    PlayerPrefs.SetInt("Armor_Lioness1", 1);
		    PlayerPrefs.SetInt("Armor_Lioness2", 1);
		    PlayerPrefs.SetInt("Weapon1_Sting", 1);
		    PlayerPrefs.SetInt("Weapon2_Sting", 1);
		    PlayerPrefs.SetInt("Weapon3_Sting", 1);
		    PlayerPrefs.SetInt("Weapon4_Sting", 1);
		    PlayerPrefs.SetInt("Weapon5_Sting", 1);
		    PlayerPrefs.SetInt("Weapon1_Lioness", 1);
		    PlayerPrefs.SetInt("Weapon2_Lioness", 1);
		    PlayerPrefs.SetInt("Weapon3_Lioness", 1);
		    PlayerPrefs.SetInt("Weapon4_Lioness", 1);
		    PlayerPrefs.SetInt("Weapon5_Lioness", 1);
		    PlayerPrefs.SetFloat("Experience_Sting", 0f);
		    PlayerPrefs.SetFloat("Experience_Lioness", 0f);
		    XPManager.instance.CachePlayerLevel();
		    UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store83");
		    buttons[6].enabled = false;
		    buttons[7].enabled = false;
		    buttons[10].enabled = false;
		    purchaseLabels[6].text = Localization.instance.Get("store62");
		    purchaseLabels[7].text = Localization.instance.Get("store62");
		    purchaseLabels[10].text = Localization.instance.Get("store62");
		    break;
			
		case "com.fensarix.proversion":
			// The message is a fixed English string rather than a Localization key.
			// PluginsManager.DisableAllAds destroys the banner, clears the coin and XP penalties
			// and stops further ads. PluginsManager.Awake checks the ProVersion key, so ads also
			// stay off on later launches.
			PlayerPrefs.SetString("ProVersion", "ProVersion");
		    UIManager.instance.purchaseMessage[0].text = "Ads will no longer display and you will gain coin and XP at a faster rate!";
			PluginsManager.instance.DisableAllAds();
		    break;
		}
		// This block runs after every successful purchase. On the store side it moves the view
		// camera and swaps store assets; otherwise it swaps the game-over panels.
		if(!UIManager.instance.UIPanels[1].activeSelf)
		{
			// Each resolution group gets its own camera height. If none of these flags is set, the
			// camera stays where it is.
			if (UIManager.instance.is1200x1920 || UIManager.instance.is600x1024 || UIManager.instance.is1136x640 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
			{
				storeViewCam.localPosition = new Vector3(storeViewCam.localPosition.x, 4398, storeViewCam.localPosition.z);
			}
			else if (UIManager.instance.is1024x768 || UIManager.instance.is960x640)
			{
				storeViewCam.localPosition = new Vector3(storeViewCam.localPosition.x, 4407, storeViewCam.localPosition.z);
			}
		    // Shows storeAssets[2] and hides storeAssets[0], with the store84 title.
		    UIManager.instance.storeAssets[2].gameObject.SetActive(true);
		    UIManager.instance.storeAssets[0].gameObject.SetActive(false);
		    UIManager.instance.purchaseTitle[0].text = Localization.instance.Get("store84");
		}
		else
		{
			// Shows gameOverPanels[4] and hides gameOverPanels[3], with the title in
			// purchaseTitle[1].
			UIManager.instance.gameOverPanels[4].SetActive(true);
		    UIManager.instance.gameOverPanels[3].SetActive(false);
		    UIManager.instance.purchaseTitle[1].text = Localization.instance.Get("store84");
		}
		
		// The level-up sound plays for every successful callback, including an unmatched id.
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.levelUp);
	}
	
	void PurchaseFailed (string error, int response)
	{
		// Uses the same layout switch as a success, but with failure texts. No PlayerPrefs value
		// or cached total changes.
		if(!UIManager.instance.UIPanels[1].activeSelf)
		{
			if (UIManager.instance.is1200x1920 || UIManager.instance.is600x1024 || UIManager.instance.is1136x640 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
			{
				storeViewCam.localPosition = new Vector3(storeViewCam.localPosition.x, 4398, storeViewCam.localPosition.z);
			}
			else if (UIManager.instance.is1024x768 || UIManager.instance.is960x640)
			{
				storeViewCam.localPosition = new Vector3(storeViewCam.localPosition.x, 4407, storeViewCam.localPosition.z);
			}
		    UIManager.instance.purchaseTitle[0].text = Localization.instance.Get("store85");
		    UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store69");
		    UIManager.instance.storeAssets[2].gameObject.SetActive(true);
		    UIManager.instance.storeAssets[0].gameObject.SetActive(false);
		}
		else
		{
			UIManager.instance.gameOverPanels[4].SetActive(true);
		    UIManager.instance.gameOverPanels[3].SetActive(false);
		    UIManager.instance.purchaseTitle[1].text = Localization.instance.Get("store85");
		    UIManager.instance.purchaseMessage[1].text = Localization.instance.Get("store69");
		}
	}
	
	void PurchaseCancelled (string error)
	{
		// Mirrors PurchaseFailed with cancel texts. The store side uses store87 and the game-over
		// side uses store88.
		if(!UIManager.instance.UIPanels[1].activeSelf)
		{
			if (UIManager.instance.is1200x1920 || UIManager.instance.is600x1024 || UIManager.instance.is1136x640 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
			{
				storeViewCam.localPosition = new Vector3(storeViewCam.localPosition.x, 4398, storeViewCam.localPosition.z);
			}
			else if (UIManager.instance.is1024x768 || UIManager.instance.is960x640)
			{
				storeViewCam.localPosition = new Vector3(storeViewCam.localPosition.x, 4407, storeViewCam.localPosition.z);
			}
		    UIManager.instance.purchaseTitle[0].text = Localization.instance.Get("store86");
		    UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store87");
		    UIManager.instance.storeAssets[2].gameObject.SetActive(true);
		    UIManager.instance.storeAssets[0].gameObject.SetActive(false);
		}
		else
		{
			UIManager.instance.gameOverPanels[4].SetActive(true);
		    UIManager.instance.gameOverPanels[3].SetActive(false);
		    UIManager.instance.purchaseTitle[1].text = Localization.instance.Get("store86");
		    UIManager.instance.purchaseMessage[1].text = Localization.instance.Get("store88");
		}
	}
	
    IEnumerator IncreaseCoin(int coin)
	{
		// Counts the coin label up to coin over half a second, then plays a sound and restores the
		// back button.
		buttonBack.enabled = false;
		float timer = 0f;
		while(timer < 0.5f)
		{
			float progress = timer / 0.5f;
			// The lerp starts from the already-moved oldC, so each frame covers a growing share of
			// the remaining gap. For example, from 1000 toward 1250 at progress 0.2, the result is
			// 1050 (the int cast truncates).
			oldC = (int)Mathf.Lerp(oldC, coin, progress);
			menuLabels[0].text = oldC.ToString();
			yield return null;
			timer += Time.deltaTime;
		}
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.enemyBlock);
	    // The loop exits before progress reaches 1 and the cast truncates, so the exact target is
	    // set here.
	    oldC = coin;
		menuLabels[0].text = coin.ToString();
		buttonBack.enabled = true;
		// Re-reads the saved totals, so the next purchase adds to them.
		CachePrefs();
	}
	
	IEnumerator IncreaseGem(int gem)
	{
		// Mirrors IncreaseCoin for gems, using oldG and menuLabels[1].
		buttonBack.enabled = false;
		float timer = 0f;
		while(timer < 0.5f)
		{
			float progress = timer / 0.5f;
			oldG = (int)Mathf.Lerp(oldG, gem, progress);
			menuLabels[1].text = oldG.ToString();
			yield return null;
			timer += Time.deltaTime;
		}
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.enemyBlock);
		oldG = gem;
		menuLabels[1].text = gem.ToString();
		buttonBack.enabled = true;
		CachePrefs();
	}
}
