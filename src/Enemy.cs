/*
 * Runs one enemy through its life. Awake saves its starting pose and OnDisable restores it,
 * OnEnable resets its flags, and Update does three jobs each frame: it chases or spawns toward the
 * player, plays the death tumble, and turns the current state string into an animation. Behaviour
 * depends on the GameObject's name and on Type. A Charge enemy runs at the player once the
 * player's current piece leads onto this enemy's parent, and an Appear enemy starts the Spawn
 * coroutine instead. Die, Parry and Attack all clear Alive, which stops the chase. Each sound goes
 * through AudioSound's shared AudioSource.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour
{
    public Transform _transform;
    public bool Alive = true;
    public EnemyType Type;
    public bool Dead;
    /// <summary>
    /// Compared against squared distances, so the default 60 means a squared distance under 3600.
    /// </summary>
    public float AggroRange = 60f;
    public int level;
    public BoxCollider enemyTrigger;
    public Quaternion savedRotation;
    /// <summary>
    /// Together with savedRotation, this is captured once in Awake and written back in OnDisable,
    /// so an enemy that is disabled and enabled again starts from the same local pose.
    /// </summary>
    public Vector3 LocalStart;

    /// <summary>
    /// Lets the target marker be shown only once per Init, even though the in-range test passes on
    /// every frame.
    /// </summary>
    private bool checkTarget = true;
    public float Speed = 10;

    CharacterController charcont;
    public GameObject enemyTarget;
    public Animation enemy;
    /// <summary>
    /// Holds "Idle", "Run", "Parry", "Attack", "Spawn" or null. The name switch at the end of
    /// Update reads it to choose a clip.
    /// </summary>
    public string state;
    public bool playSound;
    int randomSound;
    public Transform lookAt;
    private bool canSpawn = true;
    /// <summary>
    /// initialize turns on the Charge logic, and canInitialize stops it from being set a second
    /// time until OnEnable clears both.
    /// </summary>
    private bool initialize = false;
    private bool canInitialize = true;

    private Vector3 dir;

    private void Awake()
    {
        _transform = transform;
        LocalStart = _transform.localPosition;
        savedRotation = _transform.localRotation;

        // Animation settings for the plant. Appear plays once at double speed, Roar loops, and
        // Disppear clamps on its last frame, which the Spawn state depends on.
        if (gameObject.name == "CarnivorePlant")
        {
            //Plant Attack
            enemy["Appear"].wrapMode = WrapMode.Once;
            enemy["Appear"].speed = 2;
            //Plant Scare
            enemy["Roar"].wrapMode = WrapMode.Loop;
            //Plant Retreat
            enemy["Disppear"].wrapMode = WrapMode.ClampForever;
        }
    }

    void OnEnable()
    {
        // Init has to run first, because it fetches charcont, and the Charge chase and death
        // tumble in Update move through it.
        Init();

        if (gameObject.name != "CarnivorePlant")
        {
            // A plant starts in Spawn, which holds Disppear until the Spawn coroutine hands it to
            // Idle. Every other enemy starts in Idle.
            state = "Idle";
        }
        else
        {
            canSpawn = true;
            state = "Spawn";
        }

        // Arms the charge cry for this life.
        playSound = true;
        canInitialize = true;
        initialize = false;
    }

    void OnDisable()
    {
        _transform.localPosition = LocalStart;
        _transform.localRotation = savedRotation;

        if (gameObject.name != "CarnivorePlant")
        {
            // The plant has no CharacterController reference because Init skips it, so only the
            // other enemies touch charcont.
            charcont.enabled = false;
        }

        Dead = false;
        enemy.Rewind();
        enemy.Stop();

        // Undoes the IgnoreCollision that Die set, so the player collides with this enemy again
        // the next time it is enabled.
        if (GetComponent<Collider>() != null && GetComponent<Collider>().enabled)
        {
            Physics.IgnoreCollision(GetComponent<Collider>(), Player_Controller.instance.GetComponent<Collider>(), false);
        }
    }

    /// <summary>
    /// Public reset of the life flags, and OnEnable calls it on every enable. It shows the enemy's
    /// trigger again and hides the target marker until Update shows it within range.
    /// </summary>
    public void Init()
    {
        if (gameObject.name != "CarnivorePlant")
        {
            charcont = GetComponent<CharacterController>();
            charcont.enabled = true;
        }
        
        Dead = false;
        Alive = true;
        checkTarget = true;
        enemyTrigger.enabled = true;
        enemyTarget.SetActive(false);
    }

    /// <summary>
    /// Counts a kill and marks the enemy dead. With Alive false and Dead true, Update takes its
    /// death branch for as long as the player is neither Dead nor Idle.
    /// </summary>
    public void Die()
    {
        StatsManager.instance.killCount++;
        Alive = false;
        Dead = true;
        // Re-armed for the death sound, which a charger's cry has already used.
        playSound = true;
        enemyTarget.SetActive(false);
        enemyTrigger.enabled = false;

        // Lets the player pass through the falling body, and only if this enemy has an enabled
        // collider.
        if (GetComponent<Collider>() != null && GetComponent<Collider>().enabled)
        {
            Physics.IgnoreCollision(GetComponent<Collider>(), Player_Controller.instance.GetComponent<Collider>(), true);
        }

        // Turns off the gnome's effects, which the charge cry in Update turned on.
        if (gameObject.name == "ClockGnome")
        {
            foreach (GameObject fx in GetComponent<EnemyFX>().enemyFX)
            {
                fx.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Ends the encounter without a kill. Alive is cleared but Dead is not, so Update runs neither
    /// the chase nor the death tumble. The state stays "Parry" until the clip stops, and then the
    /// animation switch sets it back to Idle.
    /// </summary>
    public void Parry()
    {
        Alive = false;

        // Stopping the controller freezes the enemy where it was parried.
        if (gameObject.name != "CarnivorePlant")
        {
            charcont.enabled = false;
        }
        
        state = "Parry";
        enemyTrigger.enabled = false;
        enemyTarget.SetActive(false);

        switch (gameObject.name)
        {
            case "HorseParent":
                enemy.Play("HorseYell");
                AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.horseYell);
                break;
            case "Knight":
                enemy.Play("KnightParry");
                break;
            case "Goblin":
                // Random.Range with integer bounds excludes the upper bound, so this picks 0 or 1,
                // one of two parry sounds.
                randomSound = Random.Range(0, 2);

                if (randomSound == 0)
                {
                    AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.goblinParry1);
                }
                else if (randomSound == 1)
                {
                    AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.goblinParry2);
                }
                
                break;
            case "CarnivorePlant":
                AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.carnivorePlantAttack);
                enemy.Play("Attack 1");
                break;
            case "Spider":
                AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.spiderHit);
                enemy.Play("SpiderParry");
                break;
        }
    }

    /// <summary>
    /// Like Parry, this clears Alive and hides the trigger and marker, but it leaves the
    /// CharacterController enabled. The state is "Attack" until the clip ends.
    /// </summary>
    public void Attack()
    {
        state = "Attack";
        Alive = false;
        enemyTrigger.enabled = false;
        enemyTarget.SetActive(false);

        switch (gameObject.name)
        {
            case "HorseParent":
                enemy.Play("HorseAttack");
                break;
            case "Knight":
                // Plays the knight's attack clip at double speed.
                enemy["KnightAttack"].speed = 2;
                enemy.Play("KnightAttack");

                randomSound = Random.Range(0, 2);

                switch (randomSound)
                {
                    case 0:
                        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.knightAttack1);
                        break;
                    case 1:
                        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.knightAttack2);
                        break;
                }
                break;
            case "Goblin":
                enemy.Play("GoblinAttack");

                // Picks 0, 1 or 2, one of three attack sounds.
                randomSound = Random.Range(0, 3);

                switch (randomSound)
                {
                    case 0:
                        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.goblinAttack1);
                        break;
                    case 1:
                        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.goblinAttack2);
                        break;
                    case 2:
                        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.goblinAttack3);
                        break;
                }
                break;
            case "ClockGnome":
                enemy.Play("ClockAttack");
                AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.enemyBlock);
                break;
            case "CarnivorePlant":
                AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.carnivorePlantAttack);
                enemy.Play("Attack 1");
                break;
            case "Spider":
                AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.spiderAttack);
                enemy.Play("SpiderAttack");
                break;
        }
    }

    void Update()
    {
        if (Player_Controller.instance.current_piece != null)
        {
            // The && binds tighter than ||, so each path comparison is paired with canInitialize.
            // The enemy wakes once when either of the player's next pieces is this enemy's parent.
            if (Player_Controller.instance.current_piece.NextPath == _transform.parent && canInitialize
                || Player_Controller.instance.current_piece.NextPathRight == _transform.parent && canInitialize)
            {
                    initialize = true;
                    canInitialize = false;
            }
        }

        // The chase only runs while the enemy is still Alive and the player is active. Otherwise
        // control falls to the idle branch or the death branch below.
        if (Alive && Player_Controller.instance.state != "Dead" && Player_Controller.instance.state != "Idle")
        {
            if (Type == EnemyType.Charge)
            {
				if(initialize)
				{
					// While collision between layers 9 and 10 is ignored, the charger stands in
					// Idle instead of chasing.
					if(!Physics.GetIgnoreLayerCollision(9,10))
				    {
						// The squared distance is measured on the XZ plane, so height differences
						// don't count. A player 30 units away on x and 40 on z gives 2500.
						float distance = (new Vector2(_transform.position.x, _transform.position.z) - new Vector2(Player_Controller.instance._transform.position.x, Player_Controller.instance._transform.position.z)).sqrMagnitude;

		                // A squared distance of 10000 means the marker appears within 100 units,
		                // which is further out than the default aggro range of 60.
		                if (distance < (10000) && state != "Parry" && state != "Attack" && !Dead)
		                {
		                    if(checkTarget)
		                    {
		                        if (!enemyTarget.activeInHierarchy)
		                        {
		                            enemyTarget.SetActive(true);
		                        }

		                        checkTarget = false;
		                    }
		                }

		                // With AggroRange 60, the chase starts below a squared distance of 3600.
		                // The 2500 example passes this test.
		                if (distance < AggroRange * AggroRange && state != "Parry" && state != "Attack" && !Dead)
		                {
		                    state = "Run";

		                    if (gameObject.name != "Golem")
		                    {
		                        dir = (Player_Controller.instance._transform.position - _transform.position).normalized;

		                        // Above a squared distance of 25, which is 5 units, the enemy
		                        // turns to face the player. Closer in, it keeps its heading and
		                        // does not spin around the player.
		                        if (distance > 25)
		                        {
		                            _transform.LookAt(Player_Controller.instance._transform);
		                        }
		                    }
		                    else
		                    {
		                        // The Golem steers toward its own lookAt transform and not toward
		                        // the player.
		                        dir = (lookAt.position - _transform.position).normalized;
		                        _transform.LookAt(lookAt);
		                    }

		                    // Horizontal speed scales with deltaTime, so at Speed 10 and 0.02 s a
		                    // frame the enemy covers 0.2 units. Vector3.down is added unscaled
		                    // each frame, which keeps the controller pressed toward the ground.
		                    charcont.Move(dir * Time.deltaTime * Speed + Vector3.down);

		                    // Keeps only the yaw, dropping the tilt that LookAt adds when the
		                    // target is higher or lower.
		                    _transform.rotation = Quaternion.Euler(new Vector3(0, transform.eulerAngles.y, 0));

		                    // playSound is cleared after the first charge sound and re-armed by
		                    // OnEnable and by Die, so the cry plays once per life.
		                    if (playSound)
		                    {
		                        switch (gameObject.name)
		                        {
		                            case "Goblin":
		                                // Picks one of three charge sounds.
		                                randomSound = Random.Range(0, 3);

		                                switch (randomSound)
		                                {
		                                    case 0:
		                                        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.goblinCharge1);
		                                        break;
		                                    case 1:
		                                        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.goblinCharge2);
		                                        break;
		                                    case 2:
		                                        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.goblinCharge3);
		                                        break;
		                                }
		                                break;
		                            case "Knight":
		                                randomSound = Random.Range(0, 2);

		                                if (randomSound == 0)
		                                {
		                                    AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.knightCharge1);
		                                }
		                                else if (randomSound == 1)
		                                {
		                                    AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.knightCharge2);
		                                }
		                                break;
		                            case "ClockGnome":
		                                // The gnome's effects switch on with its charge cry, and
		                                // Die switches them off.
		                                foreach (GameObject fx in GetComponent<EnemyFX>().enemyFX)
		                                {
		                                    fx.SetActive(true);
		                                }

		                                randomSound = Random.Range(0, 2);

		                                if (randomSound == 0)
		                                {
		                                    AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.clockGnomeCharge1);
		                                }
		                                else
		                                {
		                                    AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.clockGnomeCharge2);
		                                }
		                                break;
		                            case "Spider":
		                                AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.spiderActivate);
		                                break;
		                        }
		                        playSound = false;
		                    }
		                }
				    }
				    else
				    {
				        // Keeps an initialized charger in Idle while collision between layers 9
				        // and 10 is ignored.
				        state = "Idle";
				    }
				}
            }
            else if (Type == EnemyType.Appear)
            {
                // Same XZ squared distance as the Charge branch. canSpawn makes the spawn fire
                // once per enable.
                float distance = (new Vector2(_transform.position.x, _transform.position.z) - new Vector2(Player_Controller.instance._transform.position.x, Player_Controller.instance._transform.position.z)).sqrMagnitude;

                if (distance < AggroRange*AggroRange && state != "Parry" && state != "Attack" && !Dead && canSpawn)
                {
                    // Idle takes over halfway through the Appear clip. A 2 s clip at the speed of
                    // 2 set in Awake plays for 1 s, and Idle arrives after 1 s, when the clip has
                    // just ended.
                    StartCoroutine(Spawn(enemy["Appear"].length * 0.5f));
                    canSpawn = false;
                }
            }
        }
        else if (Player_Controller.instance.state == "Dead" || Player_Controller.instance.state == "Idle")
        {
            // While the player is Dead or Idle, the enemy finishes its current clip and then goes
            // Idle.
            if (!enemy.isPlaying)
            {
                state = "Idle";
            }
        }
        else if (Dead)
        {
            // Reached only when Alive is false and the player is still active. Parry and Attack
            // also clear Alive but leave Dead false, so they skip this branch.
            if (Type != EnemyType.Appear)
            {
                // The tumble turns the enemy 10 degrees a frame about its forward axis and moves
                // it by a world-space velocity of 50 forward, 20 up and 30 left per second. The
                // CharacterController is still enabled after Die.
                _transform.Rotate(Vector3.forward * 10f);
                charcont.Move(Vector3.forward * Time.deltaTime * 50f + Vector3.up * Time.deltaTime * 20f + Vector3.left * Time.deltaTime * 30f);
            }
            else
            {
                // An Appear enemy does not tumble. It fades into its Disppear clip, which clamps
                // on its last frame.
                enemy.CrossFade("Disppear");
            }

            // Die re-arms playSound, so the death sound plays once on the first dead frame.
            if (playSound)
            {
                switch (gameObject.name)
                {
                    case "Goblin":
                        randomSound = Random.Range(0, 2);

                        if (randomSound == 0)
                        {
                            AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.goblinHit1);
                        }
                        else if (randomSound == 1)
                        {
                            AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.goblinHit2);
                        }
                        break;
                    case "Knight":
                        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.knightHit);
                        break;
                    case "ClockGnome":
                        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.clockGnomeDie);
                        break;
                    case "CarnivorePlant":
                        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.carnivorePlantDie);
                        break;
                    case "Spider":
                        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.spiderHit);
                        break;
                }
                playSound = false;
            }
        }

        // Turns the state string into a clip for each enemy name. Parry and Attack keep the clip
        // playing until it finishes and then return to Idle. States a name has no case for play
        // nothing new.
        switch (gameObject.name)
        {
            case "HorseParent":
                switch (state)
                {
                    case "Idle":
                        enemy.CrossFade("HorseIdle");
                        break;
                    case "Run":
                        enemy.CrossFade("RideHorse");
                        break;
                    case "Parry":
                        if (!enemy.isPlaying)
                        {
                            state = "Idle";
                        }
                        break;
                    case "Attack":
                        if (!enemy.isPlaying)
                        {
                            state = "Idle";
                        }
                        break;
                }
                break;
            case "Knight":
                switch (state)
                {
                    case "Idle":
                        enemy.CrossFade("KnightIdle");
                        break;
                    case "Run":
                        enemy.CrossFade("KnightRun");
                        break;
                    case "Parry":
                        if (!enemy.isPlaying)
                        {
                            state = "Idle";
                        }
                        break;
                    case "Attack":
                        if (!enemy.isPlaying)
                        {
                            state = "Idle";
                        }
                        break;
                }
                break;
            case "Goblin":
                switch (state)
                {
                    case "Idle":
                        enemy.CrossFade("GoblinIdle");
                        break;
                    case "Run":
                        enemy.CrossFade("GoblinRun");
                        break;
                    case "Parry":
                        if (!enemy.isPlaying)
                        {
                            state = "Idle";
                        }
                        break;
                    case "Attack":
                        if (!enemy.isPlaying)
                        {
                            state = "Idle";
                        }
                        break;
                }
                break;
            case "ClockGnome":
                switch (state)
                {
                    case "Idle":
                        enemy.CrossFade("ClockIdle");
                        break;
                    case "Run":
                        enemy.CrossFade("ClockRun");
                        break;
                    case "Parry":
                        if (!enemy.isPlaying)
                        {
                            state = "Idle";
                        }
                        break;
                    case "Attack":
                        if (!enemy.isPlaying)
                        {
                            state = "Idle";
                        }
                        break;
                }
                break;
            case "CarnivorePlant":
                switch (state)
                {
                    // Disppear clamps forever, so a plant in Spawn keeps its last frame until the
                    // Spawn coroutine changes the state.
                    case "Spawn":
                        enemy.Play("Disppear");
                        break;
                    case "Idle":
                        // The !Dead guard keeps Roar from cutting into the Disppear fade that the
                        // death branch starts.
                        if (!Dead)
                        {
                            enemy.CrossFade("Roar");
                        }
                        break;
                    case "Parry":
                        if (!enemy.isPlaying)
                        {
                            state = "Idle";
                        }
                        break;
                    case "Attack":
                        if (!enemy.isPlaying)
                        {
                            state = "Idle";
                        }
                        break;
                }
                break;
            case "Golem":
                switch (state)
                {
                    case "Idle":
                        // The !Dead guard keeps the idle loop from replacing whatever is playing
                        // once the Golem is dead.
                        if (!Dead)
                        {
                            enemy.CrossFade("GolemIdle");
                        }
                        break;
                    case "Run":
                        enemy.CrossFade("GolemCharge");
                        break;
                    case "Smash":
                        enemy.CrossFade("GolemSmash");
                        break;
                    case "Wander":
                        enemy.CrossFade("GolemWalk");
                        break;
                }
                break;
            case "Spider":
                switch (state)
                {
                    case "Idle":
                        if (!Dead)
                        {
                            // Idle and Run share the SpiderWalk clip. Run plays it at twice the
                            // speed.
                            enemy["SpiderWalk"].speed = 1;
                            enemy.CrossFade("SpiderWalk");
                        }
                        break;
                    case "Run":
                        enemy["SpiderWalk"].speed = 2;
                        enemy.CrossFade("SpiderWalk");
                        break;
                    case "Parry":
                        if (!enemy.isPlaying)
                        {
                            state = "Idle";
                        }
                        break;
                    case "Attack":
                        if (!enemy.isPlaying)
                        {
                            state = "Idle";
                        }
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Setting state to null matches no case in the animation switch, so Update leaves the Appear
    /// clip alone until the wait is over. After that the state is Idle and the plant roars.
    /// </summary>
    private IEnumerator Spawn(float time)
    {
        state = null;
        enemy.Play("Appear");
        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.carnivorePlantSpawn);
        yield return new WaitForSeconds(time);
        state = "Idle";
    }
}
