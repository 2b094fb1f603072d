/*
 * Randomizes a piece's gem and chest each time it is enabled. It also manages an extra collider
 * object that appears while the player is invincible or reviving. OnEnable hides and re-arms that
 * object, Update shows it once per enable, and FadeCollider blinks it before hiding it again.
 */
using UnityEngine;
using System.Collections;

public class SpawnAssets : MonoBehaviour {

    public GameObject gem;
    public GameObject chest;
    public GameObject invincibleCollider;
    public GameObject nimusTrigger;

    bool isFading;

    bool activateCollider = true;

    void OnEnable() {
        // One roll from 0 to 99 drives both pickups: the gem shows only on 0 (1 in 100) and the
        // chest on 0 to 5 (6 in 100), so a gem always comes with a chest when both are assigned.
        int rNo = Random.Range(0, 100);

        if (gem != null){
            if (rNo == 0){
                gem.SetActive(true);
            }
            else{
                gem.SetActive(false);
            }
        }

        if (chest != null) {
            if (rNo <= 5) {
                chest.SetActive(true);
            }
            else {
                chest.SetActive(false);
            }
        }

        if (invincibleCollider != null) {
            invincibleCollider.GetComponent<Collider>().enabled = false;
            invincibleCollider.GetComponent<Renderer>().enabled = false;
            // Re-arming here lets Update show the object again on this enable.
            activateCollider = true;
            isFading = false;
        }

        if (nimusTrigger != null) {

            nimusTrigger.SetActive(true);

        }

    }

    void OnDisable() {

        if (isFading) {
            // The flag is set and cleared by FadeCollider, so this runs only while that coroutine
            // is partway through.
            StopCoroutine("FadeCollider");
        }
    }

    void Update() {

        if (invincibleCollider != null) {

            // activateCollider is cleared on the first frame the condition holds, so later frames
            // don't show the object again after FadeCollider hides it.
            if ((Player_Controller.instance.invincible && activateCollider) || (Player_Controller.instance.revive && GameManager.instance.beginTimer && activateCollider)) {

                invincibleCollider.GetComponent<Collider>().enabled = true;
                invincibleCollider.GetComponent<Renderer>().enabled = true;
                activateCollider = false;

            }
        }

    }

    /// <summary>
    /// Blinks the renderer off and on six times over 3 s (twelve 0.25 s waits), then turns both the
    /// collider and the renderer off.
    /// </summary>
    public IEnumerator FadeCollider() {

        isFading = true;

        invincibleCollider.GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(0.25f);
        invincibleCollider.GetComponent<Renderer>().enabled = true;
        yield return new WaitForSeconds(0.25f);
        invincibleCollider.GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(0.25f);
        invincibleCollider.GetComponent<Renderer>().enabled = true;
        yield return new WaitForSeconds(0.25f);
        invincibleCollider.GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(0.25f);
        invincibleCollider.GetComponent<Renderer>().enabled = true;
        yield return new WaitForSeconds(0.25f);
        invincibleCollider.GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(0.25f);
        invincibleCollider.GetComponent<Renderer>().enabled = true;
        yield return new WaitForSeconds(0.25f);
        invincibleCollider.GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(0.25f);
        invincibleCollider.GetComponent<Renderer>().enabled = true;
        yield return new WaitForSeconds(0.25f);
        invincibleCollider.GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(0.25f);
        invincibleCollider.GetComponent<Renderer>().enabled = true;
        yield return new WaitForSeconds(0.25f);
        invincibleCollider.GetComponent<Collider>().enabled = false;
        invincibleCollider.GetComponent<Renderer>().enabled = false;
        isFading = false;

    }

}
