using UnityEngine;
using System.Collections;

public class Player_Life : MonoBehaviour {

	public static Player_Life instance;
	// hits left; full life is Life_<hero>
	[System.NonSerialized]
	public int lifeCount;
	// deaths in this run; sets the gem-revive price
	[System.NonSerialized]
	public int deathCount;

	void Awake() {
		instance = this;
	}

	public void ResetLife() {
		lifeCount = PlayerPrefs.GetInt("Life_" + GameManager.instance.activePlayer);
	}

	// a hero was just chosen or bought
	public void StartLife() {
		ResetLife();
	}

	// started by name (DeathSafetyNet, the controller on a fatal hit); GameManager stops it with
	// StopAllCoroutines
	public IEnumerator OnDeath() {
		Player_Controller.instance.state = "Dead";
		TrackPool.instance.Frozen = true;
		ScoreManager.instance.canCount = false;
		foreach (GameObject pause in UIManager.instance.pauseButtons) {
			pause.SetActive(false);
		}
		bool lioness = GameManager.instance.activePlayer == "Lioness";
		if (lioness) {
			Player_Controller.instance.lioness.CrossFade("L_Death");
		} else {
			Player_Controller.instance.sting.CrossFade("Death");
		}
		// a fall has already played its own sound (DeathSafetyNet)
		if (!Player_Controller.instance.fall_off_cliff) {
			AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(lioness ? AudioSound.instance.lionessHit : AudioSound.instance.playerGotHit);
		}
		deathCount++;
		yield return new WaitForSeconds(2f);
		if (GameManager.instance.tutorial) {
			GameManager.instance.StartCoroutine("ReviveTutorial");
		} else {
			UIManager.instance.canShowGem = true;
			UIManager.instance.EnableGameOverUI();
		}
	}
}
