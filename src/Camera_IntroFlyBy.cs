using UnityEngine;
using System.Collections;

/// <summary>
/// Intro fly-by that a first tap can cut short; both paths must leave the menu UI in the same final
/// state.
/// </summary>
public class Camera_IntroFlyBy : MonoBehaviour {

    public DragonController dragon;

    private bool canEndIntro = true;
	
	void Start () {

        // Add collider for intro end touch press
		gameObject.AddComponent<BoxCollider>();

        // Trigger collider
		gameObject.GetComponent<Collider>().isTrigger = true;

		// Hides every main UI asset except indices 2 and 4, the two logo objects faded in later.
		foreach (GameObject g in UIManager.instance.mainUIAssets)
		{
			if (g != UIManager.instance.mainUIAssets[2] && g != UIManager.instance.mainUIAssets[4])
			{
				g.SetActive(false);
			}
		}

        // Make logos invisible
		UIManager.instance.mainUIAssets[2].GetComponent<UITexture>().enabled = false;
		UIManager.instance.mainUIAssets[4].GetComponent<UISprite>().enabled = false;

        // Start intro fly by coroutine
		StartCoroutine("Intro");
	}

	/// <summary>
	/// Timeline: 4 s glide, fire, 1 s later logos fade over 5 s, ending 10 s in, matching the 10 s
	/// camera path.
	/// </summary>
	IEnumerator Intro () {

        // Move camera along intro path in 10 seconds
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("CameraIntro"), "time", 10, "easeType", iTween.EaseType.spring));

        // Dragon glides around
		dragon.DragonIntro();

		yield return new WaitForSeconds(4.0f);

        // Dragon breathes fire
		dragon.StartCoroutine("Fire");

		yield return new WaitForSeconds(1.0f);

        // Make logo's visible
		UIManager.instance.mainUIAssets[2].GetComponent<UITexture>().enabled = true;
		UIManager.instance.mainUIAssets[4].GetComponent<UISprite>().enabled = true;

        // Fade in logos
        StartCoroutine("FadeIn");

		yield return new WaitForSeconds(5.0f);

        // Reset dragon to spawn point
		dragon.ResetPosition();

        // Enable tap screen label
		UIManager.instance.mainUIAssets[5].SetActive(true);

		// Removing the collider here and setting canEndIntro below stop a late tap from replaying
		// the end steps.
		Destroy(GetComponent<Collider>());

		// Index 3 is shown only when neither PlayerPrefs key exists; otherwise everything but
		// index 3 is activated.
		if (PlayerPrefs.HasKey("Sting") || PlayerPrefs.HasKey("Lioness"))
		{
			foreach (GameObject g in UIManager.instance.mainUIAssets)
			{
				if (g != UIManager.instance.mainUIAssets[3])
				{
					g.SetActive(true);
				}
			}
		}
		// stingLabel

		if (!PlayerPrefs.HasKey("Sting") && !PlayerPrefs.HasKey("Lioness"))
		{
			UIManager.instance.mainUIAssets[3].SetActive(true);
		}

		// Far clip 55 is set on both the timed end and the skip path; keep them equal.
		Camera.main.farClipPlane = 55;

        // Stop intro
        canEndIntro = false;

        // Submit challenge - watch trailer
        GameCenterAchievements.instance.SubmitAchievements();
	}

	/// <summary>
	/// A skip tap only counts while canEndIntro is true; the timed end clears it too.
	/// </summary>
	void LateUpdate () {

		if (Player_Controller.instance != null)
		{
            // Look at player
			transform.LookAt(Player_Controller.instance.transform);
		}

        // End cutscene if player presses screen initially
		if (Input.GetMouseButtonDown(0) && canEndIntro)
		{

            // Stop playing coroutines
			StopCoroutine("Intro");
			StopCoroutine("FadeIn");

            // Stop playing main intro path
			iTween.Stop(this.gameObject);

			// Snaps to a fixed end pose because iTween.Stop leaves the camera wherever the path
			// was.
			this.gameObject.transform.position = new Vector3(0.0f, 7.634f, -60.77f);

            // Stop intro collider
			Destroy(this.GetComponent<Collider>());

			if (!PlayerPrefs.HasKey("Sting") && !PlayerPrefs.HasKey("Lioness"))
			{
				UIManager.instance.mainUIAssets[3].SetActive(true);
				// stingLabel
			}
			else if (PlayerPrefs.HasKey("Sting") || PlayerPrefs.HasKey("Lioness"))
			{
				foreach (GameObject g in UIManager.instance.mainUIAssets)
				{
					if (g != UIManager.instance.mainUIAssets[3])
					{
						g.SetActive(true);
					}
				}
			}

			Camera.main.farClipPlane = 55;		

            dragon.ResetPosition();

            // Make logos visible
			UIManager.instance.mainUIAssets[2].GetComponent<UITexture>().enabled = true;
			// Colour is forced to white since FadeIn, stopped above, may be mid-fade or not
			// started.
			UIManager.instance.mainUIAssets[2].GetComponent<UITexture>().color = Color.white;

			UIManager.instance.mainUIAssets[4].GetComponent<UISprite>().enabled = true;
			UIManager.instance.mainUIAssets[4].GetComponent<UISprite>().color = Color.white;

			UIManager.instance.mainUIAssets[5].SetActive(true);

			// Submit - challenge - complete trailer
			GameCenterAchievements.instance.SubmitAchievements();

            // End intro
            canEndIntro = false;
		}
	}

    /// <summary>
    /// Linear fade from clear to white over 5 s of scaled time; final assignment covers the last
    /// partial frame.
    /// </summary>
    IEnumerator FadeIn()
    {
        Color logoStartColor = Color.clear;
        Color logoEndColor = Color.white;

        for (float t = 0.0f; t < 5.0f; t += Time.deltaTime)
        {
            UIManager.instance.mainUIAssets[2].GetComponent<UITexture>().color = Color.Lerp(logoStartColor, logoEndColor, t / 5.0f);
            UIManager.instance.mainUIAssets[4].GetComponent<UISprite>().color = Color.Lerp(logoStartColor, logoEndColor, t / 5.0f);
            yield return null;
        }

        UIManager.instance.mainUIAssets[2].GetComponent<UITexture>().color = logoEndColor;
        UIManager.instance.mainUIAssets[4].GetComponent<UISprite>().color = logoEndColor;
    }
}
