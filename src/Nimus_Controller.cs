/*
 * Moves a Nimus runner with a CharacterController along the curved path points of chained track
 * pieces. Each frame it sets speed from the player's running speed and distance, with a separate
 * rule set for boss fights. It then moves, applies gravity and jumps, turns toward the current
 * path point, and advances to the next point or piece. Other scripts steer it through public flags
 * and through NimusJump, NimusCheer and ResetNimusController. When the pieces run out or a cheer
 * ends, it resets and deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class Nimus_Controller : MonoBehaviour 
{
	private Transform _transform;
	/// <summary>
	/// Vertical velocity built up while airborne. It is zeroed on landing and set to jumpHeight on
	/// a jump.
	/// </summary>
	protected Vector3 gravity = Vector3.zero;
	private Vector3 moveDirection;
	[System.NonSerialized] public float speed;
	/// <summary>
	/// Scales the player's speed in normal mode: 1.5 during a cheer run, otherwise 1.
	/// </summary>
	private float speedMultiplier = 1;
	private Transform player;
	private Nimus_Particles nimusParticles;
	
	[System.NonSerialized] public float jumpHeight = 3;	
	private bool canJump;	
	[System.NonSerialized] public bool isJumping;
	
	[System.NonSerialized] public float rotation_speed = 10.0f;
	/// <summary>
	/// Scale for deciding when a path point is reached. It drops to 1 inside 90DegreeTurn triggers
	/// so corners are followed tightly.
	/// </summary>
	[System.NonSerialized] public float path_point_radius = 10.0f;
	
	[System.NonSerialized] public bool inFrontOfPlayer = true;
	[System.NonSerialized] public bool canResetPosition = true;
	
	[System.NonSerialized] public bool isCheering;
	[System.NonSerialized] public bool canRun = true;
	
	private CharacterController controller;
	
	private Vector3 spawnPoint;
	
	[System.NonSerialized] public PiecePrefab current_piece;
	[System.NonSerialized] public int node;
	/// <summary>
	/// Only "Running" (with canRun) and "Intro" move the controller. Start sets it to null.
	/// </summary>
	[System.NonSerialized] public string state; 

	private bool isTurningRight;
	
	//Boss Fight Variables
	[System.NonSerialized] public bool bossFight;
	
	[System.NonSerialized] public bool vulnerable;
	[System.NonSerialized] public float nimusResetTimer;
	[System.NonSerialized] public bool speedTrigger;
	[System.NonSerialized] public bool nimusHit;
	
	private void Start()
	{
		_transform = transform;
		spawnPoint = _transform.localPosition;
		controller = GetComponent<CharacterController>();
		player = GameObject.FindWithTag("Player").transform;
		speed = Player_Controller.instance.running_speed;
		nimusParticles = gameObject.GetComponent<Nimus_Particles>();
		
		SwitchLayerCollisions();
		
		state = null;
	}
	
	/// <summary>
	/// Flips the global ignore setting between layers 10 and 12. Layer settings are shared, so each
	/// call inverts whatever the previous call left.
	/// </summary>
	private void SwitchLayerCollisions()
	{
		//If collision "Nimus vs Ghosts" is ignored
		if(Physics.GetIgnoreLayerCollision(10, 12) == true)
		{
			Physics.IgnoreLayerCollision(10, 12, false);
		}
		
		//Else
		else
		{
			Physics.IgnoreLayerCollision(10, 12, true);
		}
	}

	private void OnTriggerEnter(Collider collider)
	{
		if(collider.tag == "90DegreeTurn")
		{
			path_point_radius = 1.0f;
		}
		

	}
	
	private void OnTriggerExit(Collider collider)
	{
		if(collider.tag == "90DegreeTurn")
		{
			path_point_radius = 10.0f;
		}
	}
	
	private void Update()
	{
		if(current_piece != null)
		{
			//Speed modifier
			if(canRun == true)
			{
				//Normal Mode
				if(!bossFight)
				{
					if(gameObject.name == "Nimus2" || gameObject.name == "Nimus3")
					{
						if(current_piece.gameObject.name == "Castle_End" || current_piece.gameObject.name == "Cavern_EndPiece")
						{
							float distance = Vector2.Distance(new Vector2(_transform.position.x, _transform.position.z), new Vector2(player.position.x, player.position.z));

							// Keeps Nimus roughly 30 to 35 units ahead. With running_speed 30, it
							// runs at 10 at 40 units, at 60 under 30 units, and at 30 in between.
							if(distance >= 35.0f)
							{
								speed = Player_Controller.instance.running_speed / 3;	
							}
							
							else if(distance < 30.0f)
							{
								speed = Player_Controller.instance.running_speed * 2;	
							}
							
							else
							{
								speed = Player_Controller.instance.running_speed;
							}
						}
						
						else
						{
							//Positionwise movement
							speed = Player_Controller.instance.running_speed * speedMultiplier;	
						}
					}
					
					else
					{
						//Positionwise movement
						speed = Player_Controller.instance.running_speed * speedMultiplier;	
					}
				}
				
				//Boss Fight
				else if(Player_Controller.instance.state != "Dead")
				{
					
					float distance = Vector2.Distance(new Vector2(_transform.position.x, _transform.position.z), new Vector2(player.position.x, player.position.z));
					
					if(vulnerable == false && inFrontOfPlayer == true)
					{
						if(distance >= 35.0f)
						{
							speed = Player_Controller.instance.running_speed / 3;	
						}
						
						else if(distance < 30.0f)
						{
							speed = Player_Controller.instance.running_speed * 2;	
						}
						
						else
						{
							speed = Player_Controller.instance.running_speed;
						}
					}
					
					else if(vulnerable == true && inFrontOfPlayer == true)
					{
						//Speed Trigger: Sting before the Player_Controller's trigger
						if(speedTrigger == false)
						{
							// Runs at two thirds of the player's speed until speedTrigger is set,
							// then matches it.
							speed = Player_Controller.instance.running_speed / 1.5f;						
						}
						
						else
						{
							speed = Player_Controller.instance.running_speed;
						}					
						
						//Game Over state and reset for the next round					
						if(nimusResetTimer >= 1.0f && nimusHit == false)
						{
							// nimusResetTimer reaching 1 without a hit ends the round: Nimus
							// speeds off, vanishes and the battle restarts. Clearing vulnerable
							// keeps this branch from repeating on the next frame.
							speed = Player_Controller.instance.running_speed * 1.5f;	
							AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.nimusLaugh);	
							AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.vanish);
							nimusParticles.EnableVanishEffect();	
							nimusParticles.Invoke("DisableVanishEffect", 1);
							
							NimusBattleManager.instance.bombTossCount = 0;
							NimusBattleManager.instance.StartCoroutine("InitiateBattle");
							vulnerable = false;
						}
						
						//Is HIT
						else if(nimusHit == true)
						{
							vulnerable = false;
						}
					}
					
					else if(inFrontOfPlayer == false && canResetPosition == true)
					{
						speed = Player_Controller.instance.running_speed * 2;
						StartCoroutine(ResetBattlePosition(1.0f));
						// Stops a new reset coroutine from starting every frame.
						// ResetBattlePosition sets it back to true.
						canResetPosition = false;
					}
				}
				
				//Player Dead
				else
				{
					// Nothing in this class sets canRun back to true, so Nimus stays still from
					// here on.
					canRun = false;
				}
			}
		
			if(state == "Running" && canRun == true)
			{
				//Move
				if(controller.isGrounded) 
				{
					// Forward velocity is refreshed only on the ground, so in the air Nimus keeps
					// its last heading and speed.
					moveDirection = _transform.forward;
					moveDirection *= speed;
					isJumping = false;
				}
				
				//Gravity
				if(!controller.isGrounded)
				{
					// Gravity builds up each frame in the air and is added to the forward move,
					// giving a falling arc.
					gravity += Physics.gravity * Time.deltaTime;
				}
				
				else
				{
					// Landing clears the built-up fall speed. A pending jump then becomes an
					// upward velocity of jumpHeight, already included in this frame's Move.
					gravity = Vector3.zero;
					
					//Jump
					if(canJump == true)
					{
						gravity.y = jumpHeight;
						isJumping = true;
						canJump = false;
					}
				}
				
				controller.Move((moveDirection + gravity) * Time.deltaTime);
			}

			else if(state == "Intro")
			{
				//Move
				if(controller.isGrounded) 
				{
						moveDirection = _transform.forward;
						moveDirection *= speed;
						isJumping = false;			
				}
				
				//Move forwards in the Build area up front
				if(gameObject.name == "Nimus1")
				{
					moveDirection.x = 0;
				}
				
				//Gravity
				if(!controller.isGrounded)
				{
					gravity += Physics.gravity * Time.deltaTime;
				}
				
				else
				{
					gravity = Vector3.zero;
					
					//Jump
					if(canJump == true)
					{
						gravity.y = jumpHeight;
						isJumping = true;
						canJump = false;
					}
				}
				
				controller.Move((moveDirection + gravity) * Time.deltaTime);
			}
				
			//Set the Rotation Path
			if(current_piece.PathCurvedFinal.Count > node)
			{	
				//Look at the next path item
				if(state == "Running" || state == "Intro")
				{
					_transform.LookAt(new Vector3(current_piece.PathCurvedFinal[node].x, _transform.position.y, current_piece.PathCurvedFinal[node].z));
						
				}
				
				//Get the path point
				Vector2 a = new Vector2(_transform.position.x, _transform.position.z);
				Vector2 b = new Vector2(current_piece.PathCurvedFinal[node].x, current_piece.PathCurvedFinal[node].z);
				
				// The arrival threshold grows with speed and frame time. With radius 10, speed 30
				// and deltaTime 0.02 it is 100*0.6 = 60, so the point counts as reached within
				// about 7.7 units. With radius 1 that shrinks to about 0.77 units.
				if((a-b).sqrMagnitude < (path_point_radius*path_point_radius) * Time.deltaTime * speed)
				{
					node++;
					
					if(isTurningRight)
					{
						isTurningRight = false;
						node = 0;
					}
				}
			}
			
			else
			{
				// Past the last point of a piece, Nimus restarts at point 0 of the next piece.
				node = 0;
				
				if(current_piece.NextPath != null)
				{
					current_piece = current_piece.NextPath.GetComponent<PiecePrefab>();
				}
						
				else
				{
					//Disable the presence of Nimus
					state = null;	
					speedMultiplier = 1;
					
					if(gameObject.name == "Nimus1")
					{
						_transform.position = spawnPoint;
					}
					
					if(gameObject.name == "Nimus2" || gameObject.name == "Nimus3")
					{
						GetComponent<NimusReset>().Reset();
					}
					
					// With no next piece the run ends: Nimus resets according to its name and
					// deactivates, and Update stops until it is enabled again.
					gameObject.SetActive(false);
				}
			}
		}
		
		//When first spawning in, Nimus does not have a current_piece stored, so this is the first line of action
		else
		{
			// A null piece means the first frame after spawning or a reset, so Nimus starts on the
			// player's current piece.
			current_piece = Player_Controller.instance.current_piece;
		}
	}
	
	public void NimusJump()
	{
		// The jump takes effect on the next grounded Update in the Running or Intro state.
		canJump = true;
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.frontFlip);
	}
	
	/// <summary>
	/// Cheers for 1 second with the vanish effect and sounds, then runs for 5 seconds at 1.5 times
	/// speed. It then does the same reset and deactivation as reaching the end of the path.
	/// </summary>
	public IEnumerator NimusCheer()
	{	
		//Turn the state check back on
		state = "Running";
		
		nimusParticles.EnableVanishEffect();
		
		isCheering = true;
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.nimusLaugh);
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.vanish);
		speedMultiplier = 1.5f;
		
		yield return new WaitForSeconds(1);
		isCheering = false;
		nimusParticles.DisableVanishEffect();
		
		//The run part of the cheer
		yield return new WaitForSeconds(5);
		
		state = null;
		speedMultiplier = 1;
		
		//Nimus1: reset to the spawn point
		if(gameObject.name == "Nimus1")
		{
			_transform.position = spawnPoint;
		}
		
		//Nimus2 and 3: Clear all information and send to reset position
		if(gameObject.name == "Nimus2" || gameObject.name == "Nimus3")
		{
			gameObject.GetComponent<NimusReset>().Reset();
		}
		gameObject.SetActive(false);
	}
	
	public void ResetNimusController()
	{
		// Stops NimusCheer or ResetBattlePosition so they cannot deactivate Nimus or restart a
		// battle after this reset.
		StopAllCoroutines();
		
		_transform.position = spawnPoint;
		_transform.rotation = Quaternion.identity;
		
		current_piece = null;
		// Starting at 1 skips the first point of the first piece followed.
		node = 1;
		path_point_radius = 10;
		speed = Player_Controller.instance.running_speed;
		
		speedMultiplier = 1;
		state = null;
	}
	
	/// <summary>
	/// Waits t and restores the boss-fight flags so the speed rules apply again. It then waits t
	/// more and starts the battle manager's InitiateBattle coroutine by name.
	/// </summary>
	private IEnumerator ResetBattlePosition(float t)
	{
		yield return new WaitForSeconds(t);
		
		//Reset the stuff for the same battle
		inFrontOfPlayer = true;
		vulnerable = false;
		canResetPosition = true;
		yield return new WaitForSeconds(t);
		
		//Start the next battle
		NimusBattleManager.instance.StartCoroutine("InitiateBattle");
	}
}
