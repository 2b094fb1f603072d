/*
 * Loads lifetime stats from PlayerPrefs into public fields at Awake, each defaulting to 0 when its
 * key is missing. The per-run killCount always starts at 0. Other scripts reach the values through
 * the static instance.
 */
using System;
using UnityEngine;

public class StatsManager : MonoBehaviour
{
	public static StatsManager instance;
	[NonSerialized]
	public int mostCoins;
	/// <summary>
	/// Stored under the key TotalCoinsStat.
	/// </summary>
	[NonSerialized]
	public int totalCoins;
	[NonSerialized]
	public int mostKills;
	[NonSerialized]
	public int totalKills;
	[NonSerialized]
	public int killCount;
	[NonSerialized]
	public int totalGames;
	/// <summary>
	/// Loaded from the TotalSwings key.
	/// </summary>
	[NonSerialized]
	public int swingCount;

	private void Awake()
	{
		StatsManager.instance = this;
		if (PlayerPrefs.HasKey("MostCoins"))
		{
			this.mostCoins = PlayerPrefs.GetInt("MostCoins");
		}
		else
		{
			this.mostCoins = 0;
		}
		if (PlayerPrefs.HasKey("TotalCoinsStat"))
		{
			this.totalCoins = PlayerPrefs.GetInt("TotalCoinsStat");
		}
		else
		{
			this.totalCoins = 0;
		}
		if (PlayerPrefs.HasKey("MostKills"))
		{
			this.mostKills = PlayerPrefs.GetInt("MostKills");
		}
		else
		{
			this.mostKills = 0;
		}
		if (PlayerPrefs.HasKey("TotalKills"))
		{
			this.totalKills = PlayerPrefs.GetInt("TotalKills");
		}
		else
		{
			this.totalKills = 0;
		}
		if (PlayerPrefs.HasKey("TotalGames"))
		{
			this.totalGames = PlayerPrefs.GetInt("TotalGames");
		}
		else
		{
			this.totalGames = 0;
		}
		if (PlayerPrefs.HasKey("TotalSwings"))
		{
			this.swingCount = PlayerPrefs.GetInt("TotalSwings");
		}
		else
		{
			this.swingCount = 0;
		}
		// Never loaded from PlayerPrefs, so every scene load begins with zero kills.
		this.killCount = 0;
	}
}
