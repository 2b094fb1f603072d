/*
 * Starts a looping force-field sound once the player is within 60 units on the XZ plane, and keeps
 * its volume at half the global sound volume. This script never stops the sound.
 */
using UnityEngine;

public class ForceField : MonoBehaviour 
{
	private Transform player;
	private Transform _transform;
	
	private void Awake()
	{
		player = GameObject.FindWithTag("Player").transform;
		_transform = transform;
	}
	
	private void Update()
	{
		float d = Vector2.Distance(new Vector2(_transform.position.x, _transform.position.z), new Vector2(player.position.x, player.position.z));
		if(d < 60.0f)
		{
			if(!GetComponent<AudioSource>().isPlaying)
				GetComponent<AudioSource>().Play();
			GetComponent<AudioSource>().volume = AudioSound.instance.GetComponent<AudioSource>().volume / 2;
		}
	}
}
