/*
 * Plays the first cutscene: PlayCutscene flies the main camera along the "Camera" path over 8 s
 * and the player along "PlayerPath" over 10 s.
 */
using UnityEngine;

public class Cutscene1 : MonoBehaviour {

    public static Cutscene1 instance;

    public Transform focalPoint;
    public GameObject player;

    void Awake()
    {
        instance = this;
    }

    public void PlayCutscene()
    {
        // Move camera in path
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("path", iTweenPath.GetPath("Camera"), "time", 8, "easeType", iTween.EaseType.spring));

        // Move player in path
        iTween.MoveTo(player, iTween.Hash("path", iTweenPath.GetPath("PlayerPath"), "time", 10, "easeType", iTween.EaseType.spring));
    }

    /// <summary>
    /// Runs every frame, even before PlayCutscene, so the camera faces focalPoint from the start.
    /// </summary>
    void LateUpdate()
    {
        // Look at focal point
        Camera.main.transform.LookAt(focalPoint);
    }
}
