/*
 * Places and starts a Nimus character when this trigger is enabled, then plays its intro when the
 * player touches the trigger. In nightmare mode, Nimus is hidden instead and only a sound plays.
 */
using UnityEngine;
using System.Collections;

public class NimusTrigger : MonoBehaviour
{
    public GameObject nimus;
    public Transform spawnPoint;

    private void OnEnable()
    {
        // Without a GameManager, Nimus is left exactly as it was.
        if (GameManager.instance != null)
        {
            if (!GameManager.instance.nightmareMode)
            {
                nimus.SetActive(true);
                nimus.GetComponent<Nimus_Controller>().state = null;

                if (nimus.name != "NimusBoss")
                {
                    // The Nimus named NimusBoss starts at node 14 and every other Nimus starts at
                    // node 1. The current piece is taken from this trigger's parent.
                    nimus.GetComponent<Nimus_Controller>().node = 1;
                }
                else
                {
                    nimus.GetComponent<Nimus_Controller>().node = 14;
                }

                nimus.GetComponent<Nimus_Controller>().current_piece = transform.parent.GetComponent<PiecePrefab>();
                nimus.transform.localPosition = spawnPoint.localPosition;
                nimus.transform.localRotation = Quaternion.Euler(Vector3.zero);
                nimus.GetComponent<Nimus_Controller>().isCheering = true;
            }
            else
            {
                nimus.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Unity runs OnTriggerEnter as a coroutine when it returns IEnumerator, which lets the intro
    /// wait between steps.
    /// </summary>
    private IEnumerator OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Player")
        {
            if (!GameManager.instance.nightmareMode)
            {
                // Faces Nimus toward its piece's end node before the intro begins.
                nimus.transform.LookAt(nimus.GetComponent<Nimus_Controller>().current_piece.EndNode.transform);
                nimus.GetComponent<Nimus_Controller>().state = "Intro";
                nimus.GetComponent<Nimus_Controller>().isCheering = false;

                if (nimus.name == "Nimus2")
                {
                    AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.thiefButARat);
                }
                if (nimus.name == "Nimus3")
                {
                    AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.clockGnomes);
                }
                // The boss waits one extra second before its line, so it switches to Running after
                // two seconds, while the others switch after one.
                if (nimus.name == "NimusBoss")
                {
                    yield return new WaitForSeconds(1);
                    AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.preciousStone);
                }

                yield return new WaitForSeconds(1);

                nimus.GetComponent<Nimus_Controller>().state = "Running";
                // Detaching Nimus and this trigger means they no longer follow the transform of
                // the piece they were parented to.
                nimus.transform.parent = null;
                transform.parent = null;
            }
            else
            {
                AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.nightmare);
            }
        }
    }
}
