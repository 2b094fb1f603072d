/*
 * At Start, if UIManager's is1136x640 flag is true, sets local x to -5 and y to 4, keeping z.
 */
using UnityEngine;

public class OrbPosition : MonoBehaviour {

	// Use this for initialization
	void Start () {
	if (UIManager.instance.is1136x640)
			{
			transform.localPosition = new Vector3(-5f,4.0f,transform.localPosition.z);
			}
	}
	

}
