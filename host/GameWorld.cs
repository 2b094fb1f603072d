// Scene 1's world: cameras, the player and its hero models, the rivals, the dragon, the managers
// and the track pieces of levels 0..6, with blank art.
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

/// <summary>What the world builder makes and the interface builder links to.</summary>
class World
{
	/// <summary>
	/// Set by BuildCamera; GameManager.mainCam gets the same camera.
	/// </summary>
	public Camera mainCamera;
	/// <summary>
	/// player and controller are set by BuildPlayer.
	/// </summary>
	public GameObject player;
	public Player_Controller controller;
	// the hero's own weapons: [0..5] Sting's, [6+2n] and [7+2n] Lioness's pair n (UIManager.playerWeapons)
	public GameObject[] heroWeapons;
	/// <summary>
	/// Each manager is made on its own object before any builder runs.
	/// </summary>
	public GameManager game;
	public TrackPool track;
	public ScoreManager score;
	public CoinManager coins;
	public XPManager xp;
	public RageManager rage;
	public ChallengesManager challenges;
	public IAP_Manager iap;
	public FreeOffersManager freeOffers;
	public AudioSound sound;
	public AudioMusic music;
	public NimusBattleManager battle;
	/// <summary>
	/// Besides the manager itself, BuildRivals fills its scenery, cameras and Nimus, and the
	/// level-6 cutscene piece sets its trigger.
	/// </summary>
	public CutsceneManager cutscene;
	public Localization localization;
}

static class GameWorld
{
	// The start piece lies here; GameManager puts the player back at the same spot.
	static readonly Vector3 start = new Vector3(0, 2, -125);
	/// <summary>
	/// Default straight length; also the length Straight compares against before giving a piece
	/// SpawnAssets' gem and chest. With 40 a straight gets PathCurved points at z 0, 10, 20, 30 and
	/// 40.
	/// </summary>
	public const float PieceLength = 40;

	public static World Build()
	{
		// All managers exist before the builders run, since BuildCamera, BuildScenery, BuildRivals
		// and BuildTrack write into w.game, w.track, w.battle and w.cutscene.
		World w = new World();
		w.game = Manager<GameManager>();
		w.track = Manager<TrackPool>();
		w.score = Manager<ScoreManager>();
		w.coins = Manager<CoinManager>();
		w.xp = Manager<XPManager>();
		// StatsManager, PluginsManager and GameCenterAchievements are made but not kept in World.
		Manager<StatsManager>();
		w.rage = Manager<RageManager>();
		w.challenges = Manager<ChallengesManager>();
		w.iap = Manager<IAP_Manager>();
		Manager<PluginsManager>();
		w.freeOffers = Manager<FreeOffersManager>();
		Manager<GameCenterAchievements>();
		w.sound = Manager<AudioSound>();
		w.sound.gameObject.Add<AudioSource>();
		// blank clips named after the sounds the inspector would link
		foreach (var f in typeof(AudioSound).GetFields())
		{
			// GetFields() lists the public fields; each one of type AudioClip gets a new clip
			// named after the field, so a field called jump would hold a clip named "jump".
			if (f.FieldType == typeof(AudioClip)) f.SetValue(w.sound, new AudioClip { name = f.Name });
		}
		w.music = Manager<AudioMusic>();
		w.music.gameObject.Add<AudioSource>();
		w.battle = Manager<NimusBattleManager>();
		w.cutscene = Manager<CutsceneManager>();
		w.localization = Manager<Localization>();

		// Order matters: BuildCamera looks up the player's CameraTarget, BuildTrack's hub reads
		// w.mainCamera and w.battle.nimus, its thief pieces read w.game.nimus2_3 from BuildRivals,
		// and its last step finds Nimus1 by name.
		BuildPlayer(w);
		BuildCamera(w);
		BuildScenery(w);
		BuildRivals(w);
		BuildTrack(w);
		return w;
	}

	/// <summary>
	/// Each manager lives on its own object named after its type, e.g. "GameManager".
	/// </summary>
	static T Manager<T>() where T : Component => Make(typeof(T).Name).Add<T>();

	static void BuildPlayer(World w)
	{
		GameObject player = w.player = Make("Player", null, start, "Player", 9);
		CharacterController cc = player.Add<CharacterController>();
		// Lifts the controller's capsule centre one unit above the player's pivot.
		cc.center = new Vector3(0, 1, 0);
		w.controller = player.Add<Player_Controller>();
		player.Add<Player_Life>();
		player.Add<Player_Battle>();
		// Found by this exact name in BuildCamera, four units up and one unit behind the player.
		Make("CameraTarget", player.transform, new Vector3(0, 4, -1));

		GameObject sting = Make("Sting", player.transform);
		GameObject lioness = Make("Lioness", player.transform);
		// All clips are registered as Once; Sting has ten and Lioness eight, with L_BattleIdle and
		// L_VineSwing where Sting has Idle and three vine clips.
		w.controller.sting = sting.Clips(WrapMode.Once, "Run", "Idle", "Walk", "Jump", "Slide", "360Attack", "GrabVine", "HoldVineLoop", "JumpOffVine", "Death");
		w.controller.lioness = lioness.Clips(WrapMode.Once, "L_Run", "L_BattleIdle", "L_Walk", "L_Jump", "L_Slide", "L_Attack2", "L_VineSwing", "L_Death");

		w.heroWeapons = new GameObject[18];
		for (int i = 0; i < 18; i++)
		{
			// i < 6 parents to Sting, the other twelve to Lioness: Weapon6 and Weapon7 are her
			// pair 0, Weapon16 and Weapon17 her pair 5.
			w.heroWeapons[i] = Make("Weapon" + i, (i < 6 ? sting : lioness).transform);
			w.heroWeapons[i].Add<MeleeWeaponTrail>();
		}

		// armor and hair meshes: Sting's slots 0-2, Lioness's 3-5; slots 1 and 2 carry the hair as material 1
		Player_RageManager rage = player.Add<Player_RageManager>();
		rage.armorMaterial = new GameObject[6];
		rage.hairMaterial = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			Transform model = (i < 3 ? sting : lioness).transform;
			rage.armorMaterial[i] = Make("Armor" + i, model);
			// Slots 1 and 2 get a two-material array, the others one; the hair objects get a
			// renderer with no materials set here.
			rage.armorMaterial[i].Add<MeshRenderer>().materials = i == 1 || i == 2 ? new[] { new Material(), new Material() } : new[] { new Material() };
			rage.hairMaterial[i] = Make("Hair" + i, model);
			rage.hairMaterial[i].Add<MeshRenderer>();
		}

		Player_Particles particles = player.Add<Player_Particles>();
		// particleFX index follows this list: 0 BossHalo through 9 Revive, all under the player
		// and inactive.
		string[] effects = { "BossHalo", "Coins", "Gem", "LevelUp", "Protection", "Swift", "Thief", "FavorGods", "Faedora", "Revive" };
		particles.particleFX = new GameObject[effects.Length];
		for (int i = 0; i < effects.Length; i++) particles.particleFX[i] = Make(effects[i] + "FX", player.transform).Inactive();
	}

	static void BuildCamera(World w)
	{
		// The camera's spot, z -60, is where CameraIntro ends and IntroOut begins.
		GameObject cam = Make("Main Camera", null, new Vector3(0, 7, -60), "MainCamera");
		w.mainCamera = cam.Add<Camera>();
		cam.Add<AudioListener>();
		Camera_FollowPlayer follow = cam.Add<Camera_FollowPlayer>();
		follow.target = w.player.transform.Find("CameraTarget");
		follow.bossPosition = Make("BossCameraPosition", null, new Vector3(0, 30, -40)).transform;
		w.game.mainCam = w.mainCamera;

		GameObject dragon = Make("DragonIntro", null, new Vector3(-60, 40, 60));
		// A trigger sphere with a kinematic Rigidbody, so it can raise trigger events without
		// physics forces moving it.
		dragon.Add<SphereCollider>().isTrigger = true;
		dragon.Add<Rigidbody>().isKinematic = true;
		DragonController dc = dragon.Add<DragonController>();
		GameObject wings = Make("DragonModel", dragon.transform);
		wings.Clips(WrapMode.Loop, "Fly", "FireBreath");
		wings.Add<FlapWings>();
		dc.fireBreathParticle = Make("FireBreath", dragon.transform).Add<ParticleSystem>();
		// The intro dragon's only path point is itself and it has no fire walls, unlike the track
		// dragon, which has four points and three walls.
		dc.pathPoint = new[] { dragon.transform };
		dc.spawnPoint = Make("DragonSpawn", null, dragon.transform.position).transform;
		dc.fireObstacle = new GameObject[0];
		// The fly-by camera drives the same DragonController.
		cam.Add<Camera_IntroFlyBy>().dragon = dc;

		Path("CameraIntro", null, new Vector3(-40, 30, -200), new Vector3(0, 20, -160), new Vector3(0, 7, -60));
		Path("DragonIntro", null, new Vector3(-60, 40, 60), new Vector3(0, 30, -100), new Vector3(60, 40, 60));
		Path("IntroOut", null, new Vector3(0, 7, -60), new Vector3(0, 8, -110), new Vector3(0, 6, -140));
	}

	static void BuildScenery(World w)
	{
		// default puts the sky box at the origin.
		Make("SkyBox", null, default, "SkyBox").Add<MeshRenderer>();
		GameObject background = Make("Background", null, new Vector3(0, -400, 600), "Background");
		background.Add<MeshRenderer>();
		background.Add<SkyboxRotation>();
		w.track.DirectionalLight = Make("DirectionalLight", null, new Vector3(0, 50, 0)).Add<Light>();
		w.game.introScenery = Make("IntroScenery", null, start);
		// Index 0 the tutorial grass, 1 the normal grass, both under the intro scenery.
		w.game.introGrass = new[] { Make("IntroGrassTutorial", w.game.introScenery.transform), Make("IntroGrass", w.game.introScenery.transform) };
		// whatever falls off the track lands in this net
		GameObject net = Make("DeathSafetyNet", null, new Vector3(0, -40, 0));
		BoxCollider netBox = net.Add<BoxCollider>();
		netBox.isTrigger = true;
		// Centred at y -40 with height 2, the net's top is at y -39, 20000 units wide and deep
		// around the origin.
		netBox.size = new Vector3(20000, 2, 20000);
		net.Add<DeathSafetyNet>();
	}

	static void BuildRivals(World w)
	{
		// Nimus1 spawns 30 units ahead of start, at (0, 2, -95), tagged "Nimus"; BuildTrack later
		// finds him by name.
		Rival("Nimus1", start + new Vector3(0, 0, 30), "Nimus");
		// the thieves of levels 3 and 4 and the boss wait on their trigger pieces (BuildTrack)
		w.game.nimus2_3 = new[] { Rival("Nimus2", Vector3.zero, null), Rival("Nimus3", Vector3.zero, null) };
		GameObject boss = Rival("NimusBoss", Vector3.zero, null);
		w.battle.nimus = boss.transform;
		// Relies on Rival naming the model child name + "Model".
		w.battle.animatedNimus = boss.transform.Find("NimusBossModel").GetComponent<Animation>();
		w.battle.bombs = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Four bombs, four units above the boss, all starting inactive.
			GameObject bomb = w.battle.bombs[i] = Make("Bomb" + i, boss.transform, new Vector3(0, 4, 0));
			bomb.Add<SphereCollider>();
			bomb.Add<Rigidbody>().isKinematic = true;
			bomb.Add<MeshRenderer>();
			BombExplode explode = bomb.Add<BombExplode>();
			GameObject blast = Make("BombTrigger", bomb.transform);
			// the blast grows to scale 20: a 2-unit burst, cleared by a jump
			blast.Add<SphereCollider>().radius = 0.1f;
			blast.GetComponent<SphereCollider>().isTrigger = true;
			blast.Add<DeathObstacle>().dot = DeathObstacleType.Stumble;
			// Starting at zero scale, the blast has no reach until it grows.
			blast.transform.localScale = Vector3.zero;
			explode.bombTrigger = blast.transform;
			explode.fireParticle = Make("Fire", bomb.transform);
			bomb.SetActive(false);
		}
		// catching up from behind lets the runner strike; overtaking him sends him back ahead
		foreach (string name in new[] { "SpeedTrigger", "PassTrigger" })
		{
			// SpeedTrigger sits 2 units behind the boss, PassTrigger 3 ahead; the unit box scaled
			// by (7, 10, 2.5) gives each a zone 7 wide, 10 tall and 2.5 deep.
			BoxCollider zone = TriggerBox(name, boss.transform, new Vector3(0, 1, name == "PassTrigger" ? 3 : -2), new Vector3(1, 1, 1));
			zone.transform.localScale = new Vector3(7, 10, 2.5f);
			NimusSpeedTrigger speed = zone.gameObject.Add<NimusSpeedTrigger>();
			speed.nimusParent = boss;
			// Each zone gets its own Target object four units above the boss.
			speed.target = Make("Target", boss.transform, new Vector3(0, 4, 0));
		}

		CutsceneManager cut = w.cutscene;
		cut.scenery = Make("CutsceneScenery", null, new Vector3(0, 2, -3000));
		cut.nimus = Make("CutsceneNimus", cut.scenery.transform, new Vector3(0, 0, 10));
		// Three looping clips and one Once clip; animatedNimus keeps what the first Clips call
		// returned.
		cut.animatedNimus = cut.nimus.Clips(WrapMode.Loop, "NimusPanting", "NimusFlail", "NimusLimp");
		cut.nimus.Clips(WrapMode.Once, "NimusStaggerBack");
		cut.playerStart = Make("PlayerStart", cut.scenery.transform).transform;
		cut.cameras = new Camera[4];
		for (int i = 0; i < 4; i++)
		{
			cut.cameras[i] = Make("CutsceneCamera" + i, cut.scenery.transform, new Vector3(0, 5, -15)).Add<Camera>();
			// Disabled so they do not render alongside the main camera until turned on.
			cut.cameras[i].enabled = false;
		}
		// Paths are laid relative to the scenery and chain end to start: camPath ends at (8, 4,
		// -5) where cam3Path starts, playerPath1 ends at +6 where playerPath2 starts, and
		// nimusFallPath, nimusCrawl and nimusPunt run 10 to 14, 14 to 30 and 30 onward.
		Vector3 c = cut.scenery.transform.position;
		Path("playerPath1", null, c, c + new Vector3(0, 0, 6));
		Path("camPath", null, c + new Vector3(0, 5, -15), c + new Vector3(8, 4, -5));
		Path("cam3Path", null, c + new Vector3(8, 4, -5), c + new Vector3(6, 3, 10));
		Path("cam3Path2", null, c + new Vector3(6, 3, 10), c + new Vector3(4, 3, 25));
		Path("nimusFallPath", null, c + new Vector3(0, 0, 10), c + new Vector3(0, 0, 14));
		Path("nimusCrawl", null, c + new Vector3(0, 0, 14), c + new Vector3(0, 0, 30));
		Path("playerPath2", null, c + new Vector3(0, 0, 6), c + new Vector3(0, 0, 26));
		Path("nimusPunt", null, c + new Vector3(0, 0, 30), c + new Vector3(0, 30, 80));
		Path("playerPath3", null, c + new Vector3(0, 0, 26), c + new Vector3(0, 0, 32));
	}

	static GameObject Rival(string name, Vector3 position, string tag)
	{
		// tag is null for Nimus2, Nimus3 and the boss; each rival gets a CharacterController with
		// its centre raised one unit.
		GameObject rival = Make(name, null, position, tag, 10);
		rival.Add<CharacterController>().center = new Vector3(0, 1, 0);
		rival.Add<Nimus_Controller>();
		Nimus_Particles particles = rival.Add<Nimus_Particles>();
		// One effect, the vanish.
		particles.particleFX = new[] { Make("VanishFX", rival.transform).Inactive() };
		GameObject model = Make(name + "Model", rival.transform);
		model.Clips(WrapMode.Loop, "NimusRun", "FrontFlip", "NimusCheer");
		model.Clips(WrapMode.Once, "Nimus_DropBomb", "NimusHit", "BombThrow");
		model.Add<Nimus_Animation>();
		return rival;
	}

	// ---- the track ----------------------------------------------------------------------------

	static void BuildTrack(World w)
	{
		TrackPool track = w.track;
		// Levels 0 to 2 share white light; fog is 0.8 and ambience 0.5 of the sun, so level 3's
		// sun (0.6, 0.8, 0.6) gives fog (0.48, 0.64, 0.48) and ambience (0.3, 0.4, 0.3).
		Color[] suns = { Color.white, Color.white, Color.white, new Color(0.6f, 0.8f, 0.6f), new Color(0.9f, 0.8f, 0.6f), new Color(0.8f, 0.6f, 0.5f), new Color(0.7f, 0.5f, 0.8f) };
		for (int level = 0; level <= 6; level++)
		{
			LevelPool pool = new LevelPool
			{
				SunColor = suns[level], FogColor = suns[level] * 0.8f, AmbienceColor = suns[level] * 0.5f,
				nightmareSun = Color.red, nightmareFog = new Color(0.3f, 0, 0), nightmareAmbience = new Color(0.2f, 0, 0),
			};
			// Levels are added in order, so track.Levels[n] is level n.
			track.Levels.Add(pool);
			// Level 1 gets seven fixed pieces and, through continue, skips TimeLength, the start
			// piece and the middle loop.
			if (level == 1)
			{
				// the first-run tutorial: a fixed sequence of pieces
				pool.Defined = true;
				pool.Tutorial = true;
				w.game.tutorialEnemies = new Transform[2];
				pool.Sections.Add(Straight("Part01", level));
				pool.Sections.Add(Straight("Part02", level, obstacle: DeathObstacleType.Stumble));
				pool.Sections.Add(Straight("Part03", level, chest: true));
				pool.Sections.Add(Turn("Part04", level, TriggerState.turnLeft));
				PiecePrefab part05 = Straight("Part05", level, enemy: true);
				// Enemies[0] is the goblin that Straight added for enemy: true.
				w.game.tutorialEnemies[0] = part05.Enemies[0].transform;
				pool.Sections.Add(part05);
				PiecePrefab part06 = Straight("Part06", level, enemy: true);
				w.game.tutorialEnemies[1] = part06.Enemies[0].transform;
				pool.Sections.Add(part06);
				pool.Sections.Add(Straight("Part07", level, endOfLevel: true));
				continue;
			}
			pool.TimeLength = level == 0 ? 8 : 12;
			pool.Sections.Add(level == 5 ? Hub(w) : level == 6 ? Straight("L6_Cutscene", level, cutscene: w.cutscene) : Straight("L" + level + "_Start", level));
			// Middle counts: 6 for level 0, 31 for level 5, 16 otherwise, so level 2 has 18 pieces
			// in all (start, 16 middles, end) and level 5 has 33.
			int count = level == 5 ? 31 : level == 0 ? 6 : 16;
			for (int i = 1; i <= count; i++) pool.Sections.Add(MiddlePiece(w, level, i));
			pool.Sections.Add(Straight("L" + level + "_End", level, endOfLevel: true));
		}
		// Only level 3 gets water, created inactive.
		track.Levels[3].water = Make("Water").Inactive();
		track.Levels[3].water.Add<Water>();
		track.Levels[6].lastlevel = true;
		track.Levels[6].jumpbacklevel = 2;

		// the level timer waits for the run (GameManager.HideIntro unfreezes it)
		track.Frozen = true;
		// the scene opens with level 0's first piece laid at the start
		Transform first = track.Levels[0].Sections[0].transform;
		// Every piece was made inactive by NewPiece; only this one is placed and switched on here.
		first.position = start;
		first.gameObject.SetActive(true);
		// the level-0 rival leaps just ahead of his spawn point, cheers and vanishes
		TriggerBox("NimusJumpTrigger", first, new Vector3(0, 1, 36), new Vector3(10, 6, 2)).gameObject.Add<Nimus_JumpTrigger>().nimus = GameObject.Find("Nimus1").GetComponent<Collider>();
	}

	// Level 0 is plain running; later levels mix gems, hazards, enemies, turns and a rope.
	static PiecePrefab MiddlePiece(World w, int level, int i)
	{
		string name = "L" + level + "_";
		// Level 0 middles are all plain straights, L0_Straight1 to L0_Straight6.
		if (level == 0) return Straight(name + "Straight" + i, level);
		// the boss level: bombs fall on "none" pieces, lasers burn after his first hit
		if (level == 5) return i % 5 == 0 ? Straight(name + "Lasers" + i, level, lasers: true) :
			Straight(name + (i % 2 == 0 ? "BombRun" : "Straight") + i, level, type: i % 2 == 0 ? TriggerState.none : TriggerState.straight);
		// These special cases come before the switch and replace its result: level 3 gets Nimus2's
		// thief piece at 9, level 4 Nimus3's, both 80 long.
		if (i == 9 && (level == 3 || level == 4)) return Thief(Straight(name + "Thief", level, length: 80), w.game.nimus2_3[level - 3]);
		if (i == 10 && level == 3) return Dragon(Straight(name + "Dragon", level, length: 80));
		if (i == 10 && level == 4) return Hydra(Straight(name + "Hydra", level));
		// Level 6's ninth piece is the golem; level 2 has no special case, so its pieces 9 to 16
		// are plain straights.
		if (i == 9 && level == 6) return Straight(name + "Golem", level, enemy: true);
		// Pieces 1 to 8 are the same for levels 2, 3, 4 and 6, e.g. i 6 is a junction offering
		// both turns.
		switch (i)
		{
			case 1: return Straight(name + "Jump", level, obstacle: DeathObstacleType.Stumble);
			case 2: return Straight(name + "Slide", level, obstacle: DeathObstacleType.Dazed);
			case 3: return Straight(name + "Enemy", level, enemy: true);
			case 4: return Turn(name + "TurnLeft", level, TriggerState.turnLeft);
			case 5: return Turn(name + "TurnRight", level, TriggerState.turnRight);
			case 6: return Turn(name + "Junction", level, TriggerState.turnLeftOrRight);
			case 7: return Straight(name + "Rope", level, rope: true);
			case 8: return Straight(name + "Spikes", level, obstacle: DeathObstacleType.Death);
			default: return Straight(name + "Straight" + i, level);
		}
	}

	// A piece as TrackPool expects it: StartNode at its origin, EndNode at its far end, PathCurved
	// points along its middle, a floor, a DeactivateTrigger at the end and a row of gems.
	static PiecePrefab NewPiece(string name, TriggerState type)
	{
		// Made inactive, with StartNode at the piece origin.
		GameObject go = Make(name).Inactive();
		PiecePrefab piece = go.Add<PiecePrefab>();
		piece.type = type;
		piece.StartNode = Make("StartNode", go.transform);
		// The revive look-at point lies 10 units in, the Nimus revive point 20 (Hub moves it to
		// 140).
		piece.reviveLookAt = Make("ReviveLookAt", go.transform, new Vector3(0, 0, 10)).transform;
		piece.nimusRevivePoint = Make("NimusRevivePoint", go.transform, new Vector3(0, 0, 20)).transform;
		// Every piece gets SpawnAssets; only plain default straights get its gem and chest set.
		go.Add<SpawnAssets>();
		return piece;
	}

	static void Floor(PiecePrefab piece, Vector3 center, Vector3 size)
	{
		// Floors below are centred at y -0.5 with height 1, so their top is at y 0.
		BoxCollider floor = Make("Floor", piece.transform, center).Add<BoxCollider>();
		floor.size = size;
	}

	static void Retire(PiecePrefab piece, Vector3 at, Quaternion facing)
	{
		GameObject retire = Make("DeactivateTrigger", piece.transform, at);
		retire.transform.localRotation = facing;
		BoxCollider box = retire.Add<BoxCollider>();
		box.isTrigger = true;
		// An 8 by 6 by 2 trigger, narrower than the 10-wide floor.
		box.size = new Vector3(8, 6, 2);
		retire.Add<DeactivateTrigger>();
	}

	/// <summary>
	/// Defaults give five gems 3 apart from z: Gems(piece, 8) puts them at 8, 11, 14, 17 and 20,
	/// and the tutorial call Gems(piece, 1, 39, 1) one per unit from 1 to 39.
	/// </summary>
	static void Gems(PiecePrefab piece, float z, int count = 5, float step = 3)
	{
		GameObject row = Make("Gems", piece.transform);
		for (int i = 0; i < count; i++)
		{
			GameObject gem = Make("Gem" + i, row.transform, new Vector3(0, 1, z + i * step));
			gem.Add<SphereCollider>().isTrigger = true;
		}
		// The Coins list holds the row object, not the single gems.
		piece.Coins.Add(row);
	}

	static BoxCollider TriggerBox(string name, Transform parent, Vector3 at, Vector3 size)
	{
		BoxCollider box = Make(name, parent, at).Add<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		return box;
	}

	static PiecePrefab Straight(string name, int level, DeathObstacleType? obstacle = null, bool enemy = false, bool chest = false,
		bool rope = false, bool endOfLevel = false, TriggerState type = TriggerState.straight, float length = PieceLength,
		bool lasers = false, CutsceneManager cutscene = null)
	{
		PiecePrefab piece = NewPiece(name, type);
		Transform t = piece.transform;
		piece.EndNode = Make("EndNode", t, new Vector3(0, 0, length));
		// Points every 10 including both ends: 5 for length 40, 9 for 80, 17 for 160.
		for (int z = 0; z <= length; z += 10) piece.PathCurved.Add(new Vector3(0, 0, z));
		// One floor under the whole length, 10 wide.
		Floor(piece, new Vector3(0, -0.5f, length / 2), new Vector3(10, 1, length));
		// One unit short of the far end.
		Retire(piece, new Vector3(0, 1, length - 1), Quaternion.identity);
		if (lasers)
		{
			GameObject beam = Make("LaserGate", t, new Vector3(0, 0, 25));
			// The gate carries the Laser tag; its child is a 10 by 1 by 1 trigger 25 units in,
			// swept by a ping-pong clip.
			beam.tag = "Laser";
			BoxCollider laser = TriggerBox("Laser", beam.transform, new Vector3(0, 1, 0), new Vector3(10, 1, 1));
			laser.gameObject.Add<MeshRenderer>();
			laser.gameObject.Clips(WrapMode.PingPong, "LaserSweep");
			laser.gameObject.Add<Laser>();
		}
		if (cutscene != null)
		{
			// the finishing blow starts here, and after it this piece turns nightmare mode on
			cutscene.triggerCutscene = TriggerBox("TriggerCutscene", t, new Vector3(0, 1, 20), new Vector3(10, 6, 2));
			cutscene.triggerCutscene.gameObject.Add<TriggerCutscene>();
		}
		// Spikes get a KillTrigger; any other obstacle kind becomes a bar with DeathObstacle. Gems
		// come only when there is no obstacle, enemy or rope and the level is not the tutorial.
		if (obstacle == DeathObstacleType.Death)
		{
			// spikes to jump: deadly at once
			BoxCollider spikes = TriggerBox("Spikes", t, new Vector3(0, 0.5f, 25), new Vector3(10, 1, 2));
			spikes.gameObject.Add<KillTrigger>();
			piece.Obstacles.Add(spikes.gameObject);
		}
		else if (obstacle is DeathObstacleType kind)
		{
			// a low barrier to jump or a high bar to slide under
			bool high = kind == DeathObstacleType.Dazed;
			// Dazed gives the high bar, spanning y 1.5 to 3; any other kind is the low barrier,
			// spanning y 0 to 1.5.
			BoxCollider bar = TriggerBox(high ? "HighBar" : "LowBarrier", t, new Vector3(0, high ? 2.25f : 0.75f, 25), new Vector3(10, 1.5f, 1));
			bar.gameObject.Add<DeathObstacle>().dot = kind;
			piece.Obstacles.Add(bar.gameObject);
		}
		else if (!enemy && !rope && level != 1)
		{
			Gems(piece, 8);
		}
		// the tutorial's pieces carry a gem every metre: more than the 200 a new hero's rage bar takes
		if (level == 1) Gems(piece, 1, 39, 1);
		// Pieces named with a Golem ending get a golem, e.g. L6_Golem; every other enemy piece a
		// goblin.
		if (enemy) piece.Enemies.Add(Goblin(t, level, name.EndsWith("Golem") ? "Golem" : "Goblin"));
		if (chest)
		{
			// The explicit chest only comes with chest: true, which only the tutorial's Part03
			// passes.
			GameObject box = TriggerBox("AnimatedBox", t, new Vector3(0, 1, 20), new Vector3(4, 4, 3)).gameObject;
			box.Clips(WrapMode.Once, "box_open", "box_close");
			box.Add<TreasureBox>().lightFX = Make("ChestLight", box.transform).Add<ParticleRenderer>();
		}
		if (rope)
		{
			GameObject ropeGO = TriggerBox("Rope", t, new Vector3(0, 1, 15), new Vector3(10, 6, 2)).gameObject;
			RopeSwing swing = ropeGO.Add<RopeSwing>();
			swing.animatedRope = Make("AnimatedRope", ropeGO.transform);
			swing.animatedRope.Clips(WrapMode.Once, "Swing1");
			swing.ropeNode = Make("RopeNode", swing.animatedRope.transform, new Vector3(0, 3, 5)).transform;
		}
		// The test sees only this call's arguments, so a default-length piece decorated
		// afterwards, like L4_Hydra, still gets the gem and chest; the 80 and 160 pieces do not.
		if (level != 1 && !endOfLevel && !enemy && !rope && obstacle == null && !lasers && cutscene == null && length == PieceLength)
		{
			// the rare gem and the chest SpawnAssets rolls for
			SpawnAssets spawn = piece.GetComponent<SpawnAssets>();
			spawn.gem = Make("SpawnGem", t, new Vector3(0, 1, 35));
			spawn.gem.Add<SphereCollider>().isTrigger = true;
			spawn.chest = TriggerBox("AnimatedBox", t, new Vector3(0, 1, 30), new Vector3(4, 4, 3)).gameObject;
			spawn.chest.Clips(WrapMode.Once, "box_open", "box_close");
			spawn.chest.Add<TreasureBox>().lightFX = Make("ChestLight", spawn.chest.transform).Add<ParticleRenderer>();
		}
		// The NewLevel trigger stands 2 units into the end piece.
		if (endOfLevel) TriggerBox("NewLevel", t, new Vector3(0, 1, 2), new Vector3(10, 6, 2)).gameObject.Add<DeathIntro>();
		return piece;
	}

	// A 90-degree turn (or a T junction): straight to the corner at z 20, then along x. Without the
	// right swipe the runner goes straight on off the floor.
	static PiecePrefab Turn(string name, int level, TriggerState type)
	{
		PiecePrefab piece = NewPiece(name, type);
		Transform t = piece.transform;
		// side is +1 for a right turn and -1 otherwise, so a junction's EndNode is its left exit
		// and its right exit is added below.
		float side = type == TriggerState.turnRight ? 1 : -1;
		piece.EndNode = Make("EndNode", t, new Vector3(side * 20, 0, 20));
		piece.EndNode.transform.localRotation = Quaternion.Euler(0, side * 90, 0);
		// For a left turn: (0,0,0), (0,0,10), (0,0,20), (-10,0,20), (-20,0,20).
		piece.PathCurved.AddRange(new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 10), new Vector3(0, 0, 20), new Vector3(side * 10, 0, 20), new Vector3(side * 20, 0, 20) });
		// The first floor runs z 0 to 25; the second runs across from x side*5 to side*20 over z
		// 15 to 25, e.g. x 5 to 20 for a right turn.
		Floor(piece, new Vector3(0, -0.5f, 12.5f), new Vector3(10, 1, 25));
		Floor(piece, new Vector3(side * 12.5f, -0.5f, 20), new Vector3(15, 1, 10));
		// The exit trigger faces 90 degrees for both sides.
		Retire(piece, new Vector3(side * 19, 1, 20), Quaternion.Euler(0, 90, 0));
		if (type == TriggerState.turnLeftOrRight)
		{
			piece.EndRightNode = Make("EndRightNode", t, new Vector3(20, 0, 20));
			piece.EndRightNode.transform.localRotation = Quaternion.Euler(0, 90, 0);
			Floor(piece, new Vector3(12.5f, -0.5f, 20), new Vector3(15, 1, 10));
			Retire(piece, new Vector3(19, 1, 20), Quaternion.Euler(0, 90, 0));
		}
		// A 10 by 6 by 10 box covering the corner square, tagged 90DegreeTurn.
		TriggerBox("Corner", t, new Vector3(0, 1, 20), new Vector3(10, 6, 10)).gameObject.tag = "90DegreeTurn";
		return piece;
	}

	static GameObject Goblin(Transform piece, int level, string kind)
	{
		// a direct child of its piece: Enemy starts its charge when that piece is the next one
		GameObject goblin = Make(kind, piece, new Vector3(0, 0.5f, 30));
		goblin.Add<CharacterController>().center = new Vector3(0, 1, 0);
		Enemy enemy = goblin.Add<Enemy>();
		BoxCollider reach = goblin.Add<BoxCollider>();
		reach.isTrigger = true;
		// Centred 3 units ahead and 6 deep, the reach box spans local z 0 to 6 across the full
		// 10-unit width.
		reach.center = new Vector3(0, 1, 3);
		reach.size = new Vector3(10, 4, 6);
		enemy.enemyTrigger = reach;
		// level - 1 floored at 1: track level 2 gives 1, level 6 gives 5, and the tutorial's level
		// 1 also gives 1.
		enemy.level = Mathf.Max(1, level - 1);
		enemy.Type = EnemyType.Charge;
		enemy.enemyTarget = Make("Target", goblin.transform).Inactive();
		// GolemCharge and GolemWalk are registered for goblins too; enemy keeps what this Clips
		// call returned.
		enemy.enemy = goblin.Clips(WrapMode.Loop, kind + "Idle", kind + "Run", "GolemCharge", "GolemWalk");
		goblin.Clips(WrapMode.Once, kind + "Attack", "GolemSmash");
		if (kind == "Golem")
		{
			// each stride of the charge is a footstep (an animation event, as on the clip asset)
			goblin.Add<GolemFootsteps>();
			// The event fires PlayFootstep half a second into GolemCharge; indexing by name needs
			// the clip registered above.
			enemy.enemy["GolemCharge"].clip.AddEvent(new AnimationEvent { functionName = "PlayFootstep", time = 0.5f });
		}
		enemy.lookAt = piece;
		return goblin;
	}

	// The thief's piece: stepping on it lets him run ahead; he leaps at the jump trigger, cheers and
	// vanishes, and a sound trigger marks his way.
	static PiecePrefab Thief(PiecePrefab piece, GameObject rival)
	{
		Transform t = piece.transform;
		// The trigger sits 3 units into the piece and starts inactive; SpawnAssets keeps it.
		GameObject trigger = TriggerBox("NimusTrigger", t, new Vector3(0, 1, 3), new Vector3(10, 6, 2)).gameObject;
		NimusTrigger nimusTrigger = trigger.Add<NimusTrigger>();
		nimusTrigger.nimus = rival;
		nimusTrigger.spawnPoint = Make("NimusSpawn", t, new Vector3(0, 0.5f, 15)).transform;
		trigger.SetActive(false);
		piece.GetComponent<SpawnAssets>().nimusTrigger = trigger;
		// worldPositionStays false keeps the rival's local position, so a rival built at the
		// origin lands at the piece's origin.
		rival.transform.SetParent(t, false);
		rival.SetActive(false);
		NimusReset reset = rival.Add<NimusReset>();
		reset.parentGO = t;
		reset.trigger = trigger;
		Collider body = rival.GetComponent<Collider>();
		// the jump trigger waits on the piece while he cheers, so it stands well before the piece's end
		TriggerBox("NimusJumpTrigger", t, new Vector3(0, 1, 30), new Vector3(10, 6, 2)).gameObject.Add<Nimus_JumpTrigger>().nimus = body;
		TriggerBox("SoundTrigger", t, new Vector3(0, 1, 50), new Vector3(10, 6, 2)).gameObject.Add<SoundTrigger>().nimus = body;
		// includeInactive true is needed because the piece was built inactive; without it no
		// DeactivateTrigger would be found.
		foreach (DeactivateTrigger retire in piece.GetComponentsInChildren<DeactivateTrigger>(true)) retire.nimus = rival;
		return piece;
	}

	// The boss arena's entrance: a long piece with the boss's trigger and the three hub triggers.
	static PiecePrefab Hub(World w)
	{
		// Thief on a 160-long straight with the boss as the rival, so the boss becomes a child of
		// this piece and starts inactive.
		PiecePrefab piece = Thief(Straight("L5_Hub", 5, length: 160), w.battle.nimus.gameObject);
		piece.nimusRevivePoint.localPosition = new Vector3(0, 0, 140);
		Camera hubCamera = Make("HubCamera", piece.transform, new Vector3(15, 10, 40)).Add<Camera>();
		Camera arenaCamera = Make("ArenaCamera", piece.transform, new Vector3(-15, 20, 20)).Add<Camera>();
		// Both extra cameras start disabled.
		hubCamera.enabled = arenaCamera.enabled = false;
		Transform waypoint = Make("HubCameraWaypoint", piece.transform, new Vector3(10, 8, 110)).transform;
		// Hub triggers at z 15, 40 and 110; each gets its own array of main, hub and arena cameras
		// in that order, and all share the waypoint.
		float[] at = { 15, 40, 110 };
		for (int i = 0; i < 3; i++)
		{
			HubTrigger hub = TriggerBox("HubTrigger" + i, piece.transform, new Vector3(0, 1, at[i]), new Vector3(10, 6, 2)).gameObject.Add<HubTrigger>();
			hub.cameras = new[] { w.mainCamera, hubCamera, arenaCamera };
			hub.cameraWaypoint = waypoint;
		}
		return piece;
	}

	// A dragon over the track: it dives when the runner comes near and breathes one of three fire walls.
	static PiecePrefab Dragon(PiecePrefab piece)
	{
		Transform t = piece.transform;
		// On the centre line at runner height y 1, the radius-25 sphere centred at y 20 reaches
		// about 16 units either side of z 10, so the runner is inside it from the piece's start to
		// about z 26.
		GameObject dragon = Make("Dragon", t, new Vector3(0, 20, 10));
		dragon.Add<SphereCollider>().radius = 25;
		dragon.GetComponent<SphereCollider>().isTrigger = true;
		Rigidbody body = dragon.Add<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		GameObject model = Make("DragonModel", dragon.transform);
		model.Clips(WrapMode.Loop, "Fly", "BreatheFire");
		DragonController dc = dragon.Add<DragonController>();
		dc.fireBreathParticle = Make("FireBreath", dragon.transform).Add<ParticleSystem>();
		// Made under the piece at the dragon's local spot, so both start at the same place.
		dc.spawnPoint = Make("DragonSpawn", t, dragon.transform.localPosition).transform;
		// The path starts at the dragon, dips to y 12 at z 30 and y 10 at z 45, then climbs to y
		// 30 at z 120, beyond the 80-unit piece.
		dc.pathPoint = new[] { dragon.transform, Make("Dive0", t, new Vector3(0, 12, 30)).transform, Make("Dive1", t, new Vector3(0, 10, 45)).transform, Make("Dive2", t, new Vector3(0, 30, 120)).transform };
		dc.fireObstacle = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Walls at x -3.5, 0 and 3.5, each 3.5 wide, together span x -5.25 to 5.25 across the
			// 10-wide floor at z 65; each starts inactive.
			BoxCollider fire = TriggerBox("FireWall" + i, t, new Vector3((i - 1) * 3.5f, 0.75f, 65), new Vector3(3.5f, 1.5f, 1));
			fire.gameObject.Add<DeathObstacle>().dot = DeathObstacleType.Stumble;
			dc.fireObstacle[i] = fire.gameObject.Inactive();
		}
		return piece;
	}

	// A hydra that rises beside the track as the runner nears and breathes fire across it.
	static PiecePrefab Hydra(PiecePrefab piece)
	{
		// Placed 8 units to the side, 18 below the floor and 30 in.
		GameObject body = Make("Hydra", piece.transform, new Vector3(8, -18, 30));
		Hydra hydra = body.Add<Hydra>();
		hydra.animatedHydra = body.Clips(WrapMode.Once, "stand", "Fire3");
		hydra.fire = new ParticleSystem[3];
		// Three fire particle systems as children of the hydra.
		for (int i = 0; i < 3; i++) hydra.fire[i] = Make("Fire" + i, body.transform).Add<ParticleSystem>();
		hydra.fireCollider = TriggerBox("FireBreath", body.transform, new Vector3(-8, -19.25f, 0), new Vector3(10, 1.5f, 2));
		return piece;
	}
}
