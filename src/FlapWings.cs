using UnityEngine;

public class FlapWings : MonoBehaviour {
    /// <summary>
    /// The wing-sound event is added only for the dragon intro object, and only once.
    /// </summary>
    void OnEnable()
    {
        if (transform.parent.name == "DragonIntro" && GetComponent<Animation>()["Fly"].clip.events.Length == 0)
        {
            WingFlap();
        }
    }

    void WingFlap()
    {
        AnimationEvent animEvent = new AnimationEvent();

        animEvent.functionName = "WingSound";
        animEvent.time = 0;

        // AddEvent changes the shared clip, so OnEnable adds it only while the clip has none.
        GetComponent<Animation>()["Fly"].clip.AddEvent(animEvent);
    }

    void WingSound()
    {
        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.dragonFly);
    }
}
