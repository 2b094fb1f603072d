/*
 * Fills a rage bar each time AddRage is called. Once the bar is full, a double tap while the
 * player is running starts the saved rage ability. Start loads the per-character multiplier and
 * the ability name from PlayerPrefs, and Update watches touches. ActivateAbility runs the chosen
 * ability as a coroutine that sets flags on the player, score and coin singletons and starts
 * DecreaseSlider. When the drain ends, it calls ResetRage, which clears every ability flag and
 * lets the bar fill again. FavorOfGods also swaps character materials and speeds the run up;
 * ResetInvincible later restores the materials and starts the slow-down back to savedSpeed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RageManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start rather than Awake, so it is only set once this component's Start has run.
	/// </summary>
	public static RageManager instance;
	public UISlider rageSlider;
	/// <summary>
	/// Goes false when the bar fills and stays false until ResetRage; while false, AddRage does
	/// nothing.
	/// </summary>
	[NonSerialized]
	public bool canAddRage = true;
	/// <summary>
	/// Scales each AddRage step. Start loads it per character and falls back to 1.
	/// </summary>
	[NonSerialized]
	public int rageMultiplier;
	/// <summary>
	/// Running speed captured when FavorOfGods begins. LerpRageSpeedUp starts from it and
	/// LerpRageSpeedDown returns to it.
	/// </summary>
	[NonSerialized]
	public float savedSpeed;
	/// <summary>
	/// Matched against the cases in ActivateAbility. A value that matches no case makes the double
	/// tap do nothing, leaving the bar full and filling off until something calls ResetRage.
	/// </summary>
	[NonSerialized]
	public string rageAbility;
	/// <summary>
	/// Armed when the bar fills; cleared by the first double tap and by ResetRage.
	/// </summary>
	private bool canDoubleTap = false;
	public ParticleEmitter rageParticle;
	/// <summary>
	/// Indexed alongside the slots of Player_RageManager.instance.armorMaterial. Slot k gets
	/// armorGod[k] during FavorOfGods and armorNormal[k] back in ResetInvincible, so both arrays
	/// need at least six entries.
	/// </summary>
	public Material[] armorNormal;
	public Material[] armorGod;
	/// <summary>
	/// Only entries 0 and 1 are read. Entry 0 serves hair slot 0 and the second material of armor
	/// slots 1 and 2; entry 1 serves hair slots 3 to 5.
	/// </summary>
	public Material[] hairNormal;
	public Material[] hairGod;

	private void Start()
	{
		RageManager.instance = this;
		// The full-bar particles stay off until AddRage fills the bar.
		this.rageParticle.emit = false;
		// The PlayerPrefs key depends on the active character; any other character name gets
		// multiplier 1 without a lookup.
		if (GameManager.instance.activePlayer == "Sting")
		{
			if (PlayerPrefs.HasKey("RageMultiplier_Sting"))
			{
				this.rageMultiplier = PlayerPrefs.GetInt("RageMultiplier_Sting");
			}
			else
			{
				this.rageMultiplier = 1;
			}
		}
		else if (GameManager.instance.activePlayer == "Lioness")
		{
			if (PlayerPrefs.HasKey("RageMultiplier_Lioness"))
			{
				this.rageMultiplier = PlayerPrefs.GetInt("RageMultiplier_Lioness");
			}
			else
			{
				this.rageMultiplier = 1;
			}
		}
		else
		{
			this.rageMultiplier = 1;
		}
		// A missing ability defaults to Protection and is written back, so later reads find the
		// key.
		if (PlayerPrefs.HasKey("RageAbility"))
		{
			this.rageAbility = PlayerPrefs.GetString("RageAbility");
		}
		else
		{
			this.rageAbility = "Protection";
			PlayerPrefs.SetString("RageAbility", "Protection");
		}
	}

	/// <summary>
	/// Each call adds 0.005 × rageMultiplier, so multiplier 1 takes about two hundred calls to fill
	/// the bar and multiplier 2 about one hundred. Reaching 1 plays the full sound, starts the
	/// particles, arms the double tap and blocks further filling.
	/// </summary>
	public void AddRage()
	{
		if (this.canAddRage)
		{
			this.rageSlider.sliderValue += 0.005f * this.rageMultiplier;
			if (this.rageSlider.sliderValue >= 1f)
			{
				this.canDoubleTap = true;
				AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.powerUpFull);
				this.rageParticle.emit = true;
				this.canAddRage = false;
			}
		}
	}

	/// <summary>
	/// Runs only while the player's state is "Running" and at least one touch exists. Any touch
	/// with a tap count of two or more triggers the ability.
	/// </summary>
	private void Update()
	{
		if (this.canDoubleTap && Player_Controller.instance.state == "Running" && Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touches.Length && this.canDoubleTap; i++)
			{
				if (Input.touches[i].tapCount >= 2)
				{
					base.StartCoroutine("ActivateAbility");
					// Cleared right after starting, which also ends the loop, so a second touch
					// with tapCount 2 or more in the same frame starts no second copy.
					this.canDoubleTap = false;
				}
			}
		}
	}

	/// <summary>
	/// Most branches turn off the full-bar particles, start a 15 s DecreaseSlider and set their
	/// effect. Faedora starts a 2 s drain instead. Effect flags are not cleared here: they stay on
	/// until the drain ends and calls ResetRage. The 12 s wait before FadeAbility puts the 2.75 s
	/// flash inside the last three seconds of the drain.
	/// </summary>
	public IEnumerator ActivateAbility()
	{
		switch (this.rageAbility)
		{
		case "Protection":
			this.rageParticle.emit = false;
			base.StartCoroutine("DecreaseSlider", 15f);
			Player_Controller.instance.protection = true;
			Player_Particles.instance.EnableProtection();
			AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.protection);
			// The shield particles are turned off at 15 s, the same moment the drain ends and
			// ResetRage clears protection.
			yield return new WaitForSeconds(12f);
			this.FadeAbility();
			yield return new WaitForSeconds(3f);
			Player_Particles.instance.DisableProtection();
			break;
		case "FrenziedBlade":
			this.rageParticle.emit = false;
			base.StartCoroutine("DecreaseSlider", 15f);
			Player_Controller.instance.frenziedBlade = true;
			// Collisions between layers 9 and 13 stay off until ResetRage switches them back on.
			Physics.IgnoreLayerCollision(9, 13, true);
			AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.frenziedBlade);
			yield return new WaitForSeconds(12f);
			this.FadeAbility();
			break;
		case "SwiftRunner":
			this.rageParticle.emit = false;
			base.StartCoroutine("DecreaseSlider", 15f);
			// While swift is set, ScoreManager counts points at double rate. The particles last
			// only 2 s, but the flag lasts the full drain.
			ScoreManager.instance.swift = true;
			Player_Particles.instance.EnableSwift();
			AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.gemPowerup);
			yield return new WaitForSeconds(2f);
			Player_Particles.instance.DisableSwift();
			yield return new WaitForSeconds(10f);
			this.FadeAbility();
			break;
		case "KingOfThieves":
			this.rageParticle.emit = false;
			base.StartCoroutine("DecreaseSlider", 15f);
			Player_Controller.instance.kingOfThieves = true;
			CoinManager.instance.thief = true;
			// Tints the weapon trail gold; ResetRage sets it back to white. Only the Lioness has a
			// second trail to tint.
			Player_Controller.meleeWeaponTrail._colors = new Color[]
			{
				new Color(1f, 0.91f, 0.42f, 1f)
			};
			if (GameManager.instance.activePlayer == "Lioness")
			{
				Player_Controller.meleeWeaponTrail2._colors = new Color[]
				{
					new Color(1f, 0.91f, 0.42f, 1f)
				};
			}
			Player_Particles.instance.EnableThief();
			AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.gemPowerup);
			yield return new WaitForSeconds(2f);
			Player_Particles.instance.DisableThief();
			yield return new WaitForSeconds(10f);
			this.FadeAbility();
			break;
		case "FavorOfGods":
		{
			this.rageParticle.emit = false;
			base.StartCoroutine("DecreaseSlider", 15f);
			// Each active armor object is compared with the slots to pick its god material. Slots
			// 1 and 2 carry two materials, and their second one gets hairGod[0].
			GameObject[] armorMaterial = Player_RageManager.instance.armorMaterial;
			for (int i = 0; i < armorMaterial.Length; i++)
			{
				GameObject armor = armorMaterial[i];
				if (armor.activeSelf)
				{
					if (armor == Player_RageManager.instance.armorMaterial[0])
					{
						armor.GetComponent<Renderer>().material = this.armorGod[0];
					}
					if (armor == Player_RageManager.instance.armorMaterial[1])
					{
						Material[] materials = armor.GetComponent<Renderer>().materials;
						materials[0] = RageManager.instance.armorGod[1];
						materials[1] = RageManager.instance.hairGod[0];
						armor.GetComponent<Renderer>().materials = materials;
					}
					if (armor == Player_RageManager.instance.armorMaterial[2])
					{
						Material[] materials = armor.GetComponent<Renderer>().materials;
						materials[0] = RageManager.instance.armorGod[2];
						materials[1] = RageManager.instance.hairGod[0];
						armor.GetComponent<Renderer>().materials = materials;
					}
					if (armor == Player_RageManager.instance.armorMaterial[3])
					{
						armor.GetComponent<Renderer>().material = this.armorGod[3];
					}
					if (armor == Player_RageManager.instance.armorMaterial[4])
					{
						armor.GetComponent<Renderer>().material = this.armorGod[4];
					}
					if (armor == Player_RageManager.instance.armorMaterial[5])
					{
						armor.GetComponent<Renderer>().material = this.armorGod[5];
					}
				}
			}
			// Only hair slots 0, 3, 4 and 5 are given a material here.
			GameObject[] hairMaterial = Player_RageManager.instance.hairMaterial;
			for (int j = 0; j < hairMaterial.Length; j++)
			{
				GameObject hair = hairMaterial[j];
				if (hair.activeSelf)
				{
					if (hair == Player_RageManager.instance.hairMaterial[0])
					{
						hair.GetComponent<Renderer>().material = this.hairGod[0];
					}
					if (hair == Player_RageManager.instance.hairMaterial[3])
					{
						hair.GetComponent<Renderer>().material = this.hairGod[1];
					}
					if (hair == Player_RageManager.instance.hairMaterial[4])
					{
						hair.GetComponent<Renderer>().material = this.hairGod[1];
					}
					if (hair == Player_RageManager.instance.hairMaterial[5])
					{
						hair.GetComponent<Renderer>().material = this.hairGod[1];
					}
				}
			}
			// Captured before LerpRageSpeedUp starts, so the slow-down later returns to this
			// speed.
			this.savedSpeed = Player_Controller.instance.running_speed;
			Player_Controller.instance.invincible = true;
			Physics.IgnoreLayerCollision(9, 13, true);
			// The run animation plays at double speed; LerpRageSpeedDown and ResetRage bring it
			// back to 1.
			if (GameManager.instance.activePlayer == "Sting")
			{
				Player_Controller.instance.sting["Run"].speed = 2f;
			}
			else if (GameManager.instance.activePlayer == "Lioness")
			{
				Player_Controller.instance.lioness["L_Run"].speed = 2f;
			}
			Player_Particles.instance.EnableFavorGods();
			ScoreManager.instance.invincible = true;
			base.StartCoroutine(this.LerpRageSpeedUp());
			// The camera is pulled in to distance 10 only when the current speed is below 50. The
			// target is lowered to y 2 in every case.
			if (Player_Controller.instance.running_speed < 50f)
			{
				Camera_FollowPlayer.instance.distance = 10f;
			}
			Camera_FollowPlayer.instance.target.localPosition = new Vector3(0f, 2f, -1f);
			AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.favorGods);
			// At 10 s the particles stop and ResetInvincible begins the 6 s slow-down. invincible
			// itself stays true until the 15 s drain ends in ResetRage.
			yield return new WaitForSeconds(10f);
			Player_Particles.instance.DisableFavorGods();
			this.ResetInvincible();
			yield return new WaitForSeconds(2f);
			this.FadeAbility();
			break;
		}
		case "Faedora":
			// The short 2 s drain means the bar empties and resets right after the single gem is
			// added.
			base.StartCoroutine("DecreaseSlider", 2f);
			this.rageParticle.emit = false;
			CoinManager.instance.AddGem();
			AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.gemPowerup);
			Player_Particles.instance.EnableFaedora();
			yield return new WaitForSeconds(2f);
			Player_Particles.instance.DisableFaedora();
			break;
		}
	}

	/// <summary>
	/// Lerps the bar from 1 to 0 over rate seconds of summed frame time. For example, with rate 15
	/// the bar reads 0.6 at t = 6. The loop ends just before t reaches rate, so the bar is forced
	/// to exactly 0 before ResetRage.
	/// </summary>
	public IEnumerator DecreaseSlider(float rate)
	{
		for (float t = 0f; t < rate; t += Time.deltaTime)
		{
			this.rageSlider.sliderValue = Mathf.Lerp(1f, 0f, t / rate);
			yield return null;
		}
		this.rageSlider.sliderValue = 0f;
		this.ResetRage();
		yield break;
	}

	/// <summary>
	/// Clears every flag any ability can set, whichever one ran. It also puts run-animation speed
	/// back to 1, turns the trails white and stops their emission, and re-enables layer 9/13
	/// collisions. Restoring materials and running speed is left to ResetInvincible.
	/// </summary>
	public void ResetRage()
	{
		// an ability's drain still running (the player died) would overwrite the bar and reset it
		// again when its time ran out
		base.StopCoroutine("DecreaseSlider");
		this.rageSlider.sliderValue = 0f;
		this.rageParticle.emit = false;
		this.canAddRage = true;
		this.canDoubleTap = false;
		Player_Controller.instance.protection = false;
		Player_Controller.instance.frenziedBlade = false;
		Player_Controller.instance.invincible = false;
		Player_Controller.instance.endInvincible = false;
		Player_Controller.instance.kingOfThieves = false;
		ScoreManager.instance.invincible = false;
		if (GameManager.instance.activePlayer == "Sting")
		{
			Player_Controller.instance.sting["Run"].speed = 1f;
		}
		else if (GameManager.instance.activePlayer == "Lioness")
		{
			Player_Controller.instance.lioness["L_Run"].speed = 1f;
		}
		CoinManager.instance.thief = false;
		ScoreManager.instance.swift = false;
		Player_Controller.meleeWeaponTrail._colors = new Color[]
		{
			Color.white
		};
		Player_Controller.meleeWeaponTrail.Emit = false;
		if (GameManager.instance.activePlayer == "Lioness")
		{
			Player_Controller.meleeWeaponTrail2._colors = new Color[]
			{
				Color.white
			};
			Player_Controller.meleeWeaponTrail2.Emit = false;
		}
		Physics.IgnoreLayerCollision(9, 13, false);
		// Hides and disables the invincibleCollider on active sections of the real level.
		foreach (PiecePrefab piecePrefab in TrackPool.instance.Levels[TrackPool.instance.RealLevel].Sections)
		{
			if (piecePrefab.gameObject.activeSelf && piecePrefab.GetComponent<SpawnAssets>() != null && piecePrefab.GetComponent<SpawnAssets>().invincibleCollider != null)
			{
				piecePrefab.GetComponent<SpawnAssets>().invincibleCollider.GetComponent<Renderer>().enabled = false;
				piecePrefab.GetComponent<SpawnAssets>().invincibleCollider.GetComponent<Collider>().enabled = false;
			}
		}
		// The current level's sections are walked as well only when it differs from the real
		// level, so no level is walked twice.
		if (TrackPool.instance.CurrentLevel != TrackPool.instance.RealLevel)
		{
			foreach (PiecePrefab piecePrefab in TrackPool.instance.Levels[TrackPool.instance.CurrentLevel].Sections)
			{
				if (piecePrefab.gameObject.activeSelf && piecePrefab.GetComponent<SpawnAssets>() != null && piecePrefab.GetComponent<SpawnAssets>().invincibleCollider != null)
				{
					piecePrefab.GetComponent<SpawnAssets>().invincibleCollider.GetComponent<Renderer>().enabled = false;
					piecePrefab.GetComponent<SpawnAssets>().invincibleCollider.GetComponent<Collider>().enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Marks the invincibility as ending, restarts GameManager's timer from 0 and starts the 6 s
	/// slow-down. It then puts the normal materials back slot by slot, mirroring the FavorOfGods
	/// assignment.
	/// </summary>
	public void ResetInvincible()
	{
		Player_Controller.instance.endInvincible = true;
		GameManager.instance.timer = 0f;
		GameManager.instance.beginTimer = true;
		base.StartCoroutine("LerpRageSpeedDown");
		GameObject[] armorMaterial = Player_RageManager.instance.armorMaterial;
		for (int i = 0; i < armorMaterial.Length; i++)
		{
			GameObject armor = armorMaterial[i];
			if (armor.activeSelf)
			{
				if (armor == Player_RageManager.instance.armorMaterial[0])
				{
					armor.GetComponent<Renderer>().material = this.armorNormal[0];
				}
				if (armor == Player_RageManager.instance.armorMaterial[1])
				{
					Material[] materials = armor.GetComponent<Renderer>().materials;
					materials[0] = RageManager.instance.armorNormal[1];
					materials[1] = RageManager.instance.hairNormal[0];
					armor.GetComponent<Renderer>().materials = materials;
				}
				if (armor == Player_RageManager.instance.armorMaterial[2])
				{
					Material[] materials = armor.GetComponent<Renderer>().materials;
					materials[0] = RageManager.instance.armorNormal[2];
					materials[1] = RageManager.instance.hairNormal[0];
					armor.GetComponent<Renderer>().materials = materials;
				}
				if (armor == Player_RageManager.instance.armorMaterial[3])
				{
					armor.GetComponent<Renderer>().material = this.armorNormal[3];
				}
				if (armor == Player_RageManager.instance.armorMaterial[4])
				{
					armor.GetComponent<Renderer>().material = this.armorNormal[4];
				}
				if (armor == Player_RageManager.instance.armorMaterial[5])
				{
					armor.GetComponent<Renderer>().material = this.armorNormal[5];
				}
			}
		}
		GameObject[] hairMaterial = Player_RageManager.instance.hairMaterial;
		for (int j = 0; j < hairMaterial.Length; j++)
		{
			GameObject hair = hairMaterial[j];
			if (hair.activeSelf)
			{
				if (hair == Player_RageManager.instance.hairMaterial[0])
				{
					hair.GetComponent<Renderer>().material = this.hairNormal[0];
				}
				if (hair == Player_RageManager.instance.hairMaterial[3])
				{
					hair.GetComponent<Renderer>().material = this.hairNormal[1];
				}
				if (hair == Player_RageManager.instance.hairMaterial[4])
				{
					hair.GetComponent<Renderer>().material = this.hairNormal[1];
				}
				if (hair == Player_RageManager.instance.hairMaterial[5])
				{
					hair.GetComponent<Renderer>().material = this.hairNormal[1];
				}
			}
		}
	}

	/// <summary>
	/// Raises running speed from savedSpeed to 60 over 6 s. For example, with savedSpeed 40 the
	/// speed is 50 at t = 3. The final assignment lands exactly on 60, because the loop stops
	/// before t / 6 reaches 1.
	/// </summary>
	public IEnumerator LerpRageSpeedUp()
	{
		for (float t = 0f; t < 6f; t += Time.deltaTime)
		{
			Player_Controller.instance.running_speed = Mathf.Lerp(this.savedSpeed, 60f, t / 6f);
			yield return null;
		}
		Player_Controller.instance.running_speed = 60f;
		yield break;
	}

	public IEnumerator LerpRageSpeedDown()
	{
		// Starts from the current speed rather than 60, so a slow-down that begins before the
		// speed-up has finished still descends smoothly to savedSpeed.
		float lerpSpeed = Player_Controller.instance.running_speed;
		for (float t = 0f; t < 6f; t += Time.deltaTime)
		{
			Player_Controller.instance.running_speed = Mathf.Lerp(lerpSpeed, this.savedSpeed, t / 6f);
			// The camera moves only when caveTrigger is not 1. Because each frame lerps from the
			// current value, it closes in faster than a straight line.
			if (Player_Controller.instance.caveTrigger != 1)
			{
				Camera_FollowPlayer.instance.target.localPosition = Vector3.Lerp(Camera_FollowPlayer.instance.target.localPosition, new Vector3(0f, 4f, -1f), t / 6f);
				Camera_FollowPlayer.instance.distance = Mathf.Lerp(Camera_FollowPlayer.instance.distance, 16f, t / 6f);
			}
			if (GameManager.instance.activePlayer == "Sting")
			{
				Player_Controller.instance.sting["Run"].speed = Mathf.Lerp(2f, 1f, t / 6f);
			}
			else if (GameManager.instance.activePlayer == "Lioness")
			{
				Player_Controller.instance.lioness["L_Run"].speed = Mathf.Lerp(2f, 1f, t / 6f);
			}
			yield return null;
		}
		// The camera values are snapped in every case, including when caveTrigger skipped the
		// frame-by-frame move.
		Camera_FollowPlayer.instance.target.localPosition = new Vector3(0f, 4f, -1f);
		Camera_FollowPlayer.instance.distance = 16f;
		if (GameManager.instance.activePlayer == "Sting")
		{
			Player_Controller.instance.sting["Run"].speed = 1f;
		}
		if (GameManager.instance.activePlayer == "Lioness")
		{
			Player_Controller.instance.lioness["L_Run"].speed = 1f;
		}
		yield break;
	}

	/// <summary>
	/// Starts one PlayerColor flash per active armor object on its first material; hair objects are
	/// not flashed.
	/// </summary>
	private void FadeAbility()
	{
		GameObject[] armorMaterial = Player_RageManager.instance.armorMaterial;
		for (int i = 0; i < armorMaterial.Length; i++)
		{
			GameObject armor = armorMaterial[i];
			if (armor.activeSelf)
			{
				base.StartCoroutine(this.PlayerColor(0.25f, armor.GetComponent<Renderer>().material));
			}
		}
	}

	/// <summary>
	/// Alternates a blue tint and white six times with eleven waits of time each, so 0.25 gives
	/// 2.75 s. It always finishes on white.
	/// </summary>
	public IEnumerator PlayerColor(float time, Material body)
	{
		Color color = new Color(0f, 0.65f, 1f, 1f);
		body.color = color;
		yield return new WaitForSeconds(time);
		body.color = Color.white;
		yield return new WaitForSeconds(time);
		body.color = color;
		yield return new WaitForSeconds(time);
		body.color = Color.white;
		yield return new WaitForSeconds(time);
		body.color = color;
		yield return new WaitForSeconds(time);
		body.color = Color.white;
		yield return new WaitForSeconds(time);
		body.color = color;
		yield return new WaitForSeconds(time);
		body.color = Color.white;
		yield return new WaitForSeconds(time);
		body.color = color;
		yield return new WaitForSeconds(time);
		body.color = Color.white;
		yield return new WaitForSeconds(time);
		body.color = color;
		yield return new WaitForSeconds(time);
		body.color = Color.white;
		yield break;
	}
}
