using UnityEngine;

public class GameCenterAchievements : MonoBehaviour
{
	public static GameCenterAchievements instance;

	// Each PlayerPrefs key the game writes for an achievement; the key is also its id.
	static string[] achievements = {
		"Achievement_noHit100k", "Achievement_noHit500k", "Achievement_noHit1000k",
		"KillNimus", "NimusKing", "SwampRun", "SwampKing", "ClockRun", "ClockKing",
		"FactoryRun", "FactoryKing", "EpicRunner"
	};

	void Awake()
	{
		instance = this;
	}

	public void SubmitAchievements()
	{
		foreach (string id in achievements)
		{
			if (PlayerPrefs.HasKey(id))
			{
				Social.ReportProgress(id, 100.0, success => { });
			}
		}
	}
}
