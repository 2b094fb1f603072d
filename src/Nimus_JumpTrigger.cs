using UnityEngine;
using System.Collections;

public class Nimus_JumpTrigger : MonoBehaviour 
{
	//Jump trigger
	public Collider nimus;
	
	/// <summary>
	/// Unity runs OnTriggerEnter as a coroutine when it returns IEnumerator, allowing the wait
	/// after the jump.
	/// </summary>
	private IEnumerator OnTriggerEnter(Collider collider)
	{
		if(collider == nimus)
		{
			//Make Nimus jump over the obstacle
			nimus.GetComponent<Nimus_Controller>().NimusJump();
			yield return new WaitForSeconds(1.25f);
			
			//Start Cheer Coroutine
			if(nimus.name != "NimusBoss" && nimus.gameObject.activeSelf)
			{
				nimus.GetComponent<Nimus_Controller>().StartCoroutine("NimusCheer");
			}
		}
	}
}
