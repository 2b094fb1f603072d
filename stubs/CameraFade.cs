// Stand-in for the CameraFade plug-in: holds a screen overlay colour and fades it to a target
// colour over the given scaled seconds. Draws nothing.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	static CameraFade mInstance;
	public Color currentScreenOverlayColor = new Color(0, 0, 0, 0);
	Color startColor, targetColor;
	float fadeDuration, fadeTime;

	public static CameraFade instance
	{
		get
		{
			if (mInstance == null) mInstance = new GameObject("CameraFade").AddComponent<CameraFade>();
			return mInstance;
		}
	}

	public void SetScreenOverlayColor(Color newScreenOverlayColor)
	{
		currentScreenOverlayColor = newScreenOverlayColor;
		targetColor = newScreenOverlayColor;
		fadeDuration = 0;
	}

	public void StartFade(Color newScreenOverlayColor, float duration)
	{
		startColor = currentScreenOverlayColor;
		targetColor = newScreenOverlayColor;
		fadeDuration = duration;
		fadeTime = 0;
		if (duration <= 0) currentScreenOverlayColor = newScreenOverlayColor;
	}

	void Update()
	{
		if (fadeDuration <= 0) return;
		fadeTime += Time.deltaTime;
		currentScreenOverlayColor = Color.Lerp(startColor, targetColor, fadeTime / fadeDuration);
		if (fadeTime >= fadeDuration) fadeDuration = 0;
	}
}
