using UnityEngine;

/// <summary>
/// Plays the named stagger animation at quarter speed.
/// </summary>
public class StaggerSpeed : MonoBehaviour {

	void Start ()
    {
	    // Stagger back animation - slower
        GetComponent<Animation>()["NimusStaggerBack"].speed = 0.25f;
	}
}
