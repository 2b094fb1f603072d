using UnityEngine;
using System.Collections;

public class AudioMusic : MonoBehaviour 
{
	public static AudioMusic instance;
	public AudioClip menu, castle, swamp, clockland, factory;
	
	/// <summary>
	/// Only the menu clip is loaded here; level clips are loaded when needed and unloaded afterward
	/// to free memory.
	/// </summary>
	private void Awake()
	{
		instance = this;
		
		//Load the audio clip
		menu = (AudioClip)Resources.Load("Music/Menu");
		GetComponent<AudioSource>().clip = menu;
		
		//Check the music settings
		if(!PlayerPrefs.HasKey("MusicVolume"))
			PlayerPrefs.SetFloat("MusicVolume", 1);
		// Defaults to full volume the first time so the volume read later has a stored value.
		GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");	
		
		//Play the currently assigned music
		GetComponent<AudioSource>().Play();
	}
	
	/// <summary>
	/// Fades out over two seconds, swaps to the clip for the current level, and unloads the
	/// previous level's clip.
	/// </summary>
	public IEnumerator SwitchMusic()
	{
		//Get the settings from the player prefs
		float musicVolume = PlayerPrefs.GetFloat("MusicVolume");
			
		//Fade the music out
		float t = 0;
		// A level value not handled below leaves the old clip, which then restarts at full set
		// volume.
		while(t < 2)
		{
			GetComponent<AudioSource>().volume = Mathf.Lerp(musicVolume, 0, t / 2);
			yield return null;
			t += Time.deltaTime;
		}
		
		//Switch the music
		switch(TrackPool.instance.CurrentLevel)
		{
			//Castle
			case 2:
				castle = (AudioClip)Resources.Load("Music/Castle");
				GetComponent<AudioSource>().clip = castle;
				
				// Level 2 unloads factory and menu, covering both the wrap from level 5 and the
				// start from the menu.
				if(factory != null)
				{
					Resources.UnloadAsset(factory);
					factory = null;
				}
				
				if(menu != null)
				{
					Resources.UnloadAsset(menu);
					menu = null;
				}
				break;
			
			//Swamp
			case 3:
				swamp = (AudioClip)Resources.Load("Music/Swamp");
				GetComponent<AudioSource>().clip = swamp;
				
				if(castle != null)
				{
					Resources.UnloadAsset(castle);
					castle = null;
				}
				break;
			
			//Clockland
			case 4:
				clockland = (AudioClip)Resources.Load("Music/Clockland");
				GetComponent<AudioSource>().clip = clockland;
				
				if(swamp != null)
				{
					Resources.UnloadAsset(swamp);
					swamp = null;
				}
				break;
			
			//Caverns
			case 5:
				factory = (AudioClip)Resources.Load("Music/Factory");
				GetComponent<AudioSource>().clip = factory;
				
				if(clockland != null)
				{
					Resources.UnloadAsset(clockland);
					clockland = null;
				}
				break;
		}
				
		//Play the new music
		GetComponent<AudioSource>().volume = musicVolume;
		GetComponent<AudioSource>().Play();
	}
	
	/// <summary>
	/// Fades out, unloads every level clip, then goes back to the menu music.
	/// </summary>
	public IEnumerator FadeMusic()
	{
		//Get the settings from the player prefs
		float musicVolume = PlayerPrefs.GetFloat("MusicVolume");
			
		//Fade the music out
		float t = 0;
		while(t < 2)
		{
			GetComponent<AudioSource>().volume = Mathf.Lerp(musicVolume, 0, t / 2);
			yield return null;
			t += Time.deltaTime;
		}
		
		//Unload Factory
		if(factory != null)
		{
			Resources.UnloadAsset(factory);
			factory = null;
		}
		
		//Unload Castle
		if(castle != null)
		{
			Resources.UnloadAsset(castle);
			castle = null;
		}
		
		//Unload Swamp
		if(swamp != null)
		{
			Resources.UnloadAsset(swamp);
			swamp = null;
		}
		
		//Unload Clockland
		if(clockland != null)
		{
			Resources.UnloadAsset(clockland);
			clockland = null;
		}
		
		//Load the menu soundtrack
		menu = (AudioClip)Resources.Load("Music/Menu");
		GetComponent<AudioSource>().clip = menu;
		
		//Play the new music
		GetComponent<AudioSource>().volume = musicVolume;
		GetComponent<AudioSource>().Play();
	}
}
