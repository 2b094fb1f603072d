using UnityEngine;

public class FlapWings : MonoBehaviour {
    /// <summary>
    /// The wing-sound event is added only for the dragon intro object.
    /// </summary>
    void OnEnable()
    {
        if (transform.parent.name == "DragonIntro")
        {
            WingFlap();
        }
    }

    void WingFlap()
    {
        AnimationEvent animEvent = new AnimationEvent();

        animEvent.functionName = "WingSound";
        animEvent.time = 0;

        // AddEvent changes the shared clip and runs on every enable, so repeated enables can stack
        // events.
        GetComponent<Animation>()["Fly"].clip.AddEvent(animEvent);
    }

    void WingSound()
    {
        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.dragonFly);
    }
}
