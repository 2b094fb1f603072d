/*
 * Deactivates this trigger's parent piece some time after a Player-tagged collider enters, with
 * the delay set by the player's state. When that piece goes inactive while Nimus is on it, Nimus
 * is reset.
 */
using UnityEngine;
using System.Collections;

public class DeactivateTrigger : MonoBehaviour {
    public GameObject nimus;
    public float rate = 1.0f;

    /// <summary>
    /// With rate 1: a non-Idle player waits 1 s, then deactivates if now Running, else waits 6 s
    /// more; Idle waits 5 s.
    /// </summary>
    IEnumerator OnTriggerEnter(Collider collider) {

        if (collider.tag == "Player") {

            if (Player_Controller.instance.state != "Idle") {

                yield return new WaitForSeconds(rate);

                if (Player_Controller.instance.state == "Running") {

					this.transform.parent.gameObject.SetActive(false);
                
				} else {

                    yield return new WaitForSeconds(rate * 6);

                    this.transform.parent.gameObject.SetActive(false);
                }

            } else if (Player_Controller.instance.state == "Idle") {

                yield return new WaitForSeconds(rate * 5);

                this.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    void OnDisable() {
        if (nimus != null && nimus.GetComponent<Nimus_Controller>().current_piece == this.transform.parent.GetComponent<PiecePrefab>()) {
            nimus.GetComponent<NimusReset>().Reset();
        }
    }

}
