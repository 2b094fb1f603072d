using UnityEngine;
using System.Collections;

/// <summary>
/// Build index 2; slowed to 0.2, and PlayCutscene needs Awake to have set instance.
/// </summary>
public class Cutscene3 : MonoBehaviour {

    public static Cutscene3 instance;

    public Transform focalPoint;
    public Light pointLight;

    public GameObject nimus;

    void Awake()
    {
        instance = this;
    }

    public static void PlayCutscene()
    {
        Time.timeScale = 0.2f;

        // Nimus throw bomb animation
        instance.nimus.GetComponent<Animation>().Play("BombThrow");

        // Move camera in path
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("path", iTweenPath.GetPath("Camera"), "time", 8, "easeType", iTween.EaseType.spring));

        // Brighten light
        instance.StartCoroutine("FadeLight");
    }

    void LateUpdate()
    {
        // Look at bomb trigger
        Camera.main.transform.LookAt(focalPoint);
    }

    /// <summary>
    /// Lerp factor t*4*timeScale: at 0.2 it reaches 1 when t is 1.25 scaled seconds, then intensity
    /// stays 4 until the 8 s loop ends.
    /// </summary>
    public IEnumerator FadeLight()
    {
        // Increase intensity
        for (float t = 0.0f; t < 8.0f; t += Time.deltaTime)
        {
            // Increase intensity - relation to time scale
            pointLight.intensity = Mathf.Lerp(0.5f, 4.0f, t * 4.0f * Time.timeScale);

            yield return null;
        }
    }
}
