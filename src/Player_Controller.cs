using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The runner. In "IntroForward", "Running" and "Hub" it follows the current piece's curved path
/// points as Nimus_Controller does; "Hub" is the boss-arena fly-in, so it takes no input there.
/// Swipes jump, slide and turn, a tap attacks, tilt steers sideways; its trigger contacts fight
/// enemies, collect gems, grab ropes and take hits.
/// </summary>
public class Player_Controller : MonoBehaviour {

	public static Player_Controller instance;
	// trails of the active hero's weapons; the second is Lioness's other blade
	public static MeleeWeaponTrail meleeWeaponTrail;
	public static MeleeWeaponTrail meleeWeaponTrail2;

	// the two hero models
	public Animation sting;
	public Animation lioness;
	public float jumpSpeed = 15f;
	public float slideTime = 1f;
	public float attackTime = 0.5f;
	// running_speed gained per second while canTrackSpeed
	public float speedGain = 0.5f;

	[NonSerialized] public CharacterController character_controller;
	[NonSerialized] public Transform _transform;
	[NonSerialized] public string state;
	[NonSerialized] public string sub_state = "Grounded";
	[NonSerialized] public PiecePrefab current_piece;
	[NonSerialized] public int node = 1;
	[NonSerialized] public float running_speed = 30;
	[NonSerialized] public float running_speed_cap = 60;
	[NonSerialized] public bool canTrackSpeed;
	[NonSerialized] public bool canJump = true;
	[NonSerialized] public bool canSlide = true;
	[NonSerialized] public bool canTilt;
	[NonSerialized] public bool inTurn;
	[NonSerialized] public bool jumpAttack;
	[NonSerialized] public bool canAttackJump = true;
	[NonSerialized] public bool resetStomp = true;
	[NonSerialized] public bool fall_off_cliff;
	[NonSerialized] public bool canHitNimus;
	[NonSerialized] public bool invincible;
	[NonSerialized] public bool endInvincible;
	[NonSerialized] public bool revive;
	[NonSerialized] public bool protection;
	[NonSerialized] public bool frenziedBlade;
	[NonSerialized] public bool kingOfThieves;
	[NonSerialized] public int caveTrigger = 2;
	[NonSerialized] public bool swiped_down;
	[NonSerialized] public bool swiped_up;

	private bool canTap = true;
	private Vector3 gravity;
	private Vector3 moveDirection;
	private float path_point_radius = 10f;
	private float sideOffset;
	private float slideTimer;
	private float attackTimer;
	private bool stomping;
	// the turn swiped on turnPiece: -1 left, 1 right
	private int turnDirection;
	private PiecePrefab turnPiece;
	private Vector2 touchStart;
	private bool touchSwiped;

	void Awake() {
		instance = this;
		_transform = transform;
		character_controller = GetComponent<CharacterController>();
	}

	void Start() {
		CacheAnimations();
	}

	public void EnableTap() {
		canTap = true;
	}

	// Shows the active hero's model and sets the clips' wrap modes and speeds.
	public void CacheAnimations() {
		bool isLioness = GameManager.instance.activePlayer == "Lioness";
		lioness.gameObject.SetActive(isLioness);
		sting.gameObject.SetActive(!isLioness);
		foreach (string clip in new string[] { "Run", "Idle", "Walk", "HoldVineLoop", "L_Run", "L_BattleIdle", "L_Walk", "L_VineSwing" }) {
			Animation anim = clip.StartsWith("L_") ? lioness : sting;
			anim[clip].wrapMode = WrapMode.Loop;
			anim[clip].speed = 1;
		}
	}

	private Animation Hero() {
		return GameManager.instance.activePlayer == "Lioness" ? lioness : sting;
	}

	private void PlayClip(string stingClip, string lionessClip) {
		if (GameManager.instance.activePlayer == "Lioness") {
			lioness.CrossFade(lionessClip);
		} else {
			sting.CrossFade(stingClip);
		}
	}

	private void PlaySound(AudioClip clip) {
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(clip);
	}

	void Update() {
		// In the finishing-blow cutscene (state null) swipes are only recorded for CutsceneManager.
		if (state == "Running" || state == null) {
			ReadInput();
		}
		if (state == "IntroForward" || state == "Running" || state == "Hub") {
			if (canTrackSpeed && running_speed < running_speed_cap) {
				running_speed = Mathf.Min(running_speed + speedGain * Time.deltaTime, running_speed_cap);
			}
			Run();
			Animate();
		} else if (state == "Idle" && Hero().gameObject.activeInHierarchy) {
			PlayClip("Idle", "L_BattleIdle");
			// the level-0 rival sets off a second before the runner, so the track ahead is laid already
			QueueTrack();
		}
	}

	// Path following as Nimus_Controller does it, plus jump, slide, stomp and the tilt offset.
	private void Run() {
		moveDirection = _transform.forward * running_speed;
		// still rising from a jump (gravity.y > 0): not landed yet, though the last move touched the ground
		if (character_controller.isGrounded && gravity.y <= 0) {
			if (stomping) {
				stomping = false;
				PlaySound(AudioSound.instance.groundSlam);
			}
			if (sub_state == "Jump") {
				sub_state = "Grounded";
				jumpAttack = false;
				canAttackJump = true;
				resetStomp = true;
				EmitTrail(false);
			}
			gravity = Vector3.down;
		} else {
			gravity += Physics.gravity * 3f * Time.deltaTime;
		}
		character_controller.Move((moveDirection + gravity) * Time.deltaTime);

		if (slideTimer > 0) {
			slideTimer -= Time.deltaTime;
			if (slideTimer <= 0) {
				character_controller.height = 2;
				character_controller.center = new Vector3(0, 1, 0);
			}
		}
		if (attackTimer > 0) {
			attackTimer -= Time.deltaTime;
			if (attackTimer <= 0 && sub_state == "Attack") {
				sub_state = "Grounded";
				EmitTrail(false);
			}
		}
		// node -1: this piece's corner was passed without the right swipe, so the runner goes
		// straight on until it is put on a piece again (every placement sets node)
		if (current_piece == null || node < 0) {
			return;
		}
		if (turnPiece != current_piece) {
			turnDirection = 0;
			inTurn = false;
		}
		QueueTrack();
		bool rightBranch = current_piece.type == TriggerState.turnLeftOrRight && TurnChosen() && turnDirection == 1 && node > CornerNode(current_piece);
		// steered in the air too, so a jump into a turn still takes it
		if (current_piece.PathCurvedFinal.Count > node) {
			Vector3 point = rightBranch ? current_piece.EndRightNode.transform.position : current_piece.PathCurvedFinal[node];
			Vector3 target = point + Quaternion.Euler(0, _transform.eulerAngles.y, 0) * Vector3.right * sideOffset;
			_transform.LookAt(new Vector3(target.x, _transform.position.y, target.z));
			Vector2 a = new Vector2(_transform.position.x, _transform.position.z);
			Vector2 b = new Vector2(point.x, point.z);
			if ((a - b).sqrMagnitude < (path_point_radius * path_point_radius) * Time.deltaTime * running_speed + sideOffset * sideOffset) {
				if (IsTurn(current_piece) && node == CornerNode(current_piece) && !TurnChosen()) {
					// No swipe by the corner: no more steering, the runner leaves the track.
					node = -1;
					return;
				}
				if (rightBranch) {
					NextPiece();
					return;
				}
				node++;
				if (IsTurn(current_piece) && node == CornerNode(current_piece) + 1) {
					sideOffset = 0;
				}
			}
		} else {
			NextPiece();
		}
	}

	private bool TurnChosen() {
		if (turnPiece != current_piece) {
			return false;
		}
		if (current_piece.type == TriggerState.turnLeft) {
			return turnDirection == -1;
		}
		if (current_piece.type == TriggerState.turnRight) {
			return turnDirection == 1;
		}
		return turnDirection != 0;
	}

	private static bool IsTurn(PiecePrefab piece) {
		return piece.type == TriggerState.turnLeft || piece.type == TriggerState.turnRight || piece.type == TriggerState.turnLeftOrRight;
	}

	// The path point where a turn piece's path bends by more than 45 degrees.
	private static int CornerNode(PiecePrefab piece) {
		for (int i = 1; i < piece.PathCurvedFinal.Count - 1; i++) {
			Vector3 inDir = piece.PathCurvedFinal[i] - piece.PathCurvedFinal[i - 1];
			Vector3 outDir = piece.PathCurvedFinal[i + 1] - piece.PathCurvedFinal[i];
			if (Vector3.Angle(new Vector3(inDir.x, 0, inDir.z), new Vector3(outDir.x, 0, outDir.z)) > 45f) {
				return i;
			}
		}
		return piece.PathCurvedFinal.Count - 1;
	}

	// Moves on to the next piece; at a junction the branch not taken is retired.
	private void NextPiece() {
		Transform next = current_piece.NextPath;
		if (current_piece.type == TriggerState.turnLeftOrRight && current_piece.NextPathRight != null) {
			bool right = TurnChosen() && turnDirection == 1;
			Transform retired = right ? current_piece.NextPath : current_piece.NextPathRight;
			if (right) {
				next = current_piece.NextPathRight;
			}
			for (int i = 0; i < 4 && retired != null; i++) {
				retired.gameObject.SetActive(false);
				retired = retired.GetComponent<PiecePrefab>().NextPath;
			}
		}
		if (next == null) {
			return;
		}
		current_piece = next.GetComponent<PiecePrefab>();
		node = 0;
		// laid now, so a death before this piece's first Update still has a piece to revive on
		QueueTrack();
	}

	// Keeps the next piece laid (five in the boss fight, where the boss runs ahead); TrackPool may
	// answer null, and then it is asked again next frame. Only one piece ahead elsewhere, so a
	// level's end piece is reached before the level after it is laid.
	private void QueueTrack() {
		PiecePrefab piece = current_piece;
		for (int i = TrackPool.instance.RealLevel == 5 ? 5 : 1; i > 0 && piece != null; i--) {
			if (piece.NextPath == null) {
				PiecePrefab next = TrackPool.instance.GetNextPiece(piece, false);
				if (next == null) {
					return;
				}
				piece.NextPath = next.transform;
			}
			piece = piece.NextPath.GetComponent<PiecePrefab>();
		}
	}

	// The piece under the runner, when it has none (the start of the intro run).
	void OnControllerColliderHit(ControllerColliderHit hit) {
		if (current_piece == null && (state == "IntroForward" || state == "Running")) {
			PiecePrefab piece = PieceOf(hit.transform);
			if (piece != null) {
				current_piece = piece;
				node = 1;
			}
		}
	}

	private static PiecePrefab PieceOf(Transform t) {
		return InParents<PiecePrefab>(t);
	}

	private static T InParents<T>(Transform t) where T : Component {
		for (; t != null; t = t.parent) {
			T found = t.GetComponent<T>();
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	private void ReadInput() {
		if (canTilt && state == "Running") {
			float sensitivity = PlayerPrefs.HasKey("Sensitivity") ? PlayerPrefs.GetFloat("Sensitivity") : 0.5f;
			sideOffset = Mathf.Clamp(sideOffset + Input.acceleration.x * sensitivity * 20f * Time.deltaTime, -3f, 3f);
		}
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began) {
				touchStart = touch.position;
				touchSwiped = false;
			} else if (!touchSwiped) {
				Vector2 delta = touch.position - touchStart;
				if (delta.magnitude > 50f) {
					touchSwiped = true;
					Swipe(delta);
				} else if (touch.phase == TouchPhase.Ended) {
					Attack();
				}
			}
		}
	}

	private void Swipe(Vector2 delta) {
		if (Mathf.Abs(delta.y) > Mathf.Abs(delta.x)) {
			// the finishing blow's prompts, which CutsceneManager consumes
			if (state == null) {
				swiped_up = delta.y > 0;
				swiped_down = delta.y < 0;
			}
			if (state == "Running") {
				if (delta.y > 0) {
					Jump();
				} else {
					Slide();
				}
			}
		} else if (state == "Running" && current_piece != null && IsTurn(current_piece) && node >= 0 && node <= CornerNode(current_piece)) {
			turnDirection = delta.x < 0 ? -1 : 1;
			turnPiece = current_piece;
			inTurn = true;
			path_point_radius = 10f;
		}
	}

	private void Jump() {
		if (!canJump || !character_controller.isGrounded) {
			return;
		}
		gravity = Vector3.up * jumpSpeed;
		sub_state = "Jump";
		PlayClip("Jump", "L_Jump");
		PlaySound(GameManager.instance.activePlayer == "Lioness" ? AudioSound.instance.lionessJump : AudioSound.instance.jumpSound);
	}

	private void Slide() {
		if (!character_controller.isGrounded) {
			// In the air a swipe down is a stomp, once per jump.
			if (resetStomp) {
				resetStomp = false;
				stomping = true;
				gravity = Vector3.down * jumpSpeed * 2f;
				PlaySound(AudioSound.instance.playerStomp);
			}
			return;
		}
		if (!canSlide) {
			return;
		}
		character_controller.height = 1;
		character_controller.center = new Vector3(0, 0.5f, 0);
		slideTimer = slideTime;
		PlayClip("Slide", "L_Slide");
		PlaySound(AudioSound.instance.slide);
	}

	private void Attack() {
		if (!canTap || state != "Running") {
			return;
		}
		if (character_controller.isGrounded) {
			sub_state = "Attack";
			attackTimer = attackTime;
		} else if (canAttackJump) {
			jumpAttack = true;
			canAttackJump = false;
		} else {
			return;
		}
		EmitTrail(true);
		PlayClip("360Attack", "L_Attack2");
		PlaySound(GameManager.instance.activePlayer == "Lioness" ? AudioSound.instance.lionessSwipe1 : AudioSound.instance.stingAttack1);
		if (canHitNimus && NimusBattleManager.instance.nimus.GetComponent<Nimus_Controller>().vulnerable) {
			canHitNimus = false;
			NimusBattleManager.instance.StartCoroutine("NimusHit");
		}
	}

	private void EmitTrail(bool on) {
		meleeWeaponTrail.Emit = on;
		if (GameManager.instance.activePlayer == "Lioness") {
			meleeWeaponTrail2.Emit = on;
		}
	}

	private bool Attacking() {
		return sub_state == "Attack" || jumpAttack || frenziedBlade;
	}

	private void Animate() {
		if (sub_state == "Attack" || sub_state == "Jump" || slideTimer > 0) {
			return;
		}
		PlayClip("Run", "L_Run");
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "90DegreeTurn") {
			path_point_radius = 1f;
		}
		if (state != "Running" && state != "IntroForward" && state != "Hub") {
			return;
		}
		Enemy enemy = other.GetComponent<Enemy>();
		if (enemy != null && other == enemy.enemyTrigger) {
			Fight(enemy);
			return;
		}
		PiecePrefab piece = PieceOf(other.transform);
		if (piece != null && other.transform.parent != null && piece.Coins.Contains(other.transform.parent.gameObject)) {
			other.gameObject.SetActive(false);
			XPManager.instance.AddExperience();
			RageManager.instance.AddRage();
			PlaySound(AudioSound.instance.powerCollect);
			return;
		}
		if (piece != null && piece.GetComponent<SpawnAssets>() != null && piece.GetComponent<SpawnAssets>().gem == other.gameObject) {
			other.gameObject.SetActive(false);
			CoinManager.instance.AddGem();
			PlaySound(AudioSound.instance.preciousStone);
			return;
		}
		RopeSwing rope = other.GetComponent<RopeSwing>();
		if (rope != null && state == "Running") {
			state = "Swing";
			canTap = false;
			StartCoroutine(rope.Swing());
			return;
		}
		StateChanger changer = other.GetComponent<StateChanger>();
		if (changer != null) {
			state = changer.state;
			sub_state = changer.sub_state;
			if (changer.ChangeRunningSpeed) {
				running_speed = changer.running_speed;
			}
			return;
		}
		if (other.GetComponent<KillTrigger>() != null) {
			Hit(DeathObstacleType.Death, other);
			return;
		}
		DeathObstacle obstacle = other.GetComponent<DeathObstacle>();
		if (obstacle != null) {
			Hit(obstacle.dot, other);
			return;
		}
		// the boss's lasers and a hydra's fire burn like a barrier
		Hydra hydra = InParents<Hydra>(other.transform);
		if (other.GetComponent<Laser>() != null || hydra != null && other == hydra.fireCollider) {
			Hit(DeathObstacleType.Stumble, other);
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.tag == "90DegreeTurn") {
			path_point_radius = 10f;
		}
	}

	// An enemy in reach: killed while attacking, otherwise it strikes.
	private void Fight(Enemy enemy) {
		if (Attacking()) {
			enemy.Die();
			CoinManager.instance.enemyLevel = enemy.level;
			CoinManager.instance.AddEnemyCoins();
			RageManager.instance.AddRage();
			PlaySound(AudioSound.instance.enemyHit);
		} else if (protection || invincible || revive) {
			enemy.Parry();
		} else {
			enemy.Attack();
			Hit(DeathObstacleType.Stumble, enemy.enemyTrigger);
		}
	}

	// A hazard: absorbed while protected, otherwise it costs a life; the last life or a deadly
	// hazard ends the run.
	private void Hit(DeathObstacleType kind, Collider hazard) {
		if (protection || invincible || revive) {
			return;
		}
		Player_Life.instance.lifeCount--;
		if (kind == DeathObstacleType.Death || Player_Life.instance.lifeCount <= 0) {
			EmitTrail(false);
			state = "Dead";
			Player_Life.instance.StartCoroutine("OnDeath");
			return;
		}
		// only a barrier or a laser lets the runner through after a blow he lives through: each
		// restores the pair when laid again, where an enemy, spikes or fire would stay harmless for good
		if (hazard.GetComponent<DeathObstacle>() != null || hazard.GetComponent<Laser>() != null) {
			Physics.IgnoreCollision(hazard, character_controller, true);
		}
		PlaySound(kind == DeathObstacleType.Dazed ? AudioSound.instance.playerDazed : AudioSound.instance.playerStumble);
	}
}
