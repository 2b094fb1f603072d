/*
 * Trigger volumes used in the Nimus boss fight. A normal volume lets the player hit Nimus and
 * builds up Nimus's reset timer while the player is inside. The one named "PassTrigger" only marks
 * that Nimus is no longer in front of the player.
 */
using UnityEngine;

public class NimusSpeedTrigger : MonoBehaviour
{
    private Collider player;
    public GameObject nimusParent;
    private Nimus_Controller nimusController;
    public GameObject target;

    void Awake()
    {
        // Finds the player's collider once by tag, so each trigger callback can react to the
        // player alone.
        player = GameObject.FindWithTag("Player").GetComponent<Collider>();
        nimusController = nimusParent.GetComponent<Nimus_Controller>();
    }

    void OnEnable()
    {
        target.SetActive(false);
    }

	void OnTriggerEnter(Collider collider)
    {
        if (nimusController.bossFight && collider == player)
        {
            if (gameObject.name != "PassTrigger")
            {
                nimusController.speedTrigger = true;
                target.SetActive(true);
                // While the player is inside, the volume's depth grows from 2.5 to 10, and
                // OnTriggerExit puts it back to 2.5.
                transform.localScale = new Vector3(7, 10, 10);
                Player_Controller.instance.canHitNimus = true;
            }
            else
            {
                nimusController.inFrontOfPlayer = false;
            }
        }
    }

    void OnTriggerStay(Collider collider)
    {
        if (nimusController.bossFight && collider == player && gameObject.name != "PassTrigger")
        {
            // The timer grows by the frame time for each frame the player stays inside, and it
            // goes back to zero on exit.
            nimusController.nimusResetTimer += Time.deltaTime;
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (nimusController.bossFight && collider == player && gameObject.name != "PassTrigger")
        {
            transform.localScale = new Vector3(7, 10, 2.5f);
            nimusController.nimusResetTimer = 0;
            nimusController.speedTrigger = false;
            Player_Controller.instance.canHitNimus = false;
            target.SetActive(false);
        }
    }
}
