using UnityEngine;

public class DeathSafetyNet : MonoBehaviour {
	
	// If player makes contact with this trigger, player falls to death.
	void OnTriggerEnter(Collider collider)
	{
			// The fall_off_cliff check turns repeat contacts into no-ops. Only the first contact
			// freezes the track and starts OnDeath.
			if(!Player_Controller.instance.fall_off_cliff && collider.tag == "Player")
			{
            TrackPool.instance.Frozen = true;
				Player_Controller.instance.fall_off_cliff = true; // Ensures only a single player falls.
				Player_Controller.instance.state = "Dead";
        // A hero with any other name gets no fall sound but still dies.
        if (GameManager.instance.activePlayer == "Sting")
        {
            AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.playerFall);
        }
        else if (GameManager.instance.activePlayer == "Lioness")
        {
            AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.lionessFall);
        }


        Player_Life.instance.StartCoroutine("OnDeath"); // Controls the Death animation & level over.
			}
	}
	
	
	
}
