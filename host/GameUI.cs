// Scene 1's interface: UIManager with every panel and array it holds, every button the scripts
// switch on, and the managers' labels and sliders.
using UnityEngine;
using static SceneKit;

static class GameUI
{
	/// <summary>
	/// Order matters: the first eleven entries (xpmultiplier2 through epicrunner) fill
	/// IAP_Manager's buttons and purchaseLabels at the same index, entries 11 to 14 (gem5 to
	/// gem500) are also laid out on the game-over buy-gems panel, and the rest get a store button
	/// only.
	/// </summary>
	static readonly string[] storeItems =
	{
		"xpmultiplier2", "xpmultiplier3", "xpmultiplier5", "xpmultiplier10", "coinsdb", "coinstrp", "lioness", "sting",
		"lionessmaxed", "stingmaxed", "epicrunner", "gem5", "gem20", "gem100", "gem500", "coins250", "coins750",
		"coins2500", "coins7500", "coins20k", "proversion",
	};

	/// <summary>
	/// Needs a World whose managers, hero weapons and intro scenery already exist; the sections
	/// below only create interface objects and store links into them.
	/// </summary>
	public static void Build(World w)
	{
		// UIManager and its 16 UIPanels, under a UI Root far above the world so button colliders never meet the runner
		UIManager ui = Make("UIManager").Add<UIManager>();
		Transform root = Make("UI Root", null, new Vector3(0, 10000, 0)).transform;
		// Created inactive; P(ui, i) reads this array by position, so the index used for each
		// panel below (0 GameUI through 15 CutsceneUI) depends on this name order.
		ui.UIPanels = Objects(root, false, "GameUI", "GameOverUI", "MenuUI", "TutorialUI", "PauseUI", "AbilitiesUI", "StoreUI",
			"ArmorUI", "StatsUI", "WeaponsUI", "OptionsUI", "ChallengesUI", "CharactersUI", "NewGameUI", "TournamentsUI", "CutsceneUI");
		Transform hud = P(ui, 0), over = P(ui, 1), hub = P(ui, 2), tutorial = P(ui, 3), pause = P(ui, 4), abilities = P(ui, 5),
			store = P(ui, 6), armor = P(ui, 7), stats = P(ui, 8), weapons = P(ui, 9), options = P(ui, 10), challenges = P(ui, 11),
			characters = P(ui, 12), newGame = P(ui, 13);
		// Indexed by panel number like UIPanels; only the seven listed panels get a coins and gems
		// label, every other slot stays (null, null). wallet[2] is the menu hub's pair, handed to
		// buttons that lead back there, and wallet[6] is the store's pair, reused for
		// IAP_Manager.menuLabels, the free-offers coin label and freeGemLabels.
		var wallet = new (UILabel coins, UILabel gems)[16];
		foreach (int i in new[] { 2, 5, 6, 7, 9, 11, 12 }) wallet[i] = (Label("WalletCoins", P(ui, i)), Label("WalletGems", P(ui, i)));

		// title: play and menu buttons, logo, new game, black background, tap label, language button; loading image; language panel
		Transform title = Make("MainUI", root).transform;
		GameObject play = Button<Button_Play>("Button_Play", title);
		GameObject menu = Sub("Button_Menu", title, wallet[2]);
		GameObject logo = Make("Logo", title);
		logo.Add<UITexture>();
		Make("LogoSubtitle", logo.transform);
		GameObject firstRun = Button<Button_Play>("Button_NewGame", title);
		GameObject black = Sprite("BlackBackground", title).gameObject;
		GameObject tap = Label("TapLabel", title, "Tap the screen").gameObject;
		GameObject setLanguage = Sub("Button_SetLocalization", title);
		w.localization.languageIcon = Sprite("LanguageIcon", setLanguage.transform, "united_states_of_america_square_icon_64");
		ui.mainUIAssets = new[] { play, menu, logo, firstRun, black, tap, setLanguage };
		// Both Play buttons get the same HUD target and the same five title objects; the logo and
		// black background are in mainUIAssets but not in mainButtons.
		foreach (GameObject b in new[] { play, firstRun })
		{
			b.GetComponent<Button_Play>().gameUI = hud.gameObject;
			b.GetComponent<Button_Play>().mainButtons = new[] { play, menu, firstRun, tap, setLanguage };
		}
		// Built with Sub, so each language button here is a Button_SubMenu with no wallet, and
		// this panel also gets a cancel button the story scene's panel lacks.
		GameObject languages = Make("LanguagePanel", root).Inactive();
		foreach (string name in GameScenes.languageButtons) Sub(name, languages.transform);
		Sub("Button_CancelLocalization", languages.transform);
		// Order: 0 title, 1 loading image, 2 language panel (created inactive).
		ui.mainUIPanels = new[] { title.gameObject, Make("LoadingImage", root), languages };

		// HUD: score, coins, rage and XP bars, the two pause buttons, banner ad, level-up banner
		w.score.scoreLabel = Label("ScoreLabel", hud, "0");
		w.score.scoreSprite = Sprite("ScoreMultiplier", hud).gameObject;
		w.coins.coinLabel = Label("CoinLabel", hud, "0");
		w.rage.rageSlider = Make("RageSlider", hud).Add<UISlider>();
		// The rage bar starts empty.
		w.rage.rageSlider.sliderValue = 0;
		w.rage.rageParticle = Make("RageParticle", w.rage.rageSlider.transform).Add<ParticleEmitter>();
		// Six fresh Material instances each, as many as the six armor objects BuildPlayer makes;
		// the hair arrays get two.
		w.rage.armorNormal = Materials(6);
		w.rage.armorGod = Materials(6);
		w.rage.hairNormal = Materials(2);
		w.rage.hairGod = Materials(2);
		w.xp.xpSlider = Make("XPSlider", hud).Add<UISlider>();
		w.xp.levelLabel = Label("LevelLabel", hud);
		// Two distinct pause buttons, both starting inactive; only their array position tells them
		// apart.
		ui.pauseButtons = new[] { Sub("Button_Pause", hud).Inactive(), Sub("Button_Pause", hud).Inactive() };
		ui.bannerAdUI = Objects(hud, false, "BannerAd");
		ui.levelUpBanner = Label("LevelUpBanner", hud);
		// The banner starts hidden.
		ui.levelUpBanner.gameObject.SetActive(false);

		// game over: plain, save-me, count-down, buy gems, purchase result, level up, unused, level 3
		ui.gameOverPanels = Objects(over, false, "GameOverPanel", "SaveMePanel", "CountDownPanel", "BuyGemsPanel", "PurchaseResultPanel",
			"LevelUpPanel", "UnusedPanel", "Level3Panel");
		Transform plain = ui.gameOverPanels[0].transform;
		w.score.scoreLabelGameOverGO = Label("ScoreLabelGameOver", plain).gameObject;
		w.coins.coinLabelGameOverTotal = Label("CoinLabelGameOver", plain);
		// Order: score label, coin total, run again, menu, menu-upgrade, upgrade, share; the three
		// menu and upgrade buttons carry the hub's wallet.
		ui.gameOverAssets = new[] { w.score.scoreLabelGameOverGO, w.coins.coinLabelGameOverTotal.gameObject, Sub("Button_RunAgain", plain),
			Sub("Button_MenuGameOver", plain, wallet[2]), Sub("Button_MenuUpgrade", plain, wallet[2]), Sub("Button_Upgrade", plain, wallet[2]),
			Sub("Button_Share", plain) };
		Transform saveMe = ui.gameOverPanels[1].transform;
		// The revive component gets the slider and cost label that sit on the same save-me panel.
		Button_GemRevive revive = Button<Button_GemRevive>("Button_GemRevive", saveMe).GetComponent<Button_GemRevive>();
		revive.gemSlider = Make("GemSlider", saveMe).Add<UISlider>();
		revive.gemLabel = Label("GemCostLabel", saveMe);
		Sub("Button_SkipSaveMe", saveMe);
		ui.countDownNumber = Label("CountDownNumber", ui.gameOverPanels[2].transform);
		Transform buyGems = ui.gameOverPanels[3].transform;
		// Slot 1 is the store panel's gem label, so one array reaches the gem counts on both
		// panels.
		ui.freeGemLabels = new[] { Label("GemTotalLabel", buyGems), wallet[6].gems };
		// i from 11 to 14 picks gem5, gem20, gem100 and gem500; these copies are not put into
		// IAP_Manager.buttons, which only the store loop fills.
		for (int i = 11; i < 15; i++) Sub("Item_" + storeItems[i], buyGems);
		Sub("Button_GameOverGem", buyGems);
		Sub("Button_NoGems", buyGems);
		Transform result = ui.gameOverPanels[4].transform;
		// Slot 0 stays null until the store section fills it with the purchase-message page's
		// labels, so both arrays are complete only once Build returns; slot 1 belongs to the
		// game-over result panel.
		ui.purchaseTitle = new[] { null, Label("PurchaseTitleGameOver", result) };
		ui.purchaseMessage = new[] { null, Label("PurchaseMessageGameOver", result) };
		// The buy-gems and the purchase-result panels each get their own back button.
		Sub("Button_BackToGameOver", buyGems);
		Sub("Button_BackToGameOver", result);
		Label("LevelUpLabel", ui.gameOverPanels[5].transform, "Level up!");
		Sub("Button_BackFromLevelUp", ui.gameOverPanels[5].transform);
		Label("Level3Label", ui.gameOverPanels[7].transform, "Level 3!");
		Sub("Button_RunAgain", ui.gameOverPanels[7].transform);
		Sub("Button_MenuGameOver", ui.gameOverPanels[7].transform, wallet[2]);

		// menu hub: a button per screen (the challenges one with its arrow), play, home and the services
		GameObject challengesButton = Sub("Button_Challenges", hub, wallet[11]);
		// Starts inactive; ArrowNotification goes on the same arrow object.
		w.challenges.challengeArrow = Sprite("ChallengeArrow", challengesButton.transform).gameObject.Inactive();
		w.challenges.challengeArrow.Add<ArrowNotification>();
		Sub("Button_Abilities", hub, wallet[5]);
		Sub("Button_Store", hub, wallet[6]);
		Sub("Button_Armor", hub, wallet[7]);
		Sub("Button_Stats", hub);
		Sub("Button_Weapons", hub, wallet[9]);
		Sub("Button_Options", hub);
		// Kept so the characters section can hand this button's label to the carousel buttons.
		Button_SubMenu charactersButton = Sub("Button_Characters", hub, wallet[12]).GetComponent<Button_SubMenu>();
		Sub("Button_PlayGameFromMenu", hub);
		// The home button gets the world's intro scenery.
		Button<Button_Home>("Button_Home", hub).GetComponent<Button_Home>().introGO = w.game.introScenery;
		foreach (string name in new[] { "Button_MoreGames", "Button_GCAchievements", "Button_GCLeaderboards", "Button_Tournaments" }) Sub(name, hub);

		// tutorial prompts (4 the rage popup, 10 the story panel)
		ui.tutorialObjects = new GameObject[11];
		string[] tips = { "Swipe up to jump", "Swipe down to slide", "Swipe left or right to turn", "Tilt to steer", "Rage meter full!",
			"Tap to attack", "Collect coins", "Gems give XP", "Double-tap when the rage meter is full", "Tutorial complete", "Try again!" };
		// Tutorial0 to Tutorial10, each inactive, at the index of its tip; the next line parents
		// the rage button under prompt 4.
		for (int i = 0; i < tips.Length; i++) ui.tutorialObjects[i] = Label("Tutorial" + i, tutorial, tips[i]).gameObject.Inactive();
		Sub("Button_RageTutorial", ui.tutorialObjects[4].transform);
		Sub("Button_AttackTutorial", tutorial);

		// pause: menu, title, quit-to-menu prompt, restart prompt
		ui.pauseUIPanel = Objects(pause, false, "PauseMenu", "PauseTitle", "QuitPrompt", "RestartPrompt");
		// Resume, menu and restart go on the pause menu page; pages 2 and 3 hold the yes/no
		// prompts.
		foreach (string name in new[] { "Button_Resume", "Button_MenuPause", "Button_Restart" }) Sub(name, ui.pauseUIPanel[0].transform);
		Label("PauseLabel", ui.pauseUIPanel[1].transform, "Paused");
		Sub("Button_YesMenu", ui.pauseUIPanel[2].transform, wallet[2]);
		Sub("Button_NoMenu", ui.pauseUIPanel[2].transform);
		Sub("Button_YesRestart", ui.pauseUIPanel[3].transform);
		Sub("Button_NoRestart", ui.pauseUIPanel[3].transform);

		// abilities: one button per ability with its state label and particle, the confirm popup, the view camera
		string[] abilityNames = { "Protection", "FrenziedBlade", "KingOfThieves", "SwiftRunner", "FavorOfGods", "Faedora" };
		ui.ability = new UILabel[6];
		ui.abilityParticles = new GameObject[6];
		// Seven slots: the six ability buttons at 0 to 5 and the back button at 6.
		ui.abilityButtonColliders = new Collider[7];
		for (int i = 0; i < 6; i++)
		{
			// Ability buttons are named by the ability alone, with no Button_ prefix; each carries
			// its state label and an inactive particle object as children.
			GameObject b = Sub(abilityNames[i], abilities);
			ui.ability[i] = Label(abilityNames[i] + "State", b.transform);
			ui.abilityParticles[i] = Make(abilityNames[i] + "Particle", b.transform).Inactive();
			ui.abilityButtonColliders[i] = b.GetComponent<Collider>();
		}
		ui.abilityButtonColliders[6] = Sub("Button_BackAbilities", abilities, wallet[2]).GetComponent<Collider>();
		ui.abilitySetPanel = Make("AbilitySetPanel", abilities).Inactive();
		Sub("Button_YesAbility", ui.abilitySetPanel.transform);
		Sub("Button_NoAbility", ui.abilitySetPanel.transform);
		// ViewCam returns the camera's transform, which is what abilityViewCam holds.
		ui.abilityViewCam = ViewCam("AbilityViewCam", Make("AbilityView", abilities).transform);

		// store: main page with the items (IAP_Manager.buttons order first), offers page, purchase-message page, main tab, offers tab
		GameObject storePage = Make("StorePage", store);
		// The chained assignment gives GUI_Position and IAP_Manager.storeViewCam the same camera
		// transform.
		storePage.Add<GUI_Position>().viewCam = w.iap.storeViewCam = ViewCam("StoreViewCam", store);
		GameObject offers = Make("OffersPage", store).Inactive();
		GameObject message = Make("PurchaseMessagePage", store).Inactive();
		ui.purchaseTitle[0] = Label("PurchaseTitle", message.transform);
		ui.purchaseMessage[0] = Label("PurchaseMessage", message.transform);
		w.iap.buttonBack = Sub("Button_BackPurchase", message.transform).GetComponent<Collider>();
		// no script opens the offers page: its tab does it with NGUI's stock button components
		GameObject offersTab = Make("OffersTab", store);
		offersTab.Add<BoxCollider>();
		Sprite("Background", offersTab.transform, "button");
		offersTab.Add<UIButtonActivate>().target = offers;
		// Both UIButtonActivate components react to the same click: the first switches the offers
		// page on, and this one, with state false, switches the store page off, so the two pages
		// swap.
		UIButtonActivate hideStore = offersTab.Add<UIButtonActivate>();
		hideStore.target = storePage;
		hideStore.state = false;
		// Order: store page, offers page, message page, shop tab, offers tab.
		ui.storeAssets = new[] { storePage.transform, offers.transform, message.transform, Sub("Button_Shop", store).transform, offersTab.transform };
		Sub("Button_BackStore", store, wallet[2]);
		// Eleven slots, matching the first eleven storeItems.
		w.iap.buttons = new Collider[11];
		w.iap.purchaseLabels = new UILabel[11];
		for (int i = 0; i < storeItems.Length; i++)
		{
			GameObject item = Sub("Item_" + storeItems[i], storePage.transform);
			// Items from index 11 on are still created on the store page but get no IAP_Manager
			// entry.
			if (i >= 11) continue;
			w.iap.buttons[i] = item.GetComponent<Collider>();
			// Takes the item button's second child as its price label, so Button must give it at
			// least two children with a UILabel at position 1.
			w.iap.purchaseLabels[i] = item.transform.GetChild(1).GetComponent<UILabel>();
		}
		w.iap.menuLabels = new[] { wallet[6].coins, wallet[6].gems };
		w.freeOffers.coinLabel = wallet[6].coins;
		// Order: Facebook like, Twitter follow.
		w.freeOffers.socialButtons = new[] { Sub("Button_LikeFacebook", offers.transform).transform, Sub("Button_FollowTwitter", offers.transform).transform };
		foreach (string name in new[] { "Button_WatchVideo", "Button_Free", "Button_RateGame" }) Sub(name, offers.transform);

		// armor: the six armor icons, stat labels, upgrade button, upgrade popup, cameras and particle
		ui.iconArmor = Objects(armor, false, Numbered("ArmorIcon", 6));
		ui.armorLabels = new GameObject[4];
		string[] armorLabelNames = { "LifeCaption", "RageCaption", "LifeValue", "RageValue" };
		// Captions get text (0 Life, 1 Rage); the value labels 2 and 3 start with null text.
		for (int i = 0; i < 4; i++) ui.armorLabels[i] = Label(armorLabelNames[i], armor, i == 0 ? "Life" : i == 1 ? "Rage" : null).gameObject;
		GameObject upgradeArmor = Sub("Button_UpgradeArmor", armor);
		ui.armorButtonColliders = new[] { upgradeArmor.GetComponent<Collider>(), Sub("Button_BackArmor", armor, wallet[2]).GetComponent<Collider>() };
		Transform popup = Make("ArmorUpgradePopup", armor).Inactive().transform;
		// Layout: 0 the popup, 1 to 8 its labels in popupLabels order, 9 the popup's yes button,
		// 10 the upgrade button on the armor panel itself, 11 to 13 the buy, max and
		// not-enough-coins labels. popupLabels starts with null so its index lines up with the
		// slot, and the loop starts at 1.
		ui.armorUpgrades = new GameObject[14];
		ui.armorUpgrades[0] = popup.gameObject;
		string[] popupLabels = { null, "ArmorName", "ArmorTier", "ArmorLife", "ArmorRage", "ArmorPrice", "ArmorCost1", "ArmorCost2", "ArmorPopupTitle" };
		for (int i = 1; i < popupLabels.Length; i++) ui.armorUpgrades[i] = Label(popupLabels[i], popup).gameObject;
		ui.armorUpgrades[9] = Sub("Button_UpgradeArmorYes", popup, wallet[7]);
		ui.armorUpgrades[10] = upgradeArmor;
		ui.armorUpgrades[11] = Label("BuyLabel", popup, "Buy").gameObject;
		ui.armorUpgrades[12] = Label("MaxLabel", popup, "Max").gameObject;
		ui.armorUpgrades[13] = Label("NoCoinsLabel", popup, "Not enough coins").gameObject;
		Sub("Button_BackArmorUpgrade", popup);
		ui.armorCam = Make("ArmorCamera", armor).Add<Camera>();
		// armorCam keeps the Camera component, while armorViewCam keeps the view camera's
		// GameObject.
		ui.armorViewCam = ViewCam("ArmorViewCam", armor).gameObject;
		ui.armorParticle = Make("ArmorParticle", armor).Inactive();

		// stats
		ui.statsLabels = new UILabel[8];
		string[] statNames = { "BestScore", "BestScoreNoRevive", "MostCoins", "TotalCoins", "MostKills", "TotalKills", "GamesPlayed", "RopeSwings" };
		// Labels follow statNames order, from best score to rope swings.
		for (int i = 0; i < 8; i++) ui.statsLabels[i] = Label(statNames[i], stats);
		Sub("Button_BackStats", stats);

		// weapons: the 18 previews and the four labels
		ui.weapons = Objects(weapons, false, Numbered("WeaponPreview", 18));
		// The same array object as World.heroWeapons, not a copy.
		ui.playerWeapons = w.heroWeapons;
		ui.weaponLabels = new[] { Label("WeaponName", weapons), Label("WeaponDamage", weapons), Label("WeaponThievery", weapons), Label("WeaponCaption", weapons) };
		Sub("Button_BackWeapons", weapons, wallet[2]);

		// options: main page (sliders), credits, privacy
		ui.optionsPanels = Objects(options, true, "OptionsMain", "Credits", "Privacy");
		// Options pages are made active and only Privacy is switched off, so the main page and
		// Credits both start active.
		ui.optionsPanels[2].SetActive(false);
		Transform optionsMain = ui.optionsPanels[0].transform;
		ui.optionSliders = new[] { Make("SensitivitySlider", optionsMain).Add<UISlider>(), Make("MusicSlider", optionsMain).Add<UISlider>(),
			Make("SoundSlider", optionsMain).Add<UISlider>() };
		// Only the back button gets the hub's wallet; default passes (null, null) to the other
		// two.
		foreach (string name in new[] { "Button_Credits", "Button_Privacy", "Button_BackOptions" }) Sub(name, optionsMain, name == "Button_BackOptions" ? wallet[2] : default);
		Sub("Button_BackCredits", ui.optionsPanels[1].transform);
		Sub("Button_BackPrivacy", ui.optionsPanels[2].transform);

		// challenges: bonus page, legendary page with the 18 rows, the two tabs
		ui.challengePanel = new[] { Make("BonusPage", challenges).Inactive(), Make("LegendaryPage", challenges), Sub("Button_Legendary", challenges, wallet[11]),
			Sub("Button_Bonus", challenges, wallet[11]) };
		ui.challengePanel[1].Add<GUI_Position>().viewCam = ViewCam("ChallengeViewCam", challenges);
		Sub("Button_BackChallenges", challenges, wallet[2]);
		w.challenges.progressBar = new UISlider[18];
		w.challenges.iconSprite = new UISprite[18];
		w.challenges.rewardButtons = new GameObject[18];
		// Two reward objects per row: icon at 2i, label at 2i + 1, so row 4 uses 8 and 9.
		w.challenges.rewards = new GameObject[36];
		for (int i = 0; i < 18; i++)
		{
			// Rows Challenge1 to Challenge18 hang under the legendary page; each gets an icon,
			// progress bar, collect button and reward pair, all stored at the row's index.
			Transform row = Make("Challenge" + (i + 1), ui.challengePanel[1].transform).transform;
			w.challenges.iconSprite[i] = Sprite("Icon", row);
			w.challenges.progressBar[i] = Make("ProgressBar", row).Add<UISlider>();
			w.challenges.rewardButtons[i] = Button<Button_Collect>("Button_Collect", row);
			w.challenges.rewards[2 * i] = Sprite("RewardIcon", row).gameObject;
			w.challenges.rewards[2 * i + 1] = Label("RewardLabel", row).gameObject;
		}
		w.challenges.coinLabel = wallet[11].coins;
		w.challenges.gemLabel = wallet[11].gems;

		// characters: the carousel of hero icons (local x -10 is the left slot), lock, title and buttons
		Transform carousel = Make("Carousel", characters).transform;
		carousel.position = new Vector3(-107.778f, 1.003524f, -4000.212f);
		carousel.localScale = Vector3.one * 0.2f;
		ui.characterIcon = new[] { HeroIcon("StingIcon", carousel, "360Attack", "Idle"), HeroIcon("LionessIcon", carousel, "L_Attack2", "L_BattleIdle") };
		// Sting's icon stays at the carousel's local origin.
		ui.characterIcon[1].transform.localPosition = new Vector3(-10, 0, 0);
		ui.locks = Objects(characters, false, "LockUnused", "Lock");
		ui.characterTitle = Label("CharacterTitle", characters);
		charactersButton.characterSelectLabel = Label("CharacterSelectLabel", characters);
		foreach (string name in new[] { "Button_MoveCharacterLeft", "Button_MoveCharacterRight", "Button_SelectCharacter", "Button_BackCharacters" })
		{
			// All four carousel buttons share the one label instance from the Characters hub
			// button; the back button gets the hub's wallet and the other three the store's.
			Sub(name, characters, name == "Button_BackCharacters" ? wallet[2] : wallet[6]).GetComponent<Button_SubMenu>().characterSelectLabel = charactersButton.characterSelectLabel;
		}

		// first-run hero choice: title, Yes/No prompt, the two heroes' buttons, the models and the camera's way out
		GameObject prompt = Make("ConfirmPrompt", newGame).Inactive();
		UILabel question = Label("ConfirmLabel", prompt.transform);
		Sub("Button_YesCharacter", prompt.transform);
		Sub("Button_NoCharacter", prompt.transform);
		// Order: title, confirm prompt, Sting button, Lioness button; slots 2 and 3 are read back
		// just below.
		ui.newGameAssets = new[] { Label("NewGameTitle", newGame, "Choose your hero").gameObject, prompt, Sub("Button_Sting", newGame), Sub("Button_Lioness", newGame) };
		// Both hero buttons write to the same confirm question label.
		ui.newGameAssets[2].GetComponent<Button_SubMenu>().characterSelectLabel = question;
		ui.newGameAssets[3].GetComponent<Button_SubMenu>().characterSelectLabel = question;
		// Far from the track and inactive; the two hero models stand at local x -1 (Lioness) and x
		// 1 (Sting).
		ui.choosePlayer = Make("ChoosePlayer", null, new Vector3(0, 0, -3000)).Inactive();
		ui.choosePlayer.Add<AudioSource>();
		// Two empty voice slots.
		ui.choosePlayer.Add<PlayerSelect>().voices = new AudioClip[2];
		Make("Lioness", ui.choosePlayer.transform, new Vector3(-1, 0, 0)).Clips(WrapMode.Loop, "L_CharSelect");
		Make("Sting", ui.choosePlayer.transform, new Vector3(1, 0, 0)).Clips(WrapMode.Loop, "CharSelect");
		// CharOut starts at z -2994, six units along +z from ChoosePlayer at z -3000, and ends at
		// z -2890.
		Path("CharOut", null, new Vector3(0, 2, -2994), new Vector3(0, 3, -2960), new Vector3(0, 4, -2890));

		// final cutscene: the two swipe prompts
		w.cutscene.swipes = new[] { Sprite("SwipeDown", P(ui, 15), "SwipeDown"), Sprite("SwipeUp", P(ui, 15), "SwipeUp") };
		foreach (UISprite swipe in w.cutscene.swipes) swipe.gameObject.SetActive(false);
	}

	/// <summary>
	/// Reads UIManager.UIPanels, so it only works after that array is set at the top of Build.
	/// </summary>
	static Transform P(UIManager ui, int i) => ui.UIPanels[i].transform;

	/// <summary>
	/// The default wallet is (null, null), so buttons built without one get no coin or gem label.
	/// </summary>
	static GameObject Sub(string name, Transform parent, (UILabel coins, UILabel gems) wallet = default)
	{
		GameObject go = Button<Button_SubMenu>(name, parent);
		Button_SubMenu b = go.GetComponent<Button_SubMenu>();
		b.coins = wallet.coins;
		b.gems = wallet.gems;
		return go;
	}

	/// <summary>
	/// Every object gets the same active state; the array keeps the names' order.
	/// </summary>
	static GameObject[] Objects(Transform parent, bool active, params string[] names)
	{
		GameObject[] list = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			list[i] = Make(names[i], parent);
			list[i].SetActive(active);
		}
		return list;
	}

	/// <summary>
	/// Zero-based: Numbered("ArmorIcon", 3) gives ArmorIcon0, ArmorIcon1, ArmorIcon2.
	/// </summary>
	static string[] Numbered(string prefix, int count)
	{
		string[] names = new string[count];
		for (int i = 0; i < count; i++) names[i] = prefix + i;
		return names;
	}

	static Material[] Materials(int count)
	{
		Material[] list = new Material[count];
		for (int i = 0; i < count; i++) list[i] = new Material();
		return list;
	}

	/// <summary>
	/// Returns the camera's Transform; callers needing the GameObject take .gameObject, as the
	/// armor section does.
	/// </summary>
	static Transform ViewCam(string name, Transform parent) => Make(name, parent).Add<Camera>().transform;

	/// <summary>
	/// The taunt clip is registered as Once and the idle as Loop, and IconAnimation_Idle gets the
	/// same two names, so they must match what Clips registered.
	/// </summary>
	static GameObject HeroIcon(string name, Transform parent, string taunt, string idle)
	{
		GameObject go = Make(name, parent);
		go.Add<AudioSource>();
		go.Clips(WrapMode.Once, taunt);
		go.Clips(WrapMode.Loop, idle);
		IconAnimation_Idle icon = go.Add<IconAnimation_Idle>();
		icon.tauntClip = taunt;
		icon.idleClip = idle;
		return go;
	}
}
