/*
 * Turns on a child particle emitter and plays a ghost sound in two cases: the main camera enters
 * the trigger while RealLevel is not 2, or the player enters anywhere but the intro skull. An
 * object named Nightmare also plays a second sound.
 */
using UnityEngine;

public class SkullParticle : MonoBehaviour 
{
	private void OnEnable()
	{
		//Turn the emitter off
		transform.GetChild(0).GetComponent<ParticleEmitter>().emit = false;
	}
	
	private void OnTriggerEnter(Collider collider)
	{
		if(collider.tag == "MainCamera" && TrackPool.instance.RealLevel != 2)
		{
			transform.GetChild(0).GetComponent<ParticleEmitter>().emit = true;
			AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.ghost);		
		}
		
		if(gameObject.name != "SkullParticle_Intro" && collider.tag == "Player")
		{
			transform.GetChild(0).GetComponent<ParticleEmitter>().emit = true;
			AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.ghost);	
			
			if(gameObject.name == "Nightmare")
			{
				AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.nightmare);	
			}
		}
	}
}
