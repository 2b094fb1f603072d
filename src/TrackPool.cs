using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class TrackPool : MonoBehaviour
{
	public static TrackPool instance;
	public int CurrentLevel;//level we are currently on
	public int RealLevel;//real level we are on

	public float CurrentTime;//current time for the current level
	/// <summary>
	/// Cursor into the Sections of a defined level. It is reset to 0 whenever such a level
	/// finishes.
	/// </summary>
	public int Index;//number of sections spawned (non random)
	public int turnCount = 0;

	private int index;//current section we are on
	private int rnd;
	private int rndend;//for random generation
	private int activeCount;
	private bool ready;//random generation can go round the block sometimes
	public List<LevelPool> Levels = new List<LevelPool>(); //collection of all the levels

	public float yrot;//what angle the parties are coming at us

	//attempt to lerp environments
	public Light DirectionalLight;
	public Color SunColor;
	public Color FogColor;
	public Color AmbienceColor;

	private Renderer skyBoxRenderer;
	private Renderer backgroundRenderer;
	

	public bool Frozen;
	public bool HasStarted;

	/// <summary>
	/// True once the current random level's start piece has been placed. It decides whether the
	/// next call places Sections[0] or chooses a middle piece.
	/// </summary>
	public bool gotstartpiece = true;

	private GameObject BG;

	public bool countdown = true;

	//bool for the unlocking level up text
	private bool showNightmare = true;

	/// <summary>
	/// The level timer only advances when the game isn't frozen and countdown is on. Defined levels
	/// switch countdown off when they finish.
	/// </summary>
	void Update()
	{
		if(!Frozen)
		if(countdown)
		CurrentTime += Time.deltaTime;
	}


	/// <summary>
	/// Returns the track to level 0 for a new run. It hides every pooled piece, stops running
	/// coroutines and puts the castle materials back. Levels must contain at least five entries,
	/// and the level 6 setup needs seven.
	/// </summary>
	public void Reset()
	{
		//make sure occlusion culling is always on
		if(!GameManager.instance.mainCam.useOcclusionCulling)
		{
			GameManager.instance.mainCam.useOcclusionCulling = true;
		}
		//deactivate the level 3 water
		if(Levels[3].water.activeSelf)
		{
			Levels[3].water.SetActive(false);

		}

		countdown = true;
		Index = 0;
		RealLevel = 0;
		CurrentLevel = 0;
		// Stops a LerpEffects blend that is still running, so it can't keep pushing the old
		// level's colours.
		StopAllCoroutines();

		//background move back
		
		BG.GetComponent<SkyboxRotation>().SetPosition(-400.0f);

		//show the level up popup again for nightmare
		showNightmare = true;

		foreach(LevelPool level in Levels)
		{
			foreach(PiecePrefab section in level.Sections)
			{
				//if piece is active
				if(section.gameObject.activeSelf)
				{
					//deactivate piece
					section.gameObject.SetActive(false);
				}
				
			}
		}
		// Cleared so that the next GetStartPiece or GetNextPiece call begins from Sections[0].
		gotstartpiece = false;

		//level one
		Levels[0].skyBox = Resources.Load("Skyboxes/Materials/Skybox_Castle") as Material;
		Levels[1].skyBox = Levels[0].skyBox;
		Levels[2].skyBox = Levels[0].skyBox;
		skyBoxRenderer.material = Levels[0].skyBox;

	
			//unload 3 and 4 skyboxes
		if(Levels[3].skyBox != null)
		{
			// The level 3 and level 4 skybox materials are released, and their fields are nulled
			// so that SetupNewLevel loads them again when needed.
			Resources.UnloadAsset(Levels[3].skyBox);
			Levels[3].skyBox = null;
			
		}
		
		if(Levels[4].skyBox != null)
		{
			Resources.UnloadAsset(Levels[4].skyBox);
			Levels[4].skyBox = null;
		}
		// The background is only reloaded when the shared castle material has been unloaded.
		// Otherwise the renderer keeps its current material.
		if(Levels[0].background == null)
		{
			Levels[0].background = Resources.Load("Backgrounds/Materials/Castle") as Material;
			backgroundRenderer.material = Levels[0].background;
			//all levels can use 0 for time being
			Levels[1].background = Levels[0].background;
			Levels[2].background = Levels[0].background;
		}

		//deactivate any nimus in the world
		foreach(GameObject go in GameManager.instance.nimus2_3)
		{
			if(go.activeSelf)
			{
				// Each active boss object is reset first and then hidden, so it starts fresh the
				// next time it is shown.
				go.GetComponent<NimusReset>().Reset();

				go.SetActive(false);
			}
		}

	}
	
	/// <summary>
	/// Sets up the singleton and scene lookups before the first level setup. The SkyBox and
	/// Background tags must exist in the scene.
	/// </summary>
	void Start ()
	{
		instance = this;

		skyBoxRenderer = GameObject.FindWithTag("SkyBox").GetComponent<Renderer>();

		BG = GameObject.FindWithTag("Background");
		backgroundRenderer = BG.GetComponent<Renderer>();

		SetupNewLevel();
	}

	/// <summary>
	/// Called whenever CurrentLevel changes. It restarts the level timer, applies per-level state
	/// and materials, then starts the colour blend toward that level's normal or nightmare palette.
	/// </summary>
	public void SetupNewLevel()
	{
		//reset time
		CurrentTime = 0;
		countdown = true;


		// RealLevel keeps the level whose environment is currently set.
		RealLevel = CurrentLevel;
		switch(RealLevel)
		{
		case 1:
			//set skybox
			
			if(Levels[CurrentLevel].skyBox == null)
			{
				Levels[CurrentLevel].skyBox = Resources.Load("Skyboxes/Materials/Skybox_Castle") as Material;
				skyBoxRenderer.material = Levels[CurrentLevel].skyBox;
			}
			
			//set background
			if(Levels[CurrentLevel].background == null)
			{
				Levels[CurrentLevel].background = Resources.Load("Backgrounds/Materials/Castle") as Material;
				backgroundRenderer.material = Levels[CurrentLevel].background;
			}
			break;
		case 2:
			if(!GameManager.instance.mainCam.useOcclusionCulling)
			{
				GameManager.instance.mainCam.useOcclusionCulling = true;
			}
			//background move back
			
			BG.GetComponent<SkyboxRotation>().SetPosition(-400.0f);

			//set speed back to normal
			Player_Controller.instance.running_speed_cap = 60.0f;

			//level is now countable
			if(!ScoreManager.instance.canCount)
			{
				ScoreManager.instance.canCount = true;
			}
			
			//disable the sections of level 6
			for(int i = 0; i < Levels[6].Sections.Count-2 ; i++)
			{
				if(Levels[6].Sections[i].gameObject.activeSelf)
				{
					Levels[6].Sections[i].gameObject.SetActive(false);
				}
			}
			//activate "nightmare mode unlocked;" as we unlocked the next level

			if(NimusBattleManager.instance.nimusDefeated && showNightmare)
			{
				UIManager.instance.StartCoroutine("LowerLevelUp");
				showNightmare = false;
			}

			//setting skybox
			if(!GameManager.instance.nightmareMode)
			{
				if(Levels[CurrentLevel].skyBox == null)
				{
					Levels[CurrentLevel].skyBox = Resources.Load("Skyboxes/Materials/Skybox_Castle") as Material;
					skyBoxRenderer.material = Levels[CurrentLevel].skyBox;
				}

			}
			else
			{
				if(Levels[CurrentLevel].skyBox == null)
				{
					Levels[CurrentLevel].skyBox = Resources.Load("Skyboxes/Materials/Skybox_Nightmare") as Material;
					skyBoxRenderer.material = Levels[CurrentLevel].skyBox;
				}
			}

			//unload skyboxes 3
			if(Levels[4].skyBox != null)
			{
				Resources.UnloadAsset(Levels[4].skyBox);
				Levels[4].skyBox = null;
			}
			//setting background
			Levels[CurrentLevel].background = Resources.Load("Backgrounds/Materials/Castle") as Material;
			backgroundRenderer.material = Levels[CurrentLevel].background;
			
			break;
		case 3:
			//activate water
			Levels[3].water.SetActive(true);

			//background move back
			
			BG.GetComponent<SkyboxRotation>().SetPosition(-300.0f);
			
			for(int i = 0; i < Levels[2].Sections.Count-2 ; i++)
			{
				if(Levels[2].Sections[i].gameObject.activeSelf)
				{
					Levels[2].Sections[i].gameObject.SetActive(false);
				}
			}
			
			// These PlayerPrefs keys only record that an event has happened. Each is written once
			// and its value never changes.
			if(!PlayerPrefs.HasKey("SwampRun"))
			{
				
				PlayerPrefs.SetString("SwampRun", "SwampRun");
			}
			//using no revives check
			if(ChallengesManager.instance.reviveCount == 0)
			{
				if(!PlayerPrefs.HasKey("SwampKing"))
				{
					
					PlayerPrefs.SetString("SwampKing", "SwampKing");
				}
			}
			//setting skybox
			if(!GameManager.instance.nightmareMode)
			{
				if(Levels[CurrentLevel].skyBox == null)
				{
					Levels[CurrentLevel].skyBox = Resources.Load("Skyboxes/Materials/Skybox_Swamp") as Material;
					skyBoxRenderer.material = Levels[CurrentLevel].skyBox;
				}
			}
			else
			{
				if(Levels[CurrentLevel].skyBox == null)
				{
					Levels[CurrentLevel].skyBox = Resources.Load("Skyboxes/Materials/Skybox_NightmareSwamp") as Material;
					skyBoxRenderer.material = Levels[CurrentLevel].skyBox;
				}
			}
			
			//unload skyboxes
			if(Levels[2].skyBox != null)
			{
				Resources.UnloadAsset(Levels[2].skyBox);
				// All three references are cleared because the same material object is stored
				// under levels 0, 1 and 2.
				Levels[0].skyBox = null;
				Levels[1].skyBox = null;
				Levels[2].skyBox = null;
			}
			//unload background before change
			if(Levels[2].background != null)
			{
				Resources.UnloadAsset(Levels[2].background);
				Levels[0].background = null;
				Levels[1].background = null;
				Levels[2].background = null;
			}
			//setting background
			Levels[CurrentLevel].background = Resources.Load("Backgrounds/Materials/Swamp") as Material;
			backgroundRenderer.material = Levels[CurrentLevel].background;
			break;
		case 4:
			//deactivate water
			Levels[3].water.SetActive(false);

			//background move back
			
			BG.GetComponent<SkyboxRotation>().SetPosition(-400.0f);
			
			//temp for level 1 if it's active
			if(GameManager.instance.nimus2_3[0].activeSelf)
			{
				GameManager.instance.nimus2_3[0].GetComponent<NimusReset>().Reset();
				GameManager.instance.nimus2_3[0].SetActive(false);
			}
			
			for(int i = 0; i < Levels[3].Sections.Count-2 ; i++)
			{
				if(Levels[3].Sections[i].gameObject.activeSelf)
				{
					Levels[3].Sections[i].gameObject.SetActive(false);
				}
			}
			
			//clockland specific count
			if(!PlayerPrefs.HasKey("ClockRun"))
			{
				
				PlayerPrefs.SetString("ClockRun", "ClockRun");
			}
			//using no revives check
			if(ChallengesManager.instance.reviveCount == 0)
			{
				if(!PlayerPrefs.HasKey("ClockKing"))
				{
					
					PlayerPrefs.SetString("ClockKing", "ClockKing");
				}
			}
			
			//setting skybox
			if(!GameManager.instance.nightmareMode)
			{
				if(Levels[CurrentLevel].skyBox == null)
				{
					
					Levels[CurrentLevel].skyBox = Resources.Load("Skyboxes/Materials/Skybox_Castle") as Material;
					skyBoxRenderer.material = Levels[CurrentLevel].skyBox;
				}
				
				
			}
			
			else
			{
				if(Levels[CurrentLevel].skyBox == null)
				{
					Levels[CurrentLevel].skyBox = Resources.Load("Skyboxes/Materials/Skybox_NightmareClock") as Material;
					skyBoxRenderer.material = Levels[CurrentLevel].skyBox;
				}
			}
			//unload skyboxes
			if(Levels[3].skyBox != null)
			{
				Resources.UnloadAsset(Levels[3].skyBox);
				Levels[3].skyBox = null;
			}
			//unload background before change
			if(Levels[3].background != null)
			{
				Resources.UnloadAsset(Levels[3].background);
				Levels[3].background = null;
			}
			//setting background
			Levels[CurrentLevel].background = Resources.Load("Backgrounds/Materials/Clockland") as Material;
			backgroundRenderer.material = Levels[CurrentLevel].background;
			break;
		case 5:
			//set speed back to normal
			Player_Controller.instance.running_speed_cap = 50.0f;
			
			for(int i = 0; i < Levels[4].Sections.Count-2 ; i++)
			{
				if(Levels[4].Sections[i].gameObject.activeSelf)
				{
					Levels[4].Sections[i].gameObject.SetActive(false);
				}
			}
			
			//temp for level 2 if it's active
			if(GameManager.instance.nimus2_3[1].activeSelf)
			{
				GameManager.instance.nimus2_3[1].GetComponent<NimusReset>().Reset();
				GameManager.instance.nimus2_3[1].SetActive(false);
			}
			
			//factory specific count
			if(!PlayerPrefs.HasKey("FactoryRun"))
			{
				
				PlayerPrefs.SetString("FactoryRun", "FactoryRun");
			}
			//using no revives check
			if(ChallengesManager.instance.reviveCount == 0)
			{
				if(!PlayerPrefs.HasKey("FactoryKing"))
				{
					
					PlayerPrefs.SetString("FactoryKing", "FactoryKing");
				}
			}
			
			//setting skybox and background
			skyBoxRenderer.material = Levels[CurrentLevel].skyBox;
			backgroundRenderer.material = Levels[CurrentLevel].background;

			//unload skyboxes 3
			if(Levels[4].skyBox != null)
			{
				Resources.UnloadAsset(Levels[4].skyBox);
				Levels[4].skyBox = null;
			}
			//unload background before change
			if(Levels[4].background != null)
			{
				Resources.UnloadAsset(Levels[4].background);
				Levels[4].background = null;
			}


			break;
		
		case 6:
			//don't want occlusion culling during the boss battle cause of the enormous size of it
			GameManager.instance.mainCam.useOcclusionCulling = false;
			//set speed cap for the boss battle
			Player_Controller.instance.running_speed_cap = 40.0f;
			
			Player_Particles.instance.EnableBossHalo();
			
			//if nimus is activate in the world when we start, deactivate him
			NimusBattleManager.instance.StartCoroutine("DeactivateNimus");
			
			//disable the sections of the previous level
			for(int i = 0; i < Levels[5].Sections.Count-2 ; i++)
			{
				if(Levels[5].Sections[i].gameObject.activeSelf)
				{
					Levels[5].Sections[i].gameObject.SetActive(false);
				}
			}
			
			
			//setting skybox and background
			skyBoxRenderer.material = Levels[CurrentLevel].skyBox;
			backgroundRenderer.material = Levels[CurrentLevel].background;
			break;
			
		}
		//if not nightmare
		if(!GameManager.instance.nightmareMode)
		{
			FogColor = Levels[CurrentLevel].FogColor;
			SunColor = Levels[CurrentLevel].SunColor;
			AmbienceColor = Levels[CurrentLevel].AmbienceColor;
		}
		else//nightmare
		{
			FogColor = Levels[CurrentLevel].nightmareFog;
			SunColor = Levels[CurrentLevel].nightmareSun;
			AmbienceColor = Levels[CurrentLevel].nightmareAmbience;
		}
		
		//change the environment over a few seconds
		StartCoroutine("LerpEffects");
	}
	
	/// <summary>
	/// Each frame blends from the current value toward the target with a weight of t/2. This closes
	/// the gap faster than a linear fade. For example, at t = 1 the weight is already 0.5 of the
	/// remaining difference. The assignments after the loop snap every value to its exact target
	/// once 2 seconds have passed.
	/// </summary>
	IEnumerator LerpEffects()
	{
		for(float t = 0.0f; t < 2.0f; t += Time.deltaTime)
		{
			RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, AmbienceColor, t/2.0f);
			RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor, FogColor, t/2.0f);
			DirectionalLight.color = Color.Lerp(DirectionalLight.color, SunColor, t/2.0f);
			yield return null;
		}
		
		RenderSettings.ambientLight = AmbienceColor;
		RenderSettings.fogColor = FogColor;
		DirectionalLight.color = SunColor;
	}
	
	
	
	/// <summary>
	/// Returns the next track piece, already activated, placed at the end of currentPiece and
	/// initialised. When Extension_Path is true, the piece attaches to currentPiece.EndRightNode
	/// instead of EndNode. The return value can be null if the time budget or the attempt limit
	/// runs out.
	/// </summary>
	public PiecePrefab GetNextPiece(PiecePrefab currentPiece, bool Extension_Path)
	{

		// Piece selection gets a real-time budget of 0.033 seconds, about one frame at 30 fps. If
		// the budget runs out, the method returns null so the caller can try again on a later
		// frame instead of stalling this one.
		float start = Time.realtimeSinceStartup;//going to give this thing a time limit 1 frame is 0.033f
		PiecePrefab selectedPiece = null;
		int whilelimit = 0;
		while(selectedPiece == null)
		{
			if(Time.realtimeSinceStartup - start > 0.033f)
			{
				return null;//don't send me a piece because you've taken too long back in the checkpath coroutine wait for next frame to do it
			}

			// The outer loop gives up after Sections.Count + 1 passes and leaves selectedPiece
			// null. The warning estimates how many pieces the level needs: 7, plus 4 for every
			// turnLeftOrRight piece. For example, a level with two such pieces reports 15.
			if(whilelimit > Levels[CurrentLevel].Sections.Count)
			{
				int max = 7;

				foreach(PiecePrefab p in Levels[CurrentLevel].Sections)
				{
					if(p.type == TriggerState.turnLeftOrRight)
					{
						max+=4;
					}
				}

				Debug.LogWarning("Level::" + CurrentLevel + "\n Needs more track pieces::::::::::You Have " + max + "/" + Levels[CurrentLevel].Sections.Count);
				break;
			}
			whilelimit++;

			//if the selected track level isn't defined
			if(!Levels[CurrentLevel].Defined )
			{
				if(gotstartpiece) 
				{
					//if we're on the appropriate level time and we've got a start piece active get the appropriate pattern piece
					//OR MUST END ON THE SECOND HIT TO THE BOSS PIECE
					if((CurrentLevel != 5 && CurrentTime > Levels[CurrentLevel].TimeLength)|| (CurrentLevel == 5 && NimusBattleManager.instance.hitCount >= 2))
					{
						
						// ---------------------------------------------------------------------------- PATTERN PIECE -------------------------------------------------------------------
						//--------------------------------------- PATTERN PIECE ALWAYS GOES AT END CHANGE LEVEL/NIMUS HIT -------------------------------------------------------
						
						
						index = Levels[CurrentLevel].Sections.Count-1;
						
						Levels[CurrentLevel].Sections[index].NextPath = null;
						
						Levels[CurrentLevel].Sections[index].gameObject.SetActive(true);
						
						//parentage and positioning
						Levels[CurrentLevel].Sections[index].StartNode.transform.parent = null;
						Levels[CurrentLevel].Sections[index].transform.parent = Levels[CurrentLevel].Sections[index].StartNode.transform;
						Levels[CurrentLevel].Sections[index].StartNode.transform.position = currentPiece.EndNode.transform.position;
						// Only yaw is taken from the previous end node, plus the piece's
						// rotationoffest. Pitch and roll are always zero.
						Levels[CurrentLevel].Sections[index].StartNode.transform.rotation = Quaternion.Euler(new Vector3(0, currentPiece.EndNode.transform.eulerAngles.y + Levels[CurrentLevel].Sections[index].rotationoffest, 0));
						Levels[CurrentLevel].Sections[index].transform.parent = null;
						Levels[CurrentLevel].Sections[index].StartNode.transform.parent = Levels[CurrentLevel].Sections[index].transform;
						selectedPiece = Levels[CurrentLevel].Sections[index];
						
						//initialise our start node and keep active amount
						selectedPiece.Init();
						
						
						//went to next level
						if(Levels[CurrentLevel].lastlevel)
						{
							CurrentLevel = Levels[CurrentLevel].jumpbacklevel;
						}
						else
						{
							CurrentLevel++;
						}
						CurrentTime = 0;
						
						gotstartpiece = false;
						
						//wait until next tile to load appropriate piece
					}
					//else if we don't have to end on a pattern piece.
					//Or if it's level 5 we don't want to end on a pattern piece
					else
					{

						if(CurrentLevel != 5)
						{
							//generate a random new piece from a rnd number between 1 and (Sections.Count -2) 
							rnd = Random.Range(1, Levels[CurrentLevel].Sections.Count-2);
							
							
							rndend = rnd;
							ready = false;
							while(!ready)
							{
								//assume it's ready and break out if it's not going to work
								ready = true;
								
								//if we're not at the end of the list get next piece
								if(rnd < Levels[CurrentLevel].Sections.Count-2)
								{
									rnd++;
								}
								//else go back on yourself
								else
								{
									rnd = 1;
								}
								// When the scan gets back to its starting value, the loop exits
								// with ready still true. The candidate at rnd is then used only if
								// it is inactive. The starting value rndend itself is never
								// tested.
								if(rnd == rndend)
								{
									break;
								}
								//break out early if we have the same piece spawned twice
								if (Levels[CurrentLevel].Sections[rnd].gameObject.activeSelf) 
								{						
									ready = false;
								}
								else{
									
									// Outside nightmare mode, a piece with enemies or obstacles
									// must be followed by a piece that has neither. In nightmare
									// mode, only a repeat of the same kind is blocked: enemies
									// after enemies, or obstacles after obstacles.
									if(!GameManager.instance.nightmareMode)
									{
										//if we've got an enemy spawner make sure the next piece spawned doesn't have one as well
										if(currentPiece.Enemies.Count > 0)
										{
											if(Levels[CurrentLevel].Sections[rnd].Enemies.Count > 0 || Levels[CurrentLevel].Sections[rnd].Obstacles.Count > 0)
											{	
												ready = false;
												continue;
											}
										}
										
										
										
										//if we've got an obstacle make sure the next one doesn't
										if(currentPiece.Obstacles.Count > 0)
										{
											if(Levels[CurrentLevel].Sections[rnd].Enemies.Count > 0 || Levels[CurrentLevel].Sections[rnd].Obstacles.Count > 0)
											{	
												ready = false;
												continue;
											}
										}
									
									}
									else
									{
										if(currentPiece.Enemies.Count > 0 && Levels[CurrentLevel].Sections[rnd].Enemies.Count > 0)
										{	
											ready = false;
											continue;
										}
										
										
										
										//if we've got an obstacle make sure the next one doesn't
										if(currentPiece.Obstacles.Count > 0 && Levels[CurrentLevel].Sections[rnd].Obstacles.Count > 0)
										{	
											ready = false;
											continue;
										}
									}
									
									
									//if the current piece is a turn make sure the next one isn't a turn as well
									if(currentPiece.type == TriggerState.turnLeft || currentPiece.type == TriggerState.turnLeftOrRight 
									   || currentPiece.type == TriggerState.turnRight)
									{
										if(Levels[CurrentLevel].Sections[rnd].type != TriggerState.straight)
										{
											ready = false;
											continue;
										}
									}
									//if it's a turn piece we're checking against make sure that the piece isn't already active
									foreach(PiecePrefab p in Levels[CurrentLevel].Sections)
									{
										if(p.gameObject.activeSelf && p != Levels[CurrentLevel].Sections[rnd])
										{	
											if(p.type == TriggerState.turnLeft && Levels[CurrentLevel].Sections[rnd].type == TriggerState.turnLeft)
											{
												ready = false;
											}
											
											else if(p.type == TriggerState.turnLeftOrRight && Levels[CurrentLevel].Sections[rnd].type == TriggerState.turnLeftOrRight)
											{
												ready = false;
											}
											
											//TURN TURNLEFTORRIGHT must be done separately as there are two possibilities
											
											else if(p.type == TriggerState.turnLeft && Levels[CurrentLevel].Sections[rnd].type == TriggerState.turnLeftOrRight)
											{
												ready = false;
											}
											
											else if(p.type == TriggerState.turnLeftOrRight && Levels[CurrentLevel].Sections[rnd].type == TriggerState.turnLeft)
											{
												ready = false;
											}
											
											
											else if(p.type == TriggerState.turnRight && Levels[CurrentLevel].Sections[rnd].type == TriggerState.turnRight)
											{
												ready = false;
											}
											//TURN TURNLEFTORRIGHT must be done separately as there are two possibilities
											else if(p.type == TriggerState.turnRight && Levels[CurrentLevel].Sections[rnd].type == TriggerState.turnLeftOrRight)
											{
												ready = false;
											}	
											
											else if(p.type == TriggerState.turnLeftOrRight && Levels[CurrentLevel].Sections[rnd].type == TriggerState.turnRight)
											{
												ready = false;
											}	
											
										}
									}
									
									
									//passed all checks selectedpiece is now ready to be loaded
									
								}
							}
						}//not level 6
						else
						{
							//NIMUS BATTLE
							if(NimusBattleManager.instance.hitCount < 1)
							{
							//generate a random new piece from a rnd number between 1 and 31 
								rnd = Random.Range(1, 31);
							
							
							rndend = rnd;
							ready = false;
							while(!ready)
							{
								//assume it's ready and break out if it's not going to work
								ready = true;
								
								//if we're not at the end of the list get next piece
								if(rnd < 31)
								{
									rnd++;
								}
								//else go back on yourself
								else
								{
									rnd = 1;
								}
								if(rnd == rndend)
								{
									break;
								}
								//break out early if we have the same piece spawned twice
								if (Levels[CurrentLevel].Sections[rnd].gameObject.activeSelf) 
								{						
									ready = false;
								}
								else{
									
									//if the current piece is a turn make sure the next one isn't a turn as well
									if(currentPiece.type == TriggerState.turnLeft || currentPiece.type == TriggerState.turnRight)
									{
										if(Levels[CurrentLevel].Sections[rnd].type != TriggerState.straight)
										{
											ready = false;
											continue;
										}
									}
									//if it's a turn piece we're checking against make sure that the piece isn't already active
									foreach(PiecePrefab p in Levels[CurrentLevel].Sections)
									{
										if(p.gameObject.activeSelf && p != Levels[CurrentLevel].Sections[rnd])
										{	
											if(p.type == TriggerState.turnLeft && Levels[CurrentLevel].Sections[rnd].type == TriggerState.turnLeft)
											{
												ready = false;
											}
											
											else if(p.type == TriggerState.turnLeftOrRight && Levels[CurrentLevel].Sections[rnd].type == TriggerState.turnLeftOrRight)
											{
												ready = false;
											}
											
											//TURN TURNLEFTORRIGHT must be done separately as there are two possibilities
											
											else if(p.type == TriggerState.turnLeft && Levels[CurrentLevel].Sections[rnd].type == TriggerState.turnLeftOrRight)
											{
												ready = false;
											}
											
											else if(p.type == TriggerState.turnLeftOrRight && Levels[CurrentLevel].Sections[rnd].type == TriggerState.turnLeft)
											{
												ready = false;
											}
											
											
											else if(p.type == TriggerState.turnRight && Levels[CurrentLevel].Sections[rnd].type == TriggerState.turnRight)
											{
												ready = false;
											}
											//TURN TURNLEFTORRIGHT must be done separately as there are two possibilities
											else if(p.type == TriggerState.turnRight && Levels[CurrentLevel].Sections[rnd].type == TriggerState.turnLeftOrRight)
											{
												ready = false;
											}	
											
											else if(p.type == TriggerState.turnLeftOrRight && Levels[CurrentLevel].Sections[rnd].type == TriggerState.turnRight)
											{
												ready = false;
											}	
											
										}
									}									
									//passed all checks selectedpiece is now ready to be loaded									
								}
							}
							}
							//check for periodic instark appear
							else if(NimusBattleManager.instance.hitCount == 1)
							{
								//generate a random new piece from a rnd number between 1 and (Sections.Count -2) 
								rnd = Random.Range(1, Levels[5].Sections.Count-2);										
								
								rndend = rnd;
								ready = false;
								while(!ready)
								{
									//assume it's ready and break out if it's not going to work
									ready = true;	
									//if we're not at the end of the list get next piece
									if(rnd < Levels[CurrentLevel].Sections.Count-2)
									{
										rnd++;
									}
									//else go back on yourself
									else
									{
										rnd = 1;
									}
									if(rnd == rndend)
									{
										break;
									}
									//break out early if we have the same piece spawned twice
									if (Levels[CurrentLevel].Sections[rnd].gameObject.activeSelf) 
									{						
										ready = false;
									}
									else
									{
										//if the current piece is a turn make sure the next one isn't a turn as well
										if(currentPiece.type == TriggerState.turnLeft || currentPiece.type == TriggerState.turnRight)
										{
											if(Levels[CurrentLevel].Sections[rnd].type != TriggerState.straight)
											{
												ready = false;
												continue;
											}
										}
										//if it's a turn piece we're checking against make sure that the piece isn't already active
										foreach(PiecePrefab p in Levels[CurrentLevel].Sections)
										{
											if(p.gameObject.activeSelf && p != Levels[CurrentLevel].Sections[rnd])
											{	
												if(p.type == TriggerState.turnLeft && Levels[CurrentLevel].Sections[rnd].type == TriggerState.turnLeft)
												{
													ready = false;
												}
												
												else if(p.type == TriggerState.turnLeftOrRight && Levels[CurrentLevel].Sections[rnd].type == TriggerState.turnLeftOrRight)
												{
													ready = false;
												}
												
												//TURN TURNLEFTORRIGHT must be done separately as there are two possibilities
												
												else if(p.type == TriggerState.turnLeft && Levels[CurrentLevel].Sections[rnd].type == TriggerState.turnLeftOrRight)
												{
													ready = false;
												}
												
												else if(p.type == TriggerState.turnLeftOrRight && Levels[CurrentLevel].Sections[rnd].type == TriggerState.turnLeft)
												{
													ready = false;
												}
												
												
												else if(p.type == TriggerState.turnRight && Levels[CurrentLevel].Sections[rnd].type == TriggerState.turnRight)
												{
													ready = false;
												}
												//TURN TURNLEFTORRIGHT must be done separately as there are two possibilities
												else if(p.type == TriggerState.turnRight && Levels[CurrentLevel].Sections[rnd].type == TriggerState.turnLeftOrRight)
												{
													ready = false;
												}	
												
												else if(p.type == TriggerState.turnLeftOrRight && Levels[CurrentLevel].Sections[rnd].type == TriggerState.turnRight)
												{
													ready = false;
												}	
												
											}
										}
										
										
										//passed all checks selectedpiece is now ready to be loaded
										
									}
								}
							}
						}
						//SET UP THE SELECTED PIECE HERE
						
						//already got this one so don't try 
						if(!Levels[CurrentLevel].Sections[rnd].gameObject.activeSelf)
						{
							//pseudo selected
							Levels[CurrentLevel].Sections[rnd].gameObject.SetActive(true);
							Levels[CurrentLevel].Sections[rnd].NextPath = null;
							
							//parentage and position
							Levels[CurrentLevel].Sections[rnd].StartNode.transform.parent = null;
							Levels[CurrentLevel].Sections[rnd].transform.parent = Levels[CurrentLevel].Sections[rnd].StartNode.transform;
							
							if(Extension_Path)//different start node
							{
								Levels[CurrentLevel].Sections[rnd].StartNode.transform.position = currentPiece.EndRightNode.transform.position;
								Levels[CurrentLevel].Sections[rnd].StartNode.transform.rotation = Quaternion.Euler(new Vector3(0, currentPiece.EndRightNode.transform.eulerAngles.y + Levels[CurrentLevel].Sections[rnd].rotationoffest, 0));
							}
							else
							{	
								Levels[CurrentLevel].Sections[rnd].StartNode.transform.position = currentPiece.EndNode.transform.position;
								Levels[CurrentLevel].Sections[rnd].StartNode.transform.rotation = Quaternion.Euler(new Vector3(0, currentPiece.EndNode.transform.eulerAngles.y + Levels[CurrentLevel].Sections[rnd].rotationoffest, 0));
							}
							Levels[CurrentLevel].Sections[rnd].transform.parent = null;
							Levels[CurrentLevel].Sections[rnd].StartNode.transform.parent = Levels[CurrentLevel].Sections[rnd].transform;
							
							//selected piece designated to the method caller
							selectedPiece = Levels[CurrentLevel].Sections[rnd];
							
							//initialise our start node and keep active amount
							selectedPiece.Init();
							

							
							//turn
							if(selectedPiece.type == TriggerState.turnLeftOrRight)
							{
								
								//pseudo piece to avoid creating a new selected piece
								PiecePrefab p = selectedPiece;
								// GetNextPiece may answer null (out of time or pieces): the branch
								// then ends where it got to.
								p.NextPathRight = GetNextPiece(p, true)?.transform;
								p = p.NextPathRight?.GetComponent<PiecePrefab>();
								
								//make sure following pieces are set as not to break the track to much
								//just make sure track doesn't split too * times at the very beginning
								for(int i = 0; i < 3 && p != null; i++)
								{
									// A piece may already have its NextPath from an earlier call.
									// Keeping that link avoids overwriting part of the track that
									// already exists.
									if(p.NextPath == null)
									{
										p.NextPath = instance.GetNextPiece(p, false)?.transform;
									}
									p = p.NextPath?.GetComponent<PiecePrefab>();
									
								}
								
							}
							
						}
					}
				}
				
				//no start piece yet so place the level's first piece
				else
				{
					

					// The first call on a random level places Sections[0] and sets gotstartpiece.
					// Every later call draws from the middle of the list until the level ends.
					gotstartpiece = true;



					
						Levels[CurrentLevel].Sections[0].NextPath = null;
						
						Levels[CurrentLevel].Sections[0].gameObject.SetActive(true);
						
						//parentage and positioning
						Levels[CurrentLevel].Sections[0].StartNode.transform.parent = null;
						Levels[CurrentLevel].Sections[0].transform.parent = Levels[CurrentLevel].Sections[0].StartNode.transform;
						Levels[CurrentLevel].Sections[0].StartNode.transform.position = currentPiece.EndNode.transform.position;
						Levels[CurrentLevel].Sections[0].StartNode.transform.rotation = Quaternion.Euler(new Vector3(0, currentPiece.EndNode.transform.eulerAngles.y + Levels[CurrentLevel].Sections[0].rotationoffest, 0));
						Levels[CurrentLevel].Sections[0].transform.parent = null;
						Levels[CurrentLevel].Sections[0].StartNode.transform.parent = Levels[CurrentLevel].Sections[0].transform;
						selectedPiece = Levels[CurrentLevel].Sections[0];
						
						//initialise our start node and keep active amount
						selectedPiece.Init();

				}
			}
			
			//if the level is defined we can use a set sequence of pieces instead
			else
			{
				//Tutorial: if we're on the tutorial level and we don't want the tutorial then skip it
				if(Levels[CurrentLevel].Tutorial && !GameManager.instance.tutorial)
				{
					//skip the tutorial level
					CurrentLevel++;
					return GetNextPiece(currentPiece, Extension_Path);
				}
				
				
				// A defined level lays its sections in list order, with Index as the cursor.
				Levels[CurrentLevel].Sections[Index].NextPath = null;
				
				Levels[CurrentLevel].Sections[Index].gameObject.SetActive(true);
				
				//parentage and positioning
				Levels[CurrentLevel].Sections[Index].StartNode.transform.parent = null;
				Levels[CurrentLevel].Sections[Index].transform.parent = Levels[CurrentLevel].Sections[Index].StartNode.transform;
				Levels[CurrentLevel].Sections[Index].StartNode.transform.position = currentPiece.EndNode.transform.position;
				Levels[CurrentLevel].Sections[Index].StartNode.transform.rotation = Quaternion.Euler(new Vector3(0, currentPiece.EndNode.transform.eulerAngles.y + Levels[CurrentLevel].Sections[Index].rotationoffest, 0));
				Levels[CurrentLevel].Sections[Index].transform.parent = null;
				Levels[CurrentLevel].Sections[Index].StartNode.transform.parent = Levels[CurrentLevel].Sections[Index].transform;
				
				selectedPiece = Levels[CurrentLevel].Sections[Index];
				
				
				//initialise our start node and keep active amount
				selectedPiece.Init();

				
				//increase the index so we go to the next selectedpiece
				Index++;

				// After the final section of a defined level, the timer stops and Index is reset
				// to 0. Generation then moves on to the next level.
				if(Index >= Levels[CurrentLevel].Sections.Count)
				{

					countdown = false;
					Index = 0;
					CurrentLevel++;
				}

			}

		}

		//deactivate the second piece if we're not at level 1;
		if(selectedPiece != null)
		{
			// Before the run starts, pieces for any level other than 0 are placed but kept hidden.
			if(CurrentLevel > 0 && !HasStarted)
			{
				selectedPiece.gameObject.SetActive(false);
			}
			else
			{
				selectedPiece.gameObject.SetActive(true);
			}
		}

		//return the piece we just selected 
		return selectedPiece;
	}
	
/// <summary>
/// Places the first piece at pos with zero rotation. The tutorial skip runs before anything else,
/// and both branches then take the piece from CurrentLevel.
/// </summary>
public PiecePrefab	GetStartPiece(Vector3 pos)
	{
		//tutorial 
		if(Levels[CurrentLevel].Tutorial && !GameManager.instance.tutorial)
		{
			//skip the tutorial level
			CurrentLevel++;
		}
		
		// IF THE LEVEL ISN'T DEFINED- CUSTOM PATTERN PIECES
		if(!Levels[CurrentLevel].Defined)
		{
			PiecePrefab selectedPiece = null;
			
			//always the first piece of the level - a straight always
			int ind = 0;
			
			//start with one of our pattern pieces out 
			Levels[CurrentLevel].Sections[ind].NextPath = null;
			
			Levels[CurrentLevel].Sections[ind].gameObject.SetActive(true);
			
			//parentage and positioning
			Levels[CurrentLevel].Sections[ind].StartNode.transform.parent = null;
			Levels[CurrentLevel].Sections[ind].transform.parent = Levels[CurrentLevel].Sections[ind].StartNode.transform;
			Levels[CurrentLevel].Sections[ind].StartNode.transform.position = pos;
			Levels[CurrentLevel].Sections[ind].StartNode.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
			Levels[CurrentLevel].Sections[ind].transform.parent = null;
			Levels[CurrentLevel].Sections[ind].StartNode.transform.parent = Levels[CurrentLevel].Sections[ind].transform;
			selectedPiece = Levels[CurrentLevel].Sections[ind];
			
			//deactivate the second piece if we're not at level 1;
			if(CurrentLevel > 0 && !HasStarted)
			{
				selectedPiece.gameObject.SetActive(false);
			}
			else
			{
				selectedPiece.gameObject.SetActive(true);
			}
			//initialise our start node and keep active amount
			selectedPiece.Init();
			
			
			CurrentTime = 0;
			// The start piece counts as this level's Sections[0], so the next call goes straight
			// to random selection.
			gotstartpiece = true;
			
			return selectedPiece;
		}
		//ELSE IT'S THE DEFAULT TO LOAD IN A FIXED LEVEL PATTERN
		else
		{
			PiecePrefab selectedPiece = null;
			
			//start with one of our pattern pieces out 
			Levels[CurrentLevel].Sections[Index].NextPath = null;
			
			Levels[CurrentLevel].Sections[Index].gameObject.SetActive(true);
			
			//parentage and positioning
			Levels[CurrentLevel].Sections[Index].StartNode.transform.parent = null;
			Levels[CurrentLevel].Sections[Index].transform.parent = Levels[CurrentLevel].Sections[Index].StartNode.transform;
			Levels[CurrentLevel].Sections[Index].StartNode.transform.position = pos;
			Levels[CurrentLevel].Sections[Index].StartNode.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
			Levels[CurrentLevel].Sections[Index].transform.parent = null;
			Levels[CurrentLevel].Sections[Index].StartNode.transform.parent = Levels[CurrentLevel].Sections[Index].transform;
			selectedPiece = Levels[CurrentLevel].Sections[Index];
			
			//deactivate the second piece if we're not at level 1;
			if(CurrentLevel > 0 && !HasStarted)
			{
				selectedPiece.gameObject.SetActive(false);
			}
			else
			{
				selectedPiece.gameObject.SetActive(true);
			}
			//initialise our start node and keep active amount
			selectedPiece.Init();
			
			
			CurrentTime = 0;
			
			
			//make sure we increment the index;
			Index++;

			// The threshold here is Count-1, unlike the Count used in GetNextPiece. The fixed
			// sequence therefore moves to the next level one entry earlier.
			if(Index >= Levels[CurrentLevel].Sections.Count-1)
			{
				Index = 0;
				CurrentLevel++;
			}
			return selectedPiece;
		}
		
	}
	
}
