using UnityEngine;
using System.Collections;

public class PlayerSelect : MonoBehaviour
{
	public bool canAttack;
	// Same order as the children: 0 Lioness, 1 Sting.
	public AudioClip[] voices;

	IEnumerator PlayerAudio()
	{
		GetComponent<AudioSource>().PlayOneShot(voices[GameManager.instance.activePlayer == "Sting" ? 1 : 0]);
		yield break;
	}

	// Runs the chosen hero forward out of the scene for as long as the camera's CharOut path lasts.
	IEnumerator Move2(float speed)
	{
		bool sting = GameManager.instance.activePlayer == "Sting";
		Transform hero = transform.GetChild(sting ? 1 : 0);
		float duration = sting ? 6f : 7f;
		for (float t = 0; t < duration && canAttack; t += Time.deltaTime)
		{
			hero.Translate(Vector3.forward * speed * Time.deltaTime);
			yield return null;
		}
	}
}
