/*
 * Holds one shared set of sound clip references and decides which level-specific clips are in
 * memory. Awake publishes the component through the static instance and applies the stored sound
 * volume to the attached AudioSource. LoadSound reads the current level from TrackPool and, for
 * levels 1 to 6, loads the clips that level uses from Resources; levels 2 to 6 also release clips
 * that belong to other levels, and each released field is set back to null. UnloadAllSound drops
 * every level-managed reference and then asks Unity to free the assets nothing refers to. Other
 * scripts read clips through instance, and a level-managed field is null whenever its level's
 * clips are not loaded.
 */
using UnityEngine;

public class AudioSound : MonoBehaviour
{
    /// <summary>
    /// Shared access point set in Awake; it stays null until that runs, and if several AudioSound
    /// components wake, the last one to run Awake is the one stored.
    /// </summary>
    public static AudioSound instance;

	/// <summary>
	/// The clips from here through frontFlip are never loaded or cleared by this class, so they
	/// keep whatever the Inspector assigned for the component's whole lifetime.
	/// </summary>
	public AudioClip protection;
	public AudioClip gemPowerup;
	public AudioClip enemyHit;
	public AudioClip enemyBlock;
	public AudioClip favorGods;
	public AudioClip frenziedBlade;
	public AudioClip coinsMenu;
	public AudioClip needMoreCoin;
	public AudioClip levelUp;
	public AudioClip powerUpFull;
	public AudioClip nightmare;
	public AudioClip ghost;
	public AudioClip weaponSelect;
	public AudioClip powerCollect;
	public AudioClip dragonFire;
	public AudioClip dragonFly;
	public AudioClip groundSlam;
    public AudioClip playerDazed;
    public AudioClip playerStomp;
    public AudioClip playerFall;
	public AudioClip jumpSound;
	public AudioClip weaponSwoosh;
	public AudioClip slide;
	public AudioClip playerStumble;
	public AudioClip playerGotHit;
	public AudioClip coinsBattle;
	public AudioClip stingAttack1;
	public AudioClip stingAttack2;
	public AudioClip equipSound;
	public AudioClip lionessAttack;
	public AudioClip lionessSwipe1;
	public AudioClip lionessSwipe2;
	public AudioClip lionessSwipe3;
	public AudioClip lionessBackflip;
	public AudioClip lionessJump;
	public AudioClip lionessHit;
	public AudioClip lionessFall;
	public AudioClip nimusLaugh;
	public AudioClip vanish;
	public AudioClip nimus_CatchMe;
	public AudioClip frontFlip;
	/// <summary>
	/// From horseYell to the end, every field is managed at runtime: LoadSound fills it from a
	/// Resources path for the levels that need it and sets it to null on release, and
	/// UnloadAllSound sets it to null.
	/// </summary>
	public AudioClip horseYell;
	public AudioClip knightAttack1;
	public AudioClip knightAttack2;
	public AudioClip knightHit;
	public AudioClip knightCharge1;
	public AudioClip knightCharge2;
	public AudioClip goblinAttack1;
	public AudioClip goblinAttack2;
	public AudioClip goblinAttack3;
	public AudioClip goblinHit1;
	public AudioClip goblinHit2;
	public AudioClip goblinParry1;
	public AudioClip goblinParry2;
	public AudioClip goblinCharge1;
	public AudioClip goblinCharge2;
	public AudioClip goblinCharge3;
	public AudioClip carnivorePlantSpawn;
	public AudioClip carnivorePlantAttack;
	public AudioClip carnivorePlantDie;
	public AudioClip hydraSpawn;
	public AudioClip thiefButARat;
	public AudioClip clockGnomeCharge1;
	public AudioClip clockGnomeCharge2;
	public AudioClip clockGnomeDie;
	public AudioClip golemSmash;
	public AudioClip golemFootstep;
	public AudioClip spiderActivate;
	public AudioClip spiderAttack;
	public AudioClip spiderHit;
	public AudioClip nimbotsAttack;
	public AudioClip clockGnomes;
	public AudioClip bombExplode;
	public AudioClip nimusEnough;
	public AudioClip preciousStone;
	public AudioClip nimus_Fool;
	public AudioClip nimus_StopMe;
	public AudioClip nimusHit1;
	public AudioClip nimusHit2;
	public AudioClip youGotLucky;
	public AudioClip nimusIgnite;
	public AudioClip nimusNo;
	public AudioClip nimus_TheEnd;
	public AudioClip nimus_SpeedGrave;
	public AudioClip nimus_BreatheHeavy;
	public AudioClip nimus_ShadowsComing;
	public AudioClip nimus_Punt;

    /// <summary>
    /// Runs before any Start method, so scripts that use instance in Start find it already set.
    /// </summary>
    void Awake()
    {
        // Assigned first so the reference exists even if the volume setup below throws, for
        // example when the GameObject has no AudioSource.
        instance = this;
        //Get SoundVolume if not already exists
        if (!PlayerPrefs.HasKey("SoundVolume"))
        {
            // The first run stores full volume (1 on the AudioSource 0 to 1 scale); later runs
            // keep the saved value, which the unnumbered line below then applies to the
            // AudioSource.
            PlayerPrefs.SetFloat("SoundVolume", 1f);
        }

        //Set the volume to SoundVolume
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SoundVolume");
    }

	/// <summary>
	/// Needs TrackPool.instance to be set, and GameManager.instance as well for levels 3 and 4. A
	/// level outside 1 to 6 matches no case and changes nothing. Every load is guarded by a null
	/// check, so calling this twice for the same level loads nothing the second time. If a path
	/// does not exist, Resources.Load returns null and the field stays null, so the next call tries
	/// again. If the asset at a path is not an AudioClip, the cast throws.
	/// </summary>
	public void LoadSound()
	{
		switch(TrackPool.instance.CurrentLevel)
		{
			// Level 1 loads the six knight and horse clips and releases nothing, so clips that
			// another level loaded earlier stay in memory.
			case 1:
				if(horseYell == null)
				{
                    horseYell = (AudioClip)Resources.Load("Sound/Enemy/Knight/Horse_Yell");
				}

				if(knightAttack1 == null)
				{
                    knightAttack1 = (AudioClip)Resources.Load("Sound/Enemy/Knight/Knight_Attack1");
				}

				if(knightAttack2 == null)
				{
                    knightAttack2 = (AudioClip)Resources.Load("Sound/Enemy/Knight/Knight_Attack2");
				}

				if(knightHit == null)
				{
                    knightHit = (AudioClip)Resources.Load("Sound/Enemy/Knight/Knight_Hit");
				}

				if(knightCharge1 == null)
				{
                    knightCharge1 = (AudioClip)Resources.Load("Sound/Enemy/Knight/Knight_Charge");
				}

				if(knightCharge2 == null)
				{
                    knightCharge2 = (AudioClip)Resources.Load("Sound/Enemy/Knight/Knight_Charge2");
				}
			break;

			// Loads the same knight set as level 1. Going from level 1 to level 2, all six fields
			// are already set, so no load runs. This case also releases the final-level speaker
			// clips and nimus_SpeedGrave, which case 5 loads and case 6 keeps.
			case 2:
				if(horseYell == null)
				{
                     horseYell = (AudioClip)Resources.Load("Sound/Enemy/Knight/Horse_Yell");
				}

				if(knightAttack1 == null)
				{
                     knightAttack1 = (AudioClip)Resources.Load("Sound/Enemy/Knight/Knight_Attack1");
				}

				if(knightAttack2 == null)
				{
                     knightAttack2 = (AudioClip)Resources.Load("Sound/Enemy/Knight/Knight_Attack2");
				}

				if(knightHit == null)
				{
                     knightHit = (AudioClip)Resources.Load("Sound/Enemy/Knight/Knight_Hit");
				}

				if(knightCharge1 == null)
				{
                     knightCharge1 = (AudioClip)Resources.Load("Sound/Enemy/Knight/Knight_Charge");
				}

				if(knightCharge2 == null)
				{
                     knightCharge2 = (AudioClip)Resources.Load("Sound/Enemy/Knight/Knight_Charge2");
				}

				if(nimusNo != null)
				{
					// UnloadAsset frees the clip's audio data, and setting the field to null right
					// after means the null check in case 6 loads it again rather than keeping a
					// reference to unloaded data.
					Resources.UnloadAsset(nimusNo);
					nimusNo = null;
				}

				if(nimus_TheEnd != null)
				{
					Resources.UnloadAsset(nimus_TheEnd);
					nimus_TheEnd = null;
				}

				if(nimus_BreatheHeavy != null)
				{
					Resources.UnloadAsset(nimus_BreatheHeavy);
					nimus_BreatheHeavy = null;
				}

				if(nimus_ShadowsComing != null)
				{
					Resources.UnloadAsset(nimus_ShadowsComing);
					nimus_ShadowsComing = null;
				}

				if(nimus_Punt != null)
				{
					Resources.UnloadAsset(nimus_Punt);
					nimus_Punt = null;
				}

				if(nimus_SpeedGrave != null)
				{
					Resources.UnloadAsset(nimus_SpeedGrave);
					nimus_SpeedGrave = null;
				}
			break;

			// Level 3 loads the goblin, carnivorous plant and hydra clips. It then releases the
			// knight set that levels 1 and 2 loaded.
			case 3:
				if(goblinAttack1 == null)
				{
                     goblinAttack1 = (AudioClip)Resources.Load("Sound/Enemy/Goblin/Goblin_Attack1");
				}
				
				if(goblinAttack2 == null)
				{
                     goblinAttack2 = (AudioClip)Resources.Load("Sound/Enemy/Goblin/Goblin_Attack_2");
				}
					
				if(goblinAttack3 == null)
				{
                     goblinAttack3 = (AudioClip)Resources.Load("Sound/Enemy/Goblin/Goblin_Attack_3");
				}
					
				if(goblinHit1 == null)
				{
                     goblinHit1 = (AudioClip)Resources.Load("Sound/Enemy/Goblin/Goblin_Hit_1");
				}
					
				if(goblinHit2 == null)
				{
                     goblinHit2 = (AudioClip)Resources.Load("Sound/Enemy/Goblin/Goblin_Hit_2");
				}
					
				if(goblinParry1 == null)
				{
                     goblinParry1 = (AudioClip)Resources.Load("Sound/Enemy/Goblin/Goblin_Parry_1");
				}
					
				if(goblinParry2 == null)
				{
                     goblinParry2 = (AudioClip)Resources.Load("Sound/Enemy/Goblin/Goblin_Parry_2");
				}
					
				if(goblinCharge1 == null)
				{
                     goblinCharge1 = (AudioClip)Resources.Load("Sound/Enemy/Goblin/Goblin_Charge_1");
				}
					
				if(goblinCharge2 == null)
				{
                     goblinCharge2 = (AudioClip)Resources.Load("Sound/Enemy/Goblin/Goblin_Charge_2");
				}
					
				if(goblinCharge3 == null)
				{
                     goblinCharge3 = (AudioClip)Resources.Load("Sound/Enemy/Goblin/Goblin_Charge_3");
				}

				if(carnivorePlantSpawn == null)
				{
                     carnivorePlantSpawn = (AudioClip)Resources.Load("Sound/Enemy/CarnivorePlant/CarnivorePlant_Spawn");
				}

				if(carnivorePlantAttack == null)
				{
                     carnivorePlantAttack = (AudioClip)Resources.Load("Sound/Enemy/CarnivorePlant/CarnivorePlant_Attack");
				}

				if(carnivorePlantDie == null)
				{
                     carnivorePlantDie = (AudioClip)Resources.Load("Sound/Enemy/CarnivorePlant/CarnivorePlant_Death");
				}

				if(hydraSpawn == null)
				{
                     hydraSpawn = (AudioClip)Resources.Load("Sound/Enemy/Hydra_Spawn");
				}

				// These two speaker clips load only outside nightmare mode. In nightmare mode they
				// stay null unless an earlier call loaded them.
				if(GameManager.instance.nightmareMode == false)
				{
					if(thiefButARat == null)
					{
                         thiefButARat = (AudioClip)Resources.Load("Sound/Nimus/Nimus_ThiefButARat");
					}

					if(clockGnomes == null)
					{
                         clockGnomes = (AudioClip)Resources.Load("Sound/Nimus/Nimus_ClocksGnomes");
					}
				}

				// Knight clips are released after the level 3 loads. The loaded and released sets
				// share no field, so swapping the two blocks would give the same result.
				if(horseYell != null)
				{
					Resources.UnloadAsset(horseYell);
					horseYell = null;
				}
				
				if(knightAttack1 != null)
				{
					Resources.UnloadAsset(knightAttack1);
					knightAttack1 = null;
				}
				
				if(knightAttack2 != null)
				{
					Resources.UnloadAsset(knightAttack2);
					knightAttack2 = null;
				}
				
				if(knightHit != null)
				{
					Resources.UnloadAsset(knightHit);
					knightHit = null;
				}
				
				if(knightCharge1 != null)
				{
					Resources.UnloadAsset(knightCharge1);
					knightCharge1 = null;
				}
				
				if(knightCharge2 != null)
				{
					Resources.UnloadAsset(knightCharge2);
					knightCharge2 = null;
				}
			break;

			// Level 4 loads the clock gnome, golem and spider clips, plus nimbotsAttack outside
			// nightmare mode. It releases the level 3 goblin, plant and hydra clips and
			// thiefButARat.
			case 4:
				if(clockGnomeCharge1 == null)
				{
                     clockGnomeCharge1 = (AudioClip)Resources.Load("Sound/Enemy/ClockGnome/ClockGnome_Charge1");
				}
					
				if(clockGnomeCharge2 == null)
				{
                     clockGnomeCharge2 = (AudioClip)Resources.Load("Sound/Enemy/ClockGnome/ClockGnome_Charge2");
				}
					
				if(clockGnomeDie == null)
				{
                     clockGnomeDie = (AudioClip)Resources.Load("Sound/Enemy/ClockGnome/ClockGnome_Die");
				}
					
				if(golemSmash == null)
				{
                     golemSmash = (AudioClip)Resources.Load("Sound/Enemy/Golem/Golem_Slam");
				}
					
				if(golemFootstep == null)
				{
                     golemFootstep = (AudioClip)Resources.Load("Sound/Enemy/Golem/Golem_Footstep");
				}
					
				if(spiderActivate == null)
				{
                     spiderActivate = (AudioClip)Resources.Load("Sound/Enemy/Spider/SpiderActivate");
				}
					
				if(spiderAttack == null)
				{
                     spiderAttack = (AudioClip)Resources.Load("Sound/Enemy/Spider/SpiderAttack");
				}
					
				if(spiderHit == null)
				{
                     spiderHit = (AudioClip)Resources.Load("Sound/Enemy/Spider/SpiderHit");
				}
					
				// Only outside nightmare mode; in nightmare mode nimbotsAttack stays null unless
				// it was loaded earlier.
				if(GameManager.instance.nightmareMode == false)
				{
					if(nimbotsAttack == null)
					{
                         nimbotsAttack = (AudioClip)Resources.Load("Sound/Nimus/Nimus_NimbotsAttack");
					}
				}

				// clockGnomes, loaded in level 3, is not released here, so it stays in memory
				// through level 4 and is freed by case 5.
				if(goblinAttack1 != null)
				{
					Resources.UnloadAsset(goblinAttack1);
					goblinAttack1 = null;
				}
				
				if(goblinAttack2 != null)
				{
					Resources.UnloadAsset(goblinAttack2);
					goblinAttack2 = null;
				}
					
				if(goblinAttack3 != null)
				{
					Resources.UnloadAsset(goblinAttack3);
					goblinAttack3 = null;
				}
					
				if(goblinHit1 != null)
				{
					Resources.UnloadAsset(goblinHit1);
					goblinHit1 = null;
				}
					
				if(goblinHit2 != null)
				{
					Resources.UnloadAsset(goblinHit2);
					goblinHit2 = null;
				}
					
				if(goblinParry1 != null)
				{
					Resources.UnloadAsset(goblinParry1);
					goblinParry1 = null;
				}
					
				if(goblinParry2 != null)
				{
					Resources.UnloadAsset(goblinParry2);
					goblinParry2 = null;
				}
					
				if(goblinCharge1 != null)
				{
					Resources.UnloadAsset(goblinCharge1);
					goblinCharge1 = null;
				}
					
				if(goblinCharge2 != null)
				{
					Resources.UnloadAsset(goblinCharge2);
					goblinCharge2 = null;
				}
					
				if(goblinCharge3 != null)
				{
					Resources.UnloadAsset(goblinCharge3);
					goblinCharge3 = null;
				}

				if(carnivorePlantSpawn != null)
				{
					Resources.UnloadAsset(carnivorePlantSpawn);
					carnivorePlantSpawn = null;
				}

				if(carnivorePlantAttack != null)
				{
					Resources.UnloadAsset(carnivorePlantAttack);
					carnivorePlantAttack = null;
				}

				if(carnivorePlantDie != null)
				{
					Resources.UnloadAsset(carnivorePlantDie);
					carnivorePlantDie = null;
				}

				if(hydraSpawn != null)
				{
					Resources.UnloadAsset(hydraSpawn);
					hydraSpawn = null;
				}

				if(thiefButARat != null)
				{
					Resources.UnloadAsset(thiefButARat);
					thiefButARat = null;
				}
			break;

			// Level 5 loads the bomb explosion and the speaker clips for this stage. It releases
			// the level 4 enemy clips, nimbotsAttack, and clockGnomes, which has been kept since
			// level 3.
			case 5:
				if(bombExplode == null)
				{
                     bombExplode = (AudioClip)Resources.Load("Sound/FX/BombExplosion");
				}
					
				if(nimusEnough == null)
				{
                     nimusEnough = (AudioClip)Resources.Load("Sound/Nimus/Nimus_Enough");
				}

				if(preciousStone == null)
				{
                     preciousStone = (AudioClip)Resources.Load("Sound/Nimus/Nimus_PreciousStone");
				}

				if(nimus_Fool == null)
				{
                     nimus_Fool = (AudioClip)Resources.Load("Sound/Nimus/Nimus_Fool");
				}

				if(nimus_StopMe == null)
				{
                     nimus_StopMe = (AudioClip)Resources.Load("Sound/Nimus/Nimus_StopMe");
				}

				if(nimusHit1 == null)
				{
                     nimusHit1 = (AudioClip)Resources.Load("Sound/Nimus/Nimus_Hit1");
				}
					
				if(nimusHit2 == null)
				{
                     nimusHit2 = (AudioClip)Resources.Load("Sound/Nimus/Nimus_Hit2");
				}

				if(youGotLucky == null)
				{
                     youGotLucky = (AudioClip)Resources.Load("Sound/Nimus/Nimus_YouGotLucky");
				}

				if(nimusIgnite == null)
				{
                     nimusIgnite = (AudioClip)Resources.Load("Sound/Nimus/Nimus_Ignite");
				}

				// Loaded here but not released by case 6, so this clip stays through level 6 and
				// is freed only by case 2 or UnloadAllSound.
				if(nimus_SpeedGrave == null)
				{
                    nimus_SpeedGrave = (AudioClip)Resources.Load("Sound/Nimus/Nimus_SpeedGrave");
				}

				// The level 4 clips are released after the level 5 loads; because both happen in
				// one call, the level 4 clips are still in memory while the level 5 clips load.
				if(clockGnomeCharge1 != null)
				{
					Resources.UnloadAsset(clockGnomeCharge1);
					clockGnomeCharge1 = null;
				}
					
				if(clockGnomeCharge2 != null)
				{
					Resources.UnloadAsset(clockGnomeCharge2);
					clockGnomeCharge2 = null;
				}
					
				if(clockGnomeDie != null)
				{
					Resources.UnloadAsset(clockGnomeDie);
					clockGnomeDie = null;
				}
					
				if(golemSmash != null)
				{
					Resources.UnloadAsset(golemSmash);
					golemSmash = null;
				}
					
				if(golemFootstep != null)
				{
					Resources.UnloadAsset(golemFootstep);
					golemFootstep = null;
				}
					
				if(spiderActivate != null)
				{
					Resources.UnloadAsset(spiderActivate);
					spiderActivate = null;
				}
					
				if(spiderAttack != null)
				{
					Resources.UnloadAsset(spiderAttack);
					spiderAttack = null;
				}
					
				if(spiderHit != null)
				{
					Resources.UnloadAsset(spiderHit);
					spiderHit = null;
				}
					
				if(nimbotsAttack != null)
				{
					Resources.UnloadAsset(nimbotsAttack);
					nimbotsAttack = null;
				}

				if(clockGnomes != null)
				{
					Resources.UnloadAsset(clockGnomes);
					clockGnomes = null;
				}
			break;

			// Level 6 loads the final set of speaker clips and releases every level 5 clip except
			// nimus_SpeedGrave. Case 2 loads these five clips' fields back to null when play
			// returns to level 2.
			case 6:
				if(nimusNo == null)
				{
                     nimusNo = (AudioClip)Resources.Load("Sound/Nimus/Nimus_No!");
				}

				if(nimus_TheEnd == null)
				{
                     nimus_TheEnd = (AudioClip)Resources.Load("Sound/Nimus/Nimus_TheEnd");
				}

				if(nimus_BreatheHeavy == null)
				{
                     nimus_BreatheHeavy = (AudioClip)Resources.Load("Sound/Nimus/Nimus_BreatheHeavy");
				}

				if(nimus_ShadowsComing == null)
				{
                     nimus_ShadowsComing = (AudioClip)Resources.Load("Sound/Nimus/Nimus_ShadowsComing");
				}

				if(nimus_Punt == null)
				{
                     nimus_Punt = (AudioClip)Resources.Load("Sound/Nimus/Nimus_Punt");
				}

				// bombExplode is released at level 6 and loaded again only when LoadSound runs for
				// level 5.
				if(bombExplode != null)
				{
					Resources.UnloadAsset(bombExplode);
					bombExplode = null;
				}
					
				if(nimusEnough != null)
				{
					Resources.UnloadAsset(nimusEnough);
					nimusEnough = null;
				}

				if(preciousStone != null)
				{
					Resources.UnloadAsset(preciousStone);
					preciousStone = null;
				}

				if(nimus_Fool != null)
				{
					Resources.UnloadAsset(nimus_Fool);
					nimus_Fool = null;
				}

				if(nimus_StopMe != null)
				{
					Resources.UnloadAsset(nimus_StopMe);
					nimus_StopMe = null;
				}

				if(nimusHit1 != null)
				{
					Resources.UnloadAsset(nimusHit1);
					nimusHit1 = null;
				}
					
				if(nimusHit2 != null)
				{
					Resources.UnloadAsset(nimusHit2);
					nimusHit2 = null;
				}

				if(youGotLucky != null)
				{
					Resources.UnloadAsset(youGotLucky);
					youGotLucky = null;
				}

				if(nimusIgnite != null)
				{
					Resources.UnloadAsset(nimusIgnite);
					nimusIgnite = null;
				}
			break;
		}
	}

	/// <summary>
	/// Sets every field that LoadSound manages to null without calling UnloadAsset on each one. The
	/// UnloadUnusedAssets call at the end then frees the clips that are no longer referenced.
	/// Fields above horseYell are left as they are, so their clips stay referenced. After this
	/// call, LoadSound must run again before any level clip is used, or those fields read as null.
	/// </summary>
	public void UnloadAllSound()
	{
		// Each assignment runs only when the field is set; either way the field ends up null, so
		// the order of these blocks makes no difference.
		if(nimusNo != null)
		{
			nimusNo = null;
		}
		
		if(nimus_TheEnd != null)
		{
			nimus_TheEnd = null;
		}
		
		if(nimus_BreatheHeavy != null)
		{
			nimus_BreatheHeavy = null;
		}
		
		if(nimus_ShadowsComing != null)
		{
			nimus_ShadowsComing = null;
		}
		
		if(nimus_Punt != null)
		{
			nimus_Punt = null;
		}
		
		if(nimus_SpeedGrave != null)
		{
			nimus_SpeedGrave = null;
		}

		// The knight clips may still be loaded if the last level was 1 or 2; dropping the
		// reference here lets the final step free them.
		if(horseYell != null)
		{
			horseYell = null;
		}

		if(knightAttack1 != null)
		{
			knightAttack1 = null;
		}
		
		if(knightAttack2 != null)
		{
			knightAttack2 = null;
		}
		
		if(knightHit != null)
		{
			knightHit = null;
		}

		if(knightCharge1 != null)
		{
			knightCharge1 = null;
		}
		
		if(knightCharge2 != null)
		{
			knightCharge2 = null;
		}

		// Goblin and plant references only exist if the last level was 3, since case 4 clears
		// them.
		if(goblinAttack1 != null)
		{
			goblinAttack1 = null;
		}
		
		if(goblinAttack2 != null)
		{
			goblinAttack2 = null;
		}
		
		if(goblinAttack3 != null)
		{
			goblinAttack3 = null;
		}
		
		if(goblinHit1 != null)
		{
			goblinHit1 = null;
		}
		
		if(goblinHit2 != null)
		{
			goblinHit2 = null;
		}
		
		if(goblinParry1 != null)
		{
			goblinParry1 = null;
		}
		
		if(goblinParry2 != null)
		{
			goblinParry2 = null;
		}
		
		if(goblinCharge1 != null)
		{
			goblinCharge1 = null;
		}
		
		if(goblinCharge2 != null)
		{
			goblinCharge2 = null;
		}
		
		if(goblinCharge3 != null)
		{
			goblinCharge3 = null;
		}

		if(carnivorePlantSpawn != null)
		{
			carnivorePlantSpawn = null;
		}
		
		if(carnivorePlantAttack != null)
		{
			carnivorePlantAttack = null;
		}
		
		if(carnivorePlantDie != null)
		{
			carnivorePlantDie = null;
		}
		
		if(hydraSpawn != null)
		{
			hydraSpawn = null;
		}
		
		if(thiefButARat != null)
		{
			thiefButARat = null;
		}
		
		// Level 4 clips, along with nimbotsAttack and clockGnomes, which can survive from level 3
		// into level 4.
		if(clockGnomeCharge1 != null)
		{
			clockGnomeCharge1 = null;
		}
		
		if(clockGnomeCharge2 != null)
		{
			clockGnomeCharge2 = null;
		}
		
		if(clockGnomeDie != null)
		{
			clockGnomeDie = null;
		}
		
		if(golemSmash != null)
		{
			golemSmash = null;
		}
		
		if(golemFootstep != null)
		{
			golemFootstep = null;
		}
		
		if(spiderActivate != null)
		{
			spiderActivate = null;
		}
		
		if(spiderAttack != null)
		{
			spiderAttack = null;
		}
		
		if(spiderHit != null)
		{
			spiderHit = null;
		}
		
		if(nimbotsAttack != null)
		{
			nimbotsAttack = null;
		}
		
		if(clockGnomes != null)
		{
			clockGnomes = null;
		}

		// Level 5 clips; nimus_SpeedGrave was already cleared near the top of this method.
		if(bombExplode != null)
		{
			bombExplode = null;
		}
		
		if(nimusEnough != null)
		{
			nimusEnough = null;
		}
		
		if(preciousStone != null)
		{
			preciousStone = null;
		}
		
		if(nimus_Fool != null)
		{
			nimus_Fool = null;
		}
		
		if(nimus_StopMe != null)
		{
			nimus_StopMe = null;
		}
		
		if(nimusHit1 != null)
		{
			nimusHit1 = null;
		}
		
		if(nimusHit2 != null)
		{
			nimusHit2 = null;
		}
		
		if(youGotLucky != null)
		{
			youGotLucky = null;
		}
		
		if(nimusIgnite != null)
		{
			nimusIgnite = null;
		}

		// Must come after all fields are set to null, or these fields would keep their clips
		// alive. Unity frees the assets over the following frames rather than at once. A clip that
		// an AudioSource or another script still references is kept.
		Resources.UnloadUnusedAssets();

	}
}
