using UnityEngine;

public class TreasureBox : MonoBehaviour
{

    /// <summary>
    /// OnTriggerStay fires on every physics step while the player overlaps, so without this flag
    /// one attack would reward many times.
    /// </summary>
    bool scoreTreasure = true; // Used to ensure that the box is only opened once.
    public ParticleRenderer lightFX; // Various FX that plays off this box.

// Used to check if the player has collided with the box. 
// If the player is in an attack state, then the box will open.
void OnTriggerStay (Collider collider)
	{
		if(collider.tag == "Player") // Player has collided with the box.
		{ 
		
		// && binds tighter than ||, so each of the three attack states is paired with
		// scoreTreasure. Any one of them opens the box.
		if(Player_Controller.instance.sub_state == "Attack" && scoreTreasure || Player_Controller.instance.jumpAttack && scoreTreasure || Player_Controller.instance.frenziedBlade && scoreTreasure )// Player's attack triggers the open box state.
		{
		
		GetComponent<Animation>().Play("box_open"); // Plays the open box animation.

        // The reward depends on the GameObject name. Only "AnimatedBox" gives regular treasure,
        // and every other name gives Nimus treasure.
        if (gameObject.name == "AnimatedBox")
        {
            CoinManager.instance.StartCoroutine("AddTreasure"); // Adds treasures in order to unlock various FX.
        }
        else
        {
            CoinManager.instance.StartCoroutine("AddNimusTreasure");
        }
			
			
		lightFX.enabled = false; // Light FX is turned off.
			
		scoreTreasure = false; // Open chest should only be activated once, in a sense.
		} 
		}
	}
	
	// Resets Box on Enabled.
	void OnEnable()
	{
    GetComponent<Animation>().Play("box_close");
    lightFX.enabled = true;
    scoreTreasure = true;
	}
	


}
