/*
 * Flies the main camera along the "Camera" path over 8 s.
 */
using UnityEngine;

public class Cutscene2 : MonoBehaviour {

    public static void PlayCutscene()
    {
        // Time stays at quarter speed until Cutscene_Play sets it back to 1.
        Time.timeScale = 0.25f;

        // Move camera in path
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("path", iTweenPath.GetPath("Camera"), "time", 8, "easeType", iTween.EaseType.spring));
    }
}
