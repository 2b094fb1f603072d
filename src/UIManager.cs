using UnityEngine;
using System.Collections;

public class UIManager : MonoBehaviour {

	public static UIManager instance;

	// [0] game HUD, [1] game over, [2] menu hub, [3] tutorial overlay, [4] pause, [5] abilities, [6] store, [7] armor, [8] stats, [9] weapons, [10] options, [11] challenges, [12] characters, [13] new game (first-run hero choice), [14] tournaments, [15] cutscene overlay
	public GameObject[] UIPanels;
	// [0] title UI, [1] loading image, [2] language panel (over the title)
	public GameObject[] mainUIPanels;
	// [0] Button_Play, [1] Button_Menu, [2] logo (UITexture; child 0 hidden when a run starts), [3] Button_NewGame (first run only), [4] black background (UISprite), [5] 'tap the screen' label, [6] Button_SetLocalization
	public GameObject[] mainUIAssets;
	// [0] shown when the 'ProVersion' key exists, [1] otherwise
	public GameObject[] pauseButtons;
	// banner-ad placeholders, any number
	public GameObject[] bannerAdUI;
	// [0] pause menu (Button_Resume, Button_MenuPause, Button_Restart), [1] pause title, [2] 'quit to menu?' prompt, [3] 'restart?' prompt
	public GameObject[] pauseUIPanel;

	// children of UIPanels[1]: [0] plain game-over panel, [1] save-me panel (Button_GemRevive), [2] count-down (holds countDownNumber), [3] buy-gems store page, [4] purchase result, [5] level-up panel, [6] not used, [7] level-3 panel
	public GameObject[] gameOverPanels;
	// widgets of the plain game-over panel that the level-up panel hides, any number
	public GameObject[] gameOverAssets;
	public UILabel countDownNumber;
	// gem counters refreshed after a rewarded video, any number
	public UILabel[] freeGemLabels;
	[System.NonSerialized]
	public bool revive;
	[System.NonSerialized]
	public bool canShowGem;
	[System.NonSerialized]
	public bool canGetGem;
	// banner label (child of UIPanels[0]) that LowerLevelUp slides down and back
	public UILabel levelUpBanner;

	// children of UIPanels[3]: [0] 'swipe up to jump', [1] 'swipe down to slide', [2] 'swipe left or right to turn', [3] 'tilt to steer', [4] rage-ability popup (Button_RageTutorial), [5] 'tap to attack', [6] 'collect coins', [7] 'gems give XP', [8] 'double-tap when the rage meter is full', [9] 'tutorial complete', [10] story panel
	public GameObject[] tutorialObjects;
	[System.NonSerialized]
	public int tutorialCount;
	[System.NonSerialized]
	public bool resumeTutorial;

	public GameObject choosePlayer;
	// [0] title label, [1] Yes/No confirm prompt, [2] Button_Sting, [3] Button_Lioness
	public GameObject[] newGameAssets;

	// [0] Sting, [1] Lioness
	public GameObject[] characterIcon;
	public UILabel characterTitle;
	// [1] lock icon over the centred hero ([0] is not used)
	public GameObject[] locks;
	[System.NonSerialized]
	public int positionInt;

	// [0] main page (GUI_Position), [1] offers page, [2] purchase-message page, [3] main-page tab, [4] offers tab (tabs: child 0 is a UISprite)
	public Transform[] storeAssets;
	// [0] main store, [1] game-over store
	public UILabel[] purchaseTitle;
	// [0] main store, [1] game-over store
	public UILabel[] purchaseMessage;

	// [0..2] Sting armor 0-2, [3..5] Lioness armor 0-2
	public GameObject[] iconArmor;
	// [0] popup root, [1] armor name, [2] tier, [3] life stat, [4] rage stat, [5] 'coins/price', [6] and [7] extra cost rows, [8] popup title, [9] buy button (child 0 is a UISprite), [10] Button_UpgradeArmor (child 0 is a UISprite), [11] 'buy' label, [12] 'max' label, [13] 'not enough coins' label
	public GameObject[] armorUpgrades;
	// [0] 'life' caption, [1] 'rage' caption, [2] life value, [3] rage bonus value (UILabels)
	public GameObject[] armorLabels;
	// armor screen buttons, any number
	public Collider[] armorButtonColliders;
	public Camera armorCam;
	public GameObject armorViewCam;
	public GameObject armorParticle;
	[System.NonSerialized]
	public int armorCountSting;
	[System.NonSerialized]
	public int armorCountLioness;

	// previews: [0..5] Sting weapon 0-5, [6+2n] and [7+2n] Lioness weapon pair n
	public GameObject[] weapons;
	// the hero's own weapons, same layout as weapons (each carries a MeleeWeaponTrail)
	public GameObject[] playerWeapons;
	// [0] name, [1] damage, [2] thievery, [3] caption
	public UILabel[] weaponLabels;
	[System.NonSerialized]
	public int weaponCount;

	// [0] Protection, [1] FrenziedBlade, [2] KingOfThieves, [3] SwiftRunner, [4] FavorOfGods, [5] Faedora
	public UILabel[] ability;
	// same order as ability
	public GameObject[] abilityParticles;
	// ability screen buttons, any number
	public Collider[] abilityButtonColliders;
	public GameObject abilitySetPanel;
	public Transform abilityViewCam;
	[System.NonSerialized]
	public string newAbility;

	// [0] bonus page, [1] legendary page (GUI_Position), [2] legendary tab (child 0 is a UISprite), [3] bonus tab (Collider; child 0 is a UISprite)
	public GameObject[] challengePanel;

	// [0] best score, [1] best score without revive, [2] most coins, [3] total coins, [4] most kills, [5] total kills, [6] games played, [7] rope swings
	public UILabel[] statsLabels;
	// [0] Sensitivity, [1] MusicVolume, [2] SoundVolume
	public UISlider[] optionSliders;
	// [0] main, [1] credits, [2] privacy
	public GameObject[] optionsPanels;

	[System.NonSerialized]
	public bool is960x640, is1024x768, is1136x640, is600x1024, is1200x1920, is480x800, is720x1280;

	private Vector3 bannerHome;
	private int bannerLevel;
	private float armorCamDepth;

	void Awake() {
		instance = this;
		// The flag is the listed size whose aspect ratio is nearest the screen's, in either orientation.
		float aspect = (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Min(Screen.width, Screen.height);
		float[] sizes = { 960f / 640f, 1024f / 768f, 1136f / 640f, 1024f / 600f, 1920f / 1200f, 800f / 480f, 1280f / 720f };
		int nearest = 0;
		for (int i = 1; i < sizes.Length; i++) {
			if (Mathf.Abs(sizes[i] - aspect) < Mathf.Abs(sizes[nearest] - aspect)) {
				nearest = i;
			}
		}
		is960x640 = nearest == 0;
		is1024x768 = nearest == 1;
		is1136x640 = nearest == 2;
		is600x1024 = nearest == 3;
		is1200x1920 = nearest == 4;
		is480x800 = nearest == 5;
		is720x1280 = nearest == 6;
		bannerHome = levelUpBanner.transform.localPosition;
		armorCamDepth = armorCam.depth;
	}

	void Start() {
		// dress the hero saved from the last session
		EquipCurrentArmor();
		EquipCurrentWeapon();
	}

	public void EnableMainUI() {
		mainUIPanels[0].SetActive(true);
		mainUIPanels[2].SetActive(false);
	}

	public void DisableMainUI() {
		mainUIPanels[0].SetActive(false);
	}

	public void EnableLocalizationUI() {
		mainUIPanels[2].SetActive(true);
	}

	public void EnableGameUI() {
		UIPanels[0].SetActive(true);
		bannerLevel = XPManager.instance.level;
	}

	public void DisableGameUI() {
		UIPanels[0].SetActive(false);
	}

	// revive: the count-down only; canShowGem: the save-me offer, or the buy-gems page once canGetGem
	// is set; otherwise the plain game over. The save-me panel must go off whenever it is not
	// offered, since Button_GemRevive.Update starts the game over every frame while it is on.
	public void EnableGameOverUI() {
		gameOverPanels[0].SetActive(!revive && !canShowGem);
		gameOverPanels[1].SetActive(!revive && canShowGem && !canGetGem);
		gameOverPanels[2].SetActive(revive);
		gameOverPanels[3].SetActive(!revive && canShowGem && canGetGem);
		gameOverPanels[4].SetActive(false);
		gameOverPanels[5].SetActive(false);
		gameOverPanels[7].SetActive(false);
		foreach (GameObject asset in gameOverAssets) {
			asset.SetActive(true);
		}
		// last, so only the panels chosen above get OnEnable
		UIPanels[1].SetActive(true);
	}

	public void DisableGameOverUI() {
		UIPanels[1].SetActive(false);
	}

	public void EnableMenuUI() {
		UIPanels[2].SetActive(true);
		// refresh the flags so the challenge arrow counts the last run
		ChallengesManager.instance.Initialize();
		ChallengesManager.instance.DetermineMenu();
	}

	public void DisableMenuUI() {
		UIPanels[2].SetActive(false);
	}

	public void EnableTutorialUI() {
		UIPanels[3].SetActive(true);
	}

	public void DisableTutorialUI() {
		UIPanels[3].SetActive(false);
	}

	// The tutorial overlay is hidden under the pause screen; CountDown brings it back (resumeTutorial).
	public void EnablePauseUI() {
		UIPanels[4].SetActive(true);
		UIPanels[3].SetActive(false);
		for (int i = 0; i < pauseUIPanel.Length; i++) {
			pauseUIPanel[i].SetActive(i < 2);
		}
	}

	// closeAll also closes every pause sub-panel, including an open prompt
	public void DisablePauseUI(bool closeAll) {
		UIPanels[4].SetActive(false);
		if (closeAll) {
			foreach (GameObject panel in pauseUIPanel) {
				panel.SetActive(false);
			}
		}
	}

	public void EnableAbilitiesUI() {
		UIPanels[5].SetActive(true);
		string[] abilities = { "Protection", "FrenziedBlade", "KingOfThieves", "SwiftRunner", "FavorOfGods", "Faedora" };
		for (int i = 0; i < abilities.Length; i++) {
			ability[i].text = Localization.instance.Get(abilities[i] == RageManager.instance.rageAbility ? "ability13" : "ability14");
		}
	}

	public void DisableAbilitiesUI() {
		UIPanels[5].SetActive(false);
	}

	public void EnableStoreUI() {
		UIPanels[6].SetActive(true);
	}

	public void DisableStoreUI() {
		UIPanels[6].SetActive(false);
	}

	public void EnableArmorUI() {
		UIPanels[7].SetActive(true);
	}

	public void DisableArmorUI() {
		UIPanels[7].SetActive(false);
	}

	public void EnableStatsUI() {
		UIPanels[8].SetActive(true);
	}

	public void DisableStatsUI() {
		UIPanels[8].SetActive(false);
	}

	public void EnableWeaponsUI() {
		UIPanels[9].SetActive(true);
	}

	public void DisableWeaponsUI() {
		UIPanels[9].SetActive(false);
	}

	public void EnableOptionsUI() {
		UIPanels[10].SetActive(true);
	}

	public void DisableOptionsUI() {
		UIPanels[10].SetActive(false);
	}

	public void EnableChallengesUI() {
		UIPanels[11].SetActive(true);
	}

	public void DisableChallengesUI() {
		UIPanels[11].SetActive(false);
	}

	public void EnableCharactersUI() {
		UIPanels[12].SetActive(true);
	}

	public void DisableCharactersUI() {
		UIPanels[12].SetActive(false);
	}

	public void DisableNewGameUI() {
		UIPanels[13].SetActive(false);
	}

	public void DisableTournamentsUI() {
		UIPanels[14].SetActive(false);
	}

	public void EnableCutsceneUI() {
		UIPanels[15].SetActive(true);
	}

	public void DisableCutsceneUI() {
		UIPanels[15].SetActive(false);
	}

	// menu view far clip, the same as at the end of the intro
	public void CameraClip() {
		Camera.main.farClipPlane = 55;
	}

	public void Stats() {
		statsLabels[0].text = PlayerPrefs.GetInt("Score").ToString();
		statsLabels[1].text = PlayerPrefs.GetInt("ScoreNR").ToString();
		statsLabels[2].text = StatsManager.instance.mostCoins.ToString();
		statsLabels[3].text = StatsManager.instance.totalCoins.ToString();
		statsLabels[4].text = StatsManager.instance.mostKills.ToString();
		statsLabels[5].text = StatsManager.instance.totalKills.ToString();
		statsLabels[6].text = StatsManager.instance.totalGames.ToString();
		statsLabels[7].text = StatsManager.instance.swingCount.ToString();
	}

	public void Options() {
		optionSliders[0].sliderValue = PlayerPrefs.GetFloat("Sensitivity", 0.5f);
		optionSliders[1].sliderValue = PlayerPrefs.GetFloat("MusicVolume", 1f);
		optionSliders[2].sliderValue = PlayerPrefs.GetFloat("SoundVolume", 1f);
	}

	// Writes the hero's starting stats (armor 0 at level 0, weapon 0) where none are saved, then
	// hands them to the managers that read them only in Start.
	public void SetPrefs() {
		string hero = GameManager.instance.activePlayer;
		string[] keys = { "CurrentArmor_", "CurrentWeapon_", "Damage_", "Life_", "RageMultiplier_", "Thievery_" };
		int[] defaults = { 0, 0, 1, 1, 1, 0 };
		for (int i = 0; i < keys.Length; i++) {
			if (!PlayerPrefs.HasKey(keys[i] + hero)) {
				PlayerPrefs.SetInt(keys[i] + hero, defaults[i]);
			}
		}
		Player_Battle.instance.damage = PlayerPrefs.GetInt("Damage_" + hero);
		RageManager.instance.rageMultiplier = PlayerPrefs.GetInt("RageMultiplier_" + hero);
		CoinManager.instance.thievery = PlayerPrefs.GetInt("Thievery_" + hero);
	}

	// Armor meshes: Sting 0-2, Lioness 3-5. Hair is separate only for slots 0, 3, 4 and 5.
	public void EquipCurrentArmor() {
		int slot = PlayerPrefs.GetInt("CurrentArmor_" + GameManager.instance.activePlayer);
		if (GameManager.instance.activePlayer == "Lioness") {
			slot += 3;
		}
		for (int i = 0; i < Player_RageManager.instance.armorMaterial.Length; i++) {
			Player_RageManager.instance.armorMaterial[i].SetActive(i == slot);
			Player_RageManager.instance.hairMaterial[i].SetActive(i == slot && i != 1 && i != 2);
		}
	}

	public void EquipCurrentWeapon() {
		int first = PlayerPrefs.GetInt("CurrentWeapon_" + GameManager.instance.activePlayer);
		int last = first;
		if (GameManager.instance.activePlayer == "Lioness") {
			first = 6 + 2 * first;
			last = first + 1;
		}
		for (int i = 0; i < playerWeapons.Length; i++) {
			playerWeapons[i].SetActive(i >= first && i <= last);
		}
		Player_Controller.meleeWeaponTrail = playerWeapons[first].GetComponentInChildren<MeleeWeaponTrail>(true);
		if (GameManager.instance.activePlayer == "Lioness") {
			Player_Controller.meleeWeaponTrail2 = playerWeapons[last].GetComponentInChildren<MeleeWeaponTrail>(true);
		}
	}

	public void DeactivateParticleArmor() {
		armorParticle.SetActive(false);
		armorCam.depth = armorCamDepth;
	}

	public void DeactivateParticleAbilities() {
		foreach (GameObject particle in abilityParticles) {
			particle.SetActive(false);
		}
	}

	// Level-up banner; XPManager raises the level before starting this, so an unchanged level
	// means the call is for nightmare mode (TrackPool, CutsceneManager).
	public IEnumerator LowerLevelUp() {
		levelUpBanner.text = Localization.instance.Get(XPManager.instance.level == bannerLevel ? "levelup2" : "levelup1");
		bannerLevel = XPManager.instance.level;
		levelUpBanner.gameObject.SetActive(true);
		Vector3 lowered = bannerHome + new Vector3(0f, -150f, 0f);
		yield return StartCoroutine(Slide(levelUpBanner.transform, bannerHome, lowered));
		yield return new WaitForSeconds(2f);
		yield return StartCoroutine(Slide(levelUpBanner.transform, lowered, bannerHome));
		levelUpBanner.gameObject.SetActive(false);
	}

	public IEnumerator LowerGameOverUI() {
		Transform panel = gameOverPanels[0].transform;
		Vector3 home = panel.localPosition;
		yield return StartCoroutine(Slide(panel, home + new Vector3(0f, 600f, 0f), home));
		if (XPManager.instance.levelUp) {
			foreach (GameObject asset in gameOverAssets) {
				asset.SetActive(false);
			}
			gameOverPanels[5].SetActive(true);
		}
		PluginsManager.instance.ShowInterstitial();
	}

	IEnumerator Slide(Transform target, Vector3 from, Vector3 to) {
		for (float t = 0f; t < 0.5f; t += Time.deltaTime) {
			target.localPosition = Vector3.Lerp(from, to, t / 0.5f);
			yield return null;
		}
		target.localPosition = to;
	}

	// Shows each prompt for 4 s of game time, so a pause holds the tutorial too.
	public IEnumerator EnableTutorialObjects() {
		for (tutorialCount = 0; tutorialCount < 10; tutorialCount++) {
			// the rage popup opens when the meter fills (Player_RageManager)
			if (tutorialCount == 4) {
				continue;
			}
			tutorialObjects[tutorialCount].SetActive(true);
			yield return new WaitForSeconds(4f);
			tutorialObjects[tutorialCount].SetActive(false);
		}
		PlayerPrefs.SetInt("Tutorial", 1);
		GameManager.instance.tutorial = false;
		DisableTutorialUI();
	}

	public IEnumerator ShowFirstAttackTutorial() {
		tutorialObjects[5].SetActive(true);
		yield return new WaitForSeconds(3f);
		tutorialObjects[5].SetActive(false);
	}

	// Button_NewGame: look at the two heroes from the start of the CharOut path, wait for
	// Button_YesCharacter and the camera's way out, then start the run.
	public IEnumerator ChooseCharacter() {
		Camera.main.GetComponent<Camera_IntroFlyBy>().enabled = false;
		Camera.main.transform.position = iTweenPath.GetPath("CharOut")[0];
		Camera.main.transform.LookAt(choosePlayer.transform);
		choosePlayer.SetActive(true);
		UIPanels[13].SetActive(true);
		newGameAssets[0].SetActive(true);
		newGameAssets[1].SetActive(false);
		newGameAssets[2].SetActive(true);
		newGameAssets[3].SetActive(true);
		PlayerSelect select = choosePlayer.GetComponent<PlayerSelect>();
		while (!select.canAttack) {
			yield return null;
		}
		yield return new WaitForSeconds(GameManager.instance.activePlayer == "Sting" ? 6f : 7f);
		choosePlayer.SetActive(false);
		Player_Controller.instance.CacheAnimations();
		GameManager.instance.ResetGame();
	}

	// Resume: 3-2-1 in real time, since the game is still at timeScale 0.0001.
	public IEnumerator CountDown() {
		for (int i = 0; i < 3; i++) {
			countDownNumber.text = Localization.instance.Get("pause1" + i);
			float start = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup < start + 1f) {
				yield return null;
			}
		}
		revive = false;
		DisableGameOverUI();
		Time.timeScale = 1f;
		if (PlayerPrefs.HasKey("ProVersion")) {
			pauseButtons[0].SetActive(true);
			foreach (GameObject banner in bannerAdUI) {
				banner.SetActive(true);
			}
		} else {
			pauseButtons[1].SetActive(true);
			foreach (GameObject banner in bannerAdUI) {
				banner.SetActive(false);
			}
		}
		if (resumeTutorial) {
			EnableTutorialUI();
			resumeTutorial = false;
		}
	}
}
