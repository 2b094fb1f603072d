/*
 * Plays the golem footstep sound, as an animation event can call it to do.
 */
using UnityEngine;

public class GolemFootsteps : MonoBehaviour
{
    public void PlayFootstep()
    {
        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.golemFootstep);
    }
}
