using UnityEngine;
using AdColony;
using Prime31;

public class PluginsManager : MonoBehaviour {
	
	public static PluginsManager instance = null;
    [System.NonSerialized]
	public static int launchCount;
	public static bool canDisplayAd;
    private InterstitialAd Ad;
    private InterstitialAd RewardedAd;
	
	private const string AdColonyVideoId = "<adcolony-interstitial-zone-id>";
	private const string AdColonyRewardedVideoId = "<adcolony-rewarded-zone-id>";
	
	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(this);
		// canDisplayAd is static and false by default, so only a missing ProVersion key enables
		// ads.
		if(!PlayerPrefs.HasKey("ProVersion"))
		{
		   canDisplayAd = true;
		}
	}
	
	void Start () 
	{
	    // The pref named pGems counts launches here: when it is absent this is the first launch,
	    // stored as 1; otherwise it is incremented and saved.
	    if(PlayerPrefs.HasKey("pGems"))
		{
		   launchCount = PlayerPrefs.GetInt("pGems");
		   launchCount++;
		   PlayerPrefs.SetInt("pGems", launchCount);
		}
		else
		{
		   launchCount = 1;
		   PlayerPrefs.SetInt("pGems", launchCount);
		}
		GoogleIAB.init( "<google-play-public-key>" );
        
        //Initialize AdColony
        InitializeAdColony();
 
        //Ad availability listener. Fires repeatedly as ads are refreshed.
        AdColony.Ads.OnRequestInterstitial += (ad_) => 
		{
            //If it's our pre-roll ad save it for future use.
            if (ad_.ZoneId == AdColonyVideoId)
			{
                // The latest ready ad for each zone replaces the stored one.
                Ad = ad_;
	        }
			if (ad_.ZoneId == AdColonyRewardedVideoId)
			{
				RewardedAd = ad_;
			}
        };
		
        //Ad state change listener. Fires repeatedly as ads are shown and closed.
        AdColony.Ads.OnOpened += (AdColony.InterstitialAd ad_) => 
		{
            //Request new ads once an ad has been shown.
			CacheAds();
	    };
        
		// Fires when a video has been watched all the way and cannot be undone.
		AdColony.Ads.OnRewardGranted += (zoneID, success, name, amount) => {
        if(success)
		{ 
			// The pref is written from gemCount+1 before the increment so both end one higher;
			// only labels active in the hierarchy are refreshed.
			PlayerPrefs.SetInt("GemTotal", CoinManager.instance.gemCount+1);
			CoinManager.instance.gemCount++;
			foreach(UILabel label in UIManager.instance.freeGemLabels)
			{
				if(label.gameObject.activeInHierarchy)
				    label.text = CoinManager.instance.gemCount.ToString();
			}
		}
        };
		
		//Listen for the back key being pressed to show the exit prompt.
		EtceteraAndroidManager.alertButtonClickedEvent +=Quit;
		
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
		{
			EtceteraAndroid.showAlert("Quit", "Are you sure you want to quit?", "Yes", "No");
	    }
	}
	
	private void Quit(string button)
	{
		// This must match the "Yes" label passed to showAlert in Update.
		if(button == "Yes")
		    Application.Quit();
	}
	
	public void CacheAds()
	{
		if (canDisplayAd)
		{
			// Launches 1 and 2 get the first ad unit, launch 3 onward the second; banners use the
			// same split.
			if(launchCount < 3)
			{
		       AdMobAndroid.requestInterstitial( "<admob-interstitial-unit-id-1>" );
			}
			else
			{
		       AdMobAndroid.requestInterstitial( "<admob-interstitial-unit-id-2>" );
			}
			
			AdOptions options = new AdOptions();
			options.ShowPrePopup = false;
			options.ShowPostPopup = true;
			AdColony.Ads.RequestInterstitialAd(AdColonyRewardedVideoId, options);
			AdColony.Ads.RequestInterstitialAd(AdColonyVideoId, null);
		}
	}
	
	public void DisableAllAds()
	{
		AdMobAndroid.destroyBanner();
		CoinManager.instance.coinPenalty = false;
		XPManager.instance.xpPenalty = false;
		canDisplayAd = false;
	}
	
	public void EnableBannerAds()
	{
		if (canDisplayAd)
		{
			if(launchCount < 3)
			{
		       AdMobAndroid.createBanner( "<admob-banner-unit-id-1>", AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
			}
			else
			{
		       AdMobAndroid.createBanner( "<admob-banner-unit-id-2>", AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
			}
		}
	}
	
	public void DisableBannerAds()
	{
		if (canDisplayAd)
		   AdMobAndroid.destroyBanner();
	}
	
	public void ShowInterstitial()
	{
		// The banner is removed first. AdMob is tried before the cached AdColony ad, and nothing
		// shows if neither is ready.
		DisableBannerAds();
		if (canDisplayAd)
		{
			if (AdMobAndroid.isInterstitialReady()) 
			{
				AdMobAndroid.displayInterstitial();
			}
			else if (Ad != null)
			{
				AdColony.Ads.ShowAd(Ad);	
			}
		}
	}
	
	private void InitializeAdColony() 
	{
        AppOptions options = new AppOptions();
        options.UserId = "foo";
        options.AdOrientation = AdOrientationType.AdColonyOrientationAll;
        //Multiple zones can be added, to support both interstitial type zones 
        //and video zones that can provide virtual currency rewards.
        string[] zoneIds = {AdColonyRewardedVideoId, AdColonyVideoId};
        AdColony.Ads.Configure("<adcolony-app-id>", //AdColony app ID 
                               options, 
                               zoneIds); //Zone ID(s) 

    }
	
	public void PlayRewardedVideoAd()
	{
		if(RewardedAd != null)
		{
			AdColony.Ads.ShowAd(RewardedAd);
		}
	}
}
