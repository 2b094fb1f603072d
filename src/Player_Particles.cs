/*
 * Switches the player's effect objects on and off by their slot in particleFX: each Enable/Disable
 * pair is fixed to one slot from 0 to 9, and DisableAllParticles turns off every entry. Awake
 * stores the component in the static instance, so other scripts reach it with no reference of
 * their own.
 */
using UnityEngine;

public class Player_Particles : MonoBehaviour
{
	// particleFX order: 0 BossHalo, 1 Coins, 2 Gem, 3 LevelUp, 4 Protection, 5 Swift, 6 Thief, 7 FavorGods, 8 Faedora, 9 Revive
	public GameObject[] particleFX;

	/// <summary>
	/// If the scene holds more than one Player_Particles, the last Awake to run wins.
	/// </summary>
	public static Player_Particles instance;

	void Awake()
	{
		instance = this;
	}

	public void DisableAllParticles()
	{
		// Walks the whole array, so it works for any length, but an empty slot throws here.
		foreach(GameObject item in particleFX)
		{
			item.SetActive(false);
		}
	}

	public void EnableBossHalo()
	{
		particleFX[0].SetActive(true);
	}

	public void DisableBossHalo()
	{
		particleFX[0].SetActive(false);
	}

	public void EnableCoins()
	{
		particleFX[1].SetActive(true);
	}

	public void DisableCoins()
	{
		particleFX[1].SetActive(false);
	}

	public void EnableGem()
	{
		particleFX[2].SetActive(true);
	}

	public void DisableGem()
	{
		particleFX[2].SetActive(false);
	}

	public void EnableLevelUp()
	{
		particleFX[3].SetActive(true);
	}

	public void DisableLevelUp()
	{
		particleFX[3].SetActive(false);
	}

	public void EnableProtection()
	{
		particleFX[4].SetActive(true);
	}

	public void DisableProtection()
	{
		particleFX[4].SetActive(false);
	}

	public void EnableSwift()
	{
		particleFX[5].SetActive(true);
	}

	public void DisableSwift()
	{
		particleFX[5].SetActive(false);
	}

	public void EnableThief()
	{
		particleFX[6].SetActive(true);
	}

	public void DisableThief()
	{
		particleFX[6].SetActive(false);
	}

	public void EnableFavorGods()
	{
		particleFX[7].SetActive(true);
	}

	public void DisableFavorGods()
	{
		particleFX[7].SetActive(false);
	}

	public void EnableFaedora()
	{
		particleFX[8].SetActive(true);
	}

	public void DisableFaedora()
	{
		particleFX[8].SetActive(false);
	}

	/// <summary>
	/// Slot 9 must exist, so particleFX needs at least ten entries or this throws
	/// IndexOutOfRangeException.
	/// </summary>
	public void EnableRevive()
	{
		particleFX[9].SetActive(true);
	}

	public void DisableRevive()
	{
		particleFX[9].SetActive(false);
	}
}
