/*
 * Runs the intro scene. On a first launch, with no saved "Language" key, it pops in a language
 * panel. It then plays a three-image story cutscene with shrink and grow transitions and localized
 * captions, and loads scene 1. Awake loads the textures into images, and LoadGame releases them.
 * isQuadHD is set in Awake and read when the language panel scales up. The static instance lets
 * other objects start the public coroutines, and the image indexes tie them to the order
 * BeginCutscene, Cutscene2, Cutscene3, LoadGame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class IntroManager : MonoBehaviour
{
	public static IntroManager instance;
	/// <summary>
	/// panels[0] is the language panel and panels[1] the cutscene panel; both must be assigned.
	/// </summary>
	public GameObject[] panels;
	public Texture2D[] images;
	public UITexture textureImage;
	public UILabel story;
	public UILabel loading;
	public Transform imageFrame;
	public Transform storyBG;
	public AudioClip weaponSwoosh;
	public Transform continueLabel;

	bool isiPhone5;
	bool isQuadHD;
	public bool delete;

	void Awake()
	{
		// DeleteAll wipes every saved key, including "Language", so the language panel shows again
		// on this run.
		if(delete == true)
		{
			PlayerPrefs.DeleteAll();
		}

		instance = this;
		isiPhone5 = true;
		// A path with no asset leaves a null entry in images.
		images = new Texture2D[3];
		images[0] = (Texture2D)Resources.Load("Cutscene/Image1");
		images[1] = (Texture2D)Resources.Load("Cutscene/Image2");
		images[2] = (Texture2D)Resources.Load("Cutscene/Image3");

		if(!PlayerPrefs.HasKey("Language"))
		{
			// StartCoroutine runs SetLanguage only up to its one-second wait, so isQuadHD is
			// already set below when the coroutine reads it.
			StartCoroutine(SetLanguage());
		}

		// Both sizes are twice as tall as they are wide; on them every panel is drawn at 90% in x
		// and y.
		if((Screen.width == 1440 && Screen.height == 2880) || (Screen.width == 720 && Screen.height == 1440))
		{
			isQuadHD = true;
			foreach(GameObject panel in panels)
			{
				panel.transform.localScale = new Vector3(0.9f, 0.9f, 1);
			}
		}
	}

	//First Time setup
	IEnumerator SetLanguage()
	{
		yield return new WaitForSeconds(1f);
		panels[0].SetActive(true);
		panels[0].transform.localScale = Vector3.zero;
		Vector3 endScale = Vector3.one;
		if(isQuadHD == true)
		{
			endScale = new Vector3(0.9f, 0.9f, 1);
		}
		GetComponent<AudioSource>().PlayOneShot(weaponSwoosh);
		for(float t = 0; t < 0.5f; t += Time.deltaTime)
		{
			panels[0].transform.localScale = Vector3.Lerp(Vector3.zero, endScale, t/0.5f);
			yield return null;
		}
		panels[0].transform.localScale = endScale;
	}

	//Closing Language Panel
	public IEnumerator CloseLanguage()
	{
		GetComponent<AudioSource>().PlayOneShot(weaponSwoosh);
		for(float t = 0; t < 0.5f; t += Time.deltaTime)
		{
			// The lerp starts from the current scale, so each frame covers a growing share of what
			// is left. The panel nears zero early, and it is hidden afterwards regardless.
			panels[0].transform.localScale = Vector3.Lerp(panels[0].transform.localScale, Vector3.zero, t/0.5f);
			yield return null;
		}
		panels[0].SetActive(false);
	}

	//First Cutscene
	public IEnumerator BeginCutscene()
	{
		// A language outside these six moves the continue label to (0, -2, -1), and later lowers
		// the story text to y -120.
		if(Localization.instance.currentLanguage != "English" &&
			Localization.instance.currentLanguage != "Spanish" &&
			Localization.instance.currentLanguage != "Mexico" &&
			Localization.instance.currentLanguage != "French" && 
			Localization.instance.currentLanguage != "German" && 
			Localization.instance.currentLanguage != "Italian")
		{
			continueLabel.localPosition = new Vector3(0, -2, -1);
		}
		panels[1].SetActive(true);
		storyBG.localScale = Vector3.zero;
		imageFrame.localScale = Vector3.zero;
		loading.text = null;
		story.text = null;
		textureImage.mainTexture = images[0];
		
		for(float t = 0; t < 0.5f; t += Time.deltaTime)
		{
			if(isiPhone5 == false)
			{
				storyBG.localScale = Vector3.Lerp(Vector3.zero, new Vector3(508, 196, 1), t/0.5f);
			}
			else
			{
				storyBG.localScale = Vector3.Lerp(Vector3.zero, new Vector3(450, 196, 1), t/0.5f);
			}
			imageFrame.localScale = Vector3.Lerp(Vector3.zero, new Vector3(0.8f, 0.8f, 0.8f), t/0.5f);
			yield return null;
		}

		if(isiPhone5 == false)
		{
			storyBG.localScale = new Vector3(508, 196, 1);
		}
		else
		{
			storyBG.localScale = new Vector3(450, 196, 1);
		}
		imageFrame.localScale = new Vector3(0.8f, 0.8f, 0.8f);
	
		if(Localization.instance.currentLanguage != "English" &&
			Localization.instance.currentLanguage != "Spanish" &&
			Localization.instance.currentLanguage != "Mexico" &&
			Localization.instance.currentLanguage != "French" && 
			Localization.instance.currentLanguage != "German" && 
			Localization.instance.currentLanguage != "Italian")
		{
			story.transform.localPosition = new Vector3(story.transform.localPosition.x, -120, story.transform.localPosition.z);
		}
		story.text = Localization.instance.Get("cutscene2");
	}

	//Second Cutscene
	public IEnumerator Cutscene2()
	{
		// Relies on BeginCutscene having activated panels[1]. It shrinks the current image out
		// from its present scale, swaps in images[1], then grows it back with caption "cutscene3".
		story.text = null;
		for(float t = 0; t < 0.5f; t += Time.deltaTime)
		{
			storyBG.localScale = Vector3.Lerp(storyBG.localScale, Vector3.zero, t/0.5f);
			imageFrame.localScale = Vector3.Lerp(imageFrame.localScale, Vector3.zero, t/0.5f);
			yield return null;
		}

		textureImage.mainTexture = images[1];
		for(float t = 0; t < 0.5f; t += Time.deltaTime)
		{
			if(isiPhone5 == false)
			{
				storyBG.localScale = Vector3.Lerp(Vector3.zero, new Vector3(508, 196, 1), t/0.5f);
			}
			else
			{
				storyBG.localScale = Vector3.Lerp(Vector3.zero, new Vector3(450, 196, 1), t/0.5f);
			}
			// The frame grows from whatever near-zero scale the shrink loop left, while storyBG
			// restarts from exactly zero.
			imageFrame.localScale = Vector3.Lerp(imageFrame.localScale, new Vector3(0.8f, 0.8f, 0.8f), t/0.5f);
			yield return null;
		}

		if(isiPhone5 == false)
		{
			storyBG.localScale = new Vector3(508, 196, 1);
		}
		else
		{
			storyBG.localScale = new Vector3(450, 196, 1);
		}
		imageFrame.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		story.text = Localization.instance.Get("cutscene3");
	}

	//Third Cutscene
	public IEnumerator Cutscene3()
	{
		// Follows the same shrink, swap and grow steps as Cutscene2, using images[2] and
		// "cutscene4".
		story.text = null;
		for(float t = 0; t < 0.5f; t += Time.deltaTime)
		{
			storyBG.localScale = Vector3.Lerp(storyBG.localScale, Vector3.zero, t/0.5f);
			imageFrame.localScale = Vector3.Lerp(imageFrame.localScale, Vector3.zero, t/0.5f);
			yield return null;
		}
		textureImage.mainTexture = images[2];
		for(float t = 0; t < 0.5f; t += Time.deltaTime)
		{
			if(isiPhone5 == false)
			{
				storyBG.localScale = Vector3.Lerp(Vector3.zero, new Vector3(508, 196, 1), t/0.5f);
			}
			else
			{
				storyBG.localScale = Vector3.Lerp(Vector3.zero, new Vector3(450, 196, 1), t/0.5f);
			}
			imageFrame.localScale = Vector3.Lerp(imageFrame.localScale, new Vector3(0.8f, 0.8f, 0.8f), t/0.5f);
			yield return null;
		}
		if(isiPhone5 == false)
		{
			storyBG.localScale = new Vector3(508, 196, 1);
		}
		else
		{
			storyBG.localScale = new Vector3(450, 196, 1);
		}
		imageFrame.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		story.text = Localization.instance.Get("cutscene4");
	}

	//Cutscene End
	public IEnumerator LoadGame()
	{
		story.text = null;
		for(float t = 0; t < 0.5f; t += Time.deltaTime)
		{
			storyBG.localScale = Vector3.Lerp(storyBG.localScale, Vector3.zero, t/0.5f);
			imageFrame.localScale = Vector3.Lerp(imageFrame.localScale, Vector3.zero, t/0.5f);
			yield return null;
		}
		storyBG.gameObject.SetActive(false);
		imageFrame.gameObject.SetActive(false);

		// Clears this array's references to the cutscene textures, so no cutscene coroutine may
		// run after this point.
		images[0] = null;
		images[1] = null;
		images[2] = null;
		yield return new WaitForSeconds(1f);
		loading.text = Localization.instance.Get("cutscene1");

		SceneManager.LoadScene(1);

	}
}
