using UnityEngine;

/// <summary>
/// Build index 5; LateUpdate aims the camera at focalPoint, overriding path rotation.
/// </summary>
public class Cutscene6 : MonoBehaviour {

    public Transform focalPoint;

    public static void PlayCutscene()
    {
        // Move camera in path
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("path", iTweenPath.GetPath("Camera"), "time", 10, "easeType", iTween.EaseType.spring));
    }

    void LateUpdate()
    {
        // Look at focal point
        Camera.main.transform.LookAt(focalPoint);
    }
}
