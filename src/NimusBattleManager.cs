/*
 * Runs the boss fight with Nimus as three phases, chosen by hitCount. Phase 1 repeats the cycle of
 * InitiateBattle, Phase1 and ThrowBomb, dropping pooled bombs until six are thrown, and then makes
 * Nimus vulnerable. Each NimusHit raises hitCount and calls InitiateBattle again. Phase 2 toggles
 * collision between layers 9 and 10 and relies on Update's laser timer. Phase 3 restores that
 * collision and sets the player's speed. Flags such as vulnerable, nimusHit and speed live on
 * Nimus_Controller, and ResetFight puts them back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NimusBattleManager : MonoBehaviour
{
	public static NimusBattleManager instance;

	public Transform nimus;
	public Animation animatedNimus;
	public int hitCount;
	public GameObject[] bombs;
	public int bombTossCount;
	public bool isBombing;
	/// <summary>
	/// Holds the first child of each object tagged "Laser" found in Awake; only active objects are
	/// found, and each must have a child.
	/// </summary>
	List<GameObject> lasers = new List<GameObject>();
	public float laserTimer;
	public bool canHit2;
	bool canCountLaser;
	public bool nimusDefeated;

	void Awake()
	{
		instance = this;
		foreach(GameObject laserGate in GameObject.FindGameObjectsWithTag("Laser"))
		{
			lasers.Add(laserGate.transform.GetChild(0).gameObject);
		}
		nimusDefeated = false;
	}

	/// <summary>
	/// Walks the pool in a cycle from a random start, looking for an inactive bomb. With three
	/// bombs and start 1 it checks 2, then 0, then stops on reaching 1 again. If every bomb is
	/// active, bombs[start] is returned still active. bombs must not be empty.
	/// </summary>
	GameObject SpawnBomb()
	{
		int i = Random.Range(0, bombs.Length);
		int start = i;
		bool inLoop = false;

		while(inLoop == false)
		{
			inLoop = true;
			if(i < bombs.Length - 1)
			{
				i++;
			}
			else
			{
				i = 0;
			}
			if(i == start)
			{
				break;
			}
			if(bombs[i].activeSelf == true)
			{
				inLoop = false;
			}
		}
		if(bombs[i].activeSelf == false)
		{
			bombs[i].SetActive(true);
		}
		return bombs[i];
	}

	public void InitiateBattle()
	{
		switch(hitCount)
		{
		case 0:
			// If the player is not running, nothing starts and the bombing stops until
			// InitiateBattle is called again.
			if(bombTossCount < 6 && Player_Controller.instance.state == "Running")
			{
				StartCoroutine(Phase1(true));
			}
			else if(bombTossCount >= 6 && Player_Controller.instance.state == "Running")
			{
				StartCoroutine(Phase1(false));
			}
			break;
		case 1:
			if(canHit2 == false)
			{
				StartCoroutine(Phase2(false));
			}
			else
			{
				StartCoroutine(Phase2(true));
			}
			break;
		case 2:
			StartCoroutine(Phase3());
			break;
		}
	}

	IEnumerator Phase1(bool canBomb)
	{
		if(canBomb == true)
		{
			// Each round waits three seconds and throws only on a none or postTurn piece, then
			// re-enters InitiateBattle. bombTossCount counts only real throws, so the rounds go on
			// until six land.
			yield return new WaitForSeconds(3f);
			if(Player_Controller.instance.state == "Running")
			{
				if(Player_Controller.instance.current_piece.type.Equals(TriggerState.none) || Player_Controller.instance.current_piece.type.Equals(TriggerState.postTurn))
				{
					ThrowBomb(SpawnBomb());
				}
				InitiateBattle();
			}
			else
			{
				// Ends every coroutine on this component, including a pending ResetToss or
				// NimusHit.
				StopAllCoroutines();
			}
		}
		else
		{
			yield return new WaitForSeconds(1f);
			nimus.GetComponent<Nimus_Controller>().vulnerable = true;

		}
	}

	IEnumerator Phase2(bool hit)
	{
		if(hit == false)
		{
			yield return new WaitForSeconds(1f);
			Physics.IgnoreLayerCollision(9, 10, true);
		}
		else
		{
			yield return new WaitForSeconds(1f);
			nimus.GetComponent<Nimus_Controller>().vulnerable = true;
		}
	}

	IEnumerator Phase3()
	{
		yield return new WaitForSeconds(1f);
		Physics.IgnoreLayerCollision(9, 10, false);
		Player_Controller.instance.running_speed = 60;
	}

	void ThrowBomb(GameObject bomb)
	{
		bombTossCount++;
		bomb.GetComponent<Rigidbody>().AddForce(-Vector3.up * 2000);
		bomb.GetComponent<Rigidbody>().useGravity = true;
		isBombing = true;
		AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.nimusIgnite);
		// isBombing stays true for the length of the Nimus_DropBomb clip.
		StartCoroutine("ResetToss",animatedNimus["Nimus_DropBomb"].length);
	}

	IEnumerator ResetToss(float t)
	{
		yield return new WaitForSeconds(t);
		isBombing = false;
	}

	
	public IEnumerator NimusHit()
	{
		// The first hit resets the bomb count and enters phase 2; the second hides the lasers and
		// enters phase 3. Speed is set to 1.5 times the running speed, so a running speed of 40
		// gives 60.
		hitCount++;
		nimus.GetComponent<Nimus_Controller>().nimusHit = true;
		switch(hitCount)
		{
		case 1:
			AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.nimusHit1);
			yield return new WaitForSeconds(1f);
			nimus.GetComponent<Nimus_Controller>().nimusHit = false;
			nimus.GetComponent<Nimus_Controller>().speed = Player_Controller.instance.running_speed * 1.5f;
			AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.youGotLucky);
			bombTossCount = 0;
			isBombing = false;
			Physics.IgnoreLayerCollision(9, 14, false);
			InitiateBattle();
			yield return new WaitForSeconds(6f);
			AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.nimus_StopMe);
			break;
		case 2:
			AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.nimusHit2);
			Physics.IgnoreLayerCollision(9, 14, true);
			laserTimer = 0f;
			yield return new WaitForSeconds(1f);
			nimus.GetComponent<Nimus_Controller>().nimusHit = false;
			nimus.GetComponent<Nimus_Controller>().speed = Player_Controller.instance.running_speed * 1.5f;
			AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.nimusEnough);
			foreach(GameObject laser in lasers)
			{
				if(laser.activeSelf == true)
				{
					laser.GetComponent<Renderer>().enabled = false;
					// GetComponentsInChildren includes the laser's own renderer, and only
					// rendering is turned off; the objects stay active.
					foreach(Renderer rend in laser.GetComponentsInChildren<Renderer>())
					{
						rend.enabled = false;
					}
				}
			}
			InitiateBattle();
			break;
		}
	}

	void Update()
	{

		// On RealLevel 5 in phase 2, laserTimer counts seconds spent running. After 40 seconds
		// Nimus becomes vulnerable, and canHit2 makes the next InitiateBattle pick Phase2(true).
		if(TrackPool.instance.RealLevel == 5 && hitCount == 1)
		{
			if(Player_Controller.instance.state == "Running")
			{
				canCountLaser = true;
			}
			else
			{
				canCountLaser = false;
			}
			if(canCountLaser == true)
			{
				laserTimer+= 1f * Time.deltaTime;
			}
			if(laserTimer >= 40f && canHit2 == false)
			{
				nimus.GetComponent<Nimus_Controller>().vulnerable = true;
				canHit2 = true;
			}
		}
	}

	public void ResetFight()
	{
		// Puts the counters and Nimus_Controller flags back, so that InitiateBattle starts from
		// phase 1 again.
		nimus.GetComponent<NimusReset>().Reset();
		hitCount = 0;
		bombTossCount = 0;
		nimusDefeated = false;
		laserTimer = 0;
		canHit2 = false;
		nimus.GetComponent<Nimus_Controller>().bossFight = false;
		nimus.GetComponent<Nimus_Controller>().inFrontOfPlayer = true;
		nimus.GetComponent<Nimus_Controller>().canResetPosition = true;
		nimus.GetComponent<Nimus_Controller>().speedTrigger = false;
		nimus.GetComponent<Nimus_Controller>().nimusHit = false;
		nimus.GetComponent<Nimus_Controller>().vulnerable = false;
		nimus.GetComponent<Nimus_Controller>().canRun = true;
	}

	public IEnumerator DeactivateNimus()
	{
		nimus.GetComponent<Nimus_Controller>().speed = 80; 
		yield return new WaitForSeconds(3);
		nimus.gameObject.SetActive(false);
	}
}
