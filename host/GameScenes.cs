// The game's build: scene 0 the story (language choice and slideshow), scene 1 the game.
using System;
using UnityEngine;
using static SceneKit;

static class GameScenes
{
	/// <summary>
	/// Array position is the scene index. The Game builder makes the world first and hands the
	/// result to GameUI.Build, which links labels, sliders and cameras into the managers the world
	/// created.
	/// </summary>
	public static (string, Action)[] Build() => new (string, Action)[]
	{
		("Story", BuildStory),
		("Game", () => GameUI.Build(GameWorld.Build())),
	};

	/// <summary>
	/// Shared with GameUI, which builds a second language panel from the same names in the same
	/// order.
	/// </summary>
	public static readonly string[] languageButtons =
	{
		"Button_ChinaS", "Button_ChinaT_HongKong", "Button_ChinaT_Taiwan", "Button_Japan", "Button_Mexico",
		"Button_Spain", "Button_USA", "Button_France", "Button_Germany", "Button_Italy",
	};

	static void BuildStory()
	{
		GameObject cam = Make("Main Camera", null, new Vector3(0, 0, -10), "MainCamera");
		cam.Add<Camera>();
		Make("Localization").Add<Localization>();

		GameObject introGO = Make("IntroManager");
		introGO.Add<AudioSource>();
		IntroManager intro = introGO.Add<IntroManager>();
		Transform ui = Make("UI Root").transform;

		// panels[0]: the language choice, shown on first start only
		GameObject languagePanel = Make("LanguagePanel", ui).Inactive();
		foreach (string name in languageButtons) Button<Button_SubMenu>(name, languagePanel.transform);

		// panels[1]: the story slideshow
		GameObject storyPanel = Make("StoryPanel", ui).Inactive();
		intro.storyBG = Make("StoryBG", storyPanel.transform).transform;
		intro.imageFrame = Make("ImageFrame", storyPanel.transform).transform;
		intro.textureImage = Make("Image", intro.imageFrame).Add<UITexture>();
		intro.story = Label("Story", storyPanel.transform);
		GameObject cont = Button<Button_SubMenu>("Button_ContinueCutscene", storyPanel.transform);
		// GetChild(1) needs the button made by Button to have at least two children; the second
		// one is taken as the continue label.
		intro.continueLabel = cont.transform.GetChild(1);
		intro.loading = Label("Loading", ui);
		// Entries must stay in the order the panel comments above give.
		intro.panels = new[] { languagePanel, storyPanel };
	}
}
