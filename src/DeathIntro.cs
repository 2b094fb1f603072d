using UnityEngine;


public class DeathIntro : MonoBehaviour {




	void OnTriggerEnter(Collider collider) {

		if(collider.tag == "Player")
		{
            // Runs on every Player entry. CurrentLevel is checked only after SetupNewLevel has
            // run.
            TrackPool.instance.SetupNewLevel(); // Obtains the current level and plans the next levels to be played from the trackpool.
            AudioSound.instance.LoadSound();
            // On level 1 the music and the intro scenery stay as they are.
            if (TrackPool.instance.CurrentLevel != 1)
            {
                AudioMusic.instance.StartCoroutine("SwitchMusic");// Sets up the music for the rest of the game.
                GameManager.instance.StartCoroutine("DeactivateIntroScenery", 6f);
            }
        }

	
	}
	
	
}
