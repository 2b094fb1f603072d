/*
 * Tracks eighteen challenges whose progress lives entirely in PlayerPrefs keys, and shows them in
 * a menu built from UI widgets assigned in the Inspector. Start publishes the singleton, allocates
 * the flag array, counts owned armor, weapons and abilities, then calls Initialize, which turns
 * key presence and stored totals into one bool per challenge. DisplayUpdates reads those flags and
 * counts to tint icons, fill progress bars and enable or gray reward buttons. DetermineMenu uses
 * the same flags to show or hide an arrow. Both readers depend on Initialize and the two count
 * updates having run, and a ChallengeReward key with the challenge's index marks its reward as
 * claimed.
 */
using UnityEngine;

/// <summary>
/// A challenge's index must agree everywhere it appears: challenge[i], progressBar[i],
/// iconSprite[i], rewardButtons[i], the key suffix in "ChallengeReward" + i, and the reward pair
/// rewards[2i] and rewards[2i+1]. So progressBar, iconSprite and rewardButtons need at least 18
/// entries, and rewards needs at least 36.
/// </summary>
public class ChallengesManager : MonoBehaviour
{
    /// <summary>
    /// ---Make sure you do the following---
    /// Add new challenge bool
    /// Modify DetermineMenu() to account for new challenge bool
    /// In Initialize(), create a test for the desired achievement
    /// In DisplayUpdates, add a progress bar as well as a "challenge complete" test for the new achievement
    /// </summary>

    public static ChallengesManager instance;

    //challenges
    public bool[] challenge;

    //Challenge progress-bars
    public UISlider[] progressBar;

    //Reward claim buttons
    public GameObject[] rewardButtons;

    //Reward icons
    public GameObject[] rewards;
    /// <summary>
    /// Holds how many of Armor_Sting1 and Armor_Sting2 exist, 0 to 2. UpdateArmorAndWeapons
    /// rebuilds it, and only the challenge 3 progress bar reads it.
    /// </summary>
    private int armorA;
    /// <summary>
    /// Holds the same 0 to 2 count for Armor_Lioness1 and Armor_Lioness2. The challenge 3 bar
    /// compares it with armorA and uses the larger one.
    /// </summary>
    private int armorB;
    /// <summary>
    /// Holds how many of the keys Weapon1_Sting through Weapon5_Sting exist, 0 to 5. The challenge
    /// 4 bar reads it.
    /// </summary>
    private int weaponA;
    /// <summary>
    /// Holds the 0 to 5 count for Weapon1_Lioness through Weapon5_Lioness. The challenge 4 bar
    /// compares it with weaponA.
    /// </summary>
    private int weaponB;
    /// <summary>
    /// Holds how many of the five ability keys exist, 0 to 5. UpdateAbilities sets it and the
    /// challenge 7 bar maps it to a fill.
    /// </summary>
    private int abilityCount;

    //challenge icons
    public UISprite[] iconSprite;
    /// <summary>
    /// NonSerialized keeps Unity from showing this field in the Inspector or storing a value for
    /// it, so it starts at the int default of 0 each time the component loads.
    /// </summary>
    [System.NonSerialized]
    public int reviveCount;

    public UILabel gemLabel;
    public UILabel coinLabel;

    /// <summary>
    /// DetermineMenu activates this object while at least one completed challenge still has its
    /// reward unclaimed, and deactivates it otherwise.
    /// </summary>
    public GameObject challengeArrow;

    /// <summary>
    /// Start sets things up in a fixed order: the singleton first, then the flag array, then the
    /// counts, then the flags. DisplayUpdates and DetermineMenu index challenge and read the
    /// counts, so calling either before Start has run would fail on the null array.
    /// </summary>
    void Start()
    {
        // Other scripts reach this component through instance. It is assigned in Start, so code
        // that reads it earlier, such as in an Awake, does not yet see this object.
        instance = this;

        // A new array replaces any values serialized for challenge, so all flags begin false. Its
        // length of 18 matches the indices 0 to 17 hard-coded in Initialize, DisplayUpdates and
        // DetermineMenu.
        challenge = new bool[18];

        // Initialize does not read these counts, but the armor, weapon and ability progress bars
        // in DisplayUpdates do. They have to be recalculated whenever those keys change, before
        // the menu is redrawn.
        UpdateArmorAndWeapons();
        UpdateAbilities();

        // Initialize is public, so it can be called again later to re-evaluate every flag from the
        // current PlayerPrefs without reallocating the array.
        Initialize();
    }

    /// <summary>
    /// Each block sets one flag from PlayerPrefs. Challenges 0 to 2 compare ChallengeScore,
    /// TotalKills and TotalGames with 10000000, 1000 and 1000. When a key is missing, the method
    /// writes it as 0 and clears the flag. That side effect means the later tests for challenges 8
    /// and 9 always find those keys, and the progress bars never take the missing-key path once
    /// this has run. Example: TotalKills of 1000 sets challenge[1], while 999 leaves it false.
    /// </summary>
    public void Initialize()
    {
        //Score based challenge
        if (PlayerPrefs.HasKey("ChallengeScore"))
            if (PlayerPrefs.GetInt("ChallengeScore") >= 10000000) { challenge[0] = true; }
            else challenge[0] = false;
        else { PlayerPrefs.SetInt("ChallengeScore", 0); challenge[0] = false; }

        //Kills
        if (PlayerPrefs.HasKey("TotalKills"))
            if (PlayerPrefs.GetInt("TotalKills") >= 1000)
                challenge[1] = true;
            else challenge[1] = false;
        else { PlayerPrefs.SetInt("TotalKills", 0); challenge[1] = false; }

        //Games Died
        if (PlayerPrefs.HasKey("TotalGames"))
            if (PlayerPrefs.GetInt("TotalGames") >= 1000)
                challenge[2] = true;
            else challenge[2] = false;
        else { PlayerPrefs.SetInt("TotalGames", 0); challenge[2] = false; }

        //Armors
        if (PlayerPrefs.HasKey("Armor_Sting1") && PlayerPrefs.HasKey("Armor_Sting2") ||
            PlayerPrefs.HasKey("Armor_Lioness1") && PlayerPrefs.HasKey("Armor_Lioness2"))
        {
            // Only key presence matters here; the stored values are never read. Owning both armors
            // of either hero completes challenge 3, and mixing one Sting armor with one Lioness
            // armor does not. Because && binds tighter than ||, each line of the condition is one
            // hero's pair. The weapon test that follows uses the same either-hero rule over five
            // keys, and challenge 5 needs both the Sting and Lioness keys together.
            challenge[3] = true;
        }
        else challenge[3] = false;

        //Weapons
        if (PlayerPrefs.HasKey("Weapon1_Sting") && PlayerPrefs.HasKey("Weapon2_Sting") && PlayerPrefs.HasKey("Weapon3_Sting") && PlayerPrefs.HasKey("Weapon4_Sting") && PlayerPrefs.HasKey("Weapon5_Sting") ||
            PlayerPrefs.HasKey("Weapon1_Lioness") && PlayerPrefs.HasKey("Weapon2_Lioness") && PlayerPrefs.HasKey("Weapon3_Lioness") && PlayerPrefs.HasKey("Weapon4_Lioness") && PlayerPrefs.HasKey("Weapon5_Lioness"))
        { challenge[4] = true; }
        else challenge[4] = false;

        //Unlock both characters
        if (PlayerPrefs.HasKey("Sting") && PlayerPrefs.HasKey("Lioness")) { challenge[5] = true; }
        else challenge[5] = false;

        //Level up
        if (PlayerPrefs.HasKey("Level_Sting") && PlayerPrefs.HasKey("Level_Lioness"))
        {//account for both heroes
            // With both level keys present, reaching level 10 on either hero completes the
            // challenge. The else-if is exactly the opposite case, so the flag is always assigned
            // in this branch. Example: Sting at 4 and Lioness at 12 gives true; 9 and 9 gives
            // false.
            if (PlayerPrefs.GetInt("Level_Sting") >= 10 || PlayerPrefs.GetInt("Level_Lioness") >= 10)
                challenge[6] = true;
            else if (PlayerPrefs.GetInt("Level_Sting") < 10 && PlayerPrefs.GetInt("Level_Lioness") < 10)
                challenge[6] = false;
        }//account for only one hero
        else if (PlayerPrefs.HasKey("Level_Sting") && !PlayerPrefs.HasKey("Level_Lioness"))
        {
            // Only Sting has a level key, so its level alone decides. A level of 10 or more sets
            // the flag, and 9 or below clears it.
            if (PlayerPrefs.GetInt("Level_Sting") < 10)
                challenge[6] = false;
            else challenge[6] = true;
        }
        else if (PlayerPrefs.HasKey("Level_Lioness") && !PlayerPrefs.HasKey("Level_Sting"))
        {
            // This mirrors the Sting-only branch for Lioness. When neither level key exists, none
            // of the three branches runs and challenge[6] keeps its earlier value, which is false
            // right after Start allocates the array.
            if (PlayerPrefs.GetInt("Level_Lioness") < 10)
                challenge[6] = false;
            else challenge[6] = true;
        }

        //All abilities
        string[] abilities = { "FrenziedBlade", "SwiftRunner", "KingOfThieves", "FavorOfGods", "Faedora" };
        // The flag starts true and any missing key clears it, so it ends true only when all five
        // ability keys exist. These names must match the ones counted in UpdateAbilities, or the
        // flag and the challenge 7 bar would disagree.
        challenge[7] = true;
        // After this loop, challenges 8 and 9 reuse TotalKills and ChallengeScore with higher
        // thresholds, 10000 and 100000000. The earlier blocks guarantee both keys exist, so both
        // tests always assign. Challenges 10 to 17 depend only on whether their named keys exist,
        // whatever value those keys hold.
        foreach (string ability in abilities)
            if (!PlayerPrefs.HasKey(ability))
                challenge[7] = false;

        //10,000 Kills
        if (PlayerPrefs.HasKey("TotalKills"))
            if (PlayerPrefs.GetInt("TotalKills") >= 10000)
                challenge[8] = true;
            else challenge[8] = false;

        //100,000,000 Highscore
        if (PlayerPrefs.HasKey("ChallengeScore"))
            if (PlayerPrefs.GetInt("ChallengeScore") >= 100000000)
                challenge[9] = true;
            else challenge[9] = false;

        //Kill Nimus
        if (PlayerPrefs.HasKey("KillNimus")) challenge[10] = true;
        else challenge[10] = false;

        //Swamp Run
        if (PlayerPrefs.HasKey("SwampRun")) challenge[11] = true;
        else challenge[11] = false;

        //Swamp King
        if (PlayerPrefs.HasKey("SwampKing")) challenge[12] = true;
        else challenge[12] = false;

        //Clock Run
        if (PlayerPrefs.HasKey("ClockRun")) challenge[13] = true;
        else challenge[13] = false;

        //Clock King
        if (PlayerPrefs.HasKey("ClockKing")) challenge[14] = true;
        else challenge[14] = false;

        //Factory Run
        if (PlayerPrefs.HasKey("FactoryRun")) challenge[15] = true;
        else challenge[15] = false;

        //Factory King
        if (PlayerPrefs.HasKey("FactoryKing")) challenge[16] = true;
        else challenge[16] = false;

        //Nimus King
        if (PlayerPrefs.HasKey("NimusKing")) challenge[17] = true;
        else challenge[17] = false;
    }

    /// <summary>
    /// Recounts armor and weapon keys for both heroes by presence only. DisplayUpdates reads the
    /// results, so this must run after any purchase and before redrawing the menu.
    /// </summary>
    public void UpdateArmorAndWeapons()
    {
        // Each counter is reset before counting, so calling this repeatedly recounts from scratch
        // instead of adding to the old total.
        armorA = 0;
        if (PlayerPrefs.HasKey("Armor_Sting1")) armorA++;
        if (PlayerPrefs.HasKey("Armor_Sting2")) armorA++;

        // The Lioness armor count is kept separate from Sting's so the challenge 3 bar can follow
        // whichever hero is further along.
        armorB = 0;
        if (PlayerPrefs.HasKey("Armor_Lioness1")) armorB++;
        if (PlayerPrefs.HasKey("Armor_Lioness2")) armorB++;

        // The five Sting weapon keys are counted one by one. Their order does not matter; only how
        // many exist does.
        weaponA = 0;
        if (PlayerPrefs.HasKey("Weapon1_Sting")) weaponA++;
        if (PlayerPrefs.HasKey("Weapon2_Sting")) weaponA++;
        if (PlayerPrefs.HasKey("Weapon3_Sting")) weaponA++;
        if (PlayerPrefs.HasKey("Weapon4_Sting")) weaponA++;
        if (PlayerPrefs.HasKey("Weapon5_Sting")) weaponA++;

        // The Lioness weapon count goes into weaponB, which the challenge 4 bar compares against
        // weaponA.
        weaponB = 0;
        if (PlayerPrefs.HasKey("Weapon1_Lioness")) weaponB++;
        if (PlayerPrefs.HasKey("Weapon2_Lioness")) weaponB++;
        if (PlayerPrefs.HasKey("Weapon3_Lioness")) weaponB++;
        if (PlayerPrefs.HasKey("Weapon4_Lioness")) weaponB++;
        if (PlayerPrefs.HasKey("Weapon5_Lioness")) weaponB++;
    }

    /// <summary>
    /// Counts the same five ability keys that Initialize checks for challenge 7. Only the challenge
    /// 7 progress bar reads this count.
    /// </summary>
    public void UpdateAbilities()
    {
        // The count is reset first, so if an ability key is deleted, the next call lowers the
        // total.
        abilityCount = 0;
        if (PlayerPrefs.HasKey("FrenziedBlade")) abilityCount++;
        if (PlayerPrefs.HasKey("SwiftRunner")) abilityCount++;
        if (PlayerPrefs.HasKey("KingOfThieves")) abilityCount++;
        if (PlayerPrefs.HasKey("FavorOfGods")) abilityCount++;
        if (PlayerPrefs.HasKey("Faedora")) abilityCount++;
    }

    /// <summary>
    /// Repaints every challenge from the flags and counts, with one region per index following the
    /// same pattern. A complete and unclaimed challenge gets a white icon, a full bar and a
    /// clickable white button. A complete and claimed one gets a full bar and a gray, unclickable
    /// button. An incomplete one gets gray widgets, an empty caption and a bar computed from its
    /// own data. Nothing here changes PlayerPrefs or the flags, so it can be called as often as
    /// needed.
    /// </summary>
    public void DisplayUpdates()
    {
        #region Challenge 0
        //CHALLENGE #0
        if (challenge[0])
        {
            // A white icon marks the challenge as complete. Every incomplete branch below sets the
            // icon to gray.
            iconSprite[0].color = Color.white;
            // A completed challenge always shows a full bar, whatever the raw totals are.
            progressBar[0].sliderValue = 1;
            // The ChallengeReward key with the challenge's index marks the reward as claimed. Only
            // its presence is checked, never its value.
            if (!PlayerPrefs.HasKey("ChallengeReward0"))
            {
                // Enabling the collider lets the button receive clicks. Every other state disables
                // it, so the button stays visible but does not respond.
                rewardButtons[0].GetComponent<Collider>().enabled = true;
                // The button must have a UISprite on child 0 and a UILabel on child 1. If the
                // hierarchy is reordered, these GetComponent calls return null and throw.
                rewardButtons[0].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
                // The caption comes from the localization key challenge5 in the claimable state.
                // The claimed state uses challenge6 instead.
                rewardButtons[0].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge5");
                rewardButtons[0].transform.GetChild(1).GetComponent<UILabel>().color = Color.white;
                // Challenge i owns rewards[2i], read as a UISprite, and rewards[2i+1], read as a
                // UILabel. Here that is 0 and 1, and challenge 1 uses 2 and 3.
                rewards[0].GetComponent<UISprite>().color = Color.white;
                rewards[1].GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                // This is the claimed state. The reward widgets stay gray and the button cannot be
                // clicked again.
                rewardButtons[0].GetComponent<Collider>().enabled = false;
                rewardButtons[0].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
                rewardButtons[0].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge6");
                rewardButtons[0].transform.GetChild(1).GetComponent<UILabel>().color = Color.gray;
                rewards[0].GetComponent<UISprite>().color = Color.gray;
                rewards[1].GetComponent<UILabel>().color = Color.gray;
            }
        }
        else
        {
            // This is the incomplete state. Everything is grayed, and only the bar carries
            // information.
            iconSprite[0].color = Color.gray;
            rewardButtons[0].GetComponent<Collider>().enabled = false;
            rewardButtons[0].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
            // Setting the text to null leaves the button with no caption until the challenge
            // completes.
            rewardButtons[0].transform.GetChild(1).GetComponent<UILabel>().text = null;
            rewards[0].GetComponent<UISprite>().color = Color.gray;
            rewards[1].GetComponent<UILabel>().color = Color.gray;
            //progress bar
            if (PlayerPrefs.HasKey("ChallengeScore"))
            {
                // The int is stored in a float before dividing, so the division is not integer
                // division. With ints, every score under the threshold would give 0.
                float progress = PlayerPrefs.GetInt("ChallengeScore");
                // Example: a ChallengeScore of 2500000 gives 2500000 / 10000000 = 0.25, a
                // quarter-full bar.
                progressBar[0].sliderValue = progress / 10000000;
            }
            else
                progressBar[0].sliderValue = 0;
        }
        #endregion
        #region Challenge 1
        //CHALLENGE #1
        if (challenge[1])
        {
            iconSprite[1].color = Color.white;
            progressBar[1].sliderValue = 1;
            if (!PlayerPrefs.HasKey("ChallengeReward1"))
            {
                rewardButtons[1].GetComponent<Collider>().enabled = true;
                rewardButtons[1].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
                rewardButtons[1].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge5");
                rewardButtons[1].transform.GetChild(1).GetComponent<UILabel>().color = Color.white;
                rewards[2].GetComponent<UISprite>().color = Color.white;
                rewards[3].GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                rewardButtons[1].GetComponent<Collider>().enabled = false;
                rewardButtons[1].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
                rewardButtons[1].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge6");
                rewardButtons[1].transform.GetChild(1).GetComponent<UILabel>().color = Color.gray;
                rewards[2].GetComponent<UISprite>().color = Color.gray;
                rewards[3].GetComponent<UILabel>().color = Color.gray;
            }
        }
        else
        {
            iconSprite[1].color = Color.gray;
            rewardButtons[1].GetComponent<Collider>().enabled = false;
            rewardButtons[1].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
            rewardButtons[1].transform.GetChild(1).GetComponent<UILabel>().text = null;
            rewards[2].GetComponent<UISprite>().color = Color.gray;
            rewards[3].GetComponent<UILabel>().color = Color.gray;
            //progress bar
            if (PlayerPrefs.HasKey("TotalKills"))
            {
                // Kills are converted to float for the same reason as the score bar.
                float progress = PlayerPrefs.GetInt("TotalKills");
                // Example: 250 kills gives 250 / 1000 = 0.25.
                progressBar[1].sliderValue = progress / 1000;
            }
            else
                progressBar[1].sliderValue = 0;
        }
        #endregion
        #region Challenge 2
        //CHALLENGE #2
        if (challenge[2])
        {
            iconSprite[2].color = Color.white;
            progressBar[2].sliderValue = 1;
            if (!PlayerPrefs.HasKey("ChallengeReward2"))
            {
                rewardButtons[2].GetComponent<Collider>().enabled = true;
                rewardButtons[2].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
                rewardButtons[2].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge5");
                rewardButtons[2].transform.GetChild(1).GetComponent<UILabel>().color = Color.white;
                rewards[4].GetComponent<UISprite>().color = Color.white;
                rewards[5].GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                rewardButtons[2].GetComponent<Collider>().enabled = false;
                rewardButtons[2].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
                rewardButtons[2].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge6");
                rewardButtons[2].transform.GetChild(1).GetComponent<UILabel>().color = Color.gray;
                rewards[4].GetComponent<UISprite>().color = Color.gray;
                rewards[5].GetComponent<UILabel>().color = Color.gray;
            }
        }
        else
        {
            iconSprite[2].color = Color.gray;
            rewardButtons[2].GetComponent<Collider>().enabled = false;
            rewardButtons[2].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
            rewardButtons[2].transform.GetChild(1).GetComponent<UILabel>().text = null;
            rewards[4].GetComponent<UISprite>().color = Color.gray;
            rewards[5].GetComponent<UILabel>().color = Color.gray;
            //progress bar
            if (PlayerPrefs.HasKey("TotalGames"))
            {
                // TotalGames works the same way as kills and uses the same threshold of 1000.
                float progress = PlayerPrefs.GetInt("TotalGames");
                // Example: 400 games gives 0.4.
                progressBar[2].sliderValue = progress / 1000;
            }
            else
                progressBar[2].sliderValue = 0;
        }
        #endregion
        #region Challenge 3
        //CHALLENGE #3
        if (challenge[3])
        {
            // Challenge 3, the armor set, uses reward pair rewards[6] and rewards[7].
            iconSprite[3].color = Color.white;
            progressBar[3].sliderValue = 1;
            if (!PlayerPrefs.HasKey("ChallengeReward3"))
            {
                rewardButtons[3].GetComponent<Collider>().enabled = true;
                rewardButtons[3].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
                rewardButtons[3].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge5");
                rewardButtons[3].transform.GetChild(1).GetComponent<UILabel>().color = Color.white;
                rewards[6].GetComponent<UISprite>().color = Color.white;
                rewards[7].GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                rewardButtons[3].GetComponent<Collider>().enabled = false;
                rewardButtons[3].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
                rewardButtons[3].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge6");
                rewardButtons[3].transform.GetChild(1).GetComponent<UILabel>().color = Color.gray;
                rewards[6].GetComponent<UISprite>().color = Color.gray;
                rewards[7].GetComponent<UILabel>().color = Color.gray;
            }
        }
        else
        {
            // Incomplete armor challenge. The bar shows how far the better-equipped hero is toward
            // owning both of their armors.
            iconSprite[3].color = Color.gray;
            rewardButtons[3].GetComponent<Collider>().enabled = false;
            rewardButtons[3].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
            rewardButtons[3].transform.GetChild(1).GetComponent<UILabel>().text = null;
            rewards[6].GetComponent<UISprite>().color = Color.gray;
            rewards[7].GetComponent<UILabel>().color = Color.gray;
            //progress bar
            if (armorA >= armorB)
            {
                // The larger of the two hero counts drives the bar, and a tie goes to Sting.
                // Counts 0, 1 and 2 map to .33, .66 and 1, so a hero with no armor still shows a
                // third.
                switch (armorA)
                {
                    case 0:
                        progressBar[3].sliderValue = .33f;
                        break;
                    case 1:
                        progressBar[3].sliderValue = .66f;
                        break;
                    case 2:
                        progressBar[3].sliderValue = 1;
                        break;
                }
            }
            else
            {
                // Lioness owns more armor here. Example: armorA 0 and armorB 1 reaches this switch
                // and gives .66.
                switch (armorB)
                {
                    case 0:
                        progressBar[3].sliderValue = .33f;
                        break;
                    case 1:
                        progressBar[3].sliderValue = .66f;
                        break;
                    case 2:
                        progressBar[3].sliderValue = 1;
                        break;
                }
            }
        }
        #endregion
        #region Challenge 4
        //CHALLENGE #4
        if (challenge[4])
        {
            // Challenge 4, the weapon set, uses reward pair rewards[8] and rewards[9].
            iconSprite[4].color = Color.white;
            progressBar[4].sliderValue = 1;
            if (!PlayerPrefs.HasKey("ChallengeReward4"))
            {
                rewardButtons[4].GetComponent<Collider>().enabled = true;
                rewardButtons[4].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
                rewardButtons[4].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge5");
                rewardButtons[4].transform.GetChild(1).GetComponent<UILabel>().color = Color.white;
                rewards[8].GetComponent<UISprite>().color = Color.white;
                rewards[9].GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                rewardButtons[4].GetComponent<Collider>().enabled = false;
                rewardButtons[4].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
                rewardButtons[4].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge6");
                rewardButtons[4].transform.GetChild(1).GetComponent<UILabel>().color = Color.gray;
                rewards[8].GetComponent<UISprite>().color = Color.gray;
                rewards[9].GetComponent<UILabel>().color = Color.gray;
            }
        }
        else
        {
            // Incomplete weapon challenge. The bar follows whichever hero owns more of their five
            // weapons.
            iconSprite[4].color = Color.gray;
            rewardButtons[4].GetComponent<Collider>().enabled = false;
            rewardButtons[4].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
            rewardButtons[4].transform.GetChild(1).GetComponent<UILabel>().text = null;
            rewards[8].GetComponent<UISprite>().color = Color.gray;
            rewards[9].GetComponent<UILabel>().color = Color.gray;
            //progress bar
            if (weaponA >= weaponB)
            {
                // Counts 0 to 4 map to about (count + 1) / 6: .16, .33, .50, .66 and .83. A count
                // of 5 matches no case and leaves the bar as it was. Ties go to Sting.
                switch (weaponA)
                {
                    case 0:
                        progressBar[4].sliderValue = .16f;
                        break;
                    case 1:
                        progressBar[4].sliderValue = .33f;
                        break;
                    case 2:
                        progressBar[4].sliderValue = .50f;
                        break;
                    case 3:
                        progressBar[4].sliderValue = .66f;
                        break;
                    case 4:
                        progressBar[4].sliderValue = .83f;
                        break;
                }
            }
            else
            {
                // Lioness owns more weapons here. Example: weaponA 2 and weaponB 3 reaches this
                // switch and gives .66.
                switch (weaponB)
                {
                    case 0:
                        progressBar[4].sliderValue = .16f;
                        break;
                    case 1:
                        progressBar[4].sliderValue = .33f;
                        break;
                    case 2:
                        progressBar[4].sliderValue = .50f;
                        break;
                    case 3:
                        progressBar[4].sliderValue = .66f;
                        break;
                    case 4:
                        progressBar[4].sliderValue = .83f;
                        break;
                }
            }
        }
        #endregion
        #region Challenge 5
        //CHALLENGE #5
        if (challenge[5])
        {
            // Challenge 5, unlocking both heroes, uses reward pair rewards[10] and rewards[11].
            iconSprite[5].color = Color.white;
            progressBar[5].sliderValue = 1;
            if (!PlayerPrefs.HasKey("ChallengeReward5"))
            {
                rewardButtons[5].GetComponent<Collider>().enabled = true;
                rewardButtons[5].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
                rewardButtons[5].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge5");
                rewardButtons[5].transform.GetChild(1).GetComponent<UILabel>().color = Color.white;
                rewards[10].GetComponent<UISprite>().color = Color.white;
                rewards[11].GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                rewardButtons[5].GetComponent<Collider>().enabled = false;
                rewardButtons[5].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
                rewardButtons[5].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge6");
                rewardButtons[5].transform.GetChild(1).GetComponent<UILabel>().color = Color.gray;
                rewards[10].GetComponent<UISprite>().color = Color.gray;
                rewards[11].GetComponent<UILabel>().color = Color.gray;
            }
        }
        else
        {
            iconSprite[5].color = Color.gray;
            rewardButtons[5].GetComponent<Collider>().enabled = false;
            rewardButtons[5].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
            rewardButtons[5].transform.GetChild(1).GetComponent<UILabel>().text = null;
            rewards[10].GetComponent<UISprite>().color = Color.gray;
            rewards[11].GetComponent<UILabel>().color = Color.gray;
            // The bar is set to .5 only when exactly one of the Sting and Lioness keys exists.
            // With neither key, no assignment happens and the bar keeps its previous value.
            if ((PlayerPrefs.HasKey("Sting") && !PlayerPrefs.HasKey("Lioness")) || (PlayerPrefs.HasKey("Lioness") && !PlayerPrefs.HasKey("Sting")))
                progressBar[5].sliderValue = .5f;
        }
        #endregion
        #region Challenge 6
        //CHALLENGE #6
        if (challenge[6])
        {
            // Challenge 6, reaching level 10, uses reward pair rewards[12] and rewards[13].
            iconSprite[6].color = Color.white;
            progressBar[6].sliderValue = 1;
            if (!PlayerPrefs.HasKey("ChallengeReward6"))
            {
                rewardButtons[6].GetComponent<Collider>().enabled = true;
                rewardButtons[6].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
                rewardButtons[6].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge5");
                rewardButtons[6].transform.GetChild(1).GetComponent<UILabel>().color = Color.white;
                rewards[12].GetComponent<UISprite>().color = Color.white;
                rewards[13].GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                rewardButtons[6].GetComponent<Collider>().enabled = false;
                rewardButtons[6].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
                rewardButtons[6].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge6");
                rewardButtons[6].transform.GetChild(1).GetComponent<UILabel>().color = Color.gray;
                rewards[12].GetComponent<UISprite>().color = Color.gray;
                rewards[13].GetComponent<UILabel>().color = Color.gray;
            }
        }
        else
        {
            iconSprite[6].color = Color.gray;
            rewardButtons[6].GetComponent<Collider>().enabled = false;
            rewardButtons[6].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
            rewardButtons[6].transform.GetChild(1).GetComponent<UILabel>().text = null;
            rewards[12].GetComponent<UISprite>().color = Color.gray;
            rewards[13].GetComponent<UILabel>().color = Color.gray;
            // The key is "Level_" followed by GameManager.instance.activePlayer, so this bar
            // follows the active hero only. Initialize, by contrast, accepts either hero.
            // PlayerPrefs.GetInt returns 0 for a missing key, and 0 matches no case. Levels 1 to 9
            // map to level / 10; for example, level 7 gives .7. Any other value leaves the bar
            // unchanged.
            switch (PlayerPrefs.GetInt("Level_" + GameManager.instance.activePlayer))
            {
                case 1:
                    progressBar[6].sliderValue = .1f;
                    break;
                case 2:
                    progressBar[6].sliderValue = .2f;
                    break;
                case 3:
                    progressBar[6].sliderValue = .3f;
                    break;
                case 4:
                    progressBar[6].sliderValue = .4f;
                    break;
                case 5:
                    progressBar[6].sliderValue = .5f;
                    break;
                case 6:
                    progressBar[6].sliderValue = .6f;
                    break;
                case 7:
                    progressBar[6].sliderValue = .7f;
                    break;
                case 8:
                    progressBar[6].sliderValue = .8f;
                    break;
                case 9:
                    progressBar[6].sliderValue = .9f;
                    break;
            }
        }
        #endregion
        #region Challenge 7
        //CHALLENGE #7
        if (challenge[7])
        {
            // Challenge 7, owning every ability, uses reward pair rewards[14] and rewards[15].
            iconSprite[7].color = Color.white;
            progressBar[7].sliderValue = 1;
            if (!PlayerPrefs.HasKey("ChallengeReward7"))
            {
                rewardButtons[7].GetComponent<Collider>().enabled = true;
                rewardButtons[7].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
                rewardButtons[7].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge5");
                rewardButtons[7].transform.GetChild(1).GetComponent<UILabel>().color = Color.white;
                rewards[14].GetComponent<UISprite>().color = Color.white;
                rewards[15].GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                rewardButtons[7].GetComponent<Collider>().enabled = false;
                rewardButtons[7].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
                rewardButtons[7].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge6");
                rewardButtons[7].transform.GetChild(1).GetComponent<UILabel>().color = Color.gray;
                rewards[14].GetComponent<UISprite>().color = Color.gray;
                rewards[15].GetComponent<UILabel>().color = Color.gray;
            }
        }
        else
        {
            iconSprite[7].color = Color.gray;
            rewardButtons[7].GetComponent<Collider>().enabled = false;
            rewardButtons[7].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
            rewardButtons[7].transform.GetChild(1).GetComponent<UILabel>().text = null;
            rewards[14].GetComponent<UISprite>().color = Color.gray;
            rewards[15].GetComponent<UILabel>().color = Color.gray;
            // Counts 0 to 4 map to (count + 1) * .165. Example: 2 abilities gives .495. A count of
            // 5 matches no case, and at that count Initialize has already set challenge 7.
            switch (abilityCount)
            {
                case 0:
                    progressBar[7].sliderValue = .165f;
                    break;
                case 1:
                    progressBar[7].sliderValue = .33f;
                    break;
                case 2:
                    progressBar[7].sliderValue = .495f;
                    break;
                case 3:
                    progressBar[7].sliderValue = .66f;
                    break;
                case 4:
                    progressBar[7].sliderValue = .825f;
                    break;
            }
        }
        #endregion
        #region Challenge 8
        //CHALLENGE #8
        if (challenge[8])
        {
            // Challenge 8 is the higher kill target and uses reward pair rewards[16] and
            // rewards[17].
            iconSprite[8].color = Color.white;
            progressBar[8].sliderValue = 1;
            if (!PlayerPrefs.HasKey("ChallengeReward8"))
            {
                rewardButtons[8].GetComponent<Collider>().enabled = true;
                rewardButtons[8].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
                rewardButtons[8].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge5");
                rewardButtons[8].transform.GetChild(1).GetComponent<UILabel>().color = Color.white;
                rewards[16].GetComponent<UISprite>().color = Color.white;
                rewards[17].GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                rewardButtons[8].GetComponent<Collider>().enabled = false;
                rewardButtons[8].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
                rewardButtons[8].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge6");
                rewardButtons[8].transform.GetChild(1).GetComponent<UILabel>().color = Color.gray;
                rewards[16].GetComponent<UISprite>().color = Color.gray;
                rewards[17].GetComponent<UILabel>().color = Color.gray;
            }
        }
        else
        {
            iconSprite[8].color = Color.gray;
            rewardButtons[8].GetComponent<Collider>().enabled = false;
            rewardButtons[8].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
            rewardButtons[8].transform.GetChild(1).GetComponent<UILabel>().text = null;
            rewards[16].GetComponent<UISprite>().color = Color.gray;
            rewards[17].GetComponent<UILabel>().color = Color.gray;
            //progress bar
            if (PlayerPrefs.HasKey("TotalKills"))
            {
                // This reads the same TotalKills key as challenge 1, but divides by a larger
                // target.
                float progress = PlayerPrefs.GetInt("TotalKills");
                // Example: 2500 kills gives 2500 / 10000 = 0.25. The same 2500 kills already
                // completes challenge 1.
                progressBar[8].sliderValue = progress / 10000;
            }
            else
                progressBar[8].sliderValue = 0;
        }
        #endregion
        #region Challenge 9
        //CHALLENGE #9
        if (challenge[9])
        {
            // Challenge 9 is the higher score target and uses reward pair rewards[18] and
            // rewards[19].
            iconSprite[9].color = Color.white;
            progressBar[9].sliderValue = 1;
            if (!PlayerPrefs.HasKey("ChallengeReward9"))
            {
                rewardButtons[9].GetComponent<Collider>().enabled = true;
                rewardButtons[9].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
                rewardButtons[9].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge5");
                rewardButtons[9].transform.GetChild(1).GetComponent<UILabel>().color = Color.white;
                rewards[18].GetComponent<UISprite>().color = Color.white;
                rewards[19].GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                rewardButtons[9].GetComponent<Collider>().enabled = false;
                rewardButtons[9].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
                rewardButtons[9].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge6");
                rewardButtons[9].transform.GetChild(1).GetComponent<UILabel>().color = Color.gray;
                rewards[18].GetComponent<UISprite>().color = Color.gray;
                rewards[19].GetComponent<UILabel>().color = Color.gray;
            }
        }
        else
        {
            iconSprite[9].color = Color.gray;
            rewardButtons[9].GetComponent<Collider>().enabled = false;
            rewardButtons[9].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
            rewardButtons[9].transform.GetChild(1).GetComponent<UILabel>().text = null;
            rewards[18].GetComponent<UISprite>().color = Color.gray;
            rewards[19].GetComponent<UILabel>().color = Color.gray;
            //progress bar
            if (PlayerPrefs.HasKey("ChallengeScore"))
            {
                // The score is converted to float before the divide, as with challenge 0.
                float progress = PlayerPrefs.GetInt("ChallengeScore");
                // Example: 25000000 gives 0.25 here. The same score already completes challenge 0,
                // whose target is ten times smaller.
                progressBar[9].sliderValue = progress / 100000000;
            }
            else
                progressBar[9].sliderValue = 0;
        }
        #endregion
        #region Challenge 10
        //CHALLENGE #10
        if (challenge[10])
        {
            // Challenge 10 depends only on the KillNimus key and uses reward pair rewards[20] and
            // rewards[21].
            iconSprite[10].color = Color.white;
            progressBar[10].sliderValue = 1;
            if (!PlayerPrefs.HasKey("ChallengeReward10"))
            {
                rewardButtons[10].GetComponent<Collider>().enabled = true;
                rewardButtons[10].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
                rewardButtons[10].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge5");
                rewardButtons[10].transform.GetChild(1).GetComponent<UILabel>().color = Color.white;
                rewards[20].GetComponent<UISprite>().color = Color.white;
                rewards[21].GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                rewardButtons[10].GetComponent<Collider>().enabled = false;
                rewardButtons[10].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
                rewardButtons[10].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge6");
                rewardButtons[10].transform.GetChild(1).GetComponent<UILabel>().color = Color.gray;
                rewards[20].GetComponent<UISprite>().color = Color.gray;
                rewards[21].GetComponent<UILabel>().color = Color.gray;
            }
        }
        else
        {
            // This bar checks the KillNimus key directly instead of the flag. So it shows 1 only
            // if the key was written after Initialize last ran, and 0 otherwise.
            iconSprite[10].color = Color.gray;
            rewardButtons[10].GetComponent<Collider>().enabled = false;
            rewardButtons[10].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
            rewardButtons[10].transform.GetChild(1).GetComponent<UILabel>().text = null;
            rewards[20].GetComponent<UISprite>().color = Color.gray;
            rewards[21].GetComponent<UILabel>().color = Color.gray;
            //progress bar
            if (PlayerPrefs.HasKey("KillNimus"))
                progressBar[10].sliderValue = 1;
            else
                progressBar[10].sliderValue = 0;
        }
        #endregion
        #region Challenge 11
        //CHALLENGE #11,12,13,14,15,16,17
        if (challenge[11])
        {
            // Challenges 11 to 17 are yes-or-no. Each bar is either full or empty, and each flag
            // comes straight from its named key in Initialize. This one is tied to SwampRun and
            // uses rewards[22] and rewards[23].
            iconSprite[11].color = Color.white;
            progressBar[11].sliderValue = 1;
            if (!PlayerPrefs.HasKey("ChallengeReward11"))
            {
                rewardButtons[11].GetComponent<Collider>().enabled = true;
                rewardButtons[11].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
                rewardButtons[11].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge5");
                rewardButtons[11].transform.GetChild(1).GetComponent<UILabel>().color = Color.white;
                rewards[22].GetComponent<UISprite>().color = Color.white;
                rewards[23].GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                rewardButtons[11].GetComponent<Collider>().enabled = false;
                rewardButtons[11].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
                rewardButtons[11].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge6");
                rewardButtons[11].transform.GetChild(1).GetComponent<UILabel>().color = Color.gray;
                rewards[22].GetComponent<UISprite>().color = Color.gray;
                rewards[23].GetComponent<UILabel>().color = Color.gray;
            }
        }
        else
        {
            // This incomplete branch sets the bar to 0 explicitly, because there is no partial
            // progress to show.
            iconSprite[11].color = Color.gray;
            progressBar[11].sliderValue = 0;
            rewardButtons[11].GetComponent<Collider>().enabled = false;
            rewardButtons[11].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
            rewardButtons[11].transform.GetChild(1).GetComponent<UILabel>().text = null;
            rewards[22].GetComponent<UISprite>().color = Color.gray;
            rewards[23].GetComponent<UILabel>().color = Color.gray;
        }
        // Challenge 12 follows the same pattern for the SwampKing key, with rewards[24] and
        // rewards[25].
        if (challenge[12])
        {
            iconSprite[12].color = Color.white;
            progressBar[12].sliderValue = 1;
            if (!PlayerPrefs.HasKey("ChallengeReward12"))
            {
                rewardButtons[12].GetComponent<Collider>().enabled = true;
                rewardButtons[12].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
                rewardButtons[12].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge5");
                rewardButtons[12].transform.GetChild(1).GetComponent<UILabel>().color = Color.white;
                rewards[24].GetComponent<UISprite>().color = Color.white;
                rewards[25].GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                rewardButtons[12].GetComponent<Collider>().enabled = false;
                rewardButtons[12].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
                rewardButtons[12].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge6");
                rewardButtons[12].transform.GetChild(1).GetComponent<UILabel>().color = Color.gray;
                rewards[24].GetComponent<UISprite>().color = Color.gray;
                rewards[25].GetComponent<UILabel>().color = Color.gray;
            }
        }
        else
        {
            // Incomplete SwampKing challenge: empty bar, gray widgets, no caption.
            iconSprite[12].color = Color.gray;
            progressBar[12].sliderValue = 0;
            rewardButtons[12].GetComponent<Collider>().enabled = false;
            rewardButtons[12].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
            rewardButtons[12].transform.GetChild(1).GetComponent<UILabel>().text = null;
            rewards[24].GetComponent<UISprite>().color = Color.gray;
            rewards[25].GetComponent<UILabel>().color = Color.gray;
        }
        // Challenge 13 is tied to the ClockRun key and uses rewards[26] and rewards[27].
        if (challenge[13])
        {
            iconSprite[13].color = Color.white;
            progressBar[13].sliderValue = 1;
            if (!PlayerPrefs.HasKey("ChallengeReward13"))
            {
                rewardButtons[13].GetComponent<Collider>().enabled = true;
                rewardButtons[13].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
                rewardButtons[13].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge5");
                rewardButtons[13].transform.GetChild(1).GetComponent<UILabel>().color = Color.white;
                rewards[26].GetComponent<UISprite>().color = Color.white;
                rewards[27].GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                rewardButtons[13].GetComponent<Collider>().enabled = false;
                rewardButtons[13].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
                rewardButtons[13].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge6");
                rewardButtons[13].transform.GetChild(1).GetComponent<UILabel>().color = Color.gray;
                rewards[26].GetComponent<UISprite>().color = Color.gray;
                rewards[27].GetComponent<UILabel>().color = Color.gray;
            }
        }
        else
        {
            // Incomplete ClockRun challenge: the bar drops to 0 and the button is disabled.
            iconSprite[13].color = Color.gray;
            progressBar[13].sliderValue = 0;
            rewardButtons[13].GetComponent<Collider>().enabled = false;
            rewardButtons[13].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
            rewardButtons[13].transform.GetChild(1).GetComponent<UILabel>().text = null;
            rewards[26].GetComponent<UISprite>().color = Color.gray;
            rewards[27].GetComponent<UILabel>().color = Color.gray;
        }
        // Challenge 14 is tied to the ClockKing key and uses rewards[28] and rewards[29].
        if (challenge[14])
        {
            iconSprite[14].color = Color.white;
            progressBar[14].sliderValue = 1;
            if (!PlayerPrefs.HasKey("ChallengeReward14"))
            {
                rewardButtons[14].GetComponent<Collider>().enabled = true;
                rewardButtons[14].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
                rewardButtons[14].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge5");
                rewardButtons[14].transform.GetChild(1).GetComponent<UILabel>().color = Color.white;
                rewards[28].GetComponent<UISprite>().color = Color.white;
                rewards[29].GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                rewardButtons[14].GetComponent<Collider>().enabled = false;
                rewardButtons[14].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
                rewardButtons[14].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge6");
                rewardButtons[14].transform.GetChild(1).GetComponent<UILabel>().color = Color.gray;
                rewards[28].GetComponent<UISprite>().color = Color.gray;
                rewards[29].GetComponent<UILabel>().color = Color.gray;
            }
        }
        else
        {
            // Incomplete ClockKing challenge, drawn the same way as the other yes-or-no
            // challenges.
            iconSprite[14].color = Color.gray;
            progressBar[14].sliderValue = 0;
            rewardButtons[14].GetComponent<Collider>().enabled = false;
            rewardButtons[14].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
            rewardButtons[14].transform.GetChild(1).GetComponent<UILabel>().text = null;
            rewards[28].GetComponent<UISprite>().color = Color.gray;
            rewards[29].GetComponent<UILabel>().color = Color.gray;
        }
        // Challenge 15 is tied to the FactoryRun key and uses rewards[30] and rewards[31].
        if (challenge[15])
        {
            iconSprite[15].color = Color.white;
            progressBar[15].sliderValue = 1;
            if (!PlayerPrefs.HasKey("ChallengeReward15"))
            {
                rewardButtons[15].GetComponent<Collider>().enabled = true;
                rewardButtons[15].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
                rewardButtons[15].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge5");
                rewardButtons[15].transform.GetChild(1).GetComponent<UILabel>().color = Color.white;
                rewards[30].GetComponent<UISprite>().color = Color.white;
                rewards[31].GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                rewardButtons[15].GetComponent<Collider>().enabled = false;
                rewardButtons[15].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
                rewardButtons[15].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge6");
                rewardButtons[15].transform.GetChild(1).GetComponent<UILabel>().color = Color.gray;
                rewards[30].GetComponent<UISprite>().color = Color.gray;
                rewards[31].GetComponent<UILabel>().color = Color.gray;
            }
        }
        else
        {
            // Incomplete FactoryRun challenge: empty bar and gray reward pair.
            iconSprite[15].color = Color.gray;
            progressBar[15].sliderValue = 0;
            rewardButtons[15].GetComponent<Collider>().enabled = false;
            rewardButtons[15].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
            rewardButtons[15].transform.GetChild(1).GetComponent<UILabel>().text = null;
            rewards[30].GetComponent<UISprite>().color = Color.gray;
            rewards[31].GetComponent<UILabel>().color = Color.gray;
        }
        // Challenge 16 is tied to the FactoryKing key and uses rewards[32] and rewards[33].
        if (challenge[16])
        {
            iconSprite[16].color = Color.white;
            progressBar[16].sliderValue = 1;
            if (!PlayerPrefs.HasKey("ChallengeReward16"))
            {
                rewardButtons[16].GetComponent<Collider>().enabled = true;
                rewardButtons[16].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
                rewardButtons[16].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge5");
                rewardButtons[16].transform.GetChild(1).GetComponent<UILabel>().color = Color.white;
                rewards[32].GetComponent<UISprite>().color = Color.white;
                rewards[33].GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                rewardButtons[16].GetComponent<Collider>().enabled = false;
                rewardButtons[16].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
                rewardButtons[16].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge6");
                rewardButtons[16].transform.GetChild(1).GetComponent<UILabel>().color = Color.gray;
                rewards[32].GetComponent<UISprite>().color = Color.gray;
                rewards[33].GetComponent<UILabel>().color = Color.gray;
            }
        }
        else
        {
            // Incomplete FactoryKing challenge: empty bar and a disabled button.
            iconSprite[16].color = Color.gray;
            progressBar[16].sliderValue = 0;
            rewardButtons[16].GetComponent<Collider>().enabled = false;
            rewardButtons[16].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
            rewardButtons[16].transform.GetChild(1).GetComponent<UILabel>().text = null;
            rewards[32].GetComponent<UISprite>().color = Color.gray;
            rewards[33].GetComponent<UILabel>().color = Color.gray;
        }
        // Challenge 17, the last index, is tied to the NimusKing key and uses rewards[34] and
        // rewards[35]. This is why rewards needs at least 36 entries.
        if (challenge[17])
        {
            iconSprite[17].color = Color.white;
            progressBar[17].sliderValue = 1;
            if (!PlayerPrefs.HasKey("ChallengeReward17"))
            {
                rewardButtons[17].GetComponent<Collider>().enabled = true;
                rewardButtons[17].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
                rewardButtons[17].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge5");
                rewardButtons[17].transform.GetChild(1).GetComponent<UILabel>().color = Color.white;
                rewards[34].GetComponent<UISprite>().color = Color.white;
                rewards[35].GetComponent<UILabel>().color = Color.white;
            }
            else
            {
                rewardButtons[17].GetComponent<Collider>().enabled = false;
                rewardButtons[17].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
                rewardButtons[17].transform.GetChild(1).GetComponent<UILabel>().text = Localization.instance.Get("challenge6");
                rewardButtons[17].transform.GetChild(1).GetComponent<UILabel>().color = Color.gray;
                rewards[34].GetComponent<UISprite>().color = Color.gray;
                rewards[35].GetComponent<UILabel>().color = Color.gray;
            }
        }
        else
        {
            // Incomplete NimusKing challenge, drawn the same way as indices 11 to 16.
            iconSprite[17].color = Color.gray;
            progressBar[17].sliderValue = 0;
            rewardButtons[17].GetComponent<Collider>().enabled = false;
            rewardButtons[17].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
            rewardButtons[17].transform.GetChild(1).GetComponent<UILabel>().text = null;
            rewards[34].GetComponent<UISprite>().color = Color.gray;
            rewards[35].GetComponent<UILabel>().color = Color.gray;
        }
        #endregion
    }//end of display updates

    /// <summary>
    /// Decides whether the arrow is visible from the flags and the claimed keys. It shares the
    /// "complete and not yet claimed" rule with DisplayUpdates, so the two agree only when they run
    /// against the same Initialize result.
    /// </summary>
    public void DetermineMenu()
    {
        // Because && binds tighter than ||, each line is one challenge's test: complete and no
        // ChallengeReward key for it. The first line that holds makes the whole condition true.
        if (challenge[0] && !PlayerPrefs.HasKey("ChallengeReward0") ||
            challenge[1] && !PlayerPrefs.HasKey("ChallengeReward1") ||
            challenge[2] && !PlayerPrefs.HasKey("ChallengeReward2") ||
            challenge[3] && !PlayerPrefs.HasKey("ChallengeReward3") ||
            challenge[4] && !PlayerPrefs.HasKey("ChallengeReward4") ||
            challenge[5] && !PlayerPrefs.HasKey("ChallengeReward5") ||
            challenge[6] && !PlayerPrefs.HasKey("ChallengeReward6") ||
            challenge[7] && !PlayerPrefs.HasKey("ChallengeReward7") ||
            challenge[8] && !PlayerPrefs.HasKey("ChallengeReward8") ||
            challenge[9] && !PlayerPrefs.HasKey("ChallengeReward9") ||
            challenge[10] && !PlayerPrefs.HasKey("ChallengeReward10") ||
            challenge[11] && !PlayerPrefs.HasKey("ChallengeReward11") ||
            challenge[12] && !PlayerPrefs.HasKey("ChallengeReward12") ||
            challenge[13] && !PlayerPrefs.HasKey("ChallengeReward13") ||
            challenge[14] && !PlayerPrefs.HasKey("ChallengeReward14") ||
            challenge[15] && !PlayerPrefs.HasKey("ChallengeReward15") ||
            challenge[16] && !PlayerPrefs.HasKey("ChallengeReward16") ||
            challenge[17] && !PlayerPrefs.HasKey("ChallengeReward17"))
        {
            // At least one reward can be claimed, so the arrow is shown.
            challengeArrow.SetActive(true);
        }
        else
        {
            // Every completed challenge has been claimed, or none is complete, so the arrow is
            // hidden.
            challengeArrow.SetActive(false);
        }
    }


}
