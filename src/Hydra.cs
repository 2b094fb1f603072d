/*
 * Runs a hydra that rises and breathes fire once the player nears its piece of track. Awake saves
 * the starting pose and sets the clip modes, OnEnable and OnDisable reset them, Update waits for
 * the player to come close, and SpawnHydra lifts the hydra before calling ActivateFire.
 */
using UnityEngine;
using System.Collections;

public class Hydra : MonoBehaviour
{
    public Animation animatedHydra;
    public ParticleSystem[] fire;
    public Collider fireCollider;
    private Transform _transform;
    public Vector3 LocalStart;
    private Quaternion savedRotation;
    public string state;
    private bool canSpawn = true;
    private bool initialize = false;

    private void Awake()
    {
        _transform = transform;
        LocalStart = _transform.localPosition;
        savedRotation = _transform.localRotation;

        // Fire3 holds its last frame at 1.25x speed after it plays, and stand loops while the
        // hydra waits.
        animatedHydra["Fire3"].wrapMode = WrapMode.ClampForever;
        animatedHydra["Fire3"].speed = 1.25f;
        animatedHydra["stand"].wrapMode = WrapMode.Loop;
    }

    void OnEnable()
    {
        canSpawn = true;
        state = "Spawn";
        animatedHydra.Play("stand");
        fireCollider.enabled = false;
        // OnEnable and ActivateFire use only index 2, so the fire array needs at least three
        // entries.
        fire[2].Stop();
        initialize = false;
    }

    void OnDisable()
    {
        _transform.localPosition = LocalStart;
        _transform.localRotation = savedRotation;

        animatedHydra.Rewind();
        animatedHydra.Stop();
    }

    void Update()
    {
        if(Player_Controller.instance.current_piece != null)
        {
            // Stays armed while the player's next piece, on either branch, is this hydra's parent.
            if(Player_Controller.instance.current_piece.NextPath == _transform.parent || Player_Controller.instance.current_piece.NextPathRight == _transform.parent)
            {
                initialize = true;
            }
        }

        if (initialize)
        {
            // Compared squared, like the distance, so the spawn triggers within 100 units on the
            // XZ plane, and only while the player state is Running.
            float distanceMax = 100;
            Transform playerTransform = Player_Controller.instance.transform;
            float distance = (new Vector2(_transform.position.x, _transform.position.z) - new Vector2(playerTransform.position.x, playerTransform.position.z)).sqrMagnitude;

            if (distance < distanceMax * distanceMax && Player_Controller.instance.state == "Running" && canSpawn)
            {
                StartCoroutine(SpawnHydra());
                // canSpawn is cleared so the rise happens once per enable.
                canSpawn = false;
                initialize = false;
            }
        }
    }

    void ActivateFire()
    {
        fireCollider.enabled = true;
        fire[2].Play();
        animatedHydra.CrossFade("Fire3");
        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.dragonFire);
    }

    private IEnumerator SpawnHydra()
    {
        Vector3 endPos = new Vector3(LocalStart.x, 20, LocalStart.z);

        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.hydraSpawn);

        // Lerps the local y up to 20 over one second of frames, keeping x and z. The fraction
        // reaches about 0.5 after half a second.
        for (float time = 0; time < 1; time += Time.deltaTime)
        {
            _transform.localPosition = Vector3.Lerp(LocalStart, endPos, time/1);
            yield return null;
        }

        // The loop ends a frame short of 1, so the position is snapped to the exact end before the
        // fire starts.
        _transform.localPosition = endPos;
        ActivateFire();
    }
}
