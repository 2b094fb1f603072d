using UnityEngine;
using System.Collections;

public class IconAnimation_Idle : MonoBehaviour
{
	// Sting's clips by default; the Lioness icon uses L_Attack2 and L_BattleIdle.
	public string tauntClip = "360Attack";
	public string idleClip = "Idle";
	public AudioClip voice;

	IEnumerator Taunt()
	{
		Animation anim = GetComponent<Animation>();
		anim.CrossFade(tauntClip);
		yield return new WaitForSeconds(anim[tauntClip].length);
		anim.CrossFade(idleClip);
	}

	IEnumerator PlayerAudio()
	{
		GetComponent<AudioSource>().PlayOneShot(voice);
		yield break;
	}
}
