/*
 * Whenever enabled, re-enables its own collider if present and turns collisions between it and the
 * player's collider back on.
 */
using UnityEngine;

public class DeathObstacle : MonoBehaviour {
	public DeathObstacleType dot;
	void OnEnable(){
        if(this.GetComponent<Collider>() != null){
            this.GetComponent<Collider>().enabled = true;
        }        

		if(Player_Controller.instance != null){
            Physics.IgnoreCollision(this.GetComponent<Collider>(), Player_Controller.instance.GetComponent<Collider>(), false);
        }        
    }
}
