using UnityEngine;
using System.Collections;

/// <summary>
/// Dragon that dives along pathPoint on player contact and drops one random fire layout; the object
/// named DragonIntro only flies the intro path.
/// </summary>
public class DragonController : MonoBehaviour
{

    private float speed = 75f;

    private Transform _transform;

    public ParticleSystem fireBreathParticle;

    private Animation dragon;

    private Vector3 savedPosition;

    public Transform[] pathPoint;

    private int currentPathPoint;

    private bool canDive;

    private Vector3 target;

    private Vector3 velocity;

    private bool canShoot = true;

    private float moveAngle;

    public Transform spawnPoint;

    public GameObject[] fireObstacle;


    void Awake()
    {
        _transform = transform;
    }

    void Start()
    {
        // Position at Start is where ResetPosition returns the dragon.
        savedPosition = _transform.position;

        // Get child object, not DragonIntro
        dragon = transform.GetChild(0).GetComponent<Animation>();

        fireBreathParticle.Stop();
    }

    /// <summary>
    /// Slot 0 of the path is overwritten with the dragon's own transform, so the dive starts where
    /// it is.
    /// </summary>
    void OnEnable()
    {
        // Not dragon intro
        if (gameObject.name != "DragonIntro")
        {
            // Initialize first path point
            pathPoint[0] = _transform;

            // Not diving yet
            canDive = false;

            // Fire obstacle
            canShoot = true;

            // Clears the fire layouts 1 s after each enable.
            StartCoroutine(InitiateFire());
        }
    }

    IEnumerator InitiateFire()
    {
        yield return new WaitForSeconds(1.0f);

        // Deactivate fire
        foreach (GameObject obstacle in fireObstacle)
        {
            if (obstacle != null)
            {
                obstacle.SetActive(false);
            }
        }
    }

    void OnDisable()
    {
        // Not dragon intro
        if (gameObject.name != "DragonIntro")
        {
            // Safety - re-enable collider
            GetComponent<Collider>().enabled = true;
        }

        // Reset spawn position
        if (spawnPoint != null)
        {
            _transform.rotation = spawnPoint.rotation;
            _transform.localPosition = spawnPoint.localPosition;
        }

        // Not astrochicken
        if (GetComponent<Rigidbody>() != null)
        {
            GetComponent<Rigidbody>().isKinematic = true;
        }
    }

    /// <summary>
    /// Invincible players don't trigger the dive; the collider is then switched off so it starts
    /// once.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        // Player entered collider
        if (!Player_Controller.instance.invincible && collider.tag == "Player")
        {
            // Initialize first path point
            currentPathPoint = 0;
            target = pathPoint[currentPathPoint].position;

            // Change behaviour - path
            GetComponent<Rigidbody>().isKinematic = false;

            // Start path
            canDive = true;

            // Safety - stop collision
            GetComponent<Collider>().enabled = false;
        }
    }

    public void DragonIntro()
    {
        // Move Dragon in path - intro
        iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("DragonIntro"), "time", 7, "easeType", iTween.EaseType.spring, "orientToPath", true, "lookTime", .2f));
    }

    /// <summary>
    /// Total breath lasts 3 s; a fire layout appears 0.75 s in, never for DragonIntro.
    /// </summary>
    public IEnumerator Fire()
    {
        // Fire on
        fireBreathParticle.Play();
        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.dragonFire);

        yield return new WaitForSeconds(0.75f);

        // Not dragon intro
        if (gameObject.name != "DragonIntro")
        {
            // int Random.Range excludes the upper bound, so 0–2 matches the three layouts.
            int randomFire = Random.Range(0, 3);

            // Random fire obstacle layout
            switch (randomFire)
            {
                // Layout 1
                case 0:
                    fireObstacle[0].SetActive(true);
                    break;

                // Layout 2
                case 1:
                    fireObstacle[1].SetActive(true);
                    break;

                // Layout 3
                case 2:
                    fireObstacle[2].SetActive(true);
                    break;
            }
        }

        yield return new WaitForSeconds(2.25f);

        fireBreathParticle.Stop();
    }

    /// <summary>
    /// Animation follows the particle state each frame rather than events.
    /// </summary>
    void Update()
    {
        if (fireBreathParticle.isPlaying)
        {
            // Fire breath animation - slower
            dragon.CrossFade("BreatheFire");
            dragon["BreatheFire"].speed = 0.5f;
        }
        else
        {
            // Fly - forward
            dragon.CrossFade("Fly");
        }

        // Follow dive path
        if (canDive)
        {
            // Below max number of path points
            if (currentPathPoint < pathPoint.Length)
            {
                Vector3 distance = target - _transform.position;

                velocity = GetComponent<Rigidbody>().velocity;

                // Arrive near path point
                if (distance.sqrMagnitude < 1.0f)
                {
                    // Go to next path point
                    currentPathPoint++;

                    // Below max number of path points
                    if (currentPathPoint < pathPoint.Length)
                    {
                        target = pathPoint[currentPathPoint].position;
                    }
                }

                // Below max number of path points
                if (currentPathPoint < pathPoint.Length)
                {
                    // Look at next path point
                    _transform.LookAt(pathPoint[currentPathPoint]);
                }

                // Move towards path point
                velocity = distance.normalized * speed;
            }

            // Set velocity
            if (!GetComponent<Rigidbody>().isKinematic)
            {
                GetComponent<Rigidbody>().velocity = velocity;
            }
        }

        // Breathe fire once at the third path point
        if (currentPathPoint == 2 && canShoot)
        {
            StartCoroutine("Fire");
            canShoot = false;
        }
    }

    /// <summary>
    /// Returning to the saved position happens before disabling, so OnDisable's spawnPoint reset,
    /// if set, wins.
    /// </summary>
    public void ResetPosition()
    {
        _transform.position = savedPosition;

        // Deactivate object
        gameObject.SetActive(false);
    }
}
