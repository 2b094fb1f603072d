using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine.SceneManagement;

public class Localization : MonoBehaviour
{
	public static Localization instance;
	public string currentLanguage;
	public UISprite languageIcon;

	string[] languages;
	Dictionary<string, string[]> strings = new Dictionary<string, string[]>();
	// The saved language's flag, as the language buttons in Button_SubMenu set it.
	static Dictionary<string, string> icons = new Dictionary<string, string>
	{
		{ "Chinese", "china_square_icon_64" }, { "HongKong", "hong_kong_square_icon_64" }, { "Taiwan", "republic_of_china_square_icon_64" },
		{ "Japanese", "japan_square_icon_64" }, { "Mexico", "mexico_square_icon_64" }, { "Spanish", "spain_square_icon_64" },
		{ "English", "united_states_of_america_square_icon_64" }, { "French", "france_square_icon_64" },
		{ "German", "germany_square_icon_64" }, { "Italian", "italy_square_icon_64" },
	};

	/// <summary>
	/// Resources/Localization.csv: a KEY column, then one column per language as named in the
	/// header.
	/// </summary>
	void Awake()
	{
		instance = this;
		currentLanguage = PlayerPrefs.GetString("Language", "English");

		TextAsset asset = Resources.Load("Localization") as TextAsset;
		List<string[]> rows = ParseCsv(asset.text);
		languages = rows[0];
		for (int i = 1; i < rows.Count; i++)
		{
			strings[rows[i][0]] = rows[i];
		}
	}

	// With a language already saved there is no language panel, so the story starts from here.
	void Start()
	{
		if (PlayerPrefs.HasKey("Language"))
		{
			StartCoroutine("LoadFont", currentLanguage);
		}

		if (SceneManager.GetActiveScene().buildIndex == 1)
		{
			languageIcon.spriteName = icons[currentLanguage];
		}
	}

	// A missing key answers the key.
	public string Get(string key)
	{
		string[] row;
		if (!strings.TryGetValue(key, out row))
		{
			return key;
		}
		return row[System.Array.IndexOf(languages, currentLanguage)];
	}

	public IEnumerator LoadFont(string language)
	{
		Resources.Load("Fonts/" + language);
		// Lets the language panel finish closing first.
		yield return new WaitForSeconds(0.5f);

		if (SceneManager.GetActiveScene().buildIndex != 1 && IntroManager.instance != null)
		{
			IntroManager.instance.StartCoroutine("BeginCutscene");
		}
	}

	// Commas split cells, but not inside a quoted cell; the file ends with a line break.
	static List<string[]> ParseCsv(string text)
	{
		List<string[]> rows = new List<string[]>();
		foreach (string line in text.TrimEnd('\n').Split('\n'))
		{
			List<string> cells = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			foreach (char c in line)
			{
				if (c == '"')
				{
					quoted = !quoted;
				}
				else if (c == ',' && !quoted)
				{
					cells.Add(cell.ToString());
					cell.Length = 0;
				}
				else
				{
					cell.Append(c);
				}
			}
			cells.Add(cell.ToString());
			rows.Add(cells.ToArray());
		}
		return rows;
	}
}
