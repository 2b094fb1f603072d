using UnityEngine;
using System.Collections;

/// <summary>
/// Boss bomb: unparented and launched on enable, explodes on first non-boss hit, then reparents and
/// disables for reuse.
/// </summary>
public class BombExplode : MonoBehaviour {

	public Transform bombTrigger;

	public GameObject fireParticle;

    private Vector3 spawnPos;
    private Transform parent;

    /// <summary>
    /// Parent and local spawn are captured once, before the first unparent, so reuse always returns
    /// to the boss.
    /// </summary>
    void Awake()
    {
        // Boss
        parent = transform.parent;

        // Spawn - reset position
        spawnPos = transform.localPosition;

        // Ignore bomb collisions with boss
        Physics.IgnoreCollision(GetComponent<Collider>(), parent.GetComponent<Collider>(), true);
    }

    /// <summary>
    /// Each enable is a new throw; the trigger starts at zero scale so it can't hit until it
    /// explodes.
    /// </summary>
    void OnEnable()
    {
        // Unparent bomb
        transform.parent = null;

        // Reset physics - launch
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Collider>().enabled = true;
        GetComponent<Rigidbody>().useGravity = true;
        fireParticle.SetActive(true);

        GetComponent<Renderer>().enabled = true;
        bombTrigger.localScale = Vector3.zero;

        // Safety - set bomb to not eternally launch
        StartCoroutine(SafetyDisable(2.0f));
    }

	/// <summary>
	/// Coroutine-form collision handler; the collider is switched off first so one bomb explodes
	/// once.
	/// </summary>
	IEnumerator OnCollisionEnter (Collision collision)
    {
        // Anything but the boss
        if (collision.transform != parent)
        {
            GetComponent<Collider>().enabled = false;
            AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.bombExplode);

            // Reset physics
            GetComponent<Rigidbody>().isKinematic = true;
            fireParticle.SetActive(false);

            GetComponent<Renderer>().enabled = false;

            // Explosion trigger size
            Vector3 endScale = new Vector3(20, 20, 20);

            // Scale trigger - grow
            for (float t = 0.0f; t < 1.0f; t += Time.deltaTime)
            {
                // Trigger grows from 0 to 20 over 1 s, so the blast area widens gradually.
                bombTrigger.localScale = Vector3.Lerp(Vector3.zero, endScale, t / 1.0f);

                yield return null;
            }

            bombTrigger.localScale = endScale;

            // Active explosion delay
            yield return new WaitForSeconds(0.2f);

            // Boss
            transform.parent = parent;

            // Respawn - reset position
            transform.localPosition = spawnPos;

            // Trigger collider - despawn
            bombTrigger.localScale = Vector3.zero;

            // Stop falling
            GetComponent<Rigidbody>().useGravity = false;

            // Disable - reset
            gameObject.SetActive(false);
        }
	}

    /// <summary>
    /// Disables a bomb after 2 s if it is still active, regardless of whether it exploded, and
    /// returns it to the boss as the end of an explosion does.
    /// </summary>
    IEnumerator SafetyDisable(float time)
    {
        yield return new WaitForSeconds(time);

        if (gameObject.activeSelf)
        {
            transform.parent = parent;
            transform.localPosition = spawnPos;
            bombTrigger.localScale = Vector3.zero;
            GetComponent<Rigidbody>().useGravity = false;

            gameObject.SetActive(false);
        }
    }
}
