/*
 * Drives the cutscene menu buttons, where each button's GameObject name picks its click action.
 * "Play" hides the buttons, starts the cutscene matching the scene's build index after 1 s, and
 * after 15 real-time seconds restores normal speed and shows the buttons again. The other names
 * reset the time scale and load the current, next or previous scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Cutscene_Play : MonoBehaviour {

    public GameObject[] buttons;
	
	/// <summary>
	/// Names other than the four below make a click do nothing.
	/// </summary>
	void OnClick ()
    {
	    if (gameObject.name == "Play")
        {
            // Start coroutines - wait, play
            StartCoroutine("Wait");
            // Both run side by side; Wait counts real time, so a slowed time scale set by a
            // cutscene cannot stretch the 15 s before the buttons return.
            StartCoroutine("Play");
        }
        else if (gameObject.name == "Restart")
        {
            // Restart cutscene
            Time.timeScale = 1.0f;
            // The time scale is reset first because cutscenes such as Cutscene2 leave it below 1,
            // and it carries into the loaded scene.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        else if (gameObject.name == "NextScene")
        {
            // Cutscene next
            Time.timeScale = 1.0f;
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        else if (gameObject.name == "PreviousScene")
        {
            // Cutscene previous
            Time.timeScale = 1.0f;
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        }
	}

    IEnumerator Play()
    {
        foreach (GameObject button in buttons)
        {
            if (button != null)
            {
                // Deactivate buttons
                button.transform.GetChild(0).GetComponent<UISprite>().enabled = false;
                // Disabling the sprite and blanking the label hides the button without
                // deactivating its object.
                button.transform.GetChild(1).GetComponent<UILabel>().text = null;
            }
        }

        yield return new WaitForSeconds(1.0f);

        // Play each cutscene
        switch (SceneManager.GetActiveScene().buildIndex)
        {
            // Build index 0 plays Cutscene1, 1 plays Cutscene2, and so on up to 6; any other index
            // plays nothing.
            case 0:
                Cutscene1.instance.PlayCutscene();
                break;

            case 1:
                Cutscene2.PlayCutscene();
                break;

            case 2:
                Cutscene3.PlayCutscene();
                break;

            case 3:
                Cutscene4.instance.PlayCutscene();
                break;

            case 4:
                Cutscene5.PlayCutscene();
                break;

            case 5:
                Cutscene6.PlayCutscene();
                break;

            case 6:
                Cutscene7.PlayCutscene();
                break;

            default:
                break;
        }
    }

    IEnumerator Wait()
    {
        float start = Time.realtimeSinceStartup;

        // Time based on Real Time, not scaled
        while (Time.realtimeSinceStartup < start + 15.0f)
        {
            yield return null;
        }

        // Activate buttons
        ActivateButtons();
    }

    void ActivateButtons()
    {
        // Normal speed
        Time.timeScale = 1.0f;

        foreach (GameObject button in buttons)
        {
            if (button != null)
            {
                // Activate buttons
                button.transform.GetChild(0).GetComponent<UISprite>().enabled = true;
            }
        }

        // Assign button text to new buttons
        buttons[0].transform.GetChild(1).GetComponent<UILabel>().text = "Play";
        // Labels assume buttons holds at least four entries in the order Play, Next, Previous,
        // Restart.
        buttons[1].transform.GetChild(1).GetComponent<UILabel>().text = "Next";
        buttons[2].transform.GetChild(1).GetComponent<UILabel>().text = "Previous";
        buttons[3].transform.GetChild(1).GetComponent<UILabel>().text = "Restart";
    }
}
