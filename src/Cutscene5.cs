/*
 * Flies the main camera along the "Camera" path over 16 s, turning it to face along the path.
 */
using UnityEngine;

public class Cutscene5 : MonoBehaviour {

    public static void PlayCutscene()
    {
        // Move camera in path - camera
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("path", iTweenPath.GetPath("Camera"), "time", 16, "orienttopath", true, "lookTime", 2.0, "easeType", iTween.EaseType.spring));
    }
}
