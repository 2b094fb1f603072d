/*
 * Handles clicks on the menu, store, armor, weapon, ability, pause, game-over, character, language
 * and cutscene screens. One large switch in OnClick picks the action from the clicked GameObject's
 * name. Most cases swap screens through paired Enable/Disable calls on the UIManager singleton,
 * then call UpdateCollectibles to re-read the gem and coin totals from PlayerPrefs into the
 * optional labels. Lasting progress is kept in PlayerPrefs keys such as CoinTotal,
 * CurrentArmor_<name>, Armor<slot>Level_<name>, ActivePlayer and Language, and state between
 * clicks sits in UIManager fields like armorCountSting, armorCountLioness, positionInt and
 * newAbility. Several flows need two or three clicks in order: Button_Armor sets the armor slot,
 * Button_UpgradeArmor fills the popup and Button_UpgradeArmorYes buys; an ability button stores
 * newAbility before Button_YesAbility applies it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// The same component sits on many buttons. The clicked object's name alone selects what runs, and
/// only the inspector fields used by that button's cases need to be assigned.
/// </summary>
public class Button_SubMenu : MonoBehaviour 
{
	/// <summary>
	/// Optional gem-total label. UpdateCollectibles skips it when unassigned, so buttons on screens
	/// that show no gems can leave it empty.
	/// </summary>
	public UILabel gems;
	/// <summary>
	/// Optional coin-total label. UpdateCollectibles checks it for null, but a successful armor
	/// purchase writes to it without a check, so any button that can run Button_UpgradeArmorYes
	/// needs it assigned.
	/// </summary>
	public UILabel coins;
	public GameObject storeBackButton;
	/// <summary>
	/// Label under the character choice. It receives the localized char1 or char2 text on the
	/// character screen and intro4 or intro5 on the new-game picker, so buttons that reach those
	/// cases need it assigned.
	/// </summary>
	public UILabel characterSelectLabel;
	
	#region Methods
	/// <summary>
	/// Called by the UI when this button's collider is clicked. The GameObject's exact,
	/// case-sensitive name picks one case, so renaming a button in the scene changes what it does.
	/// A name that matches no case only reaches the Item_ check in the default branch.
	/// </summary>
	void OnClick () 
	{
		switch (gameObject.name) 
		{
			// Opens the abilities screen. It enables that screen, places its view camera for the
			// detected resolution, refreshes this button's gem and coin labels, and only then
			// disables the menu.
			case "Button_Abilities":
			{
				UIManager.instance.EnableAbilitiesUI();
	
				// Only the camera's local y changes; x and z are copied back unchanged. Worked:
				// with is1024x768 set, y becomes 2829; with is720x1280 set, y becomes 2700. If
				// none of the seven resolution flags is true, the camera stays wherever it was
				// last left.
				if (UIManager.instance.is960x640 || UIManager.instance.is1024x768)
				{
					UIManager.instance.abilityViewCam.localPosition = new Vector3 (UIManager.instance.abilityViewCam.localPosition.x, 2829f, UIManager.instance.abilityViewCam.localPosition.z);
				}
				
				else if (UIManager.instance.is1136x640 || UIManager.instance.is600x1024 || UIManager.instance.is1200x1920 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
				{
					UIManager.instance.abilityViewCam.localPosition = new Vector3 (UIManager.instance.abilityViewCam.localPosition.x, 2700f, UIManager.instance.abilityViewCam.localPosition.z);
				}
				
				UpdateCollectibles();
				UIManager.instance.DisableMenuUI();
				break;
			}
			
			// Returns from abilities to the menu, enabling the menu before the abilities screen is
			// disabled, as most Back cases here do.
			case "Button_BackAbilities":
			{				
				UIManager.instance.EnableMenuUI();
				UpdateCollectibles();
				UIManager.instance.DisableAbilitiesUI();
				break;
			}
			
			// This button, Button_Share, Button_RateGame, Button_Free and Button_WatchVideo all
			// just start a rewarded video through PluginsManager. Nothing in this handler grants a
			// reward for watching it.
			case "Button_GameOverGem":
			{
				PluginsManager.instance.PlayRewardedVideoAd();
				break;
			}
			
			case "Button_Share":
			{
				PluginsManager.instance.PlayRewardedVideoAd();
				break;
			}
			
			case "Button_RateGame":
			{
				PluginsManager.instance.PlayRewardedVideoAd();
				break;
			}
			
			// Opens the store from the menu. The same reset of store panels, camera height and tab
			// colours appears in Button_Shop, Button_BackPurchase, the locked-character path of
			// Button_SelectCharacter and every coin shortfall in Button_UpgradeArmorYes. A change
			// to the store layout has to be repeated in each of them.
			case "Button_Store":
			{
				UIManager.instance.EnableStoreUI();
				UpdateCollectibles();
				
				// storeAssets[0] is shown and [1] and [2] are hidden, so the store always opens on
				// the same panel whichever one was left open.
				UIManager.instance.storeAssets[0].gameObject.SetActive(true);
				UIManager.instance.storeAssets[1].gameObject.SetActive(false);
				UIManager.instance.storeAssets[2].gameObject.SetActive(false);
				
				// The visible panel's GUI_Position component exposes the camera that scrolls it;
				// that camera's local y is reset below.
				Transform viewCam = UIManager.instance.storeAssets[0].GetComponent<GUI_Position>().viewCam;
				
				// Worked: a 960x640 or 1024x768 device puts the camera at y 4809, and the five
				// other listed resolutions use 4470. With no flag set, the previous y is kept.
				if (UIManager.instance.is960x640 || UIManager.instance.is1024x768)
				{
					viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4809f, viewCam.localPosition.z);
				}
				else if (UIManager.instance.is1136x640 || UIManager.instance.is600x1024 || UIManager.instance.is1200x1920 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
				{
					viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4470f, viewCam.localPosition.z);
				}
				
				// The first child sprite of storeAssets[3] is set to white and that of
				// storeAssets[4] to mid grey: 128/255, about 0.502 in each colour channel, with
				// full alpha. The challenge cases use the same white and grey pair on
				// challengePanel[2] and [3].
				UIManager.instance.storeAssets[3].GetChild(0).GetComponent<UISprite>().color = Color.white;
				UIManager.instance.storeAssets[4].GetChild(0).GetComponent<UISprite>().color = new Color (128f/255f, 128f/255f, 128f/255f, 1f);
				
				UIManager.instance.DisableMenuUI();
				break;
			}

			// Leaves the game-over screen for the menu. Button_MenuGameOver and Button_MenuUpgrade
			// make the same three calls in the same order.
			case "Button_Upgrade":
			{				
				UIManager.instance.EnableMenuUI();
				UpdateCollectibles();
				UIManager.instance.DisableGameOverUI();
				break;
			}
			
			// Switches to the first store panel from inside the store. Unlike Button_Store it
			// neither enables the store nor disables another screen, and it leaves storeAssets[2]
			// in whatever state it had.
			case "Button_Shop":
			{
				UIManager.instance.storeAssets[0].gameObject.SetActive(true);
				UIManager.instance.storeAssets[1].gameObject.SetActive(false);
				
				Transform viewCam = UIManager.instance.storeAssets[0].GetComponent<GUI_Position>().viewCam;
				
				if (UIManager.instance.is960x640 || UIManager.instance.is1024x768)
				{
					viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4809f, viewCam.localPosition.z);
				}
				
				else if (UIManager.instance.is1136x640 || UIManager.instance.is600x1024 || UIManager.instance.is1200x1920 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
				{
					viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4470f, viewCam.localPosition.z);
				}
								
				UIManager.instance.storeAssets[3].GetChild(0).GetComponent<UISprite>().color = Color.white;
				UIManager.instance.storeAssets[4].GetChild(0).GetComponent<UISprite>().color = new Color (128f/255f, 128f/255f, 128f/255f, 1f);
				
				break;
			}
			
			case "Button_Free":
			{
				PluginsManager.instance.PlayRewardedVideoAd();
				break;
			}

			// Returns from storeAssets[2] to the first store panel. Panel [0] is shown and
			// scrolled back to its start height before [2] is hidden; storeAssets[1] and the tab
			// colours keep their current state.
			case "Button_BackPurchase":
			{
				UIManager.instance.storeAssets[0].gameObject.SetActive(true);
				
				Transform viewCam = UIManager.instance.storeAssets[0].GetComponent<GUI_Position>().viewCam;
				
				if (UIManager.instance.is960x640 || UIManager.instance.is1024x768)
				{
					viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4809f, viewCam.localPosition.z);
				}
				
				else if (UIManager.instance.is1136x640 || UIManager.instance.is600x1024 || UIManager.instance.is1200x1920 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
				{
					viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4470f, viewCam.localPosition.z);
				}
				
				UIManager.instance.storeAssets[2].gameObject.SetActive(false);
				break;
			}
			
			// Leaves the store for the menu. It returns to the menu whichever screen opened the
			// store, including the characters and armor screens.
			case "Button_BackStore":
			{				
				UIManager.instance.EnableMenuUI();
				UpdateCollectibles();
				UIManager.instance.DisableStoreUI();
				break;
			}
			
			// Opens the armor screen for the active character. The upgrade popup,
			// armorUpgrades[0], is closed. The shown icon and armorCountSting or armorCountLioness
			// are then set from the saved CurrentArmor_<name> value. The upgrade buttons read that
			// count, so this case has to run before them.
			case "Button_Armor":
			{				
				UIManager.instance.EnableArmorUI();
				
				UIManager.instance.armorUpgrades[0].SetActive(false);
				
				// Re-enables and whitens the buy button, armorUpgrades[9], each time the screen opens,
				// in case a maxed slot on an earlier visit left it disabled and grey.
				UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
				UIManager.instance.armorUpgrades[9].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
				
				// Sting uses iconArmor entries 0 to 2 and Lioness entries 3 to 5, so a Lioness
				// icon index is the saved slot plus 3. An activePlayer that is neither name,
				// including null, leaves every icon and both counts unchanged.
				if (GameManager.instance.activePlayer == "Sting")
				{
					// A saved slot of 0, 1 or 2 shows the matching icon. Any other stored number
					// matches no case, so the icons and armorCountSting keep their previous state.
					if (PlayerPrefs.HasKey("CurrentArmor_Sting"))
					{
						switch (PlayerPrefs.GetInt("CurrentArmor_Sting"))
						{
							case 0:
							{
								// Every other icon is turned off before the chosen one is turned
								// on. ReferenceEquals compares object identity, so if the chosen
								// GameObject also appears elsewhere in the array, that entry is
								// spared too.
								foreach (GameObject armor in UIManager.instance.iconArmor)
								{
									if (!ReferenceEquals (armor, UIManager.instance.iconArmor[0]))
									{
										armor.SetActive(false);
									}
								}
								
								UIManager.instance.iconArmor[0].SetActive(true);
								// armorCountSting is the slot that Button_UpgradeArmor describes
								// and Button_UpgradeArmorYes buys for.
								UIManager.instance.armorCountSting = 0;
								break;
							}

							case 1:
							{
								foreach (GameObject armor in UIManager.instance.iconArmor)
								{
									if (!ReferenceEquals (armor, UIManager.instance.iconArmor[1]))
									{
										armor.SetActive(false);
									}
								}
								
								UIManager.instance.iconArmor[1].SetActive(true);
								UIManager.instance.armorCountSting = 1;								
								break;
							}
							
							case 2:
							{
								foreach (GameObject armor in UIManager.instance.iconArmor)
								{
									if (!ReferenceEquals (armor, UIManager.instance.iconArmor[2]))
									{
										armor.SetActive(false);
									}
								}
								
								UIManager.instance.iconArmor[2].SetActive(true);
								UIManager.instance.armorCountSting = 2;								
								break;
							}
						}
					}
					
					else
					{
						// With no CurrentArmor_Sting key saved yet, the screen behaves as for slot
						// 0.
						foreach (GameObject armor in UIManager.instance.iconArmor)
						{
							if (!ReferenceEquals (armor, UIManager.instance.iconArmor[0]))
							{
								armor.SetActive(false);
							}
						}
						
						UIManager.instance.iconArmor[0].SetActive(true);
						UIManager.instance.armorCountSting = 0;						
					}
				}
				
				else if (GameManager.instance.activePlayer == "Lioness")
				{
					// Same steps as the Sting branch, using the Lioness keys and icons. Worked:
					// CurrentArmor_Lioness = 2 shows iconArmor[5], hides all others and sets
					// armorCountLioness to 2.
					if (PlayerPrefs.HasKey("CurrentArmor_Lioness"))
					{
						switch (PlayerPrefs.GetInt("CurrentArmor_Lioness"))
						{
							case 0:
							{
								foreach (GameObject armor in UIManager.instance.iconArmor)
								{
									if (!ReferenceEquals (armor, UIManager.instance.iconArmor[3]))
									{
										armor.SetActive(false);
									}
								}
								
								UIManager.instance.iconArmor[3].SetActive(true);
								UIManager.instance.armorCountLioness = 0;							
								break;
							}

							case 1:
							{
								foreach (GameObject armor in UIManager.instance.iconArmor)
								{
									if (!ReferenceEquals (armor, UIManager.instance.iconArmor[4]))
									{
										armor.SetActive(false);
									}
								}
								
								UIManager.instance.iconArmor[4].SetActive(true);
								UIManager.instance.armorCountLioness = 1;							
								break;
							}
							
							case 2:
							{
								foreach (GameObject armor in UIManager.instance.iconArmor)
								{
									if (!ReferenceEquals (armor, UIManager.instance.iconArmor[5]))
									{
										armor.SetActive(false);
									}
								}
								
								UIManager.instance.iconArmor[5].SetActive(true);
								UIManager.instance.armorCountLioness = 2;							
								break;
							}
						}
					}
					
					else
					{
						// With no CurrentArmor_Lioness key yet, the screen behaves as for slot 0
						// and shows iconArmor[3].
						foreach (GameObject armor in UIManager.instance.iconArmor)
						{
							if (!ReferenceEquals (armor, UIManager.instance.iconArmor[3]))
							{
								armor.SetActive(false);
							}
						}
						
						UIManager.instance.iconArmor[3].SetActive(true);
						UIManager.instance.armorCountLioness = 0;						
					}
				}
				
				// The menu is disabled only after the armor screen has been fully set up.
				UpdateCollectibles();
				UIManager.instance.DisableMenuUI();
				break;
			}
			
			// Back to the menu. Here, as in Button_BackStats, the labels are refreshed after the
			// screen is disabled rather than before.
			case "Button_BackArmor":
			{
				UIManager.instance.EnableMenuUI();
				UIManager.instance.DisableArmorUI();
				UpdateCollectibles();
				break;
			}
			
			// Opens the stats screen, disables the menu and refreshes the labels, then asks
			// UIManager.Stats to fill the screen.
			case "Button_Stats":
			{				
				UIManager.instance.EnableStatsUI();
				UIManager.instance.DisableMenuUI();
				UpdateCollectibles();
				UIManager.instance.Stats();
				break;
			}
			
			case "Button_BackStats":
			{
				UIManager.instance.EnableMenuUI();
				UIManager.instance.DisableStatsUI();
				UpdateCollectibles();
				break;
			}
			
			// Opens the weapons screen. weaponLabels[3] always receives the weapon17 text. The
			// saved CurrentWeapon_<name> tier, 0 to 5, then picks which weapon objects are shown,
			// sets UIManager.weaponCount, writes a localized name into weaponLabels[0] and writes
			// two numbers into weaponLabels[1] and [2].
			case "Button_Weapons":
			{
				UIManager.instance.EnableWeaponsUI();
				UIManager.instance.weaponLabels[3].text = Localization.instance.Get("weapon17");
				
				if (GameManager.instance.activePlayer == "Sting")
				{
					// Sting shows one object per tier, weapons[0] to weapons[5], with name keys
					// weapon11 to weapon16. The number pairs for tiers 0 to 5 are 1/0, 1/1, 2/1,
					// 3/1, 3/2 and 4/3, the same pairs the Lioness branch uses. A stored tier
					// outside 0 to 5 matches no case and leaves the previous display.
					if (PlayerPrefs.HasKey("CurrentWeapon_Sting"))
					{
						switch (PlayerPrefs.GetInt("CurrentWeapon_Sting"))
					{
						case 0:
						{
							// Every weapon object except the chosen one is hidden, including all
							// the Lioness weapons, before the chosen one is shown.
							foreach (GameObject weapon in UIManager.instance.weapons)
							{
								if (!ReferenceEquals (weapon, UIManager.instance.weapons[0]))
								{
									weapon.SetActive(false);
								}
							}
							
							UIManager.instance.weapons[0].SetActive(true);
							// weaponCount is one field shared by both characters, unlike the
							// per-character armor counts, and is overwritten each time this screen
							// opens.
							UIManager.instance.weaponCount = 0;
							
							UIManager.instance.weaponLabels[0].text = Localization.instance.Get("weapon11");
							UIManager.instance.weaponLabels[1].text = "1";
							UIManager.instance.weaponLabels[2].text = "0";
							
							break;
						}
						
						case 1:
						{
							foreach (GameObject weapon in UIManager.instance.weapons)
							{	
								if (!ReferenceEquals (weapon, UIManager.instance.weapons[1]))
								{
									weapon.SetActive(false);
								}
							}
							
							UIManager.instance.weapons[1].SetActive(true);
							UIManager.instance.weaponCount = 1;
							
							UIManager.instance.weaponLabels[0].text = Localization.instance.Get("weapon12");
							UIManager.instance.weaponLabels[1].text = "1";
							UIManager.instance.weaponLabels[2].text = "1";
							
							break;
						}
						
						case 2:
						{
							foreach (GameObject weapon in UIManager.instance.weapons)
							{	
								if (!ReferenceEquals (weapon, UIManager.instance.weapons[2]))
								{
									weapon.SetActive(false);
								}
							}
							
							UIManager.instance.weapons[2].SetActive(true);
							UIManager.instance.weaponCount = 2;
							
							UIManager.instance.weaponLabels[0].text = Localization.instance.Get("weapon13");
							UIManager.instance.weaponLabels[1].text = "2";
							UIManager.instance.weaponLabels[2].text = "1";
							
							break;
						}
						
						case 3:
						{
							foreach (GameObject weapon in UIManager.instance.weapons)
							{
								if (!ReferenceEquals (weapon, UIManager.instance.weapons[3]))
								{
									weapon.SetActive(false);
								}
							}
							
							UIManager.instance.weapons[3].SetActive(true);
							UIManager.instance.weaponCount = 3;
							
							UIManager.instance.weaponLabels[0].text = Localization.instance.Get("weapon14");
							UIManager.instance.weaponLabels[1].text = "3";
							UIManager.instance.weaponLabels[2].text = "1";
							
							break;
						}
						
						case 4:
						{
							foreach (GameObject weapon in UIManager.instance.weapons)
							{
								if (!ReferenceEquals (weapon, UIManager.instance.weapons[4]))
								{
									weapon.SetActive(false);
								}
							}
							
							UIManager.instance.weapons[4].SetActive(true);
							UIManager.instance.weaponCount = 4;
							
							UIManager.instance.weaponLabels[0].text = Localization.instance.Get("weapon15");
							UIManager.instance.weaponLabels[1].text = "3";
							UIManager.instance.weaponLabels[2].text = "2";
							
							break;
						}
						
						case 5:
						{
							foreach (GameObject weapon in UIManager.instance.weapons)
							{
								if (!ReferenceEquals (weapon, UIManager.instance.weapons[5]))
								{
									weapon.SetActive(false);
								}
							}
							
							UIManager.instance.weapons[5].SetActive(true);
							UIManager.instance.weaponCount = 5;
							
							UIManager.instance.weaponLabels[0].text = Localization.instance.Get("weapon16");
							UIManager.instance.weaponLabels[1].text = "4";
							UIManager.instance.weaponLabels[2].text = "3";
							
							break;
						}
					}
					}
					
					else
					{
						// With no CurrentWeapon_Sting key, the screen shows tier 0, the same as a
						// stored 0.
						foreach (GameObject weapon in UIManager.instance.weapons)
						{
							if (!ReferenceEquals (weapon, UIManager.instance.weapons[0]))
							{
								weapon.SetActive(false);
							}
						}
						
						UIManager.instance.weapons[0].SetActive(true);
						UIManager.instance.weaponCount = 0;
						
						UIManager.instance.weaponLabels[0].text = Localization.instance.Get("weapon11");
						UIManager.instance.weaponLabels[1].text = "1";
						UIManager.instance.weaponLabels[2].text = "0";
					}
				}
				
				else if (GameManager.instance.activePlayer == "Lioness")
				{
					// Lioness shows two objects per tier, weapons[6 + 2 × tier] and weapons[7 + 2
					// × tier], with name keys weapon1 to weapon6. Worked: a stored tier of 3 keeps
					// weapons[12] and [13], sets weaponCount to 3 and writes weapon4, "3" and "1".
					if (PlayerPrefs.HasKey("CurrentWeapon_Lioness"))
					{
						switch (PlayerPrefs.GetInt("CurrentWeapon_Lioness"))
					{
						case 0:
						{
							foreach (GameObject weapon in UIManager.instance.weapons)
							{
								// Both members of the pair are excluded from the hide pass, then
								// both are shown.
								if (!ReferenceEquals (weapon, UIManager.instance.weapons[6]) && !ReferenceEquals (weapon, UIManager.instance.weapons[7]))
								{
									weapon.SetActive(false);
								}
							}
							
							UIManager.instance.weapons[6].SetActive(true);
							UIManager.instance.weapons[7].SetActive(true);
							UIManager.instance.weaponCount = 0;				
							
							UIManager.instance.weaponLabels[0].text = Localization.instance.Get("weapon1");
							UIManager.instance.weaponLabels[1].text = "1";
							UIManager.instance.weaponLabels[2].text = "0";
							
							break;
						}
						
						case 1:
						{
							foreach (GameObject weapon in UIManager.instance.weapons)
							{	
								if (!ReferenceEquals (weapon, UIManager.instance.weapons[8]) && !ReferenceEquals (weapon, UIManager.instance.weapons[9]))
								{
									weapon.SetActive(false);
								}
							}
							
							UIManager.instance.weapons[8].SetActive(true);
							UIManager.instance.weapons[9].SetActive(true);
							UIManager.instance.weaponCount = 1;
							
							UIManager.instance.weaponLabels[0].text = Localization.instance.Get("weapon2");
							UIManager.instance.weaponLabels[1].text = "1";
							UIManager.instance.weaponLabels[2].text = "1";
							
							break;
						}
						
						case 2:
						{
							foreach (GameObject weapon in UIManager.instance.weapons)
							{
								if (!ReferenceEquals (weapon, UIManager.instance.weapons[10]) && !ReferenceEquals (weapon, UIManager.instance.weapons[11]))
								{
									weapon.SetActive(false);
								}
							}
							
							UIManager.instance.weapons[10].SetActive(true);
							UIManager.instance.weapons[11].SetActive(true);
							UIManager.instance.weaponCount = 2;
							
							UIManager.instance.weaponLabels[0].text = Localization.instance.Get("weapon3");
							UIManager.instance.weaponLabels[1].text = "2";
							UIManager.instance.weaponLabels[2].text = "1";
							
							break;
						}
						
						case 3:
						{
							foreach (GameObject weapon in UIManager.instance.weapons)
							{
								if (!ReferenceEquals (weapon, UIManager.instance.weapons[12]) && !ReferenceEquals (weapon, UIManager.instance.weapons[13]))
								{
									weapon.SetActive(false);
								}
							}
							
							UIManager.instance.weapons[12].SetActive(true);
							UIManager.instance.weapons[13].SetActive(true);
							UIManager.instance.weaponCount = 3;
							
							UIManager.instance.weaponLabels[0].text = Localization.instance.Get("weapon4");
							UIManager.instance.weaponLabels[1].text = "3";
							UIManager.instance.weaponLabels[2].text = "1";
							
							break;
						}
						
						case 4:
						{
							foreach (GameObject weapon in UIManager.instance.weapons)
							{
								if (!ReferenceEquals (weapon, UIManager.instance.weapons[14]) && !ReferenceEquals (weapon, UIManager.instance.weapons[15]))
								{
									weapon.SetActive(false);
								}
							}
							
							UIManager.instance.weapons[14].SetActive(true);
							UIManager.instance.weapons[15].SetActive(true);
							UIManager.instance.weaponCount = 4;
							
							UIManager.instance.weaponLabels[0].text = Localization.instance.Get("weapon5");
							UIManager.instance.weaponLabels[1].text = "3";
							UIManager.instance.weaponLabels[2].text = "2";
							
							break;
						}
						
						case 5:
						{
							foreach (GameObject weapon in UIManager.instance.weapons)
							{
								if (!ReferenceEquals (weapon, UIManager.instance.weapons[16]) && !ReferenceEquals (weapon, UIManager.instance.weapons[17]))
								{
									weapon.SetActive(false);
								}
							}
							
							UIManager.instance.weapons[16].SetActive(true);
							UIManager.instance.weapons[17].SetActive(true);
							UIManager.instance.weaponCount = 5;
							
							UIManager.instance.weaponLabels[0].text = Localization.instance.Get("weapon6");
							UIManager.instance.weaponLabels[1].text = "4";
							UIManager.instance.weaponLabels[2].text = "3";
							
							break;
						}
						}
					}
					
					else
					{
						// With no CurrentWeapon_Lioness key, the screen shows tier 0 with
						// weapons[6] and [7].
						foreach (GameObject weapon in UIManager.instance.weapons)
						{
							if (!ReferenceEquals (weapon, UIManager.instance.weapons[6]) && !ReferenceEquals (weapon, UIManager.instance.weapons[7]))
							{
								weapon.SetActive(false);
							}
						}
						
						UIManager.instance.weapons[6].SetActive(true);
						UIManager.instance.weapons[7].SetActive(true);
						UIManager.instance.weaponCount = 0;
						
						UIManager.instance.weaponLabels[0].text = Localization.instance.Get("weapon1");
						UIManager.instance.weaponLabels[1].text = "1";
						UIManager.instance.weaponLabels[2].text = "0";
					}
				}
				
				UpdateCollectibles();				
				UIManager.instance.DisableMenuUI();
				break;
			}
			
			case "Button_BackWeapons":
			{
				UIManager.instance.EnableMenuUI();
				UpdateCollectibles();
				UIManager.instance.DisableWeaponsUI();
				break;
			}
			
			// Opens options. Options() runs after the screen is enabled. Panel 0 is then shown and
			// panel 1 hidden, so options reopen on the first panel; optionsPanels[2] is not
			// touched here.
			case "Button_Options":
			{			
				UIManager.instance.EnableOptionsUI();
				UpdateCollectibles();
				UIManager.instance.Options();
				
				UIManager.instance.optionsPanels[0].SetActive(true);
				UIManager.instance.optionsPanels[1].SetActive(false);
		
				UIManager.instance.DisableMenuUI();
				break;
			}
			
			// Leaving options is what saves the sliders: optionSliders 0, 1 and 2 are written to
			// the Sensitivity, MusicVolume and SoundVolume keys. In this handler only this case
			// writes those keys, and it reads the values before the options screen is disabled.
			case "Button_BackOptions":
			{		
				UIManager.instance.EnableMenuUI();
				UpdateCollectibles();
				PlayerPrefs.SetFloat("Sensitivity", UIManager.instance.optionSliders[0].sliderValue);
				PlayerPrefs.SetFloat("MusicVolume", UIManager.instance.optionSliders[1].sliderValue);
				PlayerPrefs.SetFloat("SoundVolume", UIManager.instance.optionSliders[2].sliderValue);
				UIManager.instance.DisableOptionsUI();
				break;
			}
			
			// Credits and privacy each swap places with panel 0, and their Back buttons swap it
			// back. Starting from panel 0 alone, only one of these panels is visible after any of
			// the four clicks.
			case "Button_Credits":
			{
				UIManager.instance.optionsPanels[1].SetActive(true);
				UpdateCollectibles();
				UIManager.instance.optionsPanels[0].SetActive(false);
				break;
			}
			
			case "Button_BackCredits":
			{
				UIManager.instance.optionsPanels[0].SetActive(true);
				UpdateCollectibles();
				UIManager.instance.optionsPanels[1].SetActive(false);
				break;
			}
			
			case "Button_Privacy":
			{
				UIManager.instance.optionsPanels[2].SetActive(true);
				UpdateCollectibles();
				UIManager.instance.optionsPanels[0].SetActive(false);
				break;
			}
			
			case "Button_BackPrivacy":
			{
				UIManager.instance.optionsPanels[0].SetActive(true);
				UpdateCollectibles();
				UIManager.instance.optionsPanels[2].SetActive(false);
				break;
			}
			
			// Menu from the main screen: CameraClip runs after the menu is enabled and before the
			// main screen is disabled.
			case "Button_Menu":
			{
				UIManager.instance.EnableMenuUI();
				UpdateCollectibles();
				UIManager.instance.CameraClip();
				UIManager.instance.DisableMainUI();
				break;
			}
			
			case "Button_MenuGameOver":
			{
				UIManager.instance.EnableMenuUI();
				UpdateCollectibles();
				UIManager.instance.DisableGameOverUI();
				break;
			}
			
			// Pauses only when the time scale is exactly 1. At any other scale, including an
			// earlier pause, the click does nothing.
			case "Button_Pause":
			{
				if (Time.timeScale == 1.0f)
				{ 
					// A tiny but non-zero scale: one real second advances scaled game time by
					// about 0.0001 seconds. In this handler only Button_RageTutorial sets the
					// scale back to 1.
					Time.timeScale = 0.0001f;
					
					UIManager.instance.EnablePauseUI();
					
					// Every pause button is hidden; Button_YesMenu later shows one of the first
					// two again.
					foreach (GameObject pauseButton in UIManager.instance.pauseButtons)
					{
						pauseButton.SetActive(false);
					}
				}
				break;
			}
			
			// Resume changes no time scale itself. It sets revive, enables the game-over UI and
			// starts UIManager's CountDown coroutine. That coroutine is looked up by name at run
			// time, so renaming it on UIManager breaks this call without a compile error.
			case "Button_Resume":
			{
				// The tutorial flag is copied into UIManager.resumeTutorial only when set; this
				// case never clears it.
				if (GameManager.instance.tutorial)
				{
					UIManager.instance.resumeTutorial = true;
				}
				
				UIManager.instance.revive = true;
				UIManager.instance.EnableGameOverUI();
				UIManager.instance.StartCoroutine("CountDown");
				
				// Banner ads are re-enabled only when a PluginsManager instance exists.
				if (PluginsManager.instance != null)
				{
					PluginsManager.instance.EnableBannerAds();
				}
				
				// The pause UI closes last with the argument false; Button_YesMenu passes true.
				UIManager.instance.DisablePauseUI(false);
				break;
			}
			
			// pauseUIPanel[2] is shown for the return-to-menu choice and [3] for the restart
			// choice. Button_NoMenu and Button_NoRestart hide them again.
			case "Button_MenuPause":
			{
				UIManager.instance.pauseUIPanel[2].SetActive(true);
				break;
			}
			
			case "Button_Restart":
			{
				UIManager.instance.pauseUIPanel[3].SetActive(true);
				break;
			}
			
			case "Button_NoMenu":
			{
				UIManager.instance.pauseUIPanel[2].SetActive(false);
				break;
			}
			
			case "Button_NoRestart":
			{
				UIManager.instance.pauseUIPanel[3].SetActive(false);
				break;
			}
			
			// Confirms leaving to the menu. One pause button is shown again depending only on
			// whether the ProVersion key exists, whatever its value: pauseButtons[0] when it does,
			// pauseButtons[1] when it does not.
			case "Button_YesMenu":
			{
				if (PlayerPrefs.HasKey ("ProVersion"))
				{
					UIManager.instance.pauseButtons[0].SetActive(true);
				}
				
				else
				{
					UIManager.instance.pauseButtons[1].SetActive(true);
				}
				
				// Then the menu is enabled, the game reset with ResetFromPause(false), the camera
				// clipped, the labels refreshed, and the game and pause UIs closed, in that order.
				UIManager.instance.EnableMenuUI();
				GameManager.instance.ResetFromPause(false);
				UIManager.instance.CameraClip();
				UpdateCollectibles();
				UIManager.instance.DisableGameUI();
				UIManager.instance.DisablePauseUI(true);
				break;
			}
			
			// Confirms a restart: the game resets with ResetFromPause(true) and the main and pause
			// UIs close. No pause button is re-shown in this case.
			case "Button_YesRestart":
			{
				GameManager.instance.ResetFromPause(true);
				UIManager.instance.DisableMainUI();
				UIManager.instance.DisablePauseUI(false);
				break;
			}
			
			// Clears canGetGem, then starts GameManager's ShowGameOverUI and AudioMusic's
			// FadeMusic coroutines by name.
			case "Button_NoGems":
			{
				UIManager.instance.canGetGem = false;
				GameManager.instance.StartCoroutine("ShowGameOverUI");
				AudioMusic.instance.StartCoroutine("FadeMusic");
				break;
			}

			// Sets canShowGem, clears canGetGem and revive, then enables the game-over UI.
			case "Button_BackToGameOver":
			{
				UIManager.instance.canShowGem = true;
				UIManager.instance.canGetGem = false;
				UIManager.instance.revive = false;
				UIManager.instance.EnableGameOverUI();
				break;
			}
			
			// Closes gameOverPanels[5]. At any level other than 3, every inactive game-over asset
			// is switched back on. At level 3, panel 7 is shown instead and the assets are left as
			// they are. Worked: level 2 restores the assets; level 3 opens panel 7.
			case "Button_BackFromLevelUp":
			{			
				if (XPManager.instance.level != 3)
				{
					foreach (GameObject gameAsset in UIManager.instance.gameOverAssets)
					{
						if (!gameAsset.activeSelf)
						{
							gameAsset.SetActive(true);
						}
					}
				
					UIManager.instance.gameOverPanels[5].SetActive(false);
				}
				
				else
				{
					UIManager.instance.gameOverPanels[7].SetActive(true);
					UIManager.instance.gameOverPanels[5].SetActive(false);
				}
				break;
			}
						
			case "Button_MenuUpgrade":
			{
				UIManager.instance.EnableMenuUI();
				UpdateCollectibles();
				UIManager.instance.DisableGameOverUI();
				break;
			}
			
			// Opens challenges on challengePanel[1]. Its camera goes to y 4980 on the five tall
			// resolutions and 5375 on 960x640 or 1024x768. Tab sprite [2] turns white, [3] turns
			// grey, and [3]'s collider is turned off.
			case "Button_Challenges":
			{
				Transform viewCam = UIManager.instance.challengePanel[1].GetComponent<GUI_Position>().viewCam;
				
				if (UIManager.instance.is1136x640 || UIManager.instance.is600x1024 || UIManager.instance.is1200x1920 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
				{
					viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4980f, viewCam.localPosition.z);
				}
				
				else if (UIManager.instance.is1024x768 || UIManager.instance.is960x640)
				{
					viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 5375f, viewCam.localPosition.z);
				}
				
				UIManager.instance.challengePanel[2].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
				UIManager.instance.challengePanel[3].transform.GetChild(0).GetComponent<UISprite>().color = new Color (128f/255f, 128f/255f, 128f/255f, 1f);
				UIManager.instance.challengePanel[3].GetComponent<Collider>().enabled = false;
				
				// The four ChallengesManager calls run in this order here and in Button_Legendary:
				// abilities, then armor and weapons, then Initialize, then DisplayUpdates.
				ChallengesManager.instance.UpdateAbilities();
				ChallengesManager.instance.UpdateArmorAndWeapons();
				ChallengesManager.instance.Initialize();
				ChallengesManager.instance.DisplayUpdates();
				
				// Panel 0 is hidden and panel 1 shown before the challenges screen itself is
				// enabled and the menu disabled.
				UIManager.instance.challengePanel[0].SetActive(false);
				UIManager.instance.challengePanel[1].SetActive(true);
				
				UIManager.instance.EnableChallengesUI();
				UpdateCollectibles();
				UIManager.instance.DisableMenuUI();

				break;
			}
			
			case "Button_BackChallenges":
			{				
				UIManager.instance.EnableMenuUI();
				UpdateCollectibles();
				UIManager.instance.DisableChallengesUI();
				break;
			}
			
			// Switches back to panel 1 inside the challenges screen. It uses the same camera
			// heights, tab colours and ChallengesManager refresh as Button_Challenges, but enables
			// no screen and leaves tab [3]'s collider as it is.
			case "Button_Legendary":
			{
				UIManager.instance.challengePanel[0].SetActive(false);
				UIManager.instance.challengePanel[1].SetActive(true);
				
				Transform viewCam = UIManager.instance.challengePanel[1].GetComponent<GUI_Position>().viewCam;
				
				if (UIManager.instance.is1136x640 || UIManager.instance.is600x1024 || UIManager.instance.is1200x1920 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
				{
					viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4980f, viewCam.localPosition.z);
				}
				
				else if (UIManager.instance.is1024x768 || UIManager.instance.is960x640)
				{
					viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 5375f, viewCam.localPosition.z);
				}
				
				UIManager.instance.challengePanel[2].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
				UIManager.instance.challengePanel[3].transform.GetChild(0).GetComponent<UISprite>().color = new Color (128f/255f, 128f/255f, 128f/255f, 1f);

				ChallengesManager.instance.UpdateAbilities();
				ChallengesManager.instance.UpdateArmorAndWeapons();
				ChallengesManager.instance.Initialize();
				ChallengesManager.instance.DisplayUpdates();

				break;
			}
			
			// Switches to panel 0 inside the challenges screen. The panel 1 camera is scrolled
			// before that panel is hidden: y 5285 on the tall resolutions, 5375 on 960x640 and
			// 1024x768. The tab colours are the reverse of Button_Challenges, and no
			// ChallengesManager refresh runs.
			case "Button_Bonus":
			{
				UIManager.instance.challengePanel[0].SetActive(true);
				
				Transform viewCam = UIManager.instance.challengePanel[1].GetComponent<GUI_Position>().viewCam;
				
				if (UIManager.instance.is1136x640 || UIManager.instance.is600x1024 || UIManager.instance.is1200x1920 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
				{
					viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 5285f, viewCam.localPosition.z);
				}
				
				else if (UIManager.instance.is1024x768 || UIManager.instance.is960x640)
				{
					viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 5375f, viewCam.localPosition.z);
				}
				
				UIManager.instance.challengePanel[1].SetActive(false);
				
				UIManager.instance.challengePanel[2].transform.GetChild(0).GetComponent<UISprite>().color = new Color (128f/255f, 128f/255f, 128f/255f, 1f);
				UIManager.instance.challengePanel[3].transform.GetChild(0).GetComponent<UISprite>().color = Color.white;
				
				break;
			}
			
			// Opens the character screen with positionInt reset to 0, so the active character
			// counts as the centred one, the lock hidden and the label set to char1.
			case "Button_Characters":
			{
				UIManager.instance.EnableCharactersUI();
				UIManager.instance.locks[1].SetActive(false);
				characterSelectLabel.text = Localization.instance.Get("char1");
				UIManager.instance.positionInt = 0;
				
				// The active character's icon goes to local (0,0,0) and the other to local
				// (-10,0,0); the arrow coroutines later move the icons by world position instead.
				// With no active character, the icons and title keep their last state.
				if (GameManager.instance.activePlayer == "Sting")
				{
					UIManager.instance.characterIcon[0].transform.localPosition = Vector3.zero;
					UIManager.instance.characterIcon[1].transform.localPosition = new Vector3 (-10f, 0f, 0f);
					UIManager.instance.characterTitle.text = "Sting";
				}
				
				else if (GameManager.instance.activePlayer == "Lioness")
				{
					UIManager.instance.characterIcon[1].transform.localPosition = Vector3.zero;
					UIManager.instance.characterIcon[0].transform.localPosition = new Vector3 (-10f, 0f, 0f);
					UIManager.instance.characterTitle.text = "Lioness";
				}
				
				UpdateCollectibles();
				UIManager.instance.DisableMenuUI();
				break;
			}
			
			case "Button_BackCharacters":
			{
				UIManager.instance.EnableMenuUI();
				UpdateCollectibles();
				UIManager.instance.DisableCharactersUI();
				break;
			}
			
			// Both arrow buttons flip positionInt between 0 and 1 the same way, and any value
			// other than 0 becomes 0. Only the direction of the slide differs.
			case "Button_MoveCharacterRight":
			{	
				if (UIManager.instance.positionInt == 0)
				{
					UIManager.instance.positionInt = 1;
				}
				
				else
				{
					UIManager.instance.positionInt = 0;
				}
				
				// The coroutine runs on this button's component, so deactivating this button's
				// GameObject during the roughly one-second slide stops it part-way.
				StartCoroutine (MoveCharacterRight());
				break;
			}
			
			case "Button_MoveCharacterLeft":
			{
				if (UIManager.instance.positionInt == 0)
				{
					UIManager.instance.positionInt = 1;
				}
				
				else
				{
					UIManager.instance.positionInt = 0;
				}
				
				StartCoroutine (MoveCharacterLeft());
				break;
			}
			
			// Acts on the character named in characterTitle, which the arrow coroutines keep
			// current. A character counts as owned when a PlayerPrefs key with its exact name
			// exists. An owned character becomes active; an unowned one sends the player to the
			// store; a title that is neither name does nothing.
			case "Button_SelectCharacter":
			{
				if (UIManager.instance.characterTitle.text == "Sting")
				{
					// Owned: the choice is set in memory and saved as ActivePlayer, and the icon's
					// Taunt and PlayerAudio coroutines are started by name.
					if (PlayerPrefs.HasKey ("Sting"))
					{
						GameManager.instance.activePlayer = "Sting";
						PlayerPrefs.SetString ("ActivePlayer", "Sting");
						UIManager.instance.characterIcon[0].GetComponent<IconAnimation_Idle>().StartCoroutine ("Taunt");
						UIManager.instance.characterIcon[0].GetComponent<IconAnimation_Idle>().StartCoroutine ("PlayerAudio");
						
						// XP caching, XPMod, SetPrefs, armor and weapon equipping, animation
						// caching and StartLife run in this order here, in the Lioness branch and
						// in Button_YesCharacter. Keep the three sequences in step when adding a
						// step.
						XPManager.instance.CachePlayerLevel();
						XPManager.instance.XPMod ();

						UIManager.instance.SetPrefs();

						UIManager.instance.EquipCurrentArmor();
						UIManager.instance.EquipCurrentWeapon();
						Player_Controller.instance.CacheAnimations();
						Player_Life.instance.StartLife();
					}
					
					else
					{
						// Not owned: the store opens as from Button_Store, but the characters
						// screen is disabled instead of the menu.
						UIManager.instance.EnableStoreUI();
						UpdateCollectibles();
						
						UIManager.instance.storeAssets[0].gameObject.SetActive(true);
						UIManager.instance.storeAssets[1].gameObject.SetActive(false);
						UIManager.instance.storeAssets[2].gameObject.SetActive(false);
						
						Transform viewCam = UIManager.instance.storeAssets[0].GetComponent<GUI_Position>().viewCam;
						
						if (UIManager.instance.is960x640 || UIManager.instance.is1024x768)
						{
							viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4809f, viewCam.localPosition.z);
						}
						
						else if (UIManager.instance.is1136x640 || UIManager.instance.is600x1024 || UIManager.instance.is1200x1920 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
						{
							viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4470f, viewCam.localPosition.z);
						}
						
						UIManager.instance.storeAssets[3].GetChild(0).GetComponent<UISprite>().color = Color.white;
						UIManager.instance.storeAssets[4].GetChild(0).GetComponent<UISprite>().color = new Color (128f/255f, 128f/255f, 128f/255f, 1f);
						
						UIManager.instance.DisableCharactersUI();
					}
				}
				
				else if (UIManager.instance.characterTitle.text == "Lioness")
				{
					// Same as the Sting branch, using characterIcon[1] and the Lioness keys.
					if (PlayerPrefs.HasKey ("Lioness"))
					{
						GameManager.instance.activePlayer = "Lioness";
						PlayerPrefs.SetString ("ActivePlayer", "Lioness");
						UIManager.instance.characterIcon[1].GetComponent<IconAnimation_Idle>().StartCoroutine ("Taunt");
						UIManager.instance.characterIcon[1].GetComponent<IconAnimation_Idle>().StartCoroutine ("PlayerAudio");
						
						XPManager.instance.CachePlayerLevel();
						XPManager.instance.XPMod ();

						UIManager.instance.SetPrefs();

						UIManager.instance.EquipCurrentArmor();
						UIManager.instance.EquipCurrentWeapon();
						Player_Controller.instance.CacheAnimations();
						Player_Life.instance.StartLife();
					}
					
					else
					{
						UIManager.instance.EnableStoreUI();
						UpdateCollectibles();
						
						UIManager.instance.storeAssets[0].gameObject.SetActive(true);
						UIManager.instance.storeAssets[1].gameObject.SetActive(false);
						UIManager.instance.storeAssets[2].gameObject.SetActive(false);
						
						Transform viewCam = UIManager.instance.storeAssets[0].GetComponent<GUI_Position>().viewCam;
						
						if (UIManager.instance.is960x640 || UIManager.instance.is1024x768)
						{
							viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4809f, viewCam.localPosition.z);
						}
						
						else if (UIManager.instance.is1136x640 || UIManager.instance.is600x1024 || UIManager.instance.is1200x1920 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
						{
							viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4470f, viewCam.localPosition.z);
						}
						
						UIManager.instance.storeAssets[3].GetChild(0).GetComponent<UISprite>().color = Color.white;
						UIManager.instance.storeAssets[4].GetChild(0).GetComponent<UISprite>().color = new Color (128f/255f, 128f/255f, 128f/255f, 1f);
						
						UIManager.instance.DisableCharactersUI();
					}
				}
				break;
			}
			
			// On the new-game picker, a tap only stages the choice in GameManager.activePlayer;
			// nothing is saved until Button_YesCharacter. newGameAssets[1] is shown and [2] and
			// [3] hidden, and the label gets intro5 for Sting or intro4 for Lioness.
			case "Button_Sting":
			{
				GameManager.instance.activePlayer = "Sting";
				UIManager.instance.newGameAssets[1].SetActive(true);
				UIManager.instance.newGameAssets[2].SetActive(false);
				UIManager.instance.newGameAssets[3].SetActive(false);
				characterSelectLabel.text = Localization.instance.Get("intro5");
				break;
			}
			
			case "Button_Lioness":
			{
				GameManager.instance.activePlayer = "Lioness";
				UIManager.instance.newGameAssets[1].SetActive(true);
				UIManager.instance.newGameAssets[2].SetActive(false);
				UIManager.instance.newGameAssets[3].SetActive(false);
				characterSelectLabel.text = Localization.instance.Get("intro4");
				break;
			}
			
			// Undoes a staged choice: activePlayer becomes null, [2] and [3] are shown again and
			// [1] is hidden.
			case "Button_NoCharacter":
			{
				GameManager.instance.activePlayer = null;
				UIManager.instance.newGameAssets[2].SetActive(true);
				UIManager.instance.newGameAssets[3].SetActive(true);
				UIManager.instance.newGameAssets[1].SetActive(false);
				
				break;
			}
			
			// Commits the staged character: its ownership key is set to 1, ActivePlayer is saved
			// and Level_<name> is set to 1.
			case "Button_YesCharacter":
			{
				// Sting's model is child 1 of choosePlayer and Lioness's is child 0. The chosen
				// model cross-fades to its select animation and moves to local (0, 0, -1.16), and
				// the other child is hidden. If activePlayer is null, no key is written, but the
				// steps after this block still run.
				if (GameManager.instance.activePlayer == "Sting")
				{
					PlayerPrefs.SetInt ("Sting", 1);
					PlayerPrefs.SetString ("ActivePlayer", "Sting");
					PlayerPrefs.SetInt ("Level_Sting", 1);

					UIManager.instance.choosePlayer.transform.GetChild(1).GetComponent<Animation>().CrossFade ("CharSelect");
					
					UIManager.instance.choosePlayer.transform.GetChild(1).localPosition = new Vector3 (0f, 0f, -1.16f);
					
					UIManager.instance.choosePlayer.transform.GetChild(0).gameObject.SetActive(false);
				}
				
				else if (GameManager.instance.activePlayer == "Lioness")
				{
					PlayerPrefs.SetInt ("Lioness", 1);
					PlayerPrefs.SetString ("ActivePlayer", "Lioness");
					PlayerPrefs.SetInt ("Level_Lioness", 1);
					
					UIManager.instance.choosePlayer.transform.GetChild(0).GetComponent<Animation>().CrossFade ("L_CharSelect");
					
					UIManager.instance.choosePlayer.transform.GetChild(0).localPosition = new Vector3 (0f, 0f, -1.16f);
					
					UIManager.instance.choosePlayer.transform.GetChild(1).gameObject.SetActive(false);
				}

				XPManager.instance.CachePlayerLevel();
				XPManager.instance.XPMod ();

				UIManager.instance.SetPrefs();

				UIManager.instance.EquipCurrentArmor();
				UIManager.instance.EquipCurrentWeapon();
				// Player_Life is found here through the object tagged Player, while
				// Button_SelectCharacter uses Player_Life.instance.
				GameObject.FindWithTag("Player").GetComponent<Player_Life>().StartLife();
				// PlayerSelect gets canAttack set and two coroutines started by name; Move2
				// receives 15f as its one argument.
				UIManager.instance.choosePlayer.GetComponent<PlayerSelect>().canAttack = true;
				UIManager.instance.choosePlayer.GetComponent<PlayerSelect>().StartCoroutine ("PlayerAudio");
				UIManager.instance.choosePlayer.GetComponent<PlayerSelect>().StartCoroutine ("Move2", 15f);
				
				// The main camera follows the iTween path named CharOut at linear speed, taking 6
				// seconds for Sting and 7 for Lioness. With no active player, no path is started.
				if (GameManager.instance.activePlayer == "Sting")
				{
					iTween.MoveTo (Camera.main.gameObject, iTween.Hash ("path", iTweenPath.GetPath ("CharOut"), "time", 6, "easeType", iTween.EaseType.linear));
				}

				else if (GameManager.instance.activePlayer == "Lioness")
				{
					iTween.MoveTo (Camera.main.gameObject, iTween.Hash ("path", iTweenPath.GetPath ("CharOut"), "time", 7, "easeType", iTween.EaseType.linear));
				}
				
				UIManager.instance.DisableNewGameUI();
				break;
			}
			
			// Hides tutorialObjects[4] and sets the time scale back to 1.
			case "Button_RageTutorial":
			{
				UIManager.instance.tutorialObjects[4].SetActive(false);
				Time.timeScale = 1f;
				break;
			}
			
			// Fills the armor upgrade popup for the slot chosen by Button_Armor and that slot's
			// saved Armor<slot>Level_<name> value. It also disables every armor-screen button
			// collider while the popup is open; Button_UpgradeArmorYes and Button_BackArmorUpgrade
			// enable them again.
			case "Button_UpgradeArmor":
			{
				UIManager.instance.armorUpgrades[0].SetActive(true);
				
				foreach (Collider collider in UIManager.instance.armorButtonColliders)
				{
					collider.enabled = false;	
				}
				
				// The coin total is turned into text once, for every "coins/cost" label; the
				// affordability checks read PlayerPrefs again.
				string coinTotalStr = PlayerPrefs.GetInt ("CoinTotal").ToString();
				
				if (GameManager.instance.activePlayer == "Sting")
				{
					// Costs by slot and level: slot 0 costs 250 then 500, slot 1 costs 1500 then
					// 3000, and slot 2 costs 5000 then 10000. A saved level of 2 shows the popup
					// as complete. Button_UpgradeArmorYes charges the same amounts, so change both
					// together.
					switch (UIManager.instance.armorCountSting)
					{
						case 0:
						{
							// armorUpgrades[1] holds the slot's localized name: armor15 to armor17
							// for Sting, and armor1, armor6 and armor7 for Lioness.
							UIManager.instance.armorUpgrades[1].GetComponent<UILabel>().text = Localization.instance.Get("armor15");
							
							if (PlayerPrefs.HasKey ("Armor0Level_Sting"))
							{
								// A saved level outside 0 to 2 matches no case, and the popup
								// keeps the texts from the last time it was filled.
								switch (PlayerPrefs.GetInt ("Armor0Level_Sting"))
								{
									case 0:
									{
										// armorUpgrades[2] shows progress, and [3] and [4] show
										// two stat values. The value the next upgrade raises
										// carries "(+1)" and is green; the other is white. Worked:
										// at level 0 of slot 0, [3] reads 1 in white and [4] reads
										// 1(+1) in green.
										UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = "(1/3)";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "1";
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "1(+1)";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.white;
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.green;
										// Worked: with 180 coins this reads 180/250, and the
										// branch below turns it red.
										UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = coinTotalStr + "/250";
										
										// Each branch leaves exactly one of labels 11, 12 and 13
										// enabled: 11 when the cost is affordable, 12 when the
										// slot is complete, 13 when coins fall short. The button
										// in armorUpgrades[9] stays clickable in both the
										// affordable and the short case.
										if (PlayerPrefs.GetInt ("CoinTotal") >= 250)
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.green;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = true;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
										}
										
										else
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.red;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = true;
										}
										
										break;
									}
									
									case 1:
									{
										UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = "(2/3)";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "2(+1)";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.green;
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "1";
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.white;
										UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = coinTotalStr + "/500";
										
										if (PlayerPrefs.GetInt ("CoinTotal") >= 500)
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.green;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = true;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
										}
										
										else
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.red;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = true;
										}
										
										break;
									}
									
									case 2:
									{
										// Level 2 is the last. Progress shows the localized
										// armor13 text, both stats are white, cost labels 5, 6 and
										// 7 are emptied, and the armorUpgrades[9] button is made
										// unclickable and grey.
										UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = Localization.instance.Get("armor13");
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "2";
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "1";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.white;
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.white;
										
										UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = null;
										UIManager.instance.armorUpgrades[6].GetComponent<UILabel>().text = null;
										UIManager.instance.armorUpgrades[7].GetComponent<UILabel>().text = null;
										
										UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
										UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = true;
										UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
										
										UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = false;
										UIManager.instance.armorUpgrades[9].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
										
										break;
									}
								}
							}
							
							else
							{
								// With no Armor0Level_Sting key, the popup is filled exactly as
								// for level 0.
								UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = "(1/3)";
								UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "1";
								UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.white;
								UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "1(+1)";
								UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.green;
								UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = coinTotalStr + "/250";
								
								if (PlayerPrefs.GetInt ("CoinTotal") >= 250)
								{
									UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.green;
									UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
									UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = true;
									UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
									UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
								}
								
								else
								{
									UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.red;
									UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
									UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
									UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
									UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = true;
								}
							}
							
							break;
						}
						
						// Slot 1 follows the same pattern, with costs 1500 and 3000 and stat pairs
						// 3 and 2(+1), then 4(+1) and 2.
						case 1:
						{
							UIManager.instance.armorUpgrades[1].GetComponent<UILabel>().text = Localization.instance.Get("armor16");
							
							if (PlayerPrefs.HasKey ("Armor1Level_Sting"))
							{
								switch (PlayerPrefs.GetInt ("Armor1Level_Sting"))
								{
									case 0:
									{
										UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = "(1/3)";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "3";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.white;
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "2(+1)";
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.green;
										UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = coinTotalStr + "/1500";
										
										if (PlayerPrefs.GetInt ("CoinTotal") >= 1500)
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.green;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = true;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
										}
										
										else
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.red;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = true;
										}
										
										break;
									}
									
									case 1:
									{
										UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = "(2/3)";
										// Worked: at level 1 with 2000 coins, the popup reads
										// (2/3), 4(+1) in green, 2 in white and 2000/3000 in red,
										// with label 13 enabled.
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "4(+1)";
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "2";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.green;
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.white;
										UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = coinTotalStr + "/3000";
										
										if (PlayerPrefs.GetInt ("CoinTotal") >= 3000)
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.green;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = true;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
										}
										
										else
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.red;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = true;
										}
										
										break;
									}
									
									case 2:
									{
										UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = Localization.instance.Get("armor13");
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "3";
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "2";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.white;
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.white;
										
										UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = null;
										UIManager.instance.armorUpgrades[6].GetComponent<UILabel>().text = null;
										UIManager.instance.armorUpgrades[7].GetComponent<UILabel>().text = null;
										
										UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = false;
										UIManager.instance.armorUpgrades[9].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
										
										UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
										UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = true;
										UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
										
										break;
									}
								}
							}
							
							else
							{
								UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = "(1/3)";
								UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "3";
								UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "2(+1)";
								UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.green;
								UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.white;
								UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = coinTotalStr + "/1500";
								
								if (PlayerPrefs.GetInt ("CoinTotal") >= 1500)
								{
									UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.green;
									UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
									UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = true;
									UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
									UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
								}
									
								else
								{
									UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.red;
									UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
									UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
									UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
									UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = true;
								}
							}
							
							
							break;
						}
						
						case 2:
						{
							// Slot 2 follows the same pattern, with costs 5000 and 10000 and stat
							// pairs 5 and 3(+1), then 6(+1) and 3.
							UIManager.instance.armorUpgrades[1].GetComponent<UILabel>().text = Localization.instance.Get("armor17");
							
							if (PlayerPrefs.HasKey ("Armor2Level_Sting"))
							{
								switch (PlayerPrefs.GetInt ("Armor2Level_Sting"))
								{
									case 0:
									{
										UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = "(1/3)";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "5";
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "3(+1)";
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.green;
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.white;
										UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = coinTotalStr + "/5000";
										
										if (PlayerPrefs.GetInt ("CoinTotal") >= 5000)
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.green;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = true;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
										}
										
										else
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.red;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = true;
										}
										
										break;
									}
									
									case 1:
									{
										UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = "(2/3)";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "6(+1)";
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "3";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.green;
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.white;
										UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = coinTotalStr + "/10000";
										
										if (PlayerPrefs.GetInt ("CoinTotal") >= 10000)
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.green;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = true;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
										}
										
										else
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.red;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = true;
										}
										
										break;
									}
									
									case 2:
									{
										UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = "(3/3) Upgrade Complete";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "6";
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "3";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.white;
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.white;
										
										UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = null;
										UIManager.instance.armorUpgrades[6].GetComponent<UILabel>().text = null;
										UIManager.instance.armorUpgrades[7].GetComponent<UILabel>().text = null;
										
										UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = false;
										UIManager.instance.armorUpgrades[9].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
										
										UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
										UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = true;
										UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
										
										break;
									}
								}
							}
							
							else
							{
								UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = "(1/3)";
								UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "5";
								UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "3(+1)";
								UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.white;
								UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.green;
								UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = coinTotalStr + "/5000";
								
								if (PlayerPrefs.GetInt ("CoinTotal") >= 5000)
								{
									UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.green;
									UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
									UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = true;
									UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
									UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
								}
								
								else
								{
									UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.red;
									UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
									UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
									UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
									UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = true;
								}
							}
							
							break;
						}
					}
				}
				
				else if (GameManager.instance.activePlayer == "Lioness")
				{
					// Lioness uses the same costs, layout and colours, keyed by
					// Armor<slot>Level_Lioness.
					switch (UIManager.instance.armorCountLioness)
					{
						case 0:
						{
							UIManager.instance.armorUpgrades[1].GetComponent<UILabel>().text = Localization.instance.Get("armor1");
							
							if (PlayerPrefs.HasKey ("Armor0Level_Lioness"))
							{
								switch (PlayerPrefs.GetInt ("Armor0Level_Lioness"))
								{
									case 0:
									{
										UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = "(1/3)";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "1";
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "1(+1)";
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.green;
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.white;
										UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = coinTotalStr + "/250";
										
										if (PlayerPrefs.GetInt ("CoinTotal") >= 250)
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.green;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = true;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
										}
										
										else
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.red;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = true;
										}
										
										break;
									}
									
									case 1:
									{
										UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = "(2/3)";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "2(+1)";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.green;
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "1";
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.white;
										UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = coinTotalStr + "/500";
										
										if (PlayerPrefs.GetInt ("CoinTotal") >= 500)
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.green;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = true;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
										}
										
										else
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.red;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = true;
										}
										
										break;
									}
									
									case 2:
									{
										UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = "(3/3) Upgrade Complete";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "2";
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "1";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.white;
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.white;
										
										UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = null;
										UIManager.instance.armorUpgrades[6].GetComponent<UILabel>().text = null;
										UIManager.instance.armorUpgrades[7].GetComponent<UILabel>().text = null;
										
										UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = false;
										UIManager.instance.armorUpgrades[9].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
										
										UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
										UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = true;
										UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
										
										break;
									}
								}
							}
							
							else
							{
								UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = "(1/3)";
								UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "1";
								UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "1(+1)";
								UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.green;
								UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.white;
								UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = coinTotalStr + "/250";
								
								if (PlayerPrefs.GetInt ("CoinTotal") >= 250)
								{
									UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.green;
									UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
									UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = true;
									UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
									UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
								}
								
								else
								{
									UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.red;
									UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
									UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
									UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
									UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = true;
								}	
							}
							
							break;
						}

						case 1:
						{
							UIManager.instance.armorUpgrades[1].GetComponent<UILabel>().text = Localization.instance.Get("armor6");
				
							if (PlayerPrefs.HasKey ("Armor1Level_Lioness"))
							{
								switch (PlayerPrefs.GetInt ("Armor1Level_Lioness"))
								{
									case 0:
									{
										UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = "(1/3)";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "3";
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "2(+1)";
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.green;
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.white;
										UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = coinTotalStr + "/1500";
										
										if (PlayerPrefs.GetInt ("CoinTotal") >= 1500)
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.green;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = true;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
										}
										
										else
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.red;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = true;
										}
										
										break;
									}
									
									case 1:
									{
										UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = "(2/3)";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "4(+1)";
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "2";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.green;
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.white;
										UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = coinTotalStr + "/3000";
										
										if (PlayerPrefs.GetInt ("CoinTotal") >= 3000)
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.green;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = true;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
										}
										
										else
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.red;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = true;
										}
										
										break;
									}
									
									case 2:
									{
										UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = "(3/3) Upgrade Complete";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "4";
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "2";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.white;
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.white;
										
										UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = null;
										UIManager.instance.armorUpgrades[6].GetComponent<UILabel>().text = null;
										UIManager.instance.armorUpgrades[7].GetComponent<UILabel>().text = null;
										
										UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = false;
										UIManager.instance.armorUpgrades[9].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
										
										UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
										UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = true;
										UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
										
										break;
									}
								}
							}
							
							else
							{
								UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = "(1/3)";
								UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "3";
								UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "2(+1)";
								UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.green;
								UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.white;
								UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = coinTotalStr + "/1500";
								
								if (PlayerPrefs.GetInt ("CoinTotal") >= 1500)
								{
									UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.green;
									UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
									UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = true;
									UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
									UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
								}
									
								else
								{
									UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.red;
									UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
									UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
									UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
									UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = true;
								}	
							}
							
							break;
						}
						
						case 2:
						{
							UIManager.instance.armorUpgrades[1].GetComponent<UILabel>().text = Localization.instance.Get("armor7");
							
							if (PlayerPrefs.HasKey ("Armor2Level_Lioness"))
							{
								switch (PlayerPrefs.GetInt ("Armor2Level_Lioness"))
								{
									case 1:
									{
										UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = "(2/3)";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "6(+1)";
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "3";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.green;
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.white;
										UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = coinTotalStr + "/10000";
										
										if (PlayerPrefs.GetInt ("CoinTotal") >= 10000)
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.green;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = true;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
										}
										
										else
										{
											UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.red;
											UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
											UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
											UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = true;
										}
										
										break;
									}
									
									case 2:
									{
										UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = "(3/3) Upgrade Complete";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "6";
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "3";
										UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.white;
										UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.white;
										
										UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = null;
										UIManager.instance.armorUpgrades[6].GetComponent<UILabel>().text = null;
										UIManager.instance.armorUpgrades[7].GetComponent<UILabel>().text = null;
										
										UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = false;
										UIManager.instance.armorUpgrades[9].transform.GetChild(0).GetComponent<UISprite>().color = Color.gray;
										
										UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
										UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = true;
										UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
										
										break;
									}
								}
							}
							
							else
							{
								// With no Armor2Level_Lioness key, the popup is filled as a first
								// upgrade costing 5000.
								UIManager.instance.armorUpgrades[2].GetComponent<UILabel>().text = "(1/3)";
								UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().text = "5";
								UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().text = "3(+1)";
								UIManager.instance.armorUpgrades[4].GetComponent<UILabel>().color = Color.green;
								UIManager.instance.armorUpgrades[3].GetComponent<UILabel>().color = Color.white;
								UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().text = coinTotalStr + "/5000";
								
								if (PlayerPrefs.GetInt ("CoinTotal") >= 5000)
								{
									UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.green;
									UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
									UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = true;
									UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
									UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = false;
								}
								
								else
								{
									UIManager.instance.armorUpgrades[5].GetComponent<UILabel>().color = Color.red;
									UIManager.instance.armorUpgrades[9].GetComponent<Collider>().enabled = true;
									UIManager.instance.armorUpgrades[11].GetComponent<UILabel>().enabled = false;
									UIManager.instance.armorUpgrades[12].GetComponent<UILabel>().enabled = false;
									UIManager.instance.armorUpgrades[13].GetComponent<UILabel>().enabled = true;
								}
							}
							
							break;
						}
					}
				}
				// armorViewCam is hidden while the popup is open, and Button_BackArmorUpgrade
				// shows it again.
				UIManager.instance.armorViewCam.SetActive(false);
				break;
			}
			
			// Buys the next level for the slot in armorCountSting or armorCountLioness. The level
			// is read with GetInt, so an absent key counts as level 0, the same reading the popup
			// used. Levels 0 and 1 lead to a purchase or the store; any other value matches no
			// case and nothing is bought.
			case "Button_UpgradeArmorYes":
			{
				// The balance is read once, and both the affordability check and the new total use
				// this value.
				int coinTotal = PlayerPrefs.GetInt ("CoinTotal");
				
				// The armor-screen colliders are enabled again first, on every path through this
				// case.
				foreach (Collider collider in UIManager.instance.armorButtonColliders)
				{
					collider.enabled = true;	
				}

				if (GameManager.instance.activePlayer == "Sting")
				{
					switch (UIManager.instance.armorCountSting)
					{
						case 0:
						{
							switch (PlayerPrefs.GetInt ("Armor0Level_Sting"))
							{
								case 0:
								{
									// Enough coins: the level is raised, the particle effect is
									// shown, armorLabels[2] and [3] get the new stat values, and
									// the cost is deducted. Worked: 300 coins at level 0 leaves 50
									// and saves Armor0Level_Sting as 1.
									if (coinTotal >= 250)
									{
										UIManager.instance.armorCam.depth = 0;
										PlayerPrefs.SetInt("Armor0Level_Sting", 1);
										UIManager.instance.armorParticle.SetActive(true);
										// DeactivateParticleArmor is looked up by name on
										// UIManager and runs one second later.
										UIManager.instance.Invoke ("DeactivateParticleArmor", 1f);
										UIManager.instance.armorLabels[2].GetComponent<UILabel>().text = ("1");
										UIManager.instance.armorLabels[3].GetComponent<UILabel>().text = ("1");

										// Rage and life change only when the upgraded slot is the
										// one worn. An absent CurrentArmor_Sting reads as 0, so
										// slot 0 counts as worn until another slot is saved. Life
										// equals the new first stat: 1 and 2 for slot 0, 3 and 4
										// for slot 1, 5 and 6 for slot 2. The rage multiplier is
										// 2, 3 or 4 by slot.
										if (PlayerPrefs.GetInt ("CurrentArmor_Sting") == UIManager.instance.armorCountSting)
										{
											RageManager.instance.rageMultiplier = 2;
											PlayerPrefs.SetInt("RageMultiplier_Sting", 2);
											PlayerPrefs.SetInt("Life_Sting", 1);
										}
										
										AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.gemPowerup);
										// The new total is saved to PlayerPrefs first; CoinManager
										// and this button's coin label are then copied from the
										// saved value so all three agree.
										PlayerPrefs.SetInt ("CoinTotal", coinTotal - 250);
										CoinManager.instance.coinTotal = PlayerPrefs.GetInt ("CoinTotal");
										coins.GetComponent<UILabel>().text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										// Hiding the popup ends a successful purchase.
										UIManager.instance.armorUpgrades[0].SetActive(false);
									}
									
									else if (coinTotal < 250)
									{
										// Short of coins: nothing is bought and the store opens on
										// its first panel as from Button_Store. Instead of calling
										// UpdateCollectibles, it writes the coin and gem totals
										// into IAP_Manager's menu labels, and it disables the
										// armor screen instead of the menu.
										UIManager.instance.EnableStoreUI();
										IAP_Manager.instance.menuLabels[0].text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										IAP_Manager.instance.menuLabels[1].text = PlayerPrefs.GetInt ("GemTotal").ToString();
										UIManager.instance.storeAssets[0].gameObject.SetActive(true);
										UIManager.instance.storeAssets[1].gameObject.SetActive(false);
										UIManager.instance.storeAssets[2].gameObject.SetActive(false);
										
										Transform viewCam = UIManager.instance.storeAssets[0].GetComponent<GUI_Position>().viewCam;
										
										if (UIManager.instance.is960x640 || UIManager.instance.is1024x768)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4809f, viewCam.localPosition.z);
										}
										
										else if (UIManager.instance.is1136x640 || UIManager.instance.is600x1024 || UIManager.instance.is1200x1920 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4470f, viewCam.localPosition.z);
										}
										
										UIManager.instance.storeAssets[3].GetChild(0).GetComponent<UISprite>().color = Color.white;
										UIManager.instance.storeAssets[4].GetChild(0).GetComponent<UISprite>().color = new Color (128f/255f, 128f/255f, 128f/255f, 1f);
										
										UIManager.instance.DisableArmorUI();
									}
									
									break;
								}
								
								case 1:
								{
									// Level 1 of slot 0 costs 500 and saves level 2, with stats 2
									// and 1 and a Life of 2.
									if (coinTotal >= 500)
									{
										UIManager.instance.armorCam.depth = 0;
										PlayerPrefs.SetInt("Armor0Level_Sting", 2);
										UIManager.instance.armorParticle.SetActive(true);
										UIManager.instance.Invoke ("DeactivateParticleArmor", 1f);
										UIManager.instance.armorLabels[2].GetComponent<UILabel>().text = ("2");
										UIManager.instance.armorLabels[3].GetComponent<UILabel>().text = ("1");

										if (PlayerPrefs.GetInt ("CurrentArmor_Sting") == UIManager.instance.armorCountSting)
										{
											RageManager.instance.rageMultiplier = 2;
											PlayerPrefs.SetInt("RageMultiplier_Sting", 2);
											PlayerPrefs.SetInt("Life_Sting", 2);
										}
										
										AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.gemPowerup);
										PlayerPrefs.SetInt ("CoinTotal", coinTotal - 500);
										CoinManager.instance.coinTotal = PlayerPrefs.GetInt ("CoinTotal");
										coins.GetComponent<UILabel>().text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										UIManager.instance.armorUpgrades[0].SetActive(false);
									}
									
									else if (coinTotal < 500)
									{
										UIManager.instance.EnableStoreUI();
										IAP_Manager.instance.menuLabels[0].text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										IAP_Manager.instance.menuLabels[1].text = PlayerPrefs.GetInt ("GemTotal").ToString();
										UIManager.instance.storeAssets[0].gameObject.SetActive(true);
										UIManager.instance.storeAssets[1].gameObject.SetActive(false);
										UIManager.instance.storeAssets[2].gameObject.SetActive(false);
										
										Transform viewCam = UIManager.instance.storeAssets[0].GetComponent<GUI_Position>().viewCam;
										
										if (UIManager.instance.is960x640 || UIManager.instance.is1024x768)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4809f, viewCam.localPosition.z);
										}
										
										else if (UIManager.instance.is1136x640 || UIManager.instance.is600x1024 || UIManager.instance.is1200x1920 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4470f, viewCam.localPosition.z);
										}
										
										UIManager.instance.storeAssets[3].GetChild(0).GetComponent<UISprite>().color = Color.white;
										UIManager.instance.storeAssets[4].GetChild(0).GetComponent<UISprite>().color = new Color (128f/255f, 128f/255f, 128f/255f, 1f);
										
										UIManager.instance.DisableArmorUI();
									}
									
									break;
								}
							}
							break;
						}
						
						case 1:
						{
							switch (PlayerPrefs.GetInt ("Armor1Level_Sting"))
							{
								case 0:
								{
									// Slot 1 costs 1500 for level 1, with stats 3 and 2, a rage
									// multiplier of 3 and a Life of 3.
									if (coinTotal >= 1500)
									{
										UIManager.instance.armorCam.depth = 0;
										PlayerPrefs.SetInt("Armor1Level_Sting", 1);
										UIManager.instance.armorParticle.SetActive(true);
										UIManager.instance.Invoke ("DeactivateParticleArmor", 1f);
										UIManager.instance.armorLabels[2].GetComponent<UILabel>().text = ("3");
										UIManager.instance.armorLabels[3].GetComponent<UILabel>().text = ("2");

										if (PlayerPrefs.GetInt ("CurrentArmor_Sting") == UIManager.instance.armorCountSting)
										{
											RageManager.instance.rageMultiplier = 3;
											PlayerPrefs.SetInt("RageMultiplier_Sting", 3);
											PlayerPrefs.SetInt("Life_Sting", 3);
										}
										
										AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.gemPowerup);
										PlayerPrefs.SetInt ("CoinTotal", coinTotal - 1500);
										CoinManager.instance.coinTotal = PlayerPrefs.GetInt ("CoinTotal");
										coins.GetComponent<UILabel>().text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										UIManager.instance.armorUpgrades[0].SetActive(false);
									}
									
									else if (coinTotal < 1500)
									{
										UIManager.instance.EnableStoreUI();
										IAP_Manager.instance.menuLabels[0].text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										IAP_Manager.instance.menuLabels[1].text = PlayerPrefs.GetInt ("GemTotal").ToString();
										UIManager.instance.storeAssets[0].gameObject.SetActive(true);
										UIManager.instance.storeAssets[1].gameObject.SetActive(false);
										UIManager.instance.storeAssets[2].gameObject.SetActive(false);
										
										Transform viewCam = UIManager.instance.storeAssets[0].GetComponent<GUI_Position>().viewCam;
										
										if (UIManager.instance.is960x640 || UIManager.instance.is1024x768)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4809f, viewCam.localPosition.z);
										}
										
										else if (UIManager.instance.is1136x640 || UIManager.instance.is600x1024 || UIManager.instance.is1200x1920 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4470f, viewCam.localPosition.z);
										}
										
										UIManager.instance.storeAssets[3].GetChild(0).GetComponent<UISprite>().color = Color.white;
										UIManager.instance.storeAssets[4].GetChild(0).GetComponent<UISprite>().color = new Color (128f/255f, 128f/255f, 128f/255f, 1f);
										
										UIManager.instance.DisableArmorUI();
									}
									
									break;
								}
								
								case 1:
								{
									// Slot 1 costs 3000 for level 2, with stats 4 and 2 and a Life
									// of 4.
									if (coinTotal >= 3000)
									{
										UIManager.instance.armorCam.depth = 0;
										PlayerPrefs.SetInt("Armor1Level_Sting", 2);
										UIManager.instance.armorParticle.SetActive(true);
										UIManager.instance.Invoke ("DeactivateParticleArmor", 1f);
										UIManager.instance.armorLabels[2].GetComponent<UILabel>().text = ("4");
										UIManager.instance.armorLabels[3].GetComponent<UILabel>().text = ("2");

										if (PlayerPrefs.GetInt ("CurrentArmor_Sting") == UIManager.instance.armorCountSting)
										{
											RageManager.instance.rageMultiplier = 3;
											PlayerPrefs.SetInt("RageMultiplier_Sting", 3);
											PlayerPrefs.SetInt("Life_Sting", 4);
										}
										
										AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.gemPowerup);
										PlayerPrefs.SetInt ("CoinTotal", coinTotal - 3000);
										CoinManager.instance.coinTotal = PlayerPrefs.GetInt ("CoinTotal");
										coins.GetComponent<UILabel>().text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										UIManager.instance.armorUpgrades[0].SetActive(false);
									}
									
									else if (coinTotal < 3000)
									{
										UIManager.instance.EnableStoreUI();
										IAP_Manager.instance.menuLabels[0].text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										IAP_Manager.instance.menuLabels[1].text = PlayerPrefs.GetInt ("GemTotal").ToString();
										UIManager.instance.storeAssets[0].gameObject.SetActive(true);
										UIManager.instance.storeAssets[1].gameObject.SetActive(false);
										UIManager.instance.storeAssets[2].gameObject.SetActive(false);
										
										Transform viewCam = UIManager.instance.storeAssets[0].GetComponent<GUI_Position>().viewCam;
										
										if (UIManager.instance.is960x640 || UIManager.instance.is1024x768)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4809f, viewCam.localPosition.z);
										}
										
										else if (UIManager.instance.is1136x640 || UIManager.instance.is600x1024 || UIManager.instance.is1200x1920 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4470f, viewCam.localPosition.z);
										}
										
										UIManager.instance.storeAssets[3].GetChild(0).GetComponent<UISprite>().color = Color.white;
										UIManager.instance.storeAssets[4].GetChild(0).GetComponent<UISprite>().color = new Color (128f/255f, 128f/255f, 128f/255f, 1f);
										
										UIManager.instance.DisableArmorUI();
									}
									
									break;
								}
							}
							break;
						}
						
						case 2:
						{
							switch (PlayerPrefs.GetInt ("Armor2Level_Sting"))
							{
								case 0:
								{
									// Slot 2 costs 5000 for level 1, with stats 5 and 3, a rage
									// multiplier of 4 and a Life of 5.
									if (coinTotal >= 5000)
									{
										UIManager.instance.armorCam.depth = 0;
										PlayerPrefs.SetInt("Armor2Level_Sting", 1);
										UIManager.instance.armorParticle.SetActive(true);
										UIManager.instance.Invoke ("DeactivateParticleArmor", 1f);
										UIManager.instance.armorLabels[2].GetComponent<UILabel>().text = ("5");
										UIManager.instance.armorLabels[3].GetComponent<UILabel>().text = ("3");
										
										if (PlayerPrefs.GetInt ("CurrentArmor_Sting") == UIManager.instance.armorCountSting)
										{
											RageManager.instance.rageMultiplier = 4;
											PlayerPrefs.SetInt("RageMultiplier_Sting", 4);
											PlayerPrefs.SetInt("Life_Sting", 5);
										}
										
										AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.gemPowerup);
										PlayerPrefs.SetInt ("CoinTotal", coinTotal - 5000);
										CoinManager.instance.coinTotal = PlayerPrefs.GetInt ("CoinTotal");
										coins.GetComponent<UILabel>().text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										UIManager.instance.armorUpgrades[0].SetActive(false);
									}
									
									else if (coinTotal < 5000)
									{
										UIManager.instance.EnableStoreUI();
										IAP_Manager.instance.menuLabels[0].text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										IAP_Manager.instance.menuLabels[1].text = PlayerPrefs.GetInt ("GemTotal").ToString();
										UIManager.instance.storeAssets[0].gameObject.SetActive(true);
										UIManager.instance.storeAssets[1].gameObject.SetActive(false);
										UIManager.instance.storeAssets[2].gameObject.SetActive(false);
										
										Transform viewCam = UIManager.instance.storeAssets[0].GetComponent<GUI_Position>().viewCam;
										
										if (UIManager.instance.is960x640 || UIManager.instance.is1024x768)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4809f, viewCam.localPosition.z);
										}
										
										else if (UIManager.instance.is1136x640 || UIManager.instance.is600x1024 || UIManager.instance.is1200x1920 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4470f, viewCam.localPosition.z);
										}
										
										UIManager.instance.storeAssets[3].GetChild(0).GetComponent<UISprite>().color = Color.white;
										UIManager.instance.storeAssets[4].GetChild(0).GetComponent<UISprite>().color = new Color (128f/255f, 128f/255f, 128f/255f, 1f);
										
										UIManager.instance.DisableArmorUI();
									}
									
									break;
								}
								
								case 1:
								{
									// Slot 2 costs 10000 for level 2, with stats 6 and 3 and a
									// Life of 6.
									if (coinTotal >= 10000)
									{
										UIManager.instance.armorCam.depth = 0;
										PlayerPrefs.SetInt("Armor2Level_Sting", 2);
										UIManager.instance.armorParticle.SetActive(true);
										UIManager.instance.Invoke ("DeactivateParticleArmor", 1f);
										UIManager.instance.armorLabels[2].GetComponent<UILabel>().text = ("6");
										UIManager.instance.armorLabels[3].GetComponent<UILabel>().text = ("3");

										if (PlayerPrefs.GetInt ("CurrentArmor_Sting") == UIManager.instance.armorCountSting)
										{
											RageManager.instance.rageMultiplier = 4;
											PlayerPrefs.SetInt("RageMultiplier_Sting", 4);
											PlayerPrefs.SetInt("Life_Sting", 6);
										}
										
										AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.gemPowerup);
										PlayerPrefs.SetInt ("CoinTotal", coinTotal - 10000);
										CoinManager.instance.coinTotal = PlayerPrefs.GetInt ("CoinTotal");
										coins.GetComponent<UILabel>().text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										UIManager.instance.armorUpgrades[0].SetActive(false);
									}
									
									else if (coinTotal < 10000)
									{
										UIManager.instance.EnableStoreUI();
										IAP_Manager.instance.menuLabels[0].text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										IAP_Manager.instance.menuLabels[1].text = PlayerPrefs.GetInt ("GemTotal").ToString();
										UIManager.instance.storeAssets[0].gameObject.SetActive(true);
										UIManager.instance.storeAssets[1].gameObject.SetActive(false);
										UIManager.instance.storeAssets[2].gameObject.SetActive(false);
										
										Transform viewCam = UIManager.instance.storeAssets[0].GetComponent<GUI_Position>().viewCam;
										
										if (UIManager.instance.is960x640 || UIManager.instance.is1024x768)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4809f, viewCam.localPosition.z);
										}
										
										else if (UIManager.instance.is1136x640 || UIManager.instance.is600x1024 || UIManager.instance.is1200x1920 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4470f, viewCam.localPosition.z);
										}
										
										UIManager.instance.storeAssets[3].GetChild(0).GetComponent<UISprite>().color = Color.white;
										UIManager.instance.storeAssets[4].GetChild(0).GetComponent<UISprite>().color = new Color (128f/255f, 128f/255f, 128f/255f, 1f);
										
										UIManager.instance.DisableArmorUI();
									}
									
									break;
								}
							}
							break;
						}
					}
				}
				
				else if (GameManager.instance.activePlayer == "Lioness")
				{
					// The Lioness branch uses the same costs, stat labels, rage and life values,
					// writing the _Lioness keys and checking CurrentArmor_Lioness. Worked: slot 2
					// at level 0 with 6200 coins saves Armor2Level_Lioness as 1 and leaves 1200
					// coins. If CurrentArmor_Lioness is 2, rageMultiplier becomes 4 and
					// Life_Lioness becomes 5.
					switch (UIManager.instance.armorCountLioness)
					{
						case 0:
						{
							switch (PlayerPrefs.GetInt ("Armor0Level_Lioness"))
							{
								case 0:
								{
									if (coinTotal >= 250)
									{
										UIManager.instance.armorCam.depth = 0;
										PlayerPrefs.SetInt("Armor0Level_Lioness", 1);
										UIManager.instance.armorParticle.SetActive(true);
										UIManager.instance.Invoke ("DeactivateParticleArmor", 1f);
										UIManager.instance.armorLabels[2].GetComponent<UILabel>().text = ("1");
										UIManager.instance.armorLabels[3].GetComponent<UILabel>().text = ("1");
										
										if (PlayerPrefs.GetInt ("CurrentArmor_Lioness") == UIManager.instance.armorCountLioness)
										{
											RageManager.instance.rageMultiplier = 2;
											PlayerPrefs.SetInt("RageMultiplier_Lioness", 2);
											PlayerPrefs.SetInt("Life_Lioness", 1);
										}
										
										AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.gemPowerup);
										PlayerPrefs.SetInt ("CoinTotal", coinTotal - 250);
										CoinManager.instance.coinTotal = PlayerPrefs.GetInt ("CoinTotal");
										coins.GetComponent<UILabel>().text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										UIManager.instance.armorUpgrades[0].SetActive(false);
									}
									
									else if (coinTotal < 250)
									{
										UIManager.instance.EnableStoreUI();
										IAP_Manager.instance.menuLabels[0].text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										IAP_Manager.instance.menuLabels[1].text = PlayerPrefs.GetInt ("GemTotal").ToString();
										UIManager.instance.storeAssets[0].gameObject.SetActive(true);
										UIManager.instance.storeAssets[1].gameObject.SetActive(false);
										UIManager.instance.storeAssets[2].gameObject.SetActive(false);
										
										Transform viewCam = UIManager.instance.storeAssets[0].GetComponent<GUI_Position>().viewCam;
										
										if (UIManager.instance.is960x640 || UIManager.instance.is1024x768)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4809f, viewCam.localPosition.z);
										}
										
										else if (UIManager.instance.is1136x640 || UIManager.instance.is600x1024 || UIManager.instance.is1200x1920 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4470f, viewCam.localPosition.z);
										}
										
										UIManager.instance.storeAssets[3].GetChild(0).GetComponent<UISprite>().color = Color.white;
										UIManager.instance.storeAssets[4].GetChild(0).GetComponent<UISprite>().color = new Color (128f/255f, 128f/255f, 128f/255f, 1f);
										
										UIManager.instance.DisableArmorUI();
									}
									
									break;
								}
								
								case 1:
								{
									if (coinTotal >= 500)
									{
										UIManager.instance.armorCam.depth = 0;
										PlayerPrefs.SetInt("Armor0Level_Lioness", 2);
										UIManager.instance.armorParticle.SetActive(true);
										UIManager.instance.Invoke ("DeactivateParticleArmor", 1f);
										UIManager.instance.armorLabels[2].GetComponent<UILabel>().text = ("2");
										UIManager.instance.armorLabels[3].GetComponent<UILabel>().text = ("1");
										
										if (PlayerPrefs.GetInt ("CurrentArmor_Lioness") == UIManager.instance.armorCountLioness)
										{
											RageManager.instance.rageMultiplier = 2;
											PlayerPrefs.SetInt("RageMultiplier_Lioness", 2);
											PlayerPrefs.SetInt("Life_Lioness", 2);
										}
										
										AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.gemPowerup);
										PlayerPrefs.SetInt ("CoinTotal", coinTotal - 500);
										CoinManager.instance.coinTotal = PlayerPrefs.GetInt ("CoinTotal");
										coins.GetComponent<UILabel>().text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										UIManager.instance.armorUpgrades[0].SetActive(false);
									}
									
									else if (coinTotal < 500)
									{
										UIManager.instance.EnableStoreUI();
										IAP_Manager.instance.menuLabels[0].text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										IAP_Manager.instance.menuLabels[1].text = PlayerPrefs.GetInt ("GemTotal").ToString();
										UIManager.instance.storeAssets[0].gameObject.SetActive(true);
										UIManager.instance.storeAssets[1].gameObject.SetActive(false);
										UIManager.instance.storeAssets[2].gameObject.SetActive(false);
										
										Transform viewCam = UIManager.instance.storeAssets[0].GetComponent<GUI_Position>().viewCam;
										
										if (UIManager.instance.is960x640 || UIManager.instance.is1024x768)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4809f, viewCam.localPosition.z);
										}
										
										else if (UIManager.instance.is1136x640 || UIManager.instance.is600x1024 || UIManager.instance.is1200x1920 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4470f, viewCam.localPosition.z);
										}
										
										UIManager.instance.storeAssets[3].GetChild(0).GetComponent<UISprite>().color = Color.white;
										UIManager.instance.storeAssets[4].GetChild(0).GetComponent<UISprite>().color = new Color (128f/255f, 128f/255f, 128f/255f, 1f);
										
										UIManager.instance.DisableArmorUI();
									}
									
									break;
								}
							}
							break;
						}

						case 1:
						{
							switch (PlayerPrefs.GetInt ("Armor1Level_Lioness"))
							{
								case 0:
								{
									if (coinTotal >= 1500)
									{
										UIManager.instance.armorCam.depth = 0;
										PlayerPrefs.SetInt("Armor1Level_Lioness", 1);
										UIManager.instance.armorParticle.SetActive(true);
										UIManager.instance.Invoke ("DeactivateParticleArmor", 1f);
										UIManager.instance.armorLabels[2].GetComponent<UILabel>().text = ("3");
										UIManager.instance.armorLabels[3].GetComponent<UILabel>().text = ("2");
										
										if (PlayerPrefs.GetInt ("CurrentArmor_Lioness") == UIManager.instance.armorCountLioness)
										{
											RageManager.instance.rageMultiplier = 3;
											PlayerPrefs.SetInt("RageMultiplier_Lioness", 3);
											PlayerPrefs.SetInt("Life_Lioness", 3);
										}
										
										AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.gemPowerup);
										PlayerPrefs.SetInt ("CoinTotal", coinTotal - 1500);
										CoinManager.instance.coinTotal = PlayerPrefs.GetInt ("CoinTotal");
										coins.GetComponent<UILabel>().text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										UIManager.instance.armorUpgrades[0].SetActive(false);
									}
									
									else if (coinTotal < 1500)
									{
										UIManager.instance.EnableStoreUI();
										IAP_Manager.instance.menuLabels[0].text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										IAP_Manager.instance.menuLabels[1].text = PlayerPrefs.GetInt ("GemTotal").ToString();
										UIManager.instance.storeAssets[0].gameObject.SetActive(true);
										UIManager.instance.storeAssets[1].gameObject.SetActive(false);
										UIManager.instance.storeAssets[2].gameObject.SetActive(false);
										
										Transform viewCam = UIManager.instance.storeAssets[0].GetComponent<GUI_Position>().viewCam;
										
										if (UIManager.instance.is960x640 || UIManager.instance.is1024x768)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4809f, viewCam.localPosition.z);
										}
										
										else if (UIManager.instance.is1136x640 || UIManager.instance.is600x1024 || UIManager.instance.is1200x1920 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4470f, viewCam.localPosition.z);
										}
										
										UIManager.instance.storeAssets[3].GetChild(0).GetComponent<UISprite>().color = Color.white;
										UIManager.instance.storeAssets[4].GetChild(0).GetComponent<UISprite>().color = new Color (128f/255f, 128f/255f, 128f/255f, 1f);
										
										UIManager.instance.DisableArmorUI();
									}
									
									break;
								}
								
								case 1:
								{
									if (coinTotal >= 3000)
									{
										UIManager.instance.armorCam.depth = 0;
										PlayerPrefs.SetInt("Armor1Level_Lioness", 2);
										UIManager.instance.armorParticle.SetActive(true);
										UIManager.instance.Invoke ("DeactivateParticleArmor", 1f);
										UIManager.instance.armorLabels[2].GetComponent<UILabel>().text = ("4");
										UIManager.instance.armorLabels[3].GetComponent<UILabel>().text = ("2");
										
										if (PlayerPrefs.GetInt ("CurrentArmor_Lioness") == UIManager.instance.armorCountLioness)
										{
											RageManager.instance.rageMultiplier = 3;
											PlayerPrefs.SetInt("RageMultiplier_Lioness", 3);
											PlayerPrefs.SetInt("Life_Lioness", 4);
										}
										
										AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.gemPowerup);
										PlayerPrefs.SetInt ("CoinTotal", coinTotal - 3000);
										CoinManager.instance.coinTotal = PlayerPrefs.GetInt ("CoinTotal");
										coins.GetComponent<UILabel>().text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										UIManager.instance.armorUpgrades[0].SetActive(false);
									}
									
									else if (coinTotal < 3000)
									{
										UIManager.instance.EnableStoreUI();
										IAP_Manager.instance.menuLabels[0].text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										IAP_Manager.instance.menuLabels[1].text = PlayerPrefs.GetInt ("GemTotal").ToString();
										UIManager.instance.storeAssets[0].gameObject.SetActive(true);
										UIManager.instance.storeAssets[1].gameObject.SetActive(false);
										UIManager.instance.storeAssets[2].gameObject.SetActive(false);
										
										Transform viewCam = UIManager.instance.storeAssets[0].GetComponent<GUI_Position>().viewCam;
										
										if (UIManager.instance.is960x640 || UIManager.instance.is1024x768)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4809f, viewCam.localPosition.z);
										}
										
										else if (UIManager.instance.is1136x640 || UIManager.instance.is600x1024 || UIManager.instance.is1200x1920 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4470f, viewCam.localPosition.z);
										}
										
										UIManager.instance.storeAssets[3].GetChild(0).GetComponent<UISprite>().color = Color.white;
										UIManager.instance.storeAssets[4].GetChild(0).GetComponent<UISprite>().color = new Color (128f/255f, 128f/255f, 128f/255f, 1f);
										
										UIManager.instance.DisableArmorUI();
									}
									
									break;
								}
							}
							break;
						}

						case 2:
						{
							switch (PlayerPrefs.GetInt ("Armor2Level_Lioness"))
							{
								case 0:
								{
									if (coinTotal >= 5000)
									{
										UIManager.instance.armorCam.depth = 0;
										PlayerPrefs.SetInt("Armor2Level_Lioness", 1);
										UIManager.instance.armorParticle.SetActive(true);
										UIManager.instance.Invoke ("DeactivateParticleArmor", 1f);
										UIManager.instance.armorLabels[2].GetComponent<UILabel>().text = ("5");
										UIManager.instance.armorLabels[3].GetComponent<UILabel>().text = ("3");
										
										if (PlayerPrefs.GetInt ("CurrentArmor_Lioness") == UIManager.instance.armorCountLioness)
										{
											RageManager.instance.rageMultiplier = 4;
											PlayerPrefs.SetInt("RageMultiplier_Lioness", 4);
											PlayerPrefs.SetInt("Life_Lioness", 5);
										}
										
										AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.gemPowerup);
										PlayerPrefs.SetInt ("CoinTotal", coinTotal - 5000);
										CoinManager.instance.coinTotal = PlayerPrefs.GetInt ("CoinTotal");
										coins.GetComponent<UILabel>().text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										UIManager.instance.armorUpgrades[0].SetActive(false);
									}
									
									else if (coinTotal < 5000)
									{
										UIManager.instance.EnableStoreUI();
										IAP_Manager.instance.menuLabels[0].text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										IAP_Manager.instance.menuLabels[1].text = PlayerPrefs.GetInt ("GemTotal").ToString();
										UIManager.instance.storeAssets[0].gameObject.SetActive(true);
										UIManager.instance.storeAssets[1].gameObject.SetActive(false);
										UIManager.instance.storeAssets[2].gameObject.SetActive(false);
										
										Transform viewCam = UIManager.instance.storeAssets[0].GetComponent<GUI_Position>().viewCam;
										
										if (UIManager.instance.is960x640 || UIManager.instance.is1024x768)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4809f, viewCam.localPosition.z);
										}
										
										else if (UIManager.instance.is1136x640 || UIManager.instance.is600x1024 || UIManager.instance.is1200x1920 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4470f, viewCam.localPosition.z);
										}
										
										UIManager.instance.storeAssets[3].GetChild(0).GetComponent<UISprite>().color = Color.white;
										UIManager.instance.storeAssets[4].GetChild(0).GetComponent<UISprite>().color = new Color (128f/255f, 128f/255f, 128f/255f, 1f);
										
										UIManager.instance.DisableArmorUI();
									}
									
									break;
								}
								
								case 1:
								{
									if (coinTotal >= 10000)
									{
										UIManager.instance.armorCam.depth = 0;
										PlayerPrefs.SetInt("Armor2Level_Lioness", 2);
										UIManager.instance.armorParticle.SetActive(true);
										// The int 1 converts to a float delay of 1, the same one
										// second as in the other branches.
										UIManager.instance.Invoke ("DeactivateParticleArmor", 1);
										UIManager.instance.armorLabels[2].GetComponent<UILabel>().text = ("6");
										UIManager.instance.armorLabels[3].GetComponent<UILabel>().text = ("3");
										
										if (PlayerPrefs.GetInt ("CurrentArmor_Lioness") == UIManager.instance.armorCountLioness)
										{
											RageManager.instance.rageMultiplier = 4;
											PlayerPrefs.SetInt("RageMultiplier_Lioness", 4);
											PlayerPrefs.SetInt("Life_Lioness", 6);
										}
										
										AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.gemPowerup);
										PlayerPrefs.SetInt ("CoinTotal", coinTotal - 10000);
										CoinManager.instance.coinTotal = PlayerPrefs.GetInt ("CoinTotal");
										coins.GetComponent<UILabel>().text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										UIManager.instance.armorUpgrades[0].SetActive(false);
									}
									
									else if (coinTotal < 10000)
									{
										UIManager.instance.EnableStoreUI();
										IAP_Manager.instance.menuLabels[0].text = PlayerPrefs.GetInt ("CoinTotal").ToString();
										IAP_Manager.instance.menuLabels[1].text = PlayerPrefs.GetInt ("GemTotal").ToString();
										UIManager.instance.storeAssets[0].gameObject.SetActive(true);
										UIManager.instance.storeAssets[1].gameObject.SetActive(false);
										UIManager.instance.storeAssets[2].gameObject.SetActive(false);
										
										Transform viewCam = UIManager.instance.storeAssets[0].GetComponent<GUI_Position>().viewCam;
										
										if (UIManager.instance.is960x640 || UIManager.instance.is1024x768)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4809f, viewCam.localPosition.z);
										}
										
										else if (UIManager.instance.is1136x640 || UIManager.instance.is600x1024 || UIManager.instance.is1200x1920 || UIManager.instance.is480x800 || UIManager.instance.is720x1280)
										{
											viewCam.localPosition = new Vector3 (viewCam.localPosition.x, 4470f, viewCam.localPosition.z);
										}
										
										UIManager.instance.storeAssets[3].GetChild(0).GetComponent<UISprite>().color = Color.white;
										UIManager.instance.storeAssets[4].GetChild(0).GetComponent<UISprite>().color = new Color (128f/255f, 128f/255f, 128f/255f, 1f);
										
										UIManager.instance.DisableArmorUI();
									}
									
									break;
								}
							}
							break;
						}
					}
				}
				
				break;
			}
			
			// Closes the popup without buying: the armor colliders are enabled, the armor view
			// camera is shown again and the popup is hidden.
			case "Button_BackArmorUpgrade":
			{
				foreach (Collider collider in UIManager.instance.armorButtonColliders)
				{
					collider.enabled = true;	
				}
				
				UIManager.instance.armorViewCam.SetActive(true);
				UIManager.instance.armorUpgrades[0].SetActive(false);
				break;
			}
			
			// Recognised, but has no action.
			case "Button_Tournaments":
			{
				break;
			}
			
			// The ability buttons carry their ability's name: the confirm popup asks to set it.
			case "Protection":
			case "FrenziedBlade":
			case "KingOfThieves":
			case "SwiftRunner":
			case "FavorOfGods":
			case "Faedora":
			{
				// The chosen ability's name stays in UIManager.newAbility until Button_YesAbility
				// reads it. Every ability button's collider is disabled, so the choice cannot
				// change while the confirm panel is up, and the ability view camera's parent is
				// hidden.
				UIManager.instance.newAbility = gameObject.name;
				foreach (Collider collider in UIManager.instance.abilityButtonColliders)
				{
					collider.enabled = false;
				}

				UIManager.instance.abilityViewCam.transform.parent.gameObject.SetActive(false);
				UIManager.instance.abilitySetPanel.SetActive(true);
				break;
			}
			
			// Cancels the choice: the ability colliders and the ability view are restored and the
			// confirm panel is hidden.
			case "Button_NoAbility":
			{
				foreach (Collider collider in UIManager.instance.abilityButtonColliders)
				{
					collider.enabled = true;	
				}
				
				UIManager.instance.abilityViewCam.transform.parent.gameObject.SetActive(true);
				UIManager.instance.abilitySetPanel.SetActive(false);
				break;
			}
			
			// Applies the staged ability: RageManager.rageAbility is set and saved as RageAbility.
			// If newAbility matches none of the six names, for example null, that value is still
			// stored but no label or particle changes.
			case "Button_YesAbility":
			{
				RageManager.instance.rageAbility = UIManager.instance.newAbility;
				PlayerPrefs.SetString("RageAbility", UIManager.instance.newAbility);
				// Scheduled before the switch below turns the chosen particle on, so
				// DeactivateParticleAbilities runs one second after that.
				UIManager.instance.Invoke ("DeactivateParticleAbilities", 1f);

				// Each name maps to a fixed index into ability and abilityParticles: Protection 0,
				// FrenziedBlade 1, KingOfThieves 2, SwiftRunner 3, FavorOfGods 4 and Faedora 5.
				switch (UIManager.instance.newAbility)
				{
					case "Protection":
					{
						// The chosen label gets the ability13 text, and any other label currently
						// showing that exact text is switched to ability14, so at most one label
						// shows ability13 afterwards. Labels are matched by their displayed text
						// against the current language's strings.
						UIManager.instance.ability[0].text = Localization.instance.Get("ability13");
						UIManager.instance.abilityParticles[0].SetActive(true);
			
						foreach (UILabel ability in UIManager.instance.ability)
						{
							if (!ReferenceEquals (ability, UIManager.instance.ability[0]) && ability.text == Localization.instance.Get ("ability13"))
							{
								ability.text = Localization.instance.Get ("ability14");
							}
						}
						
						break;
					}
					
					case "FrenziedBlade":
					{
						UIManager.instance.ability[1].text = Localization.instance.Get("ability13");
						UIManager.instance.abilityParticles[1].SetActive(true);
		
						foreach (UILabel ability in UIManager.instance.ability)
						{	
							if (!ReferenceEquals (ability, UIManager.instance.ability[1]) && ability.text == Localization.instance.Get ("ability13"))
							{
								ability.text = Localization.instance.Get ("ability14");
							}
						}
						
						break;
					}
					
					case "KingOfThieves":
					{
						UIManager.instance.ability[2].text = Localization.instance.Get("ability13");
						UIManager.instance.abilityParticles[2].SetActive(true);
			
						foreach (UILabel ability in UIManager.instance.ability)
						{
							if (!ReferenceEquals (ability, UIManager.instance.ability[2]) && ability.text == Localization.instance.Get ("ability13"))
							{
								ability.text = Localization.instance.Get ("ability14");
							}
						}
						
						break;
					}
					
					case "SwiftRunner":
					{
						UIManager.instance.ability[3].text = Localization.instance.Get("ability13");
						UIManager.instance.abilityParticles[3].SetActive(true);
			
						foreach (UILabel ability in UIManager.instance.ability)
						{
							if (!ReferenceEquals (ability, UIManager.instance.ability[3]) && ability.text == Localization.instance.Get ("ability13"))
							{
								ability.text = Localization.instance.Get ("ability14");
							}
						}
						
						break;
					}
					
					case "FavorOfGods":
					{
						UIManager.instance.ability[4].text = Localization.instance.Get("ability13");
						UIManager.instance.abilityParticles[4].SetActive(true);
			
						foreach (UILabel ability in UIManager.instance.ability)
						{
							if (!ReferenceEquals (ability, UIManager.instance.ability[4]) && ability.text == Localization.instance.Get ("ability13"))
							{
								ability.text = Localization.instance.Get ("ability14");
							}
						}
						
						break;
					}
					
					case "Faedora":
					{
						UIManager.instance.ability[5].text = Localization.instance.Get("ability13");
						UIManager.instance.abilityParticles[5].SetActive(true);
			
						foreach (UILabel ability in UIManager.instance.ability)
						{
							if (!ReferenceEquals (ability, UIManager.instance.ability[5]) && ability.text == Localization.instance.Get ("ability13"))
							{
								ability.text = Localization.instance.Get ("ability14");
							}
						}
						
						break;
					}
				}
				
				// After any of the six cases the sound plays, the ability buttons are enabled
				// again and the view replaces the confirm panel, as in Button_NoAbility.
				AudioSound.instance.GetComponent<AudioSource>().PlayOneShot(AudioSound.instance.gemPowerup);

				foreach (Collider collider in UIManager.instance.abilityButtonColliders)
				{
					collider.enabled = true;	
				}

				UIManager.instance.abilityViewCam.transform.parent.gameObject.SetActive(true);	
				UIManager.instance.abilitySetPanel.SetActive(false);
				
				break;
			}
			
			// Starts a new run through GameManager.ResetGame; Button_PlayGameFromMenu does the
			// same and also disables the menu.
			case "Button_RunAgain":
			{
				GameManager.instance.ResetGame();
				break;
			}
			
			case "Button_PlayGameFromMenu":
			{
				GameManager.instance.ResetGame();
				UIManager.instance.DisableMenuUI();
				break;
			}
			
			// Starts the music fade before the game-over coroutine, the reverse of Button_NoGems,
			// and leaves canGetGem unchanged.
			case "Button_SkipSaveMe":
			{
				AudioMusic.instance.StartCoroutine("FadeMusic");
				GameManager.instance.StartCoroutine("ShowGameOverUI");
				break;
			}
			
			// Unity's Social API opens the active social platform's achievements view; the next
			// case opens its leaderboards.
			case "Button_GCAchievements":
			{
				Social.ShowAchievementsUI();
				break;
			}
			
			case "Button_GCLeaderboards":
			{
				Social.ShowLeaderboardUI();
				break;
			}
			
			case "Button_AttackTutorial":
			{
				UIManager.instance.StartCoroutine ("ShowFirstAttackTutorial");
				break;
			}
			
			// Application.OpenURL hands the store link to the operating system.
			case "Button_MoreGames":
			{
				Application.OpenURL("market://details?id=com.example.runnergame");
				break;
			}
			
			// FreeOffersManager pays for the visit when the game comes back to the foreground.
			case "Button_LikeFacebook":
			{
				// The reward flag is set only when its PlayerPrefs marker key is absent; the page
				// opens either way.
				if (!PlayerPrefs.HasKey("fb1101")) FreeOffersManager.instance.rewardFacebook = true;
				Application.OpenURL("https://www.facebook.com/");
				break;
			}
			
			case "Button_FollowTwitter":
			{
				// Same rule as the previous case, with this button's own marker key and reward
				// flag.
				if (!PlayerPrefs.HasKey("twitter1101")) FreeOffersManager.instance.rewardTwitter = true;
				Application.OpenURL("https://twitter.com/");
				break;
			}
			
			case "Button_WatchVideo":
			{
				PluginsManager.instance.PlayRewardedVideoAd();
				break;
			}
			
			// Opens the language picker; Button_CancelLocalization enables the main UI.
			case "Button_SetLocalization":
			{
				UIManager.instance.EnableLocalizationUI();
				break;
			}
			
			case "Button_CancelLocalization":
			{
				UIManager.instance.EnableMainUI();
				break;
			}
			
			// Each language button writes one internal name to both Localization.currentLanguage
			// and the Language key. In the scene at build index 1, it then renames Localization's
			// languageIcon sprite; in any other scene it starts IntroManager's CloseLanguage
			// coroutine.
			case "Button_ChinaS":
			{
				Localization.instance.currentLanguage = "Chinese";
				PlayerPrefs.SetString ("Language", "Chinese");

				if (SceneManager.GetActiveScene().buildIndex == 1)
				{
					Localization.instance.languageIcon.spriteName = "china_square_icon_64";
				}
				
				else
				{
					IntroManager.instance.StartCoroutine ("CloseLanguage");
				}
				
				// LoadFont receives the name just saved, read back from PlayerPrefs, so the font
				// request and the stored language always match. A new language needs a case with
				// the same four steps and a name that LoadFont accepts.
				Localization.instance.StartCoroutine ("LoadFont", PlayerPrefs.GetString ("Language"));
				
				break;
			}
			
			case "Button_ChinaT_HongKong":
			{
				Localization.instance.currentLanguage = "HongKong";
				PlayerPrefs.SetString ("Language", "HongKong");

				if (SceneManager.GetActiveScene().buildIndex == 1)
				{
					Localization.instance.languageIcon.spriteName = "hong_kong_square_icon_64";
				}
				
				else
				{
					IntroManager.instance.StartCoroutine ("CloseLanguage");
				}
				
				Localization.instance.StartCoroutine ("LoadFont", PlayerPrefs.GetString ("Language"));
				
				break;
			}
			
			case "Button_ChinaT_Taiwan":
			{
				Localization.instance.currentLanguage = "Taiwan";
				PlayerPrefs.SetString ("Language", "Taiwan");

				if (SceneManager.GetActiveScene().buildIndex == 1)
				{
					Localization.instance.languageIcon.spriteName = "republic_of_china_square_icon_64";
				}
				
				else
				{
					IntroManager.instance.StartCoroutine ("CloseLanguage");
				}
				
				Localization.instance.StartCoroutine ("LoadFont", PlayerPrefs.GetString ("Language"));
				
				break;
			}
			
			case "Button_Japan":
			{
				Localization.instance.currentLanguage = "Japanese";
				PlayerPrefs.SetString ("Language", "Japanese");

				if (SceneManager.GetActiveScene().buildIndex == 1)
				{
					Localization.instance.languageIcon.spriteName = "japan_square_icon_64";
				}
				
				else
				{
					IntroManager.instance.StartCoroutine ("CloseLanguage");
				}
				
				Localization.instance.StartCoroutine ("LoadFont", PlayerPrefs.GetString ("Language"));
				
				break;
			}
			
			case "Button_Mexico":
			{
				Localization.instance.currentLanguage = "Mexico";
				PlayerPrefs.SetString ("Language", "Mexico");

				if (SceneManager.GetActiveScene().buildIndex == 1)
				{
					Localization.instance.languageIcon.spriteName = "mexico_square_icon_64";
				}
				
				else
				{
					IntroManager.instance.StartCoroutine ("CloseLanguage");
				}
				
				Localization.instance.StartCoroutine ("LoadFont", PlayerPrefs.GetString ("Language"));
				
				break;
			}
			
			case "Button_Spain":
			{
				Localization.instance.currentLanguage = "Spanish";
				PlayerPrefs.SetString ("Language", "Spanish");

				if (SceneManager.GetActiveScene().buildIndex == 1)
				{
					Localization.instance.languageIcon.spriteName = "spain_square_icon_64";
				}
				
				else
				{
					IntroManager.instance.StartCoroutine ("CloseLanguage");
				}
				
				Localization.instance.StartCoroutine ("LoadFont", PlayerPrefs.GetString ("Language"));
				
				break;
			}
			
			// The language cases differ only in the internal name, here English, and the sprite
			// name.
			case "Button_USA":
			{
				Localization.instance.currentLanguage = "English";
				PlayerPrefs.SetString ("Language", "English");

				if (SceneManager.GetActiveScene().buildIndex == 1)
				{
					Localization.instance.languageIcon.spriteName = "united_states_of_america_square_icon_64";
				}
				
				else
				{
					IntroManager.instance.StartCoroutine ("CloseLanguage");
				}
				
				Localization.instance.StartCoroutine ("LoadFont", PlayerPrefs.GetString ("Language"));
				
				break;
			}
			
			case "Button_France":
			{
				Localization.instance.currentLanguage = "French";
				PlayerPrefs.SetString ("Language", "French");

				if (SceneManager.GetActiveScene().buildIndex == 1)
				{
					Localization.instance.languageIcon.spriteName = "france_square_icon_64";
				}
				
				else
				{
					IntroManager.instance.StartCoroutine ("CloseLanguage");
				}
				
				Localization.instance.StartCoroutine ("LoadFont", PlayerPrefs.GetString ("Language"));
				
				break;
			}
			
			case "Button_Germany":
			{
				Localization.instance.currentLanguage = "German";
				PlayerPrefs.SetString ("Language", "German");

				if (SceneManager.GetActiveScene().buildIndex == 1)
				{
					Localization.instance.languageIcon.spriteName = "germany_square_icon_64";
				}
				
				else
				{
					IntroManager.instance.StartCoroutine ("CloseLanguage");
				}
				
				Localization.instance.StartCoroutine ("LoadFont", PlayerPrefs.GetString ("Language"));

				break;
			}
			
			case "Button_Italy":
			{
				Localization.instance.currentLanguage = "Italian";
				PlayerPrefs.SetString ("Language", "Italian");

				if (SceneManager.GetActiveScene().buildIndex == 1)
				{
					Localization.instance.languageIcon.spriteName = "italy_square_icon_64";
				}
				
				else
				{
					IntroManager.instance.StartCoroutine ("CloseLanguage");
				}
				
				Localization.instance.StartCoroutine ("LoadFont", PlayerPrefs.GetString ("Language"));

				break;
			}
			
			// Advances the intro story by comparing the displayed text with the current language's
			// cutscene2, cutscene3 and cutscene4 strings. Worked: while the cutscene3 text is
			// shown, a click starts Cutscene3; after cutscene4, LoadGame starts. Text that matches
			// none of them makes the click do nothing.
			case "Button_ContinueCutscene":
			{
				if (IntroManager.instance.story.text == Localization.instance.Get ("cutscene2"))
				{
					IntroManager.instance.StartCoroutine ("Cutscene2");
				}
				
				else if (IntroManager.instance.story.text == Localization.instance.Get ("cutscene3"))
				{
					IntroManager.instance.StartCoroutine ("Cutscene3");
				}
				
				else if (IntroManager.instance.story.text == Localization.instance.Get ("cutscene4"))
				{
					IntroManager.instance.StartCoroutine ("LoadGame");
					
					// The button is deactivated after LoadGame starts, so a second click cannot
					// start the load again.
					gameObject.SetActive(false);
				}

				break;
			}
			
			// Store items are named Item_ and the end of their SKU.
			default:
			{
				// Substring(5) drops the five characters of the Item_ prefix, so a button named
				// Item_abc asks IAP_Manager to purchase abc. Names without the prefix are ignored.
				if (gameObject.name.StartsWith ("Item_"))
				{
					IAP_Manager.instance.Purchase (gameObject.name.Substring (5));
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Copies the saved gem and coin totals into this button's labels, skipping any label that is
	/// unassigned. An absent key reads as 0 and shows as 0. It reads PlayerPrefs rather than
	/// CoinManager, so a new balance must be saved before this call to appear.
	/// </summary>
	void UpdateCollectibles ()
	{
		if (gems != null)
		{
			gems.text = PlayerPrefs.GetInt ("GemTotal").ToString();
		}
		
		if (coins != null)
		{
			coins.text = PlayerPrefs.GetInt ("CoinTotal").ToString();
		}
	}
	
	/// <summary>
	/// Slides the two character icons one place to the right over about one second, then snaps them
	/// to exact positions. Which icon ends up in the middle depends on activePlayer and on
	/// positionInt, which the arrow case has already flipped. Each frame also sets the title, the
	/// select label and the lock.
	/// </summary>
	IEnumerator MoveCharacterRight ()
	{
		// Three fixed world positions two units apart on x, sharing y and z. Because world
		// positions are set, the icons' parent transforms do not affect where they land.
		Vector3 middle = new Vector3 (-107.778f, 1.003524f, -4000.212f);
		Vector3 left = new Vector3 (-109.778f, 1.003524f, -4000.212f);
		Vector3 right = new Vector3 (-105.778f, 1.003524f, -4000.212f);
		
		// t grows by the scaled frame time, so at a time scale of 1 the loop ends after about one
		// second. At a scale near zero, such as during a pause, it barely advances.
		for (float t = 0f; t < 1.0f; t += Time.deltaTime) 
		{
			if (GameManager.instance.activePlayer == "Sting")
			{
				// positionInt 0 after the flip means the active character is centred; 1 means the
				// other one is. Worked, with Sting active and positionInt 1: Lioness's icon moves
				// from left to middle, Sting's from middle to right, and the title becomes
				// Lioness.
				if (UIManager.instance.positionInt == 0)
				{
					UIManager.instance.characterIcon[1].transform.position = Vector3.Lerp (middle, right, t);
					UIManager.instance.characterIcon[0].transform.position = Vector3.Lerp (left, middle, t);
					UIManager.instance.characterTitle.text = "Sting";
						
					// The label shows char1 with the lock hidden when the centred character's
					// ownership key exists; otherwise it shows char2 with locks[1] shown. These
					// are rewritten every frame with the same values.
					if (PlayerPrefs.HasKey ("Sting"))
					{
						characterSelectLabel.text = Localization.instance.Get ("char1");
						UIManager.instance.locks[1].SetActive(false);
					}
					
					else
					{
						characterSelectLabel.text = Localization.instance.Get ("char2");
						UIManager.instance.locks[1].SetActive(true);
					}
				}
				
				else if (UIManager.instance.positionInt == 1)
				{
					// t/1f equals t, so the slide is linear in time.
					UIManager.instance.characterIcon[1].transform.position = Vector3.Lerp (left, middle, t/1f);
					UIManager.instance.characterIcon[0].transform.position = Vector3.Lerp (middle, right, t/1f);
					UIManager.instance.characterTitle.text = "Lioness";
					
					if (PlayerPrefs.HasKey ("Lioness"))
					{
						characterSelectLabel.text = Localization.instance.Get ("char1");
						UIManager.instance.locks[1].SetActive(false);
					}
					
					else
					{
						characterSelectLabel.text = Localization.instance.Get ("char2");
						UIManager.instance.locks[1].SetActive(true);
					}
				}
			}
			
			else if (GameManager.instance.activePlayer == "Lioness")
			{
				// With Lioness active the icon roles swap, and characterIcon[1] is the one centred
				// at positionInt 0.
				if (UIManager.instance.positionInt == 0)
				{
					UIManager.instance.characterIcon[0].transform.position = Vector3.Lerp (middle, right, t/1f);
					UIManager.instance.characterIcon[1].transform.position = Vector3.Lerp (left, middle, t/1f);
					UIManager.instance.characterTitle.text = "Lioness";
					
					if (PlayerPrefs.HasKey ("Lioness"))
					{
						characterSelectLabel.text = Localization.instance.Get ("char1");
						UIManager.instance.locks[1].SetActive(false);
					}
					
					else
					{
						characterSelectLabel.text = Localization.instance.Get ("char2");
						UIManager.instance.locks[1].SetActive(true);
					}
				}
				
				else if (UIManager.instance.positionInt == 1)
				{
					UIManager.instance.characterIcon[0].transform.position = Vector3.Lerp (left, middle, t/1f);
					UIManager.instance.characterIcon[1].transform.position = Vector3.Lerp (middle, right, t/1f);
					UIManager.instance.characterTitle.text = "Sting";
					
					if (PlayerPrefs.HasKey ("Sting"))
					{
						characterSelectLabel.text = Localization.instance.Get ("char1");
						UIManager.instance.locks[1].SetActive(false);
					}
					
					else
					{
						characterSelectLabel.text = Localization.instance.Get ("char2");
						UIManager.instance.locks[1].SetActive(true);
					}
				}
			}
			
			// One step per rendered frame.
			yield return null;
		}
		
		// The last frame's t is below 1, so the lerp stops short. Worked: with 0.3-second frames,
		// t takes 0, 0.3, 0.6 and 0.9, leaving the icons 90% of the way; these assignments then
		// put them exactly on middle and right. With no active player, neither icon moves.
		switch (GameManager.instance.activePlayer)
		{
			case "Lioness":
			{
				switch (UIManager.instance.positionInt)
				{
					case 0:
					{
						UIManager.instance.characterIcon[0].transform.position = right;
						UIManager.instance.characterIcon[1].transform.position = middle;
						break;
					}
					
					case 1:
					{
						UIManager.instance.characterIcon[0].transform.position = middle;
						UIManager.instance.characterIcon[1].transform.position = right;
						break;
					}
				}
				
				break;
			}
			
			case "Sting":
			{
				switch (UIManager.instance.positionInt)
				{
					case 0:
					{
						UIManager.instance.characterIcon[1].transform.position = right;
						UIManager.instance.characterIcon[0].transform.position = middle;
						break;
					}
					
					case 1:
					{
						UIManager.instance.characterIcon[1].transform.position = middle;
						UIManager.instance.characterIcon[0].transform.position = right;
						break;
					}
				}
				
				break;
			}
		}

	}
	
	/// <summary>
	/// Mirror of MoveCharacterRight, with the same positions, timing and labels, but icons enter
	/// from the right and leave to the left.
	/// </summary>
	IEnumerator MoveCharacterLeft ()
	{
		Vector3 middle = new Vector3 (-107.778f, 1.003524f, -4000.212f);
		Vector3 left = new Vector3 (-109.778f, 1.003524f, -4000.212f);
		Vector3 right = new Vector3 (-105.778f, 1.003524f, -4000.212f);
		
		for (float t = 0f; t < 1.0f; t += Time.deltaTime) 
		{
			if (GameManager.instance.activePlayer == "Sting")
			{
				if (UIManager.instance.positionInt == 0)
				{
					// Sting active, positionInt 0: Sting's icon returns from right to middle while
					// Lioness's icon moves from middle to left.
					UIManager.instance.characterIcon[1].transform.position = Vector3.Lerp (middle, left, t);
					UIManager.instance.characterIcon[0].transform.position = Vector3.Lerp (right, middle, t);
					UIManager.instance.characterTitle.text = "Sting";
						
					if (PlayerPrefs.HasKey ("Sting"))
					{
						characterSelectLabel.text = Localization.instance.Get ("char1");
						UIManager.instance.locks[1].SetActive(false);
					}
					
					else
					{
						characterSelectLabel.text = Localization.instance.Get ("char2");
						UIManager.instance.locks[1].SetActive(true);
					}
				}
				
				else if (UIManager.instance.positionInt == 1)
				{
					UIManager.instance.characterIcon[1].transform.position = Vector3.Lerp (right, middle, t/1f);
					UIManager.instance.characterIcon[0].transform.position = Vector3.Lerp (middle, left, t/1f);
					UIManager.instance.characterTitle.text = "Lioness";
					
					if (PlayerPrefs.HasKey ("Lioness"))
					{
						characterSelectLabel.text = Localization.instance.Get ("char1");
						UIManager.instance.locks[1].SetActive(false);
					}
					
					else
					{
						characterSelectLabel.text = Localization.instance.Get ("char2");
						UIManager.instance.locks[1].SetActive(true);
					}
				}
			}
			
			else if (GameManager.instance.activePlayer == "Lioness")
			{
				if (UIManager.instance.positionInt == 0)
				{
					UIManager.instance.characterIcon[0].transform.position = Vector3.Lerp (middle, left, t/1f);
					UIManager.instance.characterIcon[1].transform.position = Vector3.Lerp (right, middle, t/1f);
					UIManager.instance.characterTitle.text = "Lioness";
					
					if (PlayerPrefs.HasKey ("Lioness"))
					{
						characterSelectLabel.text = Localization.instance.Get ("char1");
						UIManager.instance.locks[1].SetActive(false);
					}
					
					else
					{
						characterSelectLabel.text = Localization.instance.Get ("char2");
						UIManager.instance.locks[1].SetActive(true);
					}
				}
				
				else if (UIManager.instance.positionInt == 1)
				{
					UIManager.instance.characterIcon[0].transform.position = Vector3.Lerp (right, middle, t/1f);
					UIManager.instance.characterIcon[1].transform.position = Vector3.Lerp (middle, left, t/1f);
					UIManager.instance.characterTitle.text = "Sting";
					
					if (PlayerPrefs.HasKey ("Sting"))
					{
						characterSelectLabel.text = Localization.instance.Get ("char1");
						UIManager.instance.locks[1].SetActive(false);
					}
					
					else
					{
						characterSelectLabel.text = Localization.instance.Get ("char2");
						UIManager.instance.locks[1].SetActive(true);
					}
				}
			}
			
			yield return null;
		}
		
		// Snaps the icons exactly onto middle and left after the loop, since the last frame's t
		// stays below 1 here too.
		switch (GameManager.instance.activePlayer)
		{
			case "Lioness":
			{
				switch (UIManager.instance.positionInt)
				{
					case 0:
					{
						UIManager.instance.characterIcon[0].transform.position = left;
						UIManager.instance.characterIcon[1].transform.position = middle;
						break;
					}
					
					case 1:
					{
						UIManager.instance.characterIcon[0].transform.position = middle;
						UIManager.instance.characterIcon[1].transform.position = left;
						break;
					}
				}
				
				break;
			}
			
			case "Sting":
			{
				switch (UIManager.instance.positionInt)
				{
					case 0:
					{
						UIManager.instance.characterIcon[1].transform.position = left;
						UIManager.instance.characterIcon[0].transform.position = middle;
						break;
					}
					
					case 1:
					{
						UIManager.instance.characterIcon[1].transform.position = middle;
						UIManager.instance.characterIcon[0].transform.position = left;
						break;
					}
				}
				
				break;
			}
		}
	}
	#endregion
}
