/*
 * Holds state names and a running speed with defaults, and has no behaviour.
 */
using UnityEngine;

public class StateChanger : MonoBehaviour 
{
	public bool ChangeRunningSpeed;
	public string state = "Idle";
	public string sub_state = "Idle";			
	public float running_speed = 30;
}
