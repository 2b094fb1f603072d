/*
 * Offers the player a paid revive with a five-second countdown. Enabling it hides the pause
 * buttons, starts the slider draining and shows a gem price that grows with the death count. A
 * click spends the gems and revives, or goes to game over when the gems are short. Once the slider
 * empties, the music fades and game over is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Button_GemRevive : MonoBehaviour {

    public UISlider gemSlider;
    public UILabel gemLabel;

    private void OnEnable() {

        foreach(GameObject go in UIManager.instance.pauseButtons) {
            go.SetActive(false);
        }

        StartCoroutine("DrainSlider");

        // Prices by death count: 1→2, 2→3, 3→5, 4→10, 5→15, 6→20, 7 or more→30. These must match
        // the amounts charged in OnClick. A death count below 1 leaves the label unchanged.
        if(Player_Life.instance.deathCount >= 7)
            gemLabel.text = "x30";

        else {
            switch(Player_Life.instance.deathCount) {
                case 1: gemLabel.text = "x2"; break;
                case 2: gemLabel.text = "x3"; break;
                case 3: gemLabel.text = "x5"; break;
                case 4: gemLabel.text = "x10"; break;
                case 5: gemLabel.text = "x15"; break;
                case 6: gemLabel.text = "x20"; break;
            }
        }
    }

    private IEnumerator DrainSlider() {
        gemSlider.sliderValue = 1f;

        // The bar falls linearly from 1 to 0 over five seconds; at 2.5 s it reads 0.5.
        for(float t = 0; t < 5f; t += Time.deltaTime) {
            gemSlider.sliderValue = Mathf.Lerp(1f, 0f, t/5f);
            yield return null;
        }
        // Set to exactly zero, so the equality test in Update is met.
        gemSlider.sliderValue = 0f;
    }

    private void OnClick() {

        // With a death count below 1, no branch applies and the click does nothing.
        if(Player_Life.instance.deathCount >= 7) {
            if(CoinManager.instance.gemCount >= 30) {
                CoinManager.instance.gemCount -= 30;
                Revive();
            }
            else
                Die();
        }

		else { 
	        switch(Player_Life.instance.deathCount) {
	            case 1:
	                if(CoinManager.instance.gemCount >= 2){
                        CoinManager.instance.gemCount -= 2;
	                	Revive();
	                }
	            	else
	            		Die();
	            	break;
	           	case 2:
	                if(CoinManager.instance.gemCount >= 3) {
                        CoinManager.instance.gemCount -= 3;
	                	Revive();
	                }
	            	else
	            		Die();
	            	break;
	            case 3:
	                if(CoinManager.instance.gemCount >= 5) {
                        CoinManager.instance.gemCount -= 5;
	                	Revive();
	                }
	            	else
	            		Die();
	            	break;
	            case 4:
	                if(CoinManager.instance.gemCount >= 10) {
                        CoinManager.instance.gemCount -= 10;
	                	Revive();
	                }
	            	else
	            		Die();
	            	break;
	            case 5:
	                if(CoinManager.instance.gemCount >= 15) {
                        CoinManager.instance.gemCount -= 15;
	                	Revive();
	                }
	            	else
	            		Die();
	            	break;
	            case 6:
	                if(CoinManager.instance.gemCount >= 20) {
                        CoinManager.instance.gemCount -= 20;
	                	Revive();
	                }
	            	else
	            		Die();
	            	break;
	        }
        }
    }

    private void Revive() {
        // Saves the reduced gem count, so the spent gems stay spent.
        PlayerPrefs.SetInt("GemTotal", CoinManager.instance.gemCount);
    	GameManager.instance.StartCoroutine("RevivePlayer");
    }

    private void Die() {
        // Failing to pay sets canGetGem on the UI manager before the game-over screen is shown.
        UIManager.instance.canGetGem = true;
        UIManager.instance.EnableGameOverUI();
    }

    private void Update() {

        // This exact equality holds only after DrainSlider's final assignment.
        if(gemSlider.sliderValue == 0) {
            AudioMusic.instance.StartCoroutine("FadeMusic");
            GameManager.instance.StartCoroutine("ShowGameOverUI");
        }
    }
}
