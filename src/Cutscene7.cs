/*
 * Seventh cutscene: PlayCutscene flies the camera along "Camera" for 10 s and the clock gnome
 * along "Gnome" for 7 s, while LateUpdate keeps the camera facing focalPoint.
 */
using UnityEngine;

public class Cutscene7 : MonoBehaviour {

    public static Cutscene7 instance;

    public Transform focalPoint;
    public GameObject clockGnome;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Static, so it reaches the gnome through instance, which Awake must have set first.
    /// </summary>
    public static void PlayCutscene()
    {
        // Move camera in path
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("path", iTweenPath.GetPath("Camera"), "time", 10, "easeType", iTween.EaseType.spring));

        // Move clock gnome in path
        iTween.MoveTo(instance.clockGnome, iTween.Hash("path", iTweenPath.GetPath("Gnome"), "time", 7, "orienttopath", true, "lookTime", 2.0, "easeType", iTween.EaseType.spring));
    }

    void LateUpdate()
    {
        // Look at focal point
        Camera.main.transform.LookAt(focalPoint);
    }
}
