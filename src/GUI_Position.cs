/*
 * A Unity component holding a camera transform and static string-to-int lookup tables.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_Position : MonoBehaviour
{

    /// <summary>
    /// Public, so Unity serializes it and it can be assigned in the Inspector.
    /// </summary>
    public Transform viewCam;

    /// <summary>
    /// Static, so these tables are shared by every instance of the component.
    /// </summary>
    private static Dictionary<string, int> gl;
    private static Dictionary<string, int> gm;
    private static Dictionary<string, int> gn;
    private static Dictionary<string, int> gp;
    private static Dictionary<string, int> gq;
    private static Dictionary<string, int> gr;
    private static Dictionary<string, int> gs;

    private static Dictionary<string, int> gt;
}
