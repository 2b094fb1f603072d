/*
 * Pulses the arrow's scale while the object is enabled: it grows from the start size to the end
 * size over half a second, shrinks back over another half, then restarts itself.
 */
using UnityEngine;
using System.Collections;

public class ArrowNotification : MonoBehaviour {
	
	void OnEnable()
	{
		StartCoroutine(ArrowSize());
	}
	
	IEnumerator ArrowSize()
	{
		Vector3 startSize = new Vector3(87.75f, 51f, 1f), endSize = new Vector3(105.3f, 60.2f, 1f);
		transform.localScale = startSize;
		float t = 0f;
		while(t < 0.5f)
		{
			transform.localScale = Vector3.Lerp(startSize, endSize, t/0.5f);
			yield return null;
			t += Time.deltaTime;
		}
		t = 0f;
		while (t < 0.5f)
		{
			transform.localScale = Vector3.Lerp (endSize, startSize, t/0.5f);
			yield return null;
			t += Time.deltaTime;
		}
		StartCoroutine(ArrowSize());
	}
}
