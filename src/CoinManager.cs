/*
 * Tracks the coins earned in the current run (coinCount) alongside the saved coin balance
 * (coinTotal) and the gem balance, all persisted through PlayerPrefs. Start loads the balances and
 * the per-character thievery bonus, caches the coin multiplier and turns on a fixed-payout penalty
 * when PluginsManager reports that ads can be shown. Gameplay code then calls AddEnemyCoins,
 * AddTreasure or AddNimusTreasure, which raise both counters in memory and refresh coinLabel. Gems
 * are saved the moment they change, but within this class coinTotal is saved only by
 * GameOverAddCoin, apart from StartRun seeding it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoinManager : MonoBehaviour
{
	public static CoinManager instance;
	
	/// <summary>
	/// Saved balance plus this run's earnings; it reaches PlayerPrefs when GameOverAddCoin runs.
	/// </summary>
	[System.NonSerialized]public int coinTotal;
	/// <summary>
	/// Coins from the current run only, zeroed by StartRun and ResetCoins and shown on coinLabel.
	/// </summary>
	[System.NonSerialized]public int coinCount;
	/// <summary>
	/// Last computed enemy payout; it is a field, so an enemyLevel outside 1 to 5 reuses the
	/// previous value.
	/// </summary>
	private int enemyCoins;
	/// <summary>
	/// Flat bonus added to each enemy roll before the multiplier is applied.
	/// </summary>
	[System.NonSerialized]public int thievery;

	public UILabel coinLabel;
	public UILabel coinLabelGameOverTotal;
	
	[System.NonSerialized]public int gemCount;

	/// <summary>
	/// Set by callers before AddEnemyCoins; only values 1 to 5 pick a payout.
	/// </summary>
	[System.NonSerialized]public int enemyLevel;
	[System.NonSerialized]public bool thief;
	
	[System.NonSerialized]public int multiplier;
	/// <summary>
	/// When set, each enemy pays its level number instead of a random roll.
	/// </summary>
	[System.NonSerialized]public bool coinPenalty;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		StartRun();
		
		// Any other character name leaves thievery at its default of 0.
		if(GameManager.instance.activePlayer == "Sting")
		{
			if(PlayerPrefs.HasKey("Thievery_Sting"))
			{
				thievery = PlayerPrefs.GetInt("Thievery_Sting");
			}else
			{
				thievery = 0;
			}
		}else if(GameManager.instance.activePlayer == "Lioness")
		{
			if(PlayerPrefs.HasKey("Thievery_Lioness"))
			{
				thievery = PlayerPrefs.GetInt("Thievery_Lioness");
			}else
			{
				thievery = 0;
			}
		}
		
		CacheMultiplier();
		
		if(PluginsManager.canDisplayAd)
		{
			coinPenalty = true;
		}else
		{
			coinPenalty = false;
		}
	}
	
	/// <summary>
	/// TripleCoins is tested first, so having both keys yields 3, and having neither yields 1.
	/// </summary>
	public void CacheMultiplier()
	{
		if(PlayerPrefs.HasKey("TripleCoins"))
		{
			multiplier = 3;
		}else if(PlayerPrefs.HasKey("DoubleCoins") && !PlayerPrefs.HasKey("TripleCoins"))
		{
			multiplier = 2;
		}else
		{
			multiplier = 1;
		}
	}
	
	/// <summary>
	/// On first launch 0 coins and 5 gems are written back, so later HasKey checks find the keys.
	/// </summary>
	void StartRun()
	{
		coinCount = 0;
		
		if(PlayerPrefs.HasKey("CoinTotal"))
		{
			coinTotal = PlayerPrefs.GetInt("CoinTotal");
		}else
		{
			coinTotal = 0;
			PlayerPrefs.SetInt("CoinTotal", 0);
		}
		
		if(PlayerPrefs.HasKey("GemTotal"))
		{
			gemCount = PlayerPrefs.GetInt("GemTotal");
		}else
		{
			gemCount = 5;
			PlayerPrefs.SetInt("GemTotal", 5);
		}
	}
	
	public void AddEnemyCoins()
	{
		// Random.Range with int arguments excludes the max, so level 1 rolls 1 to 3 and level 5
		// rolls 10 or 11.
		switch(enemyLevel)
		{
			case 1:
			if(!coinPenalty)
			{
				enemyCoins = (Random.Range(1, 4) + thievery) * multiplier;
			}else
			{
				enemyCoins = (1 + thievery) * multiplier;
			}
			break;

			case 2:
			if(!coinPenalty)
			{
				enemyCoins = (Random.Range(4, 6) + thievery) * multiplier;
			}else
			{
				enemyCoins = (2 + thievery) * multiplier;
			}
			break;

			case 3:
			if(!coinPenalty)
			{
				enemyCoins = (Random.Range(6, 8) + thievery) * multiplier;
			}else
			{
				enemyCoins = (3 + thievery) * multiplier;
			}
			break;

			case 4:
			if(!coinPenalty)
			{
				enemyCoins = (Random.Range(8, 10) + thievery) * multiplier;
			}else
			{
				enemyCoins = (4 + thievery) * multiplier;
			}
			break;

			case 5:
			if(!coinPenalty)
			{
				enemyCoins = (Random.Range(10, 12) + thievery) * multiplier;
			}else
			{
				enemyCoins = (5 + thievery) * multiplier;
			}
			break;
		}

		// Example: level 3, roll 6, thievery 2, multiplier 2 gives (6+2)*2 = 16 coins, or 48 when
		// thief is set.
		if(!thief)
		{
			coinCount = coinCount + enemyCoins;
			// Total coin count saved in a playerpref
			coinTotal = coinTotal + enemyCoins;
		}else
		{
			coinCount = coinCount + (enemyCoins * 3);
			// Total coin count saved in a playerpref
			coinTotal = coinTotal + (enemyCoins * 3);
		}
		
		coinLabel.text = coinCount.ToString();
	}

	public void AddGem()
	{
		// Add a gem to total count
		gemCount += 1;

		// Save value
		PlayerPrefs.SetInt("GemTotal", gemCount);
	}

	public IEnumerator AddTreasure()
	{
		// The tutorial always pays a fixed 50 coins, with no gem chance.
		if(GameManager.instance.tutorial)
		{
			coinCount += (50);
			coinTotal += (50);
			// Reward sound
			AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.equipSound);
			AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.coinsBattle);
			// Reflect the change instantly
			coinLabel.text = coinCount.ToString();
			yield return new WaitForSeconds(1);
			Player_Particles.instance.DisableCoins();
		}else
		{
			// The roll is 0 to 9, so 0 (a 1 in 10 chance) gives a gem and the rest give coins.
			int treasure = Random.Range(0, 10);
			// 9/10 chance to be coins
			if(treasure != 0)
			{
				// Turn on coins
				Player_Particles.instance.EnableCoins();
			
				if(!GameManager.instance.tutorial)
				{  
					// 10 to 49 coins; thievery, multiplier and thief do not apply to treasure.
					int randomCoin = Random.Range(10, 50);
					coinCount = coinCount + randomCoin;
					coinTotal = coinTotal + randomCoin;
					// Reward sound
					AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.equipSound);
					AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.coinsBattle);
					// Reflect the change instantly
					coinLabel.text = coinCount.ToString();
					yield return new WaitForSeconds(1);
					Player_Particles.instance.DisableCoins();
				}
			}else
			{
				// Turn on gem
				Player_Particles.instance.EnableGem();
				// Add to gem count
				gemCount += 1;
				// Save value
				PlayerPrefs.SetInt("GemTotal", gemCount);
				// Reward sound
				AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.gemPowerup);
				yield return new WaitForSeconds(1);
				Player_Particles.instance.DisableGem();
			}
		}
	}

	public IEnumerator AddNimusTreasure()
	{
		// 500 to 999 coins and 1 to 4 gems; the gems are saved here, the coins wait for
		// GameOverAddCoin.
		int treasure = Random.Range(500, 1000);
		int gem = Random.Range(1, 5);
		// Turn on coins
		Player_Particles.instance.EnableCoins();
		coinCount = coinCount + treasure;
		coinTotal = coinTotal + treasure;
		// Reward sound
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.equipSound);
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.coinsBattle);
		// Reflect the change instantly
		coinLabel.text = coinCount.ToString();

		// Turn on gem
		Player_Particles.instance.EnableGem();
		// Add to gem count
		gemCount = gemCount + gem;
		// Save value
		PlayerPrefs.SetInt("GemTotal", gemCount);
		// Reward sound
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.gemPowerup);
		yield return new WaitForSeconds(1);
		Player_Particles.instance.DisableGem();
		Player_Particles.instance.DisableCoins();
	}

	public void GameOverAddCoin()
	{		
		// Strict comparison, so a run that only ties the best leaves MostCoins untouched.
		if(StatsManager.instance.mostCoins < coinCount)
		{
			// Most coins in a run saved in a playerpref
			StatsManager.instance.mostCoins = coinCount;
			PlayerPrefs.SetInt("MostCoins", coinCount);
		}

		// The lifetime stat gains only this run's coins, not the whole balance.
		StatsManager.instance.totalCoins = StatsManager.instance.totalCoins + coinCount;
		PlayerPrefs.SetInt("TotalCoinsStat", StatsManager.instance.totalCoins);

		// Save coin total
		PlayerPrefs.SetInt("CoinTotal", coinTotal);

		// Then update the game over total
		coinLabelGameOverTotal.text = coinTotal.ToString();	
	}

	/// <summary>
	/// Reloading from PlayerPrefs drops any run coins in coinTotal that GameOverAddCoin has not
	/// saved yet.
	/// </summary>
	public void ResetCoins()
	{
		coinTotal = PlayerPrefs.GetInt("CoinTotal");
		coinCount = 0;
		coinLabel.text = coinCount.ToString();
	}
}
