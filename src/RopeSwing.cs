using UnityEngine;
using System.Collections;

public class RopeSwing : MonoBehaviour 
{
	public Transform ropeNode;
	public GameObject animatedRope;
	
	//Speed up the swing animation
	private void Awake()
	{
		animatedRope.GetComponent<Animation>()["Swing1"].speed = 2;
	}
	
	/// <summary>
	/// Runs from grab to release; the caller must start it as a coroutine.
	/// </summary>
	public IEnumerator Swing()
	{		
		
		Transform player = Player_Controller.instance.transform;
		StatsManager.instance.swingCount++;
		
		//Sting
		if(GameManager.instance.activePlayer == "Sting")
		{
			Player_Controller.instance.sting.CrossFade("GrabVine");
		}	
		
		//Lioness	
		else if(GameManager.instance.activePlayer == "Lioness")
		{
			Player_Controller.instance.lioness.CrossFade("L_VineSwing");
		}
		
		//Move the player to the middle
		float elapsed = 0;
		// Lerp from the current position with t up to 0.5 eases the player toward the node over a
		// quarter second; the snap below covers the rest.
		while(elapsed < 0.25f)
		{
			player.position = Vector3.Lerp(player.position, ropeNode.position, elapsed / (0.5f));
			yield return null;
			elapsed += Time.deltaTime;
		}
		
		//Set the new position and parent
		player.position = ropeNode.position;
		// Parenting to the node makes the player follow the rope animation.
		player.parent = ropeNode;
		
		//Sting
		if(GameManager.instance.activePlayer == "Sting")
		{
			Player_Controller.instance.sting.CrossFade("HoldVineLoop");
		}	
		
		//Lioness	
		else if(GameManager.instance.activePlayer == "Lioness")
		{
			Player_Controller.instance.lioness.CrossFade("L_VineSwing");
		}
		
		//Play the rope animation
		animatedRope.GetComponent<Animation>().Play("Swing1");
		// Releases the player halfway through the swing clip, which runs at double speed, so half
		// its length is divided by that speed.
		yield return new WaitForSeconds(animatedRope.GetComponent<Animation>()["Swing1"].length / 2 / animatedRope.GetComponent<Animation>()["Swing1"].speed);	//wait for half the animation
		
		//Sting
		if(GameManager.instance.activePlayer == "Sting")
		{
			Player_Controller.instance.sting.CrossFade("JumpOffVine");
		}	
		
		//Lioness	
		else if(GameManager.instance.activePlayer == "Lioness")
		{
			Player_Controller.instance.lioness.CrossFade("L_Jump");
		}
		
		//Unparent and enable tap
		player.parent = null;
		Player_Controller.instance.EnableTap();
		
		//Reset sub states
		Player_Controller.instance.sub_state = "Jump";
		Player_Controller.instance.jumpAttack = false;
		Player_Controller.instance.canAttackJump = true;
		
		//Enable the player state
		Player_Controller.instance.state = "Running";
	}
	
	/// <summary>
	/// Leaving the trigger resets the rope and restores tap input even if the swing never started.
	/// </summary>
	private void OnTriggerExit(Collider collider)
	{
		//If the Player leaves without animation playing
		if(collider.transform == Player_Controller.instance.transform)
		{
			animatedRope.GetComponent<Animation>().Rewind();
			animatedRope.GetComponent<Animation>().Stop();
			Player_Controller.instance.EnableTap();
		}	
	}
}
