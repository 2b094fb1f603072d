/*
 * When the player enters, starts the cutscene while Nimus is undefeated; after defeat, it turns on
 * nightmare mode and changes Levels[4] to a last level that jumps back to 2. Other colliders are
 * ignored.
 */
using UnityEngine;

public class TriggerCutscene : MonoBehaviour {

	void OnTriggerEnter(Collider collider){

		if(collider.tag == "Player" && !NimusBattleManager.instance.nimusDefeated)
		{
		
		CutsceneManager.instance.StartCoroutine("InitiateCutscene");
		
		}else if(collider.tag == "Player" && NimusBattleManager.instance.nimusDefeated)
		{
			GameManager.instance.nightmareMode = true;
			TrackPool.instance.Levels[4].lastlevel = true;
			TrackPool.instance.Levels[4].jumpbacklevel = 2;
		}
	}

}
