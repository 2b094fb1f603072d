/*
 * Keeps the first instance across scene loads; every later instance destroys itself.
 */
using UnityEngine;


public class DontDestroy : MonoBehaviour {
	
	private static bool created = false;

	void Awake () {
		if (!created ) {
				Object.DontDestroyOnLoad(this.gameObject);
				created = true;        
		}else{
				Destroy(this.gameObject);
		}
	}
	

}
