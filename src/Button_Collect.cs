/*
 * Pays out a one-time challenge reward when its button is clicked, then animates the payout into
 * the main counter. OnClick picks the reward by the parent object's name. It marks that challenge
 * as collected in PlayerPrefs, keeps the new total and the reward's label in fields, and starts a
 * coroutine by name. The coroutine saves the total to PlayerPrefs and the coin manager, shrinks
 * the reward label, and counts the main coin or gem label up. It then restores the label and asks
 * the challenge manager to refresh its display. visibleLabel is shared state, so OnClick must
 * assign it before starting the coroutine, which reads it on its first step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Button_Collect : MonoBehaviour {

    /// <summary>
    /// Target gem total for a gem reward: the stored GemTotal plus the reward, passed to
    /// CountUpGem.
    /// </summary>
    private int gem;
    /// <summary>
    /// Target coin total for a coin reward: the stored CoinTotal plus the reward, passed to
    /// CountUpCoin.
    /// </summary>
    private int coin;

    /// <summary>
    /// Reward label of the clicked challenge, set in OnClick and shrunk and restored by whichever
    /// count-up coroutine runs.
    /// </summary>
    private UILabel visibleLabel;

    /// <summary>
    /// Handles the button's click message.
    /// </summary>
    private void OnClick() {
        // Turning the collider off first means this button takes no further clicks, so one click
        // grants the reward only once.
        gameObject.GetComponent<Collider>().enabled = false;

        // Parents named Challenge1 to Challenge18 each have a case. ChallengeN writes key
        // ChallengeReward(N-1) and animates rewards[2N-1], so Challenge7 uses ChallengeReward6 and
        // rewards[13]. A parent with any other name matches no case: nothing is granted, but the
        // collider stays off.
        switch(this.transform.parent.name) {
            case "Challenge1":
                // The target total is computed now, from the stored value, and the count-up saves
                // it before it animates. With 1200 stored, this would count from 1200 to 1450.
                coin = PlayerPrefs.GetInt("CoinTotal") + 250;
                // The lifetime coin statistic is written here, the spendable total by the
                // coroutine.
                PlayerPrefs.SetInt("TotalCoinsStat", PlayerPrefs.GetInt("TotalCoinsStat") + 250);
                // Records this challenge as collected; the value written is the key's own name.
                PlayerPrefs.SetString("ChallengeReward0", "ChallengeReward0");
                // Only odd indexes of the rewards array are used as labels here.
                visibleLabel = ChallengesManager.instance.rewards[1].GetComponent<UILabel>();
                // A coroutine started by name runs up to its first yield before this call returns,
                // so the new total is saved during this click.
                StartCoroutine("CountUpCoin", coin);
                break;
            case "Challenge2":
                coin = PlayerPrefs.GetInt("CoinTotal") + 250;
                PlayerPrefs.SetInt("TotalCoinsStat", PlayerPrefs.GetInt("TotalCoinsStat") + 250);
                PlayerPrefs.SetString("ChallengeReward1", "ChallengeReward1");
                visibleLabel = ChallengesManager.instance.rewards[3].GetComponent<UILabel>();
                StartCoroutine("CountUpCoin", coin);
                break;
            case "Challenge3":
                gem = PlayerPrefs.GetInt("GemTotal") + 5;
                PlayerPrefs.SetString("ChallengeReward2", "ChallengeReward2");
                visibleLabel = ChallengesManager.instance.rewards[5].GetComponent<UILabel>();
                StartCoroutine("CountUpGem", gem);
                break;
            case "Challenge4":
                gem = PlayerPrefs.GetInt("GemTotal") + 5;
                PlayerPrefs.SetString("ChallengeReward3", "ChallengeReward3");
                visibleLabel = ChallengesManager.instance.rewards[7].GetComponent<UILabel>();
                StartCoroutine("CountUpGem", gem);
                break;
            case "Challenge5":
                gem = PlayerPrefs.GetInt("GemTotal") + 5;
                PlayerPrefs.SetString("ChallengeReward4", "ChallengeReward4");
                visibleLabel = ChallengesManager.instance.rewards[9].GetComponent<UILabel>();
                StartCoroutine("CountUpGem", gem);
                break;
            case "Challenge6":
                gem = PlayerPrefs.GetInt("GemTotal") + 5;
                PlayerPrefs.SetString("ChallengeReward5", "ChallengeReward5");
                visibleLabel = ChallengesManager.instance.rewards[11].GetComponent<UILabel>();
                StartCoroutine("CountUpGem", gem);
                break;
            case "Challenge7":
                coin = PlayerPrefs.GetInt("CoinTotal") + 1000;
                PlayerPrefs.SetInt("TotalCoinsStat", PlayerPrefs.GetInt("TotalCoinsStat") + 1000);
                PlayerPrefs.SetString("ChallengeReward6", "ChallengeReward6");
                visibleLabel = ChallengesManager.instance.rewards[13].GetComponent<UILabel>();
                StartCoroutine("CountUpCoin", coin);
                break;
            case "Challenge8":
                gem = PlayerPrefs.GetInt("GemTotal") + 5;
                PlayerPrefs.SetString("ChallengeReward7", "ChallengeReward7");
                visibleLabel = ChallengesManager.instance.rewards[15].GetComponent<UILabel>();
                StartCoroutine("CountUpGem", gem);
                break;
            case "Challenge9":
                // Challenge9 is the only gem case worth 10; the other gem cases add 5, and no gem
                // case touches a statistic.
                gem = PlayerPrefs.GetInt("GemTotal") + 10;
                PlayerPrefs.SetString("ChallengeReward8", "ChallengeReward8");
                visibleLabel = ChallengesManager.instance.rewards[17].GetComponent<UILabel>();
                StartCoroutine("CountUpGem", gem);
                break;
            case "Challenge10":
                coin = PlayerPrefs.GetInt("CoinTotal") + 500;
                PlayerPrefs.SetInt("TotalCoinsStat", PlayerPrefs.GetInt("TotalCoinsStat") + 500);
                PlayerPrefs.SetString("ChallengeReward9", "ChallengeReward9");
                visibleLabel = ChallengesManager.instance.rewards[19].GetComponent<UILabel>();
                StartCoroutine("CountUpCoin", coin);
                break;
            case "Challenge11":
                coin = PlayerPrefs.GetInt("CoinTotal") + 500;
                PlayerPrefs.SetInt("TotalCoinsStat", PlayerPrefs.GetInt("TotalCoinsStat") + 500);
                PlayerPrefs.SetString("ChallengeReward10", "ChallengeReward10");
                visibleLabel = ChallengesManager.instance.rewards[21].GetComponent<UILabel>();
                StartCoroutine("CountUpCoin", coin);
                break;
            case "Challenge12":
                coin = PlayerPrefs.GetInt("CoinTotal") + 50;
                PlayerPrefs.SetInt("TotalCoinsStat", PlayerPrefs.GetInt("TotalCoinsStat") + 50);
                PlayerPrefs.SetString("ChallengeReward11", "ChallengeReward11");
                visibleLabel = ChallengesManager.instance.rewards[23].GetComponent<UILabel>();
                StartCoroutine("CountUpCoin", coin);
                break;
            case "Challenge13":
                coin = PlayerPrefs.GetInt("CoinTotal") + 100;
                PlayerPrefs.SetInt("TotalCoinsStat", PlayerPrefs.GetInt("TotalCoinsStat") + 100);
                PlayerPrefs.SetString("ChallengeReward12", "ChallengeReward12");
                visibleLabel = ChallengesManager.instance.rewards[25].GetComponent<UILabel>();
                StartCoroutine("CountUpCoin", coin);
                break;
            case "Challenge14":
                coin = PlayerPrefs.GetInt("CoinTotal") + 100;
                PlayerPrefs.SetInt("TotalCoinsStat", PlayerPrefs.GetInt("TotalCoinsStat") + 100);
                PlayerPrefs.SetString("ChallengeReward13", "ChallengeReward13");
                visibleLabel = ChallengesManager.instance.rewards[27].GetComponent<UILabel>();
                StartCoroutine("CountUpCoin", coin);
                break;
            case "Challenge15":
                coin = PlayerPrefs.GetInt("CoinTotal") + 250;
                PlayerPrefs.SetInt("TotalCoinsStat", PlayerPrefs.GetInt("TotalCoinsStat") + 250);
                PlayerPrefs.SetString("ChallengeReward14", "ChallengeReward14");
                visibleLabel = ChallengesManager.instance.rewards[29].GetComponent<UILabel>();
                StartCoroutine("CountUpCoin", coin);
                break;
            case "Challenge16":
                coin = PlayerPrefs.GetInt("CoinTotal") + 150;
                PlayerPrefs.SetInt("TotalCoinsStat", PlayerPrefs.GetInt("TotalCoinsStat") + 150);
                PlayerPrefs.SetString("ChallengeReward15", "ChallengeReward15");
                visibleLabel = ChallengesManager.instance.rewards[31].GetComponent<UILabel>();
                StartCoroutine("CountUpCoin", coin);
                break;
            case "Challenge17":
                coin = PlayerPrefs.GetInt("CoinTotal") + 500;
                PlayerPrefs.SetInt("TotalCoinsStat", PlayerPrefs.GetInt("TotalCoinsStat") + 500);
                PlayerPrefs.SetString("ChallengeReward16", "ChallengeReward16");
                visibleLabel = ChallengesManager.instance.rewards[33].GetComponent<UILabel>();
                StartCoroutine("CountUpCoin", coin);
                break;
            case "Challenge18":
                // The largest reward; with 1200 coins stored, the target becomes 11200 and the
                // statistic also rises by 10000.
                coin = PlayerPrefs.GetInt("CoinTotal") + 10000;
                PlayerPrefs.SetInt("TotalCoinsStat", PlayerPrefs.GetInt("TotalCoinsStat") + 10000);
                PlayerPrefs.SetString("ChallengeReward17", "ChallengeReward17");
                visibleLabel = ChallengesManager.instance.rewards[35].GetComponent<UILabel>();
                StartCoroutine("CountUpCoin", coin);
                break;
        }
    }

    /// <summary>
    /// The total is saved first. The reward label shrinks to zero over half a second, then the main
    /// coin label counts up to total over another half second, and the label is restored.
    /// </summary>
    private IEnumerator CountUpCoin(int total) {
        // Main coin label on the challenge screen, the one that counts up.
        UILabel mainCoin = ChallengesManager.instance.coinLabel;

        // The total is saved before the animation, so a second collect reads it and leaving the
        // screen mid-count loses nothing; the label counts up from the total before this reward.
        int startCoin = PlayerPrefs.GetInt("CoinTotal");
        // The saved total and the coin manager's in-memory total are set to the same value
        // together, so they agree.
        PlayerPrefs.SetInt("CoinTotal", total);
        CoinManager.instance.coinTotal = total;
        // Reloads the stats manager from the lifetime statistic that OnClick raised before
        // starting this coroutine.
        StatsManager.instance.totalCoins = PlayerPrefs.GetInt("TotalCoinsStat");

        // Kept so the label can be returned to its original size after the count.
        Vector3 startScale = visibleLabel.transform.localScale;
        Vector3 endScale = Vector3.zero;

        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.weaponSwoosh);

        // Shrinks the label over half a second of frame time; with 0.25 s elapsed the scale is
        // halved.
        for(float sizeTime = 0; sizeTime < 0.5f; sizeTime += Time.deltaTime) {
            visibleLabel.transform.localScale = Vector3.Lerp(startScale, endScale, sizeTime / 0.5f);
            yield return null;
        }

        // The loop stops once sizeTime reaches 0.5 without ever drawing a frame at exactly 1, so
        // the scale is snapped to zero here.
        visibleLabel.transform.localScale = endScale;
        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.enemyBlock);

        for(float sizeTime = 0; sizeTime < 0.5f; sizeTime += Time.deltaTime) {
            // Counting from 1200 to 1450, after 0.3 s this gives Lerp at 0.6, which is 1350; the
            // int cast truncates any fraction.
            int coinCounter = (int)Mathf.Lerp(startCoin, total, sizeTime / 0.5f);
            mainCoin.text = coinCounter.ToString();
            yield return null;
        }

        // For the same reason as the scale snap, the exact total is written once the loop ends.
        mainCoin.text = total.ToString();

        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.coinsMenu);
        visibleLabel.transform.localScale = startScale;

        // The challenge display is refreshed only after the whole animation ends, about one second
        // after the click.
        ChallengesManager.instance.DisplayUpdates();
    }

    /// <summary>
    /// Mirrors CountUpCoin for gems: the saved total and the coin manager's gem count are updated
    /// together.
    /// </summary>
    private IEnumerator CountUpGem(int total) {
        UILabel mainGem = ChallengesManager.instance.gemLabel;

        // Read before the save below, so this is the gem total before the reward; with 40 stored
        // and total 45, the count runs from 40 to 45.
        int startGem = PlayerPrefs.GetInt("GemTotal");
        PlayerPrefs.SetInt("GemTotal", total);
        // Unlike the coin path, this path updates no lifetime statistic.
        CoinManager.instance.gemCount = total;

        Vector3 startScale = visibleLabel.transform.localScale;
        Vector3 endScale = Vector3.zero;

        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.weaponSwoosh);

        for(float sizeTime = 0; sizeTime < 0.5f; sizeTime += Time.deltaTime) {
            visibleLabel.transform.localScale = Vector3.Lerp(startScale, endScale, sizeTime / 0.5f);
            yield return null;
        }

        visibleLabel.transform.localScale = endScale;
        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.enemyBlock);

        for(float sizeTime = 0; sizeTime < 0.5f; sizeTime += Time.deltaTime) {
            // With 40 to 45, after 0.25 s Lerp gives 42.5, which is truncated to 42.
            int gemCounter = (int)Mathf.Lerp(startGem, total, sizeTime / 0.5f);
            mainGem.text = gemCounter.ToString();
            yield return null;
        }

        mainGem.text = total.ToString();

        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.coinsMenu);
        visibleLabel.transform.localScale = startScale;

        // As on the coin path, the refresh waits until the count has finished.
        ChallengesManager.instance.DisplayUpdates();
    }
}
