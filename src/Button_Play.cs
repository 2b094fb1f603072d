/*
 * Any button not named Button_NewGame resets and starts the game directly. That one instead opens
 * character selection.
 */
using UnityEngine;

public class Button_Play : MonoBehaviour {

    public GameObject gameUI;
    public GameObject[] mainButtons;

    private void OnClick() {
        if(gameObject.name != "Button_NewGame") {
            GameManager.instance.ResetGame();
            GameManager.instance.StartCoroutine("FadeLogo");
            gameUI.SetActive(true);

            foreach(GameObject go in mainButtons) {
                go.SetActive(false);
            }

        } else {
            UIManager.instance.StartCoroutine("ChooseCharacter");
            UIManager.instance.DisableMainUI();

        }
    }
}
