using UnityEngine;
using System.Collections;

public class CutsceneManager : MonoBehaviour
{
	public static CutsceneManager instance;
	
	public GameObject scenery;
	GameObject player;
	
	public Collider triggerCutscene;
	
	public GameObject nimus;
	Vector3 nimusStartPos;
	Quaternion nimusStartRot;
	
	public Transform playerStart;
	public Animation animatedNimus;
	
	public Camera[] cameras;

	string state;
	
	public UISprite[] swipes;
	Vector3[] savedSwipePos;
	
	bool canSwipeDown;
	bool canSwipeUp;
	
	Camera cameraMain;
	
	void Awake()
	{
		instance = this;
		
		cameraMain = Camera.main;
		
		savedSwipePos = new Vector3[2];
		// Start positions are stored before any animation moves the prompts, so each loop and each
		// replay starts from the same place.
		savedSwipePos[0] = swipes[0].transform.localPosition;
		savedSwipePos[1] = swipes[1].transform.localPosition;
		
		player = GameObject.FindWithTag("Player");
	}
	
	void Start()
	{
		scenery.SetActive(false);
		nimusStartPos = nimus.transform.localPosition;
		nimusStartRot = nimus.transform.localRotation;
	}
	
	public IEnumerator InitiateCutscene()
	{
		// Make sure the tiny halo is off
		Player_Particles.instance.DisableBossHalo();
	
		// Speed up the player
		Player_Controller.instance.running_speed = 30;
		Player_Controller.instance.running_speed_cap = 60;
		
		// The player is no longer in nimus arena, don't count the distance
		ScoreManager.instance.canCount = false;
		
		// This is no longer needed
		triggerCutscene.enabled = false;
		
		// Cancel swipe
		canSwipeDown = false;
		
		// Activate the scenery
		scenery.SetActive(true);
		
		// Set the first state
		state = "Running";
		
		// Disable all cameras
		foreach(Camera cam in cameras)
		{
			cam.enabled = false;
		}

		// The overlay is set to clear before fading to black so the fade always starts from a
		// known colour.
		CameraFade.instance.SetScreenOverlayColor(new Color(0,0,0,0));
		CameraFade.instance.StartFade(new Color(0,0,0,1), 1);

		// Give the fade time to go through
		yield return new WaitForSeconds(1);
		
		// Turn off pause buttons
		foreach(GameObject pauseButton in UIManager.instance.pauseButtons)
		{
			if(pauseButton.activeSelf)
			{
				pauseButton.SetActive(false);
			}
		}
		
		// Reset the transition rotation
		player.transform.position = playerStart.position;
		player.transform.rotation = playerStart.rotation;
		
		// Reset the turns
		Player_Controller.instance.state = null;
		Player_Controller.instance.canTilt = false;
		
		// Fade the other way
		CameraFade.instance.SetScreenOverlayColor(new Color(0,0,0,1));
		CameraFade.instance.StartFade(new Color(0,0,0,0), 2);
		
		// Set cameras
		cameraMain.enabled = false;
		cameras[0].enabled = true;
		
		// Start the animations
		iTween.MoveTo(player, iTween.Hash("path", iTweenPath.GetPath("playerPath1"), "time", 5, "easeType", iTween.EaseType.linear));

		yield return new WaitForSeconds(3);
		
		// Switch cameras
		cameras[0].enabled = false;
		cameras[1].enabled = true;
		
		// Start the animations
		iTween.MoveTo(cameras[1].gameObject, iTween.Hash("path", iTweenPath.GetPath("camPath"), "time", 3, "easeType", iTween.EaseType.linear));
		
		yield return new WaitForSeconds(2);
		
		// Switch states
		state = "Idle";
		
		// Wait for a moment
		yield return new WaitForSeconds(1);
		
		// Nimus telling you that it's the end of the road
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.nimus_TheEnd);
		
		// Wait for the sound
		yield return new WaitForSeconds(2f);

		StartCoroutine("FinishingBlow");
	}
	
	/// <summary>
	/// Loops a 2 second fade-in and slide of the down-swipe prompt until the swipe is taken; the
	/// restart is skipped once canSwipeDown is cleared.
	/// </summary>
	IEnumerator FinishingBlow()
	{
		// Activate flag
		canSwipeDown = true;
		
		// Enable cutscene ui
		UIManager.instance.EnableCutsceneUI();
		
		// Enable down swipe
		swipes[0].gameObject.SetActive(true);
		swipes[1].gameObject.SetActive(false);
		
		// Reset positions
		swipes[0].transform.localPosition = savedSwipePos[0];
		
		// Animate it
		float duration = 2.0f;
		Color startColor = new Color(swipes[0].color.r, swipes[0].color.g, swipes[0].color.b, 0);
		Color endColor = Color.white;
		
		// Time.deltaTime makes the prompt move one local unit per second and reach full alpha
		// after 2 seconds whatever the frame rate.
		for(float t = 0.0f; t < duration; t += Time.deltaTime)
		{
			swipes[0].color = Color.Lerp(startColor, endColor, t/duration);
			
			swipes[0].transform.Translate(Vector3.down * Time.deltaTime);
			
			yield return null;
		}
		
		// Reset the position
		swipes[0].transform.localPosition = savedSwipePos[0];
		
		// Reset the color
		swipes[0].color = startColor;
		
		// Loop it
		if(canSwipeDown)
		{
			StartCoroutine("FinishingBlow");
		}
	}
	
	/// <summary>
	/// State drives the looping animations each frame; CrossFade on a clip that is already playing
	/// keeps it going.
	/// </summary>
	void Update()
	{
		// Just a safeguard with the other levels
		if(TrackPool.instance.RealLevel == 6)
		{
			switch(state)
			{
				case "Running":
				// Just check the camera positions
				if(!cameras[3].enabled)
				{
					animatedNimus.CrossFade("NimusPanting");
				}else
				{
					animatedNimus.CrossFade("NimusFlail");
				}
				
				if(GameManager.instance.activePlayer == "Lioness")
				{
					Player_Controller.instance.lioness.CrossFade("L_Run");
				}else if(GameManager.instance.activePlayer == "Sting")
				{
					Player_Controller.instance.sting.CrossFade("Run");
				}
				break;
				
				case "Walking":
				// Nimus crawling
				animatedNimus.CrossFade("NimusLimp");
				
				// Player walking
				if(GameManager.instance.activePlayer == "Lioness")
				{
					Player_Controller.instance.lioness.CrossFade("L_Walk");
				}else if(GameManager.instance.activePlayer == "Sting")
				{
					Player_Controller.instance.sting.CrossFade("Walk");
				}
				break;
				
				case "Idle":
				// Animate
				animatedNimus.CrossFade("NimusPanting");
				
				// Player idle
				if(GameManager.instance.activePlayer == "Lioness")
				{
					Player_Controller.instance.lioness.CrossFade("L_BattleIdle");
				}else if(GameManager.instance.activePlayer == "Sting")
				{
					Player_Controller.instance.sting.CrossFade("Idle");
				}
				break;
				
				case "Attack":
				// Player attack
				if(GameManager.instance.activePlayer == "Lioness")
				{
					Player_Controller.instance.lioness.CrossFade("L_Attack2");
				}else if(GameManager.instance.activePlayer == "Sting")
				{
					Player_Controller.instance.sting.CrossFade("360Attack");
				}
				break;
				
				case "NimusHit":
				// Slow things down to make it dramatic
				animatedNimus["NimusStaggerBack"].speed = 0.25f;
				
				// Animate
				animatedNimus.CrossFade("NimusStaggerBack");
				
				// Player idle
				if(GameManager.instance.activePlayer == "Lioness")
				{
					Player_Controller.instance.lioness.CrossFade("L_BattleIdle");
				}else if(GameManager.instance.activePlayer == "Sting")
				{
					Player_Controller.instance.sting.CrossFade("Idle");
				}
				break;
			}
			
			// Verify swipe after it's disabled
			if(canSwipeDown && Player_Controller.instance.swiped_down)
			{
				// Stop down swipe
				StopCoroutine("FinishingBlow");
				
				// Disable down swipe
				swipes[0].gameObject.SetActive(false);
				
				// Disable cutscene ui
				UIManager.instance.DisableCutsceneUI();
				
				// Hit nimus
				StartCoroutine("Hit");
				
				// Clearing the player's swipe flag stops a stale swipe firing later.
				Player_Controller.instance.swiped_down = false;
				
				canSwipeDown = false;
			}
			
			// Give a few seconds to swipe back up
			if(canSwipeUp && Player_Controller.instance.swiped_up)
			{
				// Stop up swipe
				StopCoroutine("Punt");
				
				// Disable up swipe
				swipes[1].gameObject.SetActive(false);
				
				// Disable cutscene ui
				UIManager.instance.DisableCutsceneUI();
				
				// Punt nimus
				StartCoroutine("AnimatePunt");
				
				Player_Controller.instance.swiped_up = false;
				
				canSwipeUp = false;
			}
		}

	}
	
	IEnumerator Hit()
	{
		// Play the player's finishing blow
		state = "Attack";

		// Play sound
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.weaponSwoosh);
		
		// Wait for animation
		if(GameManager.instance.activePlayer == "Lioness")
		{
			// Half the attack clip length lines up the impact with the middle of the swing.
			yield return new WaitForSeconds(Player_Controller.instance.lioness["L_Attack2"].length/2);
		}else if(GameManager.instance.activePlayer == "Sting")
		{
			yield return new WaitForSeconds(Player_Controller.instance.sting["360Attack"].length/2);
		}
		
		// Nimus stumbles back in a little pain
		state = "NimusHit";
		
		cameras[1].enabled = false;
		cameras[2].enabled = true;
		
		// Start the animations
		iTween.MoveTo(nimus, iTween.Hash("path", iTweenPath.GetPath("nimusFallPath"), "time", 2, "easeType", iTween.EaseType.linear));
		iTween.MoveTo(cameras[2].gameObject, iTween.Hash("path", iTweenPath.GetPath("cam3Path"), "time", 2, "easeType", iTween.EaseType.linear));
		
		// Sound effect
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.enemyHit);
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.nimusNo);

		// Wait for animation
		yield return new WaitForSeconds(2);
		
		StartCoroutine("Crawl");
	}
	
	IEnumerator Crawl()
	{
		state = "Walking";
		
		// He moves forward revealing a sword
		iTween.MoveTo(nimus, iTween.Hash("path", iTweenPath.GetPath("nimusCrawl"), "time", 10, "easeType", iTween.EaseType.linear, "orientToPath", true, "lookTime", 0.2f));
		
		// He moves forward, showing you that you're at the tip of his sword
		iTween.MoveTo(player, iTween.Hash("path", iTweenPath.GetPath("playerPath2"), "time", 10, "easeType", iTween.EaseType.linear, "orientToPath", true, "lookTime", 0.2f));
		
		// Just moves forward a little to show you the player
		iTween.MoveTo(cameras[2].gameObject, iTween.Hash("path", iTweenPath.GetPath("cam3Path2"), "time", 10, "easeType", iTween.EaseType.linear));
		
		// Nimus breathing heavily
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.nimus_BreatheHeavy);
		
		// Wait a few seconds
		yield return new WaitForSeconds(3);
		
		// Shadows are coming
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.nimus_ShadowsComing);
		
		// Wait a few seconds
		yield return new WaitForSeconds(7);
		
		state = "Idle";
		
		// Punt starts only after the 10 second crawl, in step with the crawl paths.
		StartCoroutine("Punt");
	}
	
	IEnumerator Punt()
	{
		// Set swipe flag
		canSwipeUp = true;
		
		// Enable cutscene ui
		UIManager.instance.EnableCutsceneUI();
	
		// Enable up swipe
		swipes[0].gameObject.SetActive(false);
		swipes[1].gameObject.SetActive(true);
		
		// Reset positions
		swipes[1].transform.localPosition = savedSwipePos[1];
		
		// Animate it
		float duration = 2.0f;
		Color startColor = new Color(swipes[1].color.r, swipes[1].color.g, swipes[1].color.b, 0);
		Color endColor = Color.white;
		
		for(float t = 0.0f; t < duration; t += Time.deltaTime)
		{
			swipes[1].color = Color.Lerp(startColor, endColor, t/duration);
			
			swipes[1].transform.Translate(Vector3.up * Time.deltaTime);
			
			yield return null;
		}
		
		// Reset the position
		swipes[1].transform.localPosition = savedSwipePos[1];
		
		// Reset the color
		swipes[1].color = startColor;
		
		// Loop it
		if(canSwipeUp)
		{
			StartCoroutine("Punt");
		}
	}
	
	IEnumerator AnimatePunt()
	{
		// Achievement
		if(!PlayerPrefs.HasKey("KillNimus"))
		{
			PlayerPrefs.SetString("KillNimus", "KillNimus");
		}
		
		// The second achievement needs the whole run to be finished without a revive.
		if(ChallengesManager.instance.reviveCount == 0 && !PlayerPrefs.HasKey("NimusKing"))
		{
			PlayerPrefs.SetString("NimusKing", "NimusKing");
		}

		NimusBattleManager.instance.nimusDefeated = true;
		UIManager.instance.StartCoroutine("LowerLevelUp");
		
		// Player strikes
		state = "Attack";
		
		// Play sound
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.weaponSwoosh);
		
		// Wait for animation
		if(GameManager.instance.activePlayer == "Lioness")
		{
			yield return new WaitForSeconds(Player_Controller.instance.lioness["L_Attack2"].length/2);
		}else if(GameManager.instance.activePlayer == "Sting")
		{
			yield return new WaitForSeconds(Player_Controller.instance.sting["360Attack"].length/2);
		}
		
		cameras[2].enabled = false;
		cameras[3].enabled = true;
		
		// Start the animations
		iTween.MoveTo(nimus, iTween.Hash("path", iTweenPath.GetPath("nimusPunt"), "time", 2, "easeType", iTween.EaseType.linear, "orientToPath", true, "lookTime", 0.2f));
		iTween.MoveTo(player, iTween.Hash("path", iTweenPath.GetPath("playerPath3"), "time", 3, "easeType", iTween.EaseType.linear, "orientToPath", true, "lookTime", 0.2f));
		
		// Nimus stops crawling
		state = "Running";
		
		// Sound effect
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.nimus_Punt);
		
		// Wait for animation to stop crawling
		yield return new WaitForSeconds(2);

		// Fade out
		CameraFade.instance.SetScreenOverlayColor(new Color(0,0,0,0));
		CameraFade.instance.StartFade(new Color(0,0,0,1), 2);

		// Wait for fade to finish
		yield return new WaitForSeconds(2);
		
		// Turn pause button back on
		if(PlayerPrefs.HasKey("ProVersion"))
		{
			UIManager.instance.pauseButtons[0].SetActive(true);
		}else
		{
			UIManager.instance.pauseButtons[1].SetActive(true);
		}
		
		// Player lifted to safe ground
		// Return to true path (This is why cutscene comes at the end so we can reset everything here)
		iTween.Stop();
		
		// Nimus returns to original position
		nimus.transform.localPosition = nimusStartPos;
		nimus.transform.localRotation = nimusStartRot;
		
		// Reset player position and rotation
		player.transform.position = Player_Controller.instance.current_piece.StartNode.transform.position + new Vector3(0,2,0);
		player.transform.LookAt(Player_Controller.instance.current_piece.EndNode.transform);
		
		Player_Controller.instance.GetComponent<CharacterController>().enabled = true;
		
		// Reset player's node count
		Player_Controller.instance.node = 1;
		
		// Speed up player
		Player_Controller.instance.running_speed = 40;
		// Player can start running
		Player_Controller.instance.state = "Running";
		// and steer by tilt again, which the cutscene turned off
		Player_Controller.instance.canTilt = true;
		
		// Fade the other way
		CameraFade.instance.SetScreenOverlayColor(new Color(0,0,0,1));
		CameraFade.instance.StartFade(new Color(0,0,0,0), 2);
		
		// Return to main cam
		cameras[3].enabled = false;
		cameraMain.enabled = true;
		
		// Turn off the scenery
		scenery.SetActive(false);
		
		// Now that the player is back on a track, we can count again
		ScoreManager.instance.canCount = true;

		// The trigger is turned back on only now, so it cannot restart the cutscene while it
		// plays; the boss is defeated, so it next opens nightmare mode.
		triggerCutscene.enabled = true;
	}

	/// <summary>
	/// LateUpdate aims the cameras after iTween has moved them this frame, so the view does not
	/// lag.
	/// </summary>
	void LateUpdate()
	{
		// Just a safeguard with the other levels
		if(TrackPool.instance.RealLevel == 6)
		{
			// Set the rotations
			if(cameras[1].gameObject.activeSelf && cameras[1].enabled)
			{
				// Aims just above the player and slightly behind, not at the feet.
				cameras[1].transform.LookAt(player.transform.position + new Vector3(0,2,-0.25f));
			}
			if(cameras[2].gameObject.activeSelf && cameras[2].enabled)
			{
				if(state != "Walking")
				{
					cameras[2].transform.LookAt(nimus.transform);
				}else
				{
					cameras[2].transform.LookAt(Player_Controller.instance.transform);
				}
			}
		}

	}
}
