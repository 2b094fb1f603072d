/*
 * Plays the cutscene viewer through the test host and checks it from the outside. While a cutscene
 * plays, the camera leaves its start pose and the buttons' labels are empty. Once it ends, all
 * four labels, normal time scale and an empty error log return. The Previous and Next buttons then
 * step between scenes by build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CutsceneViewerTests
{
	/// <summary>
	/// Reads the text of the UILabel on the button's second child; during playback the NextScene
	/// label gives null.
	/// </summary>
	static string ButtonLabel(string button) => GameObject.Find(button).transform.GetChild(1).GetComponent<UILabel>().text;

	[Fact]
	public void PlayRunsTheCutsceneAndBringsTheButtonsBack()
	{
		TestHost host = new TestHost("cutscenes");
		Assert.Contains("camera: (0.0, 5.0, -20.0)\n", host.Screen());
		host.Type("click Play", "wait 2");
		Assert.Null(ButtonLabel("NextScene"));
		Assert.DoesNotContain("camera: (0.0, 5.0, -20.0)\n", host.Screen());
		host.Type("wait 14");
		Assert.Equal(new[] { "Play", "Next", "Previous", "Restart" },
			new[] { ButtonLabel("Play"), ButtonLabel("NextScene"), ButtonLabel("PreviousScene"), ButtonLabel("Restart") });
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(EngineLoop.errors);

		host.Type("click PreviousScene");
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.Contains("build index: -1", host.output.ToString());
		host.Type("click NextScene");
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Assert.NotNull(GameObject.Find("Cutscene2"));
	}
}
