/*
 * Sets a laser's visibility and its collision with the player each time the laser is enabled,
 * based on whether the Nimus boss fight is on and on its hit count.
 */
using UnityEngine;

public class Laser : MonoBehaviour
{
    private bool pingPong;
    private Vector3 startPos;

    void Awake()
    {
        startPos = transform.localPosition;
    }

    void OnEnable()
    {
        Renderer[] rends = GetComponentsInChildren<Renderer>();

        // Does nothing if either singleton is missing, and leaves the laser as it was.
        if (NimusBattleManager.instance != null && Player_Controller.instance != null)
        {
            if (NimusBattleManager.instance.nimus.GetComponent<Nimus_Controller>().bossFight)
            {
                // A hit count of 0 hides the laser and lets the player pass through it. 1 shows
                // it, makes it collide and starts the ping-pong motion. 2 hides it and leaves
                // collision unchanged. Any other count changes nothing.
                switch (NimusBattleManager.instance.hitCount)
                {
                    case 0:
                        if (GetComponent<Collider>().enabled && Player_Controller.instance.GetComponent<Collider>().enabled)
                        {
                            Physics.IgnoreCollision(GetComponent<Collider>(), Player_Controller.instance.GetComponent<Collider>(), true);
                        }

                        GetComponent<Renderer>().enabled = false;

                        foreach (Renderer rend in rends)
                        {
                            rend.enabled = false;
                        }

                        break;
                    case 1:
                        transform.localPosition = startPos;
                        pingPong = true;

                        if (GetComponent<Collider>().enabled && Player_Controller.instance.GetComponent<Collider>().enabled)
                        {
                            Physics.IgnoreCollision(GetComponent<Collider>(), Player_Controller.instance.GetComponent<Collider>(), false);
                        }

                        GetComponent<Renderer>().enabled = true;

                        foreach (Renderer rend in rends)
                        {
                            rend.enabled = true;
                        }

                        break;
                    case 2:
                        gameObject.GetComponent<Renderer>().enabled = false;

                        foreach (Renderer rend in rends)
                        {
                            rend.enabled = false;
                        }

                        break;
                }
            }
            else
            {
                if (GetComponent<Collider>().enabled && Player_Controller.instance.GetComponent<Collider>().enabled)
                {
                    Physics.IgnoreCollision(GetComponent<Collider>(), Player_Controller.instance.GetComponent<Collider>(), true);
                }

                GetComponent<Renderer>().enabled = false;

                foreach (Renderer rend in rends)
                {
                    rend.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Restores the start position and stops the motion, so only a later hit count of 1 starts it
    /// again.
    /// </summary>
    void OnDisable()
    {
        transform.localPosition = startPos;
        pingPong = false;
    }

    void Update()
    {
        // Requests the default animation each frame while pingPong is set.
        if (pingPong)
        {
            GetComponent<Animation>().Play();
        }
    }
}
