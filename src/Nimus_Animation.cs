/*
 * Chooses an animation for a Nimus model each frame from the parent's Nimus_Controller flags and
 * the battle manager's bombing flag. The cases are tested in a fixed priority, so only the first
 * match plays.
 */
using UnityEngine;

public class Nimus_Animation : MonoBehaviour 
{
	private Nimus_Controller nimusController;
	
	private void Start() 
	{
		// The controller is read from the parent object, so this script must sit on a child of a
		// Nimus_Controller.
		nimusController = transform.parent.GetComponent<Nimus_Controller>();
		
		GetComponent<Animation>()["NimusRun"].speed = 1.5f;	
		// ClampForever holds the flip's last pose until another clip is cross-faded in.
		GetComponent<Animation>()["FrontFlip"].wrapMode = WrapMode.ClampForever;	
		GetComponent<Animation>()["NimusCheer"].wrapMode = WrapMode.Loop;	
	}	
	
	private void Update() 
	{
		//Running
		if(nimusController.state == "Running" && !nimusController.isJumping && !nimusController.isCheering && !NimusBattleManager.instance.isBombing && !nimusController.nimusHit || nimusController.state == "Intro" && !nimusController.isJumping || nimusController.state == "Hub")
		{
			GetComponent<Animation>().CrossFade("NimusRun");
		}
		
		//Jumping
		else if(nimusController.state == "Running" && nimusController.isJumping && !nimusController.isCheering || nimusController.state == "Intro" && nimusController.isJumping && !nimusController.isCheering)
		{
			GetComponent<Animation>().CrossFade("FrontFlip");
		}
			
		//Cheering
		else if(nimusController.state == "Running" && !nimusController.isJumping && nimusController.isCheering || nimusController.state == "Intro" && !nimusController.isJumping && nimusController.isCheering)
		{
			GetComponent<Animation>().CrossFade("NimusCheer");
		}
		
		//Cheering in any other state
		else if(nimusController.state != "Running" && nimusController.isCheering || nimusController.state != "Intro" && nimusController.isCheering)
		{
			// state cannot equal both strings, so this test passes whenever isCheering is set and
			// the earlier branches failed. The later boss branches are therefore reached only
			// while not cheering.
			GetComponent<Animation>().Play("NimusCheer");
		}
		
		//Nimus Boss: bombing
		else if(NimusBattleManager.instance.isBombing && GetComponent<Animation>().transform.parent.name == "NimusBoss")
		{
			GetComponent<Animation>().CrossFade("Nimus_DropBomb");
		}
					
		//Nimus Boss: hit
		else if(nimusController.nimusHit && GetComponent<Animation>().transform.parent.name == "NimusBoss")
		{
			GetComponent<Animation>().CrossFade("NimusHit");
		}
	}
}
