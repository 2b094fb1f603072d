// Scene 1's interface: UIManager with every panel and array it holds, every button the scripts
// switch on, and the managers' labels and sliders.
using UnityEngine;
using static SceneKit;

static class GameUI
{
	public static void Build(World w)
	{
	}
}
