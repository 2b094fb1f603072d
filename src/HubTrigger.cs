/*
 * Runs a three-step hub sequence, with each instance told apart by its object name. HubTrigger0
 * switches to the third camera and plays a laugh. HubTrigger1 enters the "Hub" state and places
 * Nimus. HubTrigger2 returns to running and starts the boss battle. During the hub, HubTrigger1
 * keeps its camera aimed at the player while easing it toward a waypoint. The cameras array needs
 * at least three entries.
 */
using UnityEngine;

public class HubTrigger : MonoBehaviour {
    private Transform player;

    public Camera[] cameras;
    public Transform cameraWaypoint;

    private float t;

    Vector3 camPos;
    /// <summary>
    /// Saves the second camera's starting local position so OnEnable can put it back each time the
    /// hub is reused.
    /// </summary>
    void Awake () {
        player = GameObject.FindWithTag ("Player").transform;
        camPos = cameras[1].transform.localPosition;
    }

    void OnEnable (){

        if (this.gameObject.name == "HubTrigger1") {
            cameras[1].enabled = false;
            cameras[2].enabled = false;

            t = 0;
            cameras[1].transform.localPosition = camPos;
            
        }
        
    }

    void OnTriggerEnter (Collider collider) {

        if (collider.tag == "Player") {

            if (this.gameObject.name == "HubTrigger0") {
                cameras[0].enabled = false;
                cameras[2].enabled = true;

                AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.nimusLaugh);

            } else if (this.gameObject.name == "HubTrigger1") {

                Player_Controller.instance.state = "Hub";

                cameras[2].enabled = false;
                cameras[1].enabled = true;

                t = 0;

                // Nimus is placed two units above the revive point of the player's current piece
                // and turned to face that piece's end node.
                NimusBattleManager.instance.nimus.transform.position = Player_Controller.instance.current_piece.nimusRevivePoint.position + new Vector3(0, 2, 0);
                NimusBattleManager.instance.nimus.GetComponent<Nimus_Controller>().node = 15;
                NimusBattleManager.instance.nimus.transform.LookAt(Player_Controller.instance.current_piece.EndNode.transform);

                
            } else if (this.gameObject.name == "HubTrigger2") {

                Player_Controller.instance.state = "Running";

                NimusBattleManager.instance.nimus.GetComponent<Nimus_Controller>().bossFight = true;

                cameras[0].enabled = true;
                cameras[1].enabled = false;

                Physics.IgnoreLayerCollision(9, 14, true);
                Physics.IgnoreLayerCollision(9, 10, false);

                NimusBattleManager.instance.nimus.GetComponent<Nimus_Controller>().state = "Running";
                NimusBattleManager.instance.StartCoroutine("InitiateBattle");

            }

        }

    }

    void LateUpdate () {

        if (this.gameObject.name == "HubTrigger1" && Player_Controller.instance.state == "Hub") {

            cameras[1].transform.LookAt(player);

            t += Time.deltaTime;

            // Lerping by deltaTime moves the camera that fraction of the remaining distance each
            // frame, about 1/60 at 60 fps, so it slows as it nears; after 5 s in the hub it stops
            // moving.
            if (t < 5) {
                cameras[1].transform.position = Vector3.Lerp(cameras[1].transform.position, cameraWaypoint.position, Time.deltaTime);

            }

        }

    }


}
