using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

//high level script to create AdsManager while initalizing our game ads
public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Must sit on the same GameObject as this script, because Awake reads it with GetComponent and
    /// every ad call goes through it.
    /// </summary>
    GoogleMobileAdsDemoScript adsScript;
    public bool interStitialCheck = false;
    public bool rewardedVideoCheck = false;
    bool interstitialRequestCheck = false;
    bool rewardedVideoRequestCheck = false;
    /// <summary>
    /// True means the banner is hidden. showBanner and hideBanner flip it, so repeated calls in the
    /// same state do nothing.
    /// </summary>
    bool bannerPending = true;
    bool interstitialPending=false;
    bool quitActive = false;
    public static AdsManager instance;


    void Awake()
    {
        //creating instance
        instance = this;
        //grabbing the AdMob script attached with AdsManager Gameobject
        adsScript = GetComponent<GoogleMobileAdsDemoScript>();
        //initalizing all ads
        adsScript.RequestBanner();
        // The banner is requested and hidden at once, leaving bannerPending true so the showBanner
        // call in Start actually shows it.
        adsScript.HideBanner();
        adsScript.RequestInterstitial();
        adsScript.RequestRewardBasedVideo();
        Advertisement.Initialize(ProductInfo.unityAdsId, true);//initializing unityAds

    }//END OF AWAKE()

    void Start()
    {
        // WaitForSeconds runs on scaled time, so the delays in this class never finish while
        // Time.timeScale is 0.
        Time.timeScale = 1;
        showBanner();
    }//END OF START()

    //this method calls to show banner
    public void showBanner()
    {
        if (bannerPending)
        {
            adsScript.ShowBanner();
            bannerPending = false;
        }
    }//END OF SHOWBANNER()

    //hide banner method
    public void hideBanner()
    {
        if (!bannerPending)
        {
            adsScript.HideBanner();
            bannerPending = true;
        }
    }//END OF HIDEBANNER()

    //showing intersitial from admob method
    public void showInterstitial()
    {
        // One-shot gate: callers set interStitialCheck true, this clears it and raises
        // interstitialRequestCheck so Update loads a replacement.
        if (interStitialCheck)
        {
            adsScript.ShowInterstitial();
            interstitialRequestCheck = true;
            interStitialCheck = false;
        }
    }//END OF SHOWINTERSTITIAL()

    //showing rewarded video
    public void showRewardedVideo(GameObject errorText,GameObject watchVideoButton,GameObject watchVideoGameObject)
    {
        // Same one-shot gate as showInterstitial; rewardedVideoCheck must be set true again before
        // another show.
        if (rewardedVideoCheck)
        {
            adsScript.ShowRewardedBasedVideo();
            rewardedVideoRequestCheck = true;
            rewardedVideoCheck = false;
        }

    }//END OF SHOWREWARDEDVIDEO()

    void Update()
    {
        //requesting a new interstitial once the shown one is no longer loaded
        if (!interStitialCheck && !adsScript.interstitial.IsLoaded() && interstitialRequestCheck)
        {
            adsScript.RequestInterstitial();
            interstitialRequestCheck = false;
        }

    }//END OF UPDATE()

    //to check, if the det have admob rewarded video available
    public bool isAdmobRewardedVideoReady()
    {
        return adsScript.rewardBasedVideo.IsLoaded();
    }//END OF ISADMOBREWARDEDVIDEOREADY()

    public bool isInterstitialPending()
    {
        return interstitialPending;
    }

    public void setInterstitialPending(bool state)
    {
        interstitialPending = state;
    }

    //to destroy all pending ads
    void OnDestroy()
    {
        // Only banner and interstitial are destroyed here; the rewarded video is the shared
        // RewardBasedVideoAd.Instance.
        adsScript.DestroyBanner();
        adsScript.DestroyInterstitial();
    }//END OF ONDESTROY()

    //when user press yes buttom for quit dialog,quitting the app
    public void yesButton()
    {
        Application.Quit();
    }//END OF YESBUTTON()

    //when user press no buttom for quit dialog
    public void noButton()
    {

    }//END OF NOBUTTON()

    //when user clicked rate button
    public void rateButton()
    {
        Application.OpenURL(ProductInfo.RateMeUrl);
    }//END OF RATEBUTTON()


    //to check if unity ad is ready
    public bool isAdverReady()
    {
        if (Advertisement.IsReady())
        {
            return true;
        }
        return false;
    }//END OF ISADVICEREADY()

    //showing non skipable video ad by Unity ads
    public void showNonSkipableVideoAdd(GameObject errorText, GameObject watchVideoButton, GameObject watchVideoGameObject)
    {
        
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // HandleAdResult runs when the video ends, not when Show returns.
            Advertisement.Show("rewardedVideo", new ShowOptions()
            {
                resultCallback = HandleAdResult
            });
        }
        else
        {
            // When no video is ready, the button is hidden and the error shown until
            // waitForSomeSecond swaps them back.
            watchVideoButton.SetActive(false);
            errorText.SetActive(true);
            StartCoroutine(waitForSomeSecond(errorText, watchVideoButton, watchVideoGameObject));
        }
    }//END OF SHOWNONSKIPABLE()

    //hiding the error text and showing the button again after two seconds
    IEnumerator waitForSomeSecond(GameObject errorText, GameObject watchVideoButton, GameObject watchVideoGameObject)
    {
        
        yield return new WaitForSeconds(2f);
        errorText.SetActive(false);
        watchVideoButton.SetActive(true);
    }//END OF WAITFORSOMESECOND()

    //show Unity skipable video Ad
    public void showSkipableVideoAdd()
    {
        
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            // Falls back to an AdMob interstitial, opening the one-shot gate first so
            // showInterstitial acts.
            interStitialCheck = true;
            showInterstitial();
        }
    }//END OF SHOWSKIPABLEVIDEOAD()

    //shows an interstitial when the Unity video has finished or was skipped
    void HandleAdResult(ShowResult result)
    {
        // Finished and Skipped both lead to an interstitial; Failed shows nothing more.
        switch (result)
        {
            case ShowResult.Finished:
                interStitialCheck = true;
                showInterstitial();
                break;
            case ShowResult.Skipped:
                interStitialCheck = true;
                showInterstitial();
                break;
            case ShowResult.Failed:
                break;
        }
    }//END OF HANDLEADRESULT()
}//END OF ADS_MANAGER
