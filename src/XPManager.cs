using UnityEngine;
using System.Collections;

/// <summary>
/// Tracks the active hero's level and XP, saved per hero under "Level_&lt;hero&gt;" and
/// "Experience_&lt;hero&gt;". XP is a fraction of the current level from 0 to 1, so it can feed the
/// slider directly.
/// </summary>
public class XPManager : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake, so other scripts can use it from their Start on. If two copies exist, the
    /// last one to wake is the one used.
    /// </summary>
    public static XPManager instance;

    float xp; // Current XP.
    public UISlider xpSlider; // UI for XP.
    [System.NonSerialized]
    public int level; // Player's current level.
    public UILabel levelLabel; // Displays player's level.
    int xpMod; // Used to gain more XP due to XPMod purchase.
    [System.NonSerialized]
    public bool levelUp; // Set to true when player levels up.
    [System.NonSerialized]
    public bool xpPenalty; // When true, the xp you gain from level 3 on is halved.

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Must run before any AddExperience call, because xpMod starts at 0 and would make every
        // gain zero.
        XPMod(); // First check for XP Mod.
        CachePlayerLevel();
        levelUp = false;

        // Read only once at Start, so a change to the ad flag later in the run leaves the penalty
        // as it was.
        if (PluginsManager.canDisplayAd == false)
        {
            xpPenalty = false;
        }
        else
        {
            xpPenalty = true;
        }

    }

    // Caches player's level and applies UI for Level & XP. 
    public void CachePlayerLevel()
    {

        // Only "Sting" and "Lioness" load saved values. For any other hero, level and xp keep what
        // they held before, and at first load the level is 0.
        if (GameManager.instance.activePlayer == "Sting") // Sting levels & xp.
        {
            if (PlayerPrefs.HasKey("Level_Sting"))
            {
                level = PlayerPrefs.GetInt("Level_Sting");
            }
            else
            {
                level = 1;
            }

            if (PlayerPrefs.HasKey("Experience_Sting"))
            {
                xp = PlayerPrefs.GetFloat("Experience_Sting");
                xpSlider.sliderValue = xp;
            }
            else
            {
                xp = 0;
                xpSlider.sliderValue = xp;
            }
        }
        else if (GameManager.instance.activePlayer == "Lioness") // Lioness levels & xp.
        {
            if (PlayerPrefs.HasKey("Level_Lioness"))
            {
                level = PlayerPrefs.GetInt("Level_Lioness");
            }
            else
            {
                level = 1;
            }


            if (PlayerPrefs.HasKey("Experience_Lioness"))
            {
                xp = PlayerPrefs.GetFloat("Experience_Lioness");
                xpSlider.sliderValue = xp;
            }
            else
            {
                xp = 0;
                xpSlider.sliderValue = xp;
            }

        }
        levelLabel.text = level.ToString();
    }


    // Determines if player has XP Mod purchased; 
    // Each XP Mod will add more xp to each slider increment you earn.
    public void XPMod()
    {
        // Checks run from highest to lowest, so the highest purchased mod wins. For example,
        // owning XPMod2 and XPMod5 gives 5, and XPMod10 overrides everything.
        if (PlayerPrefs.HasKey("XPMod2") && PlayerPrefs.HasKey("XPMod3") == false && PlayerPrefs.HasKey("XPMod5") == false && PlayerPrefs.HasKey("XPMod10") == false) // Only 2Xp Mod is purchased.
        {
            xpMod = 2;
            // 2X the XP you earn per pickup.
        }
        else if (PlayerPrefs.HasKey("XPMod3") && PlayerPrefs.HasKey("XPMod5") == false && PlayerPrefs.HasKey("XPMod10") == false) // 3xp mod purchased.
        {
            xpMod = 3;
            // 3X the XP you earn per pickup.
        }
        else if (PlayerPrefs.HasKey("XPMod5") && PlayerPrefs.HasKey("XPMod10") == false) // 5xp mod purchased.
        {
            xpMod = 5;
            // 5X the XP you earn per pickup.
        }
        else if (PlayerPrefs.HasKey("XPMod10")) // 10 mod is purchased.
        {
            xpMod = 10;
            // 10X the XP you earn per pickup.
        }
        else
        {
            xpMod = 1; // Normal XP earning.
        }
    }

    /// <summary>
    /// Rewards xp to the player each time called and xpmod is applied if any.
    /// XP rewarded depends upon current level activePlayer is earning XP for.
    /// </summary>
    public void AddExperience()
    {

        // Levels outside 1 to 9 match no case, so gems add no XP there. The mod divides the gem
        // counts: at level 2 with xpMod 5, each gem adds 0.2, so 5 gems fill the level.
        switch (level)
        {
            // Earn 10% per gem. 10 gems collected for each level.
            case 1:
                xp += (0.1f * xpMod);
                PlayerPrefs.SetFloat("Experience_" + GameManager.instance.activePlayer, xp);
                xpSlider.sliderValue = xp;
                CheckForLevelUp();
                break;
            // Earn 4% per gem. 25 gems collected for each level.
            case 2:
                xp += (0.04f * xpMod);
                PlayerPrefs.SetFloat("Experience_" + GameManager.instance.activePlayer, xp);
                xpSlider.sliderValue = xp;
                CheckForLevelUp();
                break;
            // Earn 2% per gem, halved while the XP Penalty is active. 50 gems collected for each level.
            case 3:

                if (!xpPenalty)
                {
                    xp += (0.02f * xpMod);
                }
                else
                {
                    // The multiplication runs first, so the halving is float division. With xpMod
                    // 1 this adds 0.01 per gem, which means 100 gems per level.
                    xp += (0.02f * xpMod / 2);
                }

                PlayerPrefs.SetFloat("Experience_" + GameManager.instance.activePlayer, xp);
                xpSlider.sliderValue = xp;
                CheckForLevelUp();
                break;
            // Earn 1% per gem, halved while the XP Penalty is active. 100 gems collected for each level.
            case 4:

                if (!xpPenalty)
                {
                    xp += (0.01f * xpMod);
                }
                else
                {
                    xp += (0.01f * xpMod / 2);
                }

                PlayerPrefs.SetFloat("Experience_" + GameManager.instance.activePlayer, xp);
                xpSlider.sliderValue = xp;
                CheckForLevelUp();
                break;
            // Earn 0.75% per gem, halved while the XP Penalty is active. 134 gems collected for each level.
            case 5:

                if (!xpPenalty)
                {
                    xp += (0.0075f * xpMod);
                }
                else
                {
                    xp += (0.0075f * xpMod / 2);
                }
                PlayerPrefs.SetFloat("Experience_" + GameManager.instance.activePlayer, xp);
                xpSlider.sliderValue = xp;
                CheckForLevelUp();
                break;
            // Earn 0.5% per gem, halved while the XP Penalty is active. 200 gems collected for each level.
            case 6:

                if (!xpPenalty)
                {
                    xp += (0.005f * xpMod);
                }
                else
                {
                    xp += (0.005f * xpMod / 2);
                }

                PlayerPrefs.SetFloat("Experience_" + GameManager.instance.activePlayer, xp);
                xpSlider.sliderValue = xp;
                CheckForLevelUp();
                break;
            // Earn 0.25% per gem, halved while the XP Penalty is active. 400 gems collected for each level.
            case 7:

                if (!xpPenalty)
                {
                    xp += (0.0025f * xpMod);
                }
                else
                {
                    xp += (0.0025f * xpMod / 2);
                }

                PlayerPrefs.SetFloat("Experience_" + GameManager.instance.activePlayer, xp);
                xpSlider.sliderValue = xp;
                CheckForLevelUp();
                break;
            // Earn 0.1% per gem, halved while the XP Penalty is active. 1,000 gems collected for each level.
            case 8:

                if (!xpPenalty)
                {
                    xp += (0.001f * xpMod);
                }
                else
                {
                    xp += (0.001f * xpMod / 2);
                }

                PlayerPrefs.SetFloat("Experience_" + GameManager.instance.activePlayer, xp);
                xpSlider.sliderValue = xp;
                CheckForLevelUp();
                break;
            // Earn 0.05% per gem, halved while the XP Penalty is active. 2,000 gems collected for each level.
            case 9:

                if (!xpPenalty)
                {
                    xp += (0.0005f * xpMod);
                }
                else
                {
                    xp += (0.0005f * xpMod / 2);
                }
                PlayerPrefs.SetFloat("Experience_" + GameManager.instance.activePlayer, xp);
                xpSlider.sliderValue = xp;
                CheckForLevelUp();
                break;
        }
    }

    /// <summary>
    /// Checks for Level up, if 100% is reached, call LevelUP Coroutine.
    /// </summary>
    void CheckForLevelUp()
    {
        // XP past 1 is dropped, not carried over. For example, 0.9 plus 0.3 gives 1.2, and the
        // next level starts at 0. LevelUp runs up to its first yield right away, so level and xp
        // are already updated when this returns.
        if (xp >= 1) // If earned xp is greater than or equals to 100%.
        {
            StartCoroutine(LevelUp()); // Level up, reset slider, save levels etc.
        }
    }

    /// <summary>
    /// Activates Level Up particles and SFX. Increases Player's Level & resets XP bar.
    /// </summary>
    IEnumerator LevelUp()
    {
        level += 1;
        // Nothing in this class clears this flag again except Start.
        levelUp = true;
        levelLabel.text = level.ToString();
        PlayerPrefs.SetInt("Level_" + GameManager.instance.activePlayer, level);
        xp = 0; // Reset XP.
        xpSlider.sliderValue = 0; // Reset slider.
        PlayerPrefs.SetFloat("Experience_" + GameManager.instance.activePlayer, xp); // Save current xp level.
        Player_Particles.instance.EnableLevelUp();
        AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.levelUp);
        UIManager.instance.StartCoroutine("LowerLevelUp");// Activates Level UP text.
        // If another level up starts during these 3 seconds, the earlier coroutine turns the
        // particles off before the newer one's time is up.
        yield return new WaitForSeconds(3f);
        Player_Particles.instance.DisableLevelUp();
    }




}
