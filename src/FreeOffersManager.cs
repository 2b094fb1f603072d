/*
 * Pays a 50-coin reward when the app resumes after a Facebook or Twitter offer flag was set, or
 * when a rewarded video completes. Each social reward writes a marker key, then RewardCoin adds
 * the coins straight to the saved CoinTotal, disables the claimed button and shows a localized
 * store message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FreeOffersManager : MonoBehaviour
{
	public static FreeOffersManager instance;

	public UILabel coinLabel;
	[System.NonSerialized]public bool rewardFacebook;
	[System.NonSerialized]public bool rewardTwitter;
	public Transform[] socialButtons;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Unity calls this with false when the app regains focus, which is when a pending social
	/// reward is paid.
	/// </summary>
	void OnApplicationPause(bool paused)
	{
		if(paused == false)
		{
			if(rewardFacebook)
			{
				PlayerPrefs.SetString("fb1101", "fb1101");
				// With both flags set, two coroutines run and 100 coins are paid.
				StartCoroutine(RewardCoin(false));
			}

			if(rewardTwitter)
			{
				PlayerPrefs.SetString("twitter1101", "twitter1101");
				StartCoroutine(RewardCoin(false));
			}
		}
	}

	IEnumerator RewardCoin(bool video)
	{
		// CoinTotal is written here directly, so the coins are saved without waiting for
		// CoinManager.GameOverAddCoin; coinCount is unchanged.
		PlayerPrefs.SetInt("CoinTotal", CoinManager.instance.coinTotal+50);
		CoinManager.instance.coinTotal+=50;

		yield return new WaitForSeconds(0.1f);

		coinLabel.text = CoinManager.instance.coinTotal.ToString();

		if(video == false)
		{
			// Clearing the flag stops the next resume from paying again; the first coroutine to
			// reach this point handles both buttons.
			if(PlayerPrefs.HasKey("fb1101") && rewardFacebook)
			{
				socialButtons[0].GetComponent<Collider>().enabled = false;
				socialButtons[0].GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("store61");
				UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store64");
				rewardFacebook = false;
			}

			if(PlayerPrefs.HasKey("twitter1101") && rewardTwitter)
			{
				socialButtons[1].GetComponent<Collider>().enabled = false;
				socialButtons[1].GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("store61");
				UIManager.instance.purchaseMessage[0].text = Localization.instance.Get("store65");
				rewardTwitter = false;
			}
			
			// Move the camera for the message's positions
			if(UIManager.instance.is1136x640 == true || UIManager.instance.is600x1024 == true || UIManager.instance.is1200x1920 == true
			|| UIManager.instance.is480x800 || UIManager.instance.is720x1280)
			{
				// Resolutions matching neither group leave the store camera where it is.
				IAP_Manager.instance.storeViewCam.localPosition = new Vector3(IAP_Manager.instance.storeViewCam.localPosition.x, 4398, IAP_Manager.instance.storeViewCam.localPosition.z);
			}else if(UIManager.instance.is1024x768 == true || UIManager.instance.is960x640 == true)
			{
				IAP_Manager.instance.storeViewCam.localPosition = new Vector3(IAP_Manager.instance.storeViewCam.localPosition.x, 4407, IAP_Manager.instance.storeViewCam.localPosition.z);
			}
			
			// Inform the player
			UIManager.instance.purchaseTitle[0].text = Localization.instance.Get("store63");
			
			// Turn the offer back off
			UIManager.instance.storeAssets[2].gameObject.SetActive(true);
			UIManager.instance.storeAssets[1].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Pays the video reward, turns audio back on, restores Time.timeScale to 1 and re-enables
	/// every social button collider.
	/// </summary>
	void CompleteRewardedVideoEvent(int reward)
	{
		// Reward, let's announce this
		StartCoroutine(RewardCoin(true));

		// Verify that the audio was on
		AudioSound.instance.GetComponent<AudioSource>().enabled = true;
		AudioMusic.instance.GetComponent<AudioSource>().enabled = true;
		AudioMusic.instance.GetComponent<AudioSource>().Play();
		
		// Turn the game play back on
		Time.timeScale = 1;

		foreach(Transform button in socialButtons)
		{
			button.GetComponent<Collider>().enabled = true;
		}
	}
}
