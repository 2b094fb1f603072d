using UnityEngine;
using System.Collections;

public class SoundTrigger : MonoBehaviour {

	public Collider nimus;

	/// <summary>
	/// Returning IEnumerator lets Unity run this handler as a coroutine. That is what allows the
	/// one-second pause between the two voice lines.
	/// </summary>
	IEnumerator OnTriggerEnter(Collider collider){

		if(collider == nimus){ // Only reacts to Nimus' collider.


		//At the last level Nimus whispers to the player info on where Nimus can be found.
		if(TrackPool.instance.CurrentLevel != 6)
		{
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.nimbotsAttack);
		}
		else
		{
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.nimus_Fool);
		yield return new WaitForSeconds(1f);
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.nimus_SpeedGrave);
		}
		}
	}
}
