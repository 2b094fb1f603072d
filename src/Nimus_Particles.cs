/*
 * Holds Nimus particle objects and switches them all off at Start. The first entry is toggled as
 * the vanish effect.
 */
using UnityEngine;

public class Nimus_Particles : MonoBehaviour 
{
	public GameObject[] particleFX;
		
	public static Nimus_Particles instance;
	
	private void Start()
	{
		DisableAllParticles();
		
		instance = this;
	}
	
	public void DisableAllParticles()
	{
		foreach(GameObject item in particleFX)
		{
			item.SetActive(false);
		}
	}
	
	public void EnableVanishEffect()
	{
		particleFX[0].SetActive(true);	//Vanish
	}
	
	public void DisableVanishEffect()
	{
		particleFX[0].SetActive(false);
	}
}
