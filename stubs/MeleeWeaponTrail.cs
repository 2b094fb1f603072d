// Stand-in for the melee weapon trail plug-in: holds the trail colours and whether it emits.
// Draws nothing.
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour
{
	public Color[] _colors = { Color.white };
	public bool Emit;
}
