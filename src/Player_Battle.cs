using UnityEngine;

public class Player_Battle : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake, so other scripts can reach it from their own Start on.
    /// </summary>
    public static Player_Battle instance;

    [System.NonSerialized]
    public int damage; // Player's current damage, which changes based on weapon and skill upgrades.

    void Awake()
    {
        instance = this;
    }

	/// <summary>
	/// damage is loaded in Start, not Awake. A script that reads it earlier in the same frame sees
	/// 0.
	/// </summary>
	void Start () {
		// Loads the player's damage from Player Prefs; on first launch it defaults to 1.
		if(PlayerPrefs.HasKey("Damage_"+GameManager.instance.activePlayer))
		{
			damage = PlayerPrefs.GetInt("Damage_"+GameManager.instance.activePlayer);
		}else{
			damage = 1;
		}		

	}
}
