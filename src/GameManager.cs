using UnityEngine;
using System;
using System.Collections;

public class GameManager : MonoBehaviour {

	// references
	public static GameManager instance;
	private GameObject player;
	[NonSerialized]
	public string activePlayer;
	private GameObject nimus;
	// script for first time users
	[NonSerialized]
	public bool tutorial;
	// tracking time
	[NonSerialized]
	public bool beginTimer;
	[NonSerialized]
	public float timer;
	// get reference to the tutorial enemies
	public Transform[] tutorialEnemies;
	// get reference to intro scenery
	public GameObject introScenery;
	// nightmare mode
	[NonSerialized]
	public bool nightmareMode;
	// get intro scenery to activate beginning scene
	public GameObject[] introGrass;
	[NonSerialized]
	public Camera mainCam;
	// get reference nimus 2_3
	public GameObject[] nimus2_3;

	void Awake() {
		instance = this;
		mainCam = Camera.main;
		if (PlayerPrefs.HasKey ("ActivePlayer")) {
			activePlayer = PlayerPrefs.GetString ("ActivePlayer");
		} 
		// 16:10
		// portrait set resolution to 900x1440
		if (Screen.height == 2560 && Screen.width == 1600 || Screen.height == 1920 && Screen.width == 1200) {
			Screen.SetResolution(900, 1440, true);
		} 
		// portrait set resolution to 810x1440
		if (Screen.height == 1920 && Screen.width == 1080) {
			Screen.SetResolution(810, 1440, true);
		}
		// 16:9
		if (Screen.height == 1280 && Screen.width == 720) {
			Screen.SetResolution(540, 960, true);
		}
		// ipad 4,5,6 - 4:3
		if (Screen.height == 2048 && Screen.width == 1536) {
			Screen.SetResolution(1152, 1536, true);
		}
	}

	void OnApplicationPause(bool paused) {
		// pause the game for when home btn or something clicked
		if (paused) {
			// Unity can report a pause before or after the player exists, so every reference is
			// checked before use.
			if (Player_Controller.instance != null) {
				if (Player_Controller.instance.state != null) {
					// not on state idle
					// and, as Button_Pause, only from normal speed: not during the resume count-down
					if (Player_Controller.instance.state != "Idle" && Player_Controller.instance.state != "Dead" && Player_Controller.instance.state != "None" && Time.timeScale == 1f) {
						// A tiny scale rather than zero: one real second now moves scaled time by
						// only 0.0001 seconds, so the run is effectively frozen.
						Time.timeScale = 0.0001f;
						// disable all pause buttons with ad banner or without ad banner
						foreach (GameObject pause in UIManager.instance.pauseButtons) {
							pause.SetActive(false);
						}
						UIManager.instance.EnablePauseUI();
					}
				}
			}
		}
	}

	private void Start() {
		// initialize the game
		// check if tutorial
		if (PlayerPrefs.HasKey("Tutorial")) {
			tutorial = false;
		} else {
			tutorial = true;
		}
		// disable UI
		UIManager.instance.DisableGameUI();
		UIManager.instance.DisableGameOverUI();
		UIManager.instance.DisableTutorialUI();
		UIManager.instance.DisableMenuUI();
		UIManager.instance.DisableAbilitiesUI();
		UIManager.instance.DisableStoreUI();
		UIManager.instance.DisableArmorUI();
		UIManager.instance.DisableStatsUI();
		UIManager.instance.DisableWeaponsUI();
		UIManager.instance.DisableOptionsUI();
		UIManager.instance.DisablePauseUI(true);
		UIManager.instance.DisableChallengesUI();
		UIManager.instance.DisableCharactersUI();
		UIManager.instance.DisableNewGameUI();
		UIManager.instance.DisableTournamentsUI();
		UIManager.instance.DisableCutsceneUI();
		// disable loading image
		UIManager.instance.mainUIPanels[1].SetActive(false);
		// disable camera follow script during intro
		mainCam.GetComponent<Camera_FollowPlayer>().enabled = false;
		// set far clip plane intro scene
		mainCam.farClipPlane = 500;
		// disable intro grass
		introGrass[1].SetActive(false);
		// disable fog
		RenderSettings.fog = false;
		// get get player and nimus references
		player = GameObject.FindWithTag("Player");
		// "None" keeps the pause paths from firing while the intro is playing.
		player.GetComponent<Player_Controller>().state = "None";
		nimus = GameObject.FindWithTag("Nimus");
		// ignore player against nimus collision
		Physics.IgnoreLayerCollision(12, 13, true);
		// ignore player hurt poke/hown assets
		Physics.IgnoreLayerCollision(9, 12, true);
		// unload unused assets
		Resources.UnloadUnusedAssets();
		// ask user to leave a review
		Prime31.EtceteraAndroid.askForReview(3, 1, 5, "Are you enjoying Endless Run Magic Stone?", "If yes, will you review the game on Google Play? Your review will help provide more content and updates. Thank you!", false);
		// cache ads so it can be loaded later
		if (PluginsManager.instance != null) {
			PluginsManager.instance.CacheAds();
		}
	}

	/// <summary>
	/// Starts a run: counts the game, flies the camera out along the intro path, then hands control
	/// to the player. ShowGameOverUI and ResetFromPause stop this coroutine by name, so it must
	/// keep being started by the string "HideIntro".
	/// </summary>
	public IEnumerator HideIntro() {
		// add total number of games played
		StatsManager.instance.totalGames++;
		// The game count is saved at the start of the run, so a run that is quit early still
		// counts.
		PlayerPrefs.SetInt("TotalGames", StatsManager.instance.totalGames);
		// reset killCount
		StatsManager.instance.killCount = 0;
		// reset the revive count: the no-revive challenges count one run
		ChallengesManager.instance.reviveCount = 0;
		mainCam.GetComponent<Camera_IntroFlyBy>().enabled = true;
		// enable pause btns - pro version or ad version
		if (PlayerPrefs.HasKey("ProVersion")) {
			UIManager.instance.pauseButtons[0].SetActive(true); // ad version
			foreach (GameObject banner in UIManager.instance.bannerAdUI) { // enable banners
				banner.SetActive(true);
			}
		} else {
			UIManager.instance.pauseButtons[1].SetActive(true); //pro version
			foreach (GameObject banner in UIManager.instance.bannerAdUI) {
				banner.SetActive(false);
			}
		}
		UIManager.instance.mainUIAssets[2].transform.GetChild(0).gameObject.SetActive(false);
		// play nimus catchme sound
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.nimus_CatchMe);
		// unfreeze tracks
		if (TrackPool.instance.Frozen) {
			TrackPool.instance.Frozen = false;
		}
		// reset player sprint speed
		Player_Controller.instance.running_speed = 30;
		Player_Controller.instance.canTrackSpeed = false;
		// reset nimus properties
		nimus.GetComponent<Nimus_Controller>().speed = Player_Controller.instance.running_speed;
		nimus.GetComponent<Nimus_Controller>().state = "Intro";
		// wait a seconds
		yield return new WaitForSeconds(1f);
		// allow track to move and fly camera out		
		Player_Controller.instance.state = "IntroForward";
		// do this becuz first time game track moves player will jump off track
		// so we access the first current_piece after we set player state to IntroForward
		Player_Controller.instance.current_piece = null;
		TrackPool.instance.HasStarted = true;
		// The tween lasts 3.5 seconds, the same as the wait below, so control is handed over only
		// once the camera has arrived.
		iTween.MoveTo (mainCam.gameObject, iTween.Hash ("path", iTweenPath.GetPath("IntroOut"), "time", 3.5f, "easeType", iTween.EaseType.linear));
		// wait X seconds
		yield return new WaitForSeconds(3.5f);
		// reset player settings
		Player_Controller.instance.canJump = true;
		Player_Controller.instance.canTilt = true;
		Player_Controller.instance.inTurn = false;
		Player_Controller.instance.state = "Running";
		Player_Controller.instance.sub_state = "Grounded";
		Player_Controller.instance.EnableTap();
		Player_Controller.instance.jumpAttack = false;
		Player_Controller.instance.resetStomp = true;
		Player_Controller.instance.fall_off_cliff = false;
		Player_Controller.instance.canHitNimus = false;
		Player_Controller.instance.character_controller.height = 2;
		Player_Controller.instance.character_controller.center = new Vector3(0, 1, 0);
		// enable camera follow player
		Camera_FollowPlayer.instance.enabled = true;
		mainCam.GetComponent<Camera_IntroFlyBy>().enabled = false;
		// disable other stuff besides game ui
		foreach (GameObject asset in UIManager.instance.mainUIAssets) {
			if (asset.activeSelf) {
				asset.SetActive(false);
			}
		}
		// check for tutorial before enabling game ui
		if (tutorial) {
			UIManager.instance.EnableTutorialUI();
			UIManager.instance.StartCoroutine("EnableTutorialObjects");
		}
		// wait 2 seconds before increasing player speed
		yield return new WaitForSeconds(2f);
		// increase player speed if not a new player
		if (!tutorial) {
			Player_Controller.instance.canTrackSpeed = true;
			Player_Controller.instance.running_speed = 40; // player running speed for normal gameplay
		}
	}
	// logo fadeout
	public IEnumerator FadeLogo() {
		// fade logo
		UITexture mainLogo = UIManager.instance.mainUIAssets[2].GetComponent<UITexture>();
		// fade black bg
		UISprite blackBG = UIManager.instance.mainUIAssets[4].GetComponent<UISprite>();
		Color logoStartColor = Color.white;
		Color logoEndColor = new Color(mainLogo.color.r, mainLogo.color.g, mainLogo.color.b, 0f);
		for (float t = 0f; t < 2f; t += Time.deltaTime) {
			// The start colour is opaque white for both images, so any tint the background had is
			// replaced by white while it fades.
			mainLogo.color = Color.Lerp(logoStartColor, logoEndColor, t/2f);
			blackBG.color = Color.Lerp(logoStartColor, logoEndColor, t/2f);
			yield return null;
		}
		// The loop stops just short of t = 2, so the end colour is set explicitly to reach zero
		// alpha.
		mainLogo.color = logoEndColor;
		blackBG.color = logoEndColor;
		// done
		UIManager.instance.DisableMainUI();
	}

	// reset the whole game
	public void ResetGame() {
		System.GC.Collect ();
		AudioSound.instance.UnloadAllSound ();
		if (PluginsManager.instance != null) {
			PluginsManager.instance.CacheAds();
			PluginsManager.instance.EnableBannerAds();
		}
		// disable nightmare mode
		nightmareMode = false;
		// disable last level of track level location
		TrackPool.instance.Levels[4].lastlevel = false;
		// enable fog
		if (!tutorial) {
			RenderSettings.fog = true;
		}
		// intro - reset camera position
		mainCam.transform.position = new Vector3(0, 7f, -60f);
		mainCam.transform.LookAt(player.transform);
		// intro - reset far clip plane
		mainCam.farClipPlane = 250f;
		// intro - reset camera position
		Camera_FollowPlayer.instance.distance = 20f;
		Camera_FollowPlayer.instance.height = 1f;
		Camera_FollowPlayer.instance.target.localPosition = new Vector3(0f, 4f, -1f);
		foreach (GameObject armor in Player_RageManager.instance.armorMaterial) {
			if (armor.activeSelf) {
				armor.GetComponent<Renderer>().material.color = Color.white;
			}
		}
		// reset the material if player didn't fade back from rage mode - interrupted by game pause
		RageManager.instance.StopCoroutine ("PlayerColor");
		// re-activate collision with nimus
		Physics.IgnoreLayerCollision(9, 10, false);
		// ignore collision with poke/roach
		Physics.IgnoreLayerCollision(9, 14, true);
		// reset nimus
		nimus.SetActive(true);
		nimus.GetComponent<Nimus_Controller>().ResetNimusController();
		nimus.GetComponent<Nimus_Particles>().DisableAllParticles();
		NimusBattleManager.instance.ResetFight(); // in case nimus gets stuck in ground for boss battle
		// reset sword trail
		Player_Controller.meleeWeaponTrail._colors = new Color[] { Color.white };
		Player_Controller.meleeWeaponTrail.Emit = false;
		// Only the "Lioness" character uses a second weapon trail; for the others that trail is
		// not touched.
		if (activePlayer == "Lioness") {
			Player_Controller.meleeWeaponTrail2._colors = new Color[] { Color.white };
			Player_Controller.meleeWeaponTrail2.Emit = false;
		}
		// reset angel wings!!!
		Player_Particles.instance.DisableAllParticles();
		// check if tutorial
		if (tutorial) {
			// reset tutorial count to 0
			UIManager.instance.tutorialCount = 0;
			// enable tutorial for RageManager
			Player_RageManager.instance.tutorial = true;
			// The tutorial uses the first intro grass and normal runs the second; exactly one of
			// them is left active.
			if (!introGrass[0].activeSelf) {
				introGrass[0].SetActive(true);
			}
			if (introGrass[1].activeSelf) {
				introGrass[1].SetActive(false);
			}
		} else {
			if (introGrass[0].activeSelf) {
				introGrass[0].SetActive(false);
			}
			if (!introGrass[1].activeSelf) {
				introGrass[1].SetActive(true);
			}
		}
		// reset everything
		RageManager.instance.ResetRage();
		// reset game progress
		ScoreManager.instance.ResetScore();
		CoinManager.instance.ResetCoins();
		Player_Life.instance.ResetLife();
		// destroy speedup
		XPManager.instance.levelUp = false;
		// disable uis
		UIManager.instance.DisableTutorialUI();
		UIManager.instance.DisableGameOverUI();
		// enable gameplay
		UIManager.instance.EnableGameUI();
		// hide intro
		StartCoroutine("HideIntro");
	}

	// show game over UI
	public IEnumerator ShowGameOverUI() {
		// save highest kills
		if (StatsManager.instance.killCount > StatsManager.instance.mostKills) {
			StatsManager.instance.mostKills = StatsManager.instance.killCount;
			PlayerPrefs.SetInt("MostKills", StatsManager.instance.killCount);
		}
		// save total kills
		PlayerPrefs.SetInt("TotalKills", (StatsManager.instance.totalKills + StatsManager.instance.killCount));
		StatsManager.instance.totalKills = StatsManager.instance.totalKills + StatsManager.instance.killCount;
		// save total swing count
		PlayerPrefs.SetInt ("TotalSwings", StatsManager.instance.swingCount);
		// disable gem during gameover
		UIManager.instance.canShowGem = false;
		// show gameover UI
		UIManager.instance.EnableGameOverUI();
		CoinManager.instance.GameOverAddCoin();
		ScoreManager.instance.GameOverAddScore();
		UIManager.instance.DisableGameUI();
		UIManager.instance.DisableTutorialUI();
		UIManager.instance.StartCoroutine ("LowerGameOverUI");
		// stop hideintro
		StopCoroutine("HideIntro");
		// submit new achievements
		GameCenterAchievements.instance.SubmitAchievements();
		// wait a sec
		yield return new WaitForSeconds(1f);
		// reset player
		Player_Life.instance.deathCount = 0;
		// The player is placed at z -125, the same z the start piece is looked up with below.
		player.transform.position = new Vector3 (0f, 3f, -125f);
		player.transform.rotation = Quaternion.identity;
		// reset track
		TrackPool.instance.Reset();
		TrackPool.instance.SetupNewLevel();
		// reset player controller
		Player_Controller.instance.StopAllCoroutines ();
		Player_Controller.instance.current_piece = TrackPool.instance.GetStartPiece (new Vector3(0f, 2f, -125f));
		Player_Controller.instance.state = "Idle";
	}

	// revive player
	public IEnumerator RevivePlayer() {
		if (PluginsManager.instance != null) {
			PluginsManager.instance.EnableBannerAds();
		}
		RageManager.instance.ResetRage();
		// reset the material if player didn't fade back from rage mode - interrupted by game pause
		RageManager.instance.StopCoroutine ("PlayerColor");
		foreach (GameObject armor in Player_RageManager.instance.armorMaterial) {
			if (armor.activeSelf) {
				armor.GetComponent<Renderer>().material.color = Color.white;
				// Each armor slot gets its own rage material; slots 1 and 2 have two materials, so
				// the whole array is copied, changed and assigned back, because changing the
				// returned copy alone has no effect. CancelRevive undoes this with the matching
				// normal materials.
				if (armor == Player_RageManager.instance.armorMaterial[0]) {
					armor.GetComponent<Renderer>().material = RageManager.instance.armorGod[0];
				} if (armor == Player_RageManager.instance.armorMaterial[1]) {
					Material[] mymaterials = armor.GetComponent<Renderer>().materials;
					mymaterials[0] = RageManager.instance.armorGod[1];
					mymaterials[1] = RageManager.instance.hairGod[0];
					armor.GetComponent<Renderer>().materials = mymaterials;
				} if (armor == Player_RageManager.instance.armorMaterial[2]) {
					Material[] mymaterials = armor.GetComponent<Renderer>().materials;
					mymaterials[0] = RageManager.instance.armorGod[2];
					mymaterials[1] = RageManager.instance.hairGod[0];
					armor.GetComponent<Renderer>().materials = mymaterials;
				} if (armor == Player_RageManager.instance.armorMaterial[3]) {
					armor.GetComponent<Renderer>().material = RageManager.instance.armorGod[3];
				} if (armor == Player_RageManager.instance.armorMaterial[4]) {
					armor.GetComponent<Renderer>().material = RageManager.instance.armorGod[4];
				} if (armor == Player_RageManager.instance.armorMaterial[5]) {
					armor.GetComponent<Renderer>().material = RageManager.instance.armorGod[5];
				}
			}
		}
		// color character hair
		foreach (GameObject hair in Player_RageManager.instance.hairMaterial) {
			if (hair.activeSelf) {
				// Hair slots 1 and 2 are not listed here; their hair is the second material of the
				// armor set above.
				if (hair == Player_RageManager.instance.hairMaterial[0]) {
					hair.GetComponent<Renderer>().material = RageManager.instance.hairGod[0];
				} if (hair == Player_RageManager.instance.hairMaterial[3]) {
					hair.GetComponent<Renderer>().material = RageManager.instance.hairGod[1];
				} if (hair == Player_RageManager.instance.hairMaterial[4]) {
					hair.GetComponent<Renderer>().material = RageManager.instance.hairGod[1];
				} if (hair == Player_RageManager.instance.hairMaterial[5]) {
					hair.GetComponent<Renderer>().material = RageManager.instance.hairGod[1];
				}
			}
		}
		// count player revives
		ChallengesManager.instance.reviveCount++;
		// enable angel wings!!!
		Player_Particles.instance.EnableRevive();
		// disable angel wings in 3 secs!
		Player_Particles.instance.Invoke("DisableRevive", 3f);
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.gemPowerup);
		// re-check health
		Player_Life.instance.ResetLife();
		// CUSTOM DIRECTION FOR REVIVE
		PiecePrefab cur = Player_Controller.instance.current_piece;
		// - deactivate cur after a 5 secs delay if cur is not final segment
		if (cur != TrackPool.instance.Levels[TrackPool.instance.RealLevel].Sections[TrackPool.instance.Levels[TrackPool.instance.RealLevel].Sections.Count-1]) {
			StartCoroutine(DeactivatePiece(cur.gameObject, 5.0f));
		}
		// check if there is more than two paths coming from the track piece (TrackPool leaves the
		// second out when it runs out of pieces)
		if (cur.type == TriggerState.turnLeftOrRight && cur.NextPathRight != null) {
			PiecePrefab secondNextPath = cur.NextPathRight.GetComponent<PiecePrefab>();
			for (int i=0;i<4;i++) {
				secondNextPath.gameObject.SetActive(false);
				if (secondNextPath.NextPath != null) {
					secondNextPath = secondNextPath.NextPath.GetComponent<PiecePrefab>();
				}
			}
		}
		// Outside the last section the player restarts one piece ahead; on the last section they
		// restart on the same piece, since nothing follows it.
		if (cur != TrackPool.instance.Levels[TrackPool.instance.RealLevel].Sections[TrackPool.instance.Levels[TrackPool.instance.RealLevel].Sections.Count-1]) {
			cur = cur.NextPath.GetComponent<PiecePrefab>();
		} else {
			cur = cur.GetComponent<PiecePrefab>();
		}
		// revive player at next piece
		Player_Controller.instance.current_piece = cur;
		// NIMUS BOSS FIGHT PIECE FIX
		// if level 5 - boss fight, revive nimus as well
		if (TrackPool.instance.RealLevel == 5 && TrackPool.instance.CurrentLevel != 6) {
			// revive it at the same revive piece
			NimusBattleManager.instance.nimus.GetComponent<Nimus_Controller>().current_piece = cur;
			// revive it at the revive position
			NimusBattleManager.instance.nimus.position = cur.nimusRevivePoint.position;
			// revive nimus pathing
			if (cur.type == TriggerState.straightAway) {
				NimusBattleManager.instance.nimus.GetComponent<Nimus_Controller>().node = 1;
			} else {
				NimusBattleManager.instance.nimus.GetComponent<Nimus_Controller>().node = 2;
			}
			NimusBattleManager.instance.StopAllCoroutines();
			// A null state with cheering on keeps nimus waiting until the countdown ends; it is
			// set running again below.
			NimusBattleManager.instance.nimus.GetComponent<Nimus_Controller>().state = null;
				NimusBattleManager.instance.nimus.GetComponent<Nimus_Controller>().isCheering = true;	
				
		}
		/// NIMUS BOSS FIGHT PIECE FIX
		// queue track whenever player touches the track piece
		if (TrackPool.instance.CurrentLevel != 5) {
			// - if track level is not a boss fight, queue sections at least 3 times - to send player off to track
			for (int i = 0; i < 3; i++) {
				if (cur.NextPath == null) {
					PiecePrefab nextsection = TrackPool.instance.GetNextPiece (cur, false);
					if (nextsection != null) {
						cur.NextPath = nextsection.transform;
					} 
				}
				if (cur.NextPath != null) {
					cur = cur.NextPath.GetComponent<PiecePrefab>();
				}
			}
		} else {
			// - queue track for boss fight - at least 5 times
			for (int i = 0; i < 5; i++) {
				if (cur.NextPath == null) {
					PiecePrefab nextsection = TrackPool.instance.GetNextPiece (cur, false);
					if (nextsection != null) {
						cur.NextPath = nextsection.transform;
					} 
				}
				if (cur.NextPath != null) {
					cur = cur.NextPath.GetComponent<PiecePrefab>();
				}
			}
		}

		// reset player position and rotation
		Player_Controller.instance.node = 1;
		// Two units up so the character controller starts above the piece and does not catch on
		// it.
		player.transform.position = Player_Controller.instance.current_piece.StartNode.transform.position + new Vector3(0f, 2f, 0f);
		// The player looks at a point 30 units along the piece's revive direction, so they face
		// down the track.
		player.transform.LookAt(Player_Controller.instance.current_piece.reviveLookAt.position + (Player_Controller.instance.current_piece.reviveLookAt.forward * 30f));
		// reset states
		Player_Controller.instance.state = "Idle";
		// The player stays invincible for the whole countdown and is only made vulnerable once it
		// finishes.
		Player_Controller.instance.invincible = true;
		Player_Controller.instance.jumpAttack = false;
		// reset camera pos
		Camera_FollowPlayer.instance.enabled = true;
		Camera_FollowPlayer.instance.distance = 20f;
		Camera_FollowPlayer.instance.height = 1f;
		// set state to move
		TrackPool.instance.Frozen = false;
		// reset weapon trail
		Player_Controller.meleeWeaponTrail.Emit = false;
		if (activePlayer == "Lioness") {
			Player_Controller.meleeWeaponTrail2.Emit = false;
		}
		// enable timer ui
		UIManager.instance.revive = true;
		UIManager.instance.EnableGameOverUI();
		// The countdown runs on scaled time. Each whole second shows the next text, and once three
		// seconds are reached the overlay is hidden; the loop stops at 3.1 so those last frames
		// run.
		for (float t=0f;t<3.1f;t+= Time.deltaTime) {
			if (t < 1) {
				UIManager.instance.countDownNumber.text = Localization.instance.Get("pause10");
			}
			if (t >= 1 && t < 2) {
				UIManager.instance.countDownNumber.text = Localization.instance.Get("pause11");
			}
			if (t >= 2 && t < 3) {
				UIManager.instance.countDownNumber.text = Localization.instance.Get("pause12");
			}
			if (t >= 3) {
				UIManager.instance.revive = false;
				UIManager.instance.DisableGameOverUI();
			}
			yield return null;
		}
		// reset back to normal
		Time.timeScale = 1f;
		// collision back on - player
		Physics.IgnoreLayerCollision(9, 10, false);
		// enable pause btns - pro version or ad version
		if (PlayerPrefs.HasKey("ProVersion")) {
			UIManager.instance.pauseButtons[0].SetActive(true); // ad version
			foreach (GameObject banner in UIManager.instance.bannerAdUI) {
				banner.SetActive(true);
			}
		} else {
			UIManager.instance.pauseButtons[1].SetActive(true); //pro version
			foreach (GameObject banner in UIManager.instance.bannerAdUI) {
				banner.SetActive(false);
			}
		}
		Player_Controller.instance.invincible = false;
		Player_Controller.instance.revive = true;
		Player_Controller.instance.state = "Running";
		Player_Controller.instance.sub_state = "Grounded";
		Player_Controller.instance.canJump = true;
		Player_Controller.instance.canSlide = true;
		Player_Controller.instance.canTrackSpeed = true;
		Player_Controller.instance.EnableTap();
		Player_Controller.instance.resetStomp = true;
		Player_Controller.instance.fall_off_cliff = false;
		Player_Controller.instance.character_controller.height = 2;
		Player_Controller.instance.character_controller.center = new Vector3 (0, 1, 0);
		ScoreManager.instance.canCount = true;
		// run revive turn on invincibility for 5 secs
		if (TrackPool.instance.RealLevel != 6) {
			Player_Controller.instance.running_speed = 30;
			// speedup player for normal invincible modes
			StartCoroutine("LerpSpeed");
			// disable invincibility after 5 secs
			Invoke("CancelRevive", 5f);
			// start timer
			timer = 0f;
			beginTimer = true;
		} else {
			Player_Controller.instance.running_speed = 40;
			// enable boss halo
			Player_Particles.instance.EnableBossHalo();
			// disable revive particles
			yield return new WaitForSeconds(0.1f);
			CancelRevive();
		}
		// if player in boss fight, nimus runs again
		if (TrackPool.instance.RealLevel == 5) {
			// revive nimus
			NimusBattleManager.instance.nimus.GetComponent<Nimus_Controller>().canRun = true;
			NimusBattleManager.instance.nimus.GetComponent<Nimus_Controller>().state = "Running";
			NimusBattleManager.instance.nimus.GetComponent<Nimus_Controller>().isCheering = false;			
			NimusBattleManager.instance.nimus.GetComponent<Nimus_Controller>().vulnerable = false;
			NimusBattleManager.instance.bombTossCount = 0;
			foreach (GameObject bomb in NimusBattleManager.instance.bombs) {
				if (bomb.activeSelf) {
					bomb.SetActive(false);
				}
			}
			// if the game revives you when there's only 30 seconds left, increase the nimus travel time for laser
			if (NimusBattleManager.instance.hitCount == 1 && NimusBattleManager.instance.laserTimer >= 30) {
				NimusBattleManager.instance.laserTimer = 30;
				NimusBattleManager.instance.canHit2 = false;
			}
			// let nimus run forward
			NimusBattleManager.instance.StartCoroutine("InitiateBattle");
		}
	}

	/// <summary>
	/// Ends revive invincibility: puts back the normal armor and hair materials and hides the
	/// invincible colliders. Both RevivePlayer paths end by running this.
	/// </summary>
	private void CancelRevive() {
		Player_Controller.instance.revive = false;
		foreach (GameObject armor in Player_RageManager.instance.armorMaterial) {
			if (armor.activeSelf) {
				if (armor == Player_RageManager.instance.armorMaterial[0]) {
					armor.GetComponent<Renderer>().material = RageManager.instance.armorNormal[0];
				} if (armor == Player_RageManager.instance.armorMaterial[1]) {
					Material[] mymaterials = armor.GetComponent<Renderer>().materials;
					mymaterials[0] = RageManager.instance.armorNormal[1];
					mymaterials[1] = RageManager.instance.hairNormal[0];
					armor.GetComponent<Renderer>().materials = mymaterials;
				} if (armor == Player_RageManager.instance.armorMaterial[2]) {
					Material[] mymaterials = armor.GetComponent<Renderer>().materials;
					mymaterials[0] = RageManager.instance.armorNormal[2];
					mymaterials[1] = RageManager.instance.hairNormal[0];
					armor.GetComponent<Renderer>().materials = mymaterials;
				} if (armor == Player_RageManager.instance.armorMaterial[3]) {
					armor.GetComponent<Renderer>().material = RageManager.instance.armorNormal[3];
				} if (armor == Player_RageManager.instance.armorMaterial[4]) {
					armor.GetComponent<Renderer>().material = RageManager.instance.armorNormal[4];
				} if (armor == Player_RageManager.instance.armorMaterial[5]) {
					armor.GetComponent<Renderer>().material = RageManager.instance.armorNormal[5];
				} 
			}
		}
		// reset hair material
		foreach (GameObject hair in Player_RageManager.instance.hairMaterial) {
			if (hair.activeSelf) {
				if (hair == Player_RageManager.instance.hairMaterial[0]) {
					hair.GetComponent<Renderer>().material = RageManager.instance.hairNormal[0];
				} if (hair == Player_RageManager.instance.hairMaterial[3]) {
					hair.GetComponent<Renderer>().material = RageManager.instance.hairNormal[1];
				} if (hair == Player_RageManager.instance.hairMaterial[4]) {
					hair.GetComponent<Renderer>().material = RageManager.instance.hairNormal[1];
				} if (hair == Player_RageManager.instance.hairMaterial[5]) {
					hair.GetComponent<Renderer>().material = RageManager.instance.hairNormal[1];
				}
			}
		}
		// boss fight revive
		if (TrackPool.instance.RealLevel == 5) {
			// On the boss level, collision between layers 9 and 14 is turned back on only when
			// hitCount is 1; otherwise it stays ignored.
			if (NimusBattleManager.instance.hitCount != 1) {
				Physics.IgnoreLayerCollision(9, 14, true);
			} else {
				Physics.IgnoreLayerCollision(9, 14, false);
			}
		}
		// disable invincible colliders
		foreach (PiecePrefab piece in TrackPool.instance.Levels[TrackPool.instance.RealLevel].Sections) {
			if (piece.gameObject.activeSelf) {
				if (piece.GetComponent<SpawnAssets>() != null) {
					if (piece.GetComponent<SpawnAssets>().invincibleCollider != null) {
						piece.GetComponent<SpawnAssets>().invincibleCollider.GetComponent<Renderer>().enabled = false;
						piece.GetComponent<SpawnAssets>().invincibleCollider.GetComponent<Collider>().enabled = false;
					}
				}
			}
		}
		// for endless mode - change it to the level player is in to avoid boss fight assets
		if (TrackPool.instance.CurrentLevel != TrackPool.instance.RealLevel) {
			foreach (PiecePrefab piece in TrackPool.instance.Levels[TrackPool.instance.CurrentLevel].Sections) {
				if (piece.gameObject.activeSelf) {
					if (piece.GetComponent<SpawnAssets>() != null) {
						if (piece.GetComponent<SpawnAssets>().invincibleCollider != null) {
							piece.GetComponent<SpawnAssets>().invincibleCollider.GetComponent<Renderer>().enabled = false;
							piece.GetComponent<SpawnAssets>().invincibleCollider.GetComponent<Collider>().enabled = false;
						}
					}
				}
			}
		}
	}

	// this is called during revive
	private IEnumerator LerpSpeed() {
		for (float t = 0; t < 3f; t += Time.deltaTime) {
			Player_Controller.instance.running_speed = Mathf.Lerp(30, 40, t / 3f);
			yield return null;
		}
		// The loop ends just short of t = 3, so the last value is set explicitly.
		Player_Controller.instance.running_speed = 40;
	}

	// reset from game running
	public void ResetFromPause(bool startNew) {
		// end iTween controller
		iTween.Stop();
		// stop the track
		TrackPool.instance.Frozen = true;
		// a swing cut short by the pause leaves the player on the rope of a piece reset below
		player.transform.parent = null;
		// reset track
		TrackPool.instance.Reset();
		TrackPool.instance.SetupNewLevel();
		// reset and stop the coroutines
		StopAllCoroutines();
		// reset the material if player didn't fade back from rage mode - interrupted by game pause
		foreach (GameObject armor in Player_RageManager.instance.armorMaterial) {
			if (armor.activeSelf) {
				armor.GetComponent<Renderer>().material.color = Color.white;
			}
		}
		RageManager.instance.StopAllCoroutines();
		UIManager.instance.StopAllCoroutines();
		// enable pause btns - pro version or ad version
		if (PlayerPrefs.HasKey("ProVersion")) {
			UIManager.instance.pauseButtons[0].SetActive(true); // ad version
			foreach (GameObject banner in UIManager.instance.bannerAdUI) {
				banner.SetActive(true);
			}
		} else {
			UIManager.instance.pauseButtons[1].SetActive(true); //pro version
			foreach (GameObject banner in UIManager.instance.bannerAdUI) {
				banner.SetActive(false);
			}
		}
		Player_Life.instance.StopAllCoroutines();
		Player_Controller.instance.StopAllCoroutines();
		// move player back to start
		Player_Controller.instance.current_piece = TrackPool.instance.GetStartPiece (new Vector3(0f, 2f, -125f));
		// Here the player is placed one unit above the start node, where the revive paths use two.
		player.transform.position = Player_Controller.instance.current_piece.StartNode.transform.position + Vector3.up;
		player.transform.rotation = Quaternion.identity;
		Player_Controller.instance.canTrackSpeed = false;
		Player_Particles.instance.DisableAllParticles();
		Player_Controller.instance.state = "Idle";
		Player_Controller.instance.canJump = true;
		Player_Controller.instance.canSlide = true;
		Player_Controller.instance.EnableTap();
		Player_Controller.instance.jumpAttack = false;
		Player_Controller.instance.caveTrigger = 2;
		Player_Life.instance.deathCount = 0;
		Player_Life.instance.ResetLife();
		nimus.GetComponent<Nimus_Controller>().ResetNimusController();
		ScoreManager.instance.canCount = false;
		// intro - reset camera position
		mainCam.transform.position = new Vector3(0, 7f, -60f);
		mainCam.transform.LookAt(player.transform);
		// intro - reset camera position
		Camera_FollowPlayer.instance.distance = 20f;
		Camera_FollowPlayer.instance.height = 1f;
		Camera_FollowPlayer.instance.enabled = false;
		// The time scale is restored last, after the pause scale set when the pause UI was opened.
		Time.timeScale = 1f;
		// unpause music
		AudioMusic.instance.StartCoroutine("FadeMusic");
		if (startNew) {
			ResetGame();
		}
	}

	// FOR PLAYER REVIVE with INVINCIBILITY - FADE COLLIDERS
	private void FadeColliders() {
		// fade the invincible colliders of the active pieces
		foreach (PiecePrefab piece in TrackPool.instance.Levels[TrackPool.instance.RealLevel].Sections) {
			if (piece.gameObject.activeSelf) {
				if (piece.GetComponent<SpawnAssets>() != null) {
					if (piece.GetComponent<SpawnAssets>().invincibleCollider != null) {
						piece.GetComponent<SpawnAssets>().StartCoroutine("FadeCollider");
					}
				}
			}
		}
	}

	// update
	private void Update() {
		// tutorial and revive - fade colliders after 2 secs
		if (beginTimer) {
			timer += Time.deltaTime;
			if (Player_Controller.instance.revive || Player_Controller.instance.endInvincible) {
				if (timer >= 2f) {
					FadeColliders();
					beginTimer = false;
				}
			}
		}
		// for pc use pause esc key
		if (Input.GetKeyUp(KeyCode.Escape)) {
			if (Player_Controller.instance != null) {
				if (Player_Controller.instance.state != null) {
					// not on state idle
					// and, as Button_Pause, only from normal speed: not during the resume count-down
					if (Player_Controller.instance.state != "Idle" && Player_Controller.instance.state != "Dead" && Player_Controller.instance.state != "None" && Time.timeScale == 1f) {
						Time.timeScale = 0.0001f;
						// disable all pause buttons with ad banner or without ad banner
						foreach (GameObject pause in UIManager.instance.pauseButtons) {
							pause.SetActive(false);
						}
						UIManager.instance.EnablePauseUI();
					}
				}
			}
		}
	}

	// revive player - tutorial new player mode
	public IEnumerator ReviveTutorial() {
		TrackPool.instance.Frozen = false;
		// a tutorial death is revived for free, so it does not raise the price of a later revive
		Player_Life.instance.deathCount = 0;
		Player_Controller.instance.node = 1;
		Player_Controller.instance.state = "Idle";
		Player_Controller.instance.sub_state = "Grounded";
		Player_Controller.instance.fall_off_cliff = false;
		// reset weapon trail
		Player_Controller.meleeWeaponTrail.Emit = false;
		if (activePlayer == "Lioness") {
			Player_Controller.meleeWeaponTrail2.Emit = false;
		}
		// gather first track piece
		PiecePrefab cur = Player_Controller.instance.current_piece;
		// reset player position and rotation
		player.transform.position = cur.StartNode.transform.position + new Vector3(0f, 2f, 0f);
		player.transform.LookAt(cur.reviveLookAt);
		mainCam.transform.position = player.transform.position + new Vector3 (0f, 3f, -15f);
		Camera_FollowPlayer.instance.enabled = true;
		// check if current piece name is Part05 of new player tutorial level enable enemies
		if (cur.gameObject.name == "Part05") {
			foreach (Transform enemy in tutorialEnemies) {
				// Killed enemies are reset too, so the retry meets every enemy again.
				enemy.GetComponent<Enemy>().state = "Idle";
				enemy.localPosition = enemy.GetComponent<Enemy>().LocalStart;
				enemy.localRotation = enemy.GetComponent<Enemy>().savedRotation;
				enemy.GetComponent<Enemy>().Init();
				enemy.GetComponent<Collider>().enabled = true;
				Physics.IgnoreCollision(enemy.GetComponent<Collider>(), player.GetComponent<Collider>(), false);
			}
		}
		// check if part01, call intro grass
		if (cur.gameObject.name == "Part01") {
			// intro grass
			introScenery.SetActive(true);
			// Any earlier timer is stopped first, so the scenery is hidden ten seconds after the
			// latest revive rather than an older one.
			StopCoroutine("DeactivateIntroScenery");
			// The short wait is here so the stop above takes effect before the next timer is
			// started.
			yield return new WaitForSeconds(0.1f);
			StartCoroutine("DeactivateIntroScenery", 10f);
		}
		// enable story part
		UIManager.instance.tutorialObjects[10].SetActive(true);
		foreach (GameObject tutorialObject in UIManager.instance.tutorialObjects) {
			// ReferenceEquals compares the objects themselves rather than going through Unity's
			// overloaded equality, so only object 10 is left active.
			if (!ReferenceEquals(tutorialObject, UIManager.instance.tutorialObjects[10])) {
				tutorialObject.SetActive(false);
			}
		}
		// enable pause btns - pro version or ad version
		if (PlayerPrefs.HasKey("ProVersion")) {
			UIManager.instance.pauseButtons[0].SetActive(true); // ad version
			foreach (GameObject banner in UIManager.instance.bannerAdUI) {
				banner.SetActive(true);
			}
		} else {
			UIManager.instance.pauseButtons[1].SetActive(true); //pro version
			foreach (GameObject banner in UIManager.instance.bannerAdUI) {
				banner.SetActive(false);
			}
		}
		Vector3 startPos = UIManager.instance.tutorialObjects[10].transform.localPosition;
		Vector3 endPos = new Vector3(UIManager.instance.tutorialObjects[10].transform.localPosition.x, 100, UIManager.instance.tutorialObjects[10].transform.localPosition.z);
		// The story panel slides to y 100 in half a second and then slides back while the player
		// speeds up from 0 to 30 over one second; halfway through, the speed is 15.
		for (float t=0f;t<0.5f;t+= Time.deltaTime) {
			UIManager.instance.tutorialObjects[10].transform.localPosition = Vector3.Lerp(startPos, endPos, t/0.5f);
			yield return null;
		}
		UIManager.instance.tutorialObjects[10].transform.localPosition = endPos;
		// play player movement
		yield return new WaitForSeconds (1f);
		Player_Life.instance.ResetLife();
		Player_Controller.instance.state = "Running";
		Player_Controller.instance.canJump = true;
		Player_Controller.instance.canSlide = true;
		Player_Controller.instance.EnableTap();
		for (float time=0f; time < 1f;time += Time.deltaTime) {
			Player_Controller.instance.running_speed = Mathf.Lerp (0, 30, time /1f);
			UIManager.instance.tutorialObjects[10].transform.localPosition = Vector3.Lerp (endPos, startPos, time/1f);
			yield return null;
		}
		Player_Controller.instance.running_speed = 30;
		UIManager.instance.tutorialObjects[10].transform.localPosition = startPos;
		// done
		UIManager.instance.tutorialObjects[10].SetActive(false);
		// The coroutine ends here anyway, so this stop has no effect.
		StopCoroutine("ReviveTutorial");
	}

	// deactivate intro scenery
	public IEnumerator DeactivateIntroScenery(float time) {
		yield return new WaitForSeconds (time);
		// disable scenery
		introScenery.SetActive(false);
	}

	// function to reset backwards paths after revive
	IEnumerator DeactivatePiece(GameObject piece, float time) {
		yield return new WaitForSeconds (time);
		piece.SetActive(false);
	}

}
