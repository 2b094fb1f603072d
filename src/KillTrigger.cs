/*
 * Re-enables its own collider, when it has one, every time it is enabled.
 */
using UnityEngine;

public class KillTrigger : MonoBehaviour {
    public Collider deathTrigger;
	void OnEnable()
    {
        if(this.GetComponent<Collider>() != null){
            this.GetComponent<Collider>().enabled = true;
        }        
    }
}
