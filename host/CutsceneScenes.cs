// The cutscene-viewer build: scenes 0..6, each with the main camera, its Cutscene<N> with the
// links it reads, the paths it names and the four Cutscene_Play buttons.
using System;
using UnityEngine;
using static SceneKit;

static class CutsceneScenes
{
	/// <summary>
	/// Each entry pairs a scene name with a builder that runs only when the caller invokes it;
	/// names count from 1 ("Cutscene1" to "Cutscene7") while the index handed to BuildScene stays
	/// zero-based.
	/// </summary>
	public static (string, Action)[] Build()
	{
		var scenes = new (string, Action)[7];
		for (int i = 0; i < 7; i++)
		{
			// A fresh local per pass gives each lambda its own value; the for-loop variable i is
			// one variable shared by all passes, so capturing it would leave every builder seeing
			// 7 and matching no case of the switch.
			int index = i;
			scenes[i] = ("Cutscene" + (index + 1), () => BuildScene(index));
		}
		return scenes;
	}

	static void BuildScene(int index)
	{
		GameObject cam = Make("Main Camera", null, new Vector3(0, 5, -20), "MainCamera");
		cam.Add<Camera>();
		cam.Add<AudioListener>();
		Transform focal = Make("FocalPoint", null, new Vector3(0, 1, 10)).transform;
		GameObject player = Make("Player", null, new Vector3(0, 0, 0));
		GameObject dragon = Make("Dragon", null, new Vector3(-30, 20, 40));
		GameObject nimus = Make("Nimus", null, new Vector3(5, 0, 15));
		nimus.Clips(WrapMode.Once, "BombThrow");
		Light light = Make("PointLight", null, new Vector3(0, 4, 10)).Add<Light>();
		GameObject gnome = Make("ClockGnome", null, new Vector3(10, 0, 20));

		// Only this holder's component and the links set on it change with the index; every scene
		// builds the same camera, actors, light and paths, e.g. index 3 makes "Cutscene4" and
		// links just the dragon.
		GameObject holder = Make("Cutscene" + (index + 1));
		switch (index)
		{
			case 0:
				Cutscene1 c1 = holder.Add<Cutscene1>();
				c1.focalPoint = focal;
				c1.player = player;
				break;
			case 1: holder.Add<Cutscene2>(); break;
			case 2:
				Cutscene3 c3 = holder.Add<Cutscene3>();
				c3.focalPoint = focal;
				c3.pointLight = light;
				c3.nimus = nimus;
				break;
			case 3: holder.Add<Cutscene4>().dragon = dragon; break;
			case 4: holder.Add<Cutscene5>(); break;
			case 5: holder.Add<Cutscene6>().focalPoint = focal; break;
			case 6:
				Cutscene7 c7 = holder.Add<Cutscene7>();
				c7.focalPoint = focal;
				c7.clockGnome = gnome;
				break;
		}

		Path("Camera", null, new Vector3(0, 5, -20), new Vector3(10, 8, 0), new Vector3(0, 6, 25));
		Path("PlayerPath", null, new Vector3(0, 0, 0), new Vector3(0, 0, 20), new Vector3(5, 0, 40));
		Path("Dragon", null, new Vector3(-30, 20, 40), new Vector3(0, 25, 60), new Vector3(30, 20, 40));
		Path("Gnome", null, new Vector3(10, 0, 20), new Vector3(12, 0, 30), new Vector3(8, 0, 40));

		Transform ui = Make("UI Root").transform;
		string[] names = { "Play", "NextScene", "PreviousScene", "Restart" };
		string[] texts = { "Play", "Next", "Previous", "Restart" };
		GameObject[] buttons = new GameObject[4];
		for (int i = 0; i < 4; i++) buttons[i] = Button<Cutscene_Play>(names[i], ui, texts[i]);
		// This pass runs after all four buttons exist, so every Cutscene_Play ends up holding the
		// same four-element array in the order Play, NextScene, PreviousScene, Restart.
		foreach (GameObject b in buttons) b.GetComponent<Cutscene_Play>().buttons = buttons;
	}
}
