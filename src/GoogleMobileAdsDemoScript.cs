using UnityEngine;
using System;
using GoogleMobileAds.Api;

//This is Admob Script to handle banner,interstitial and rewardedVideo
//here G.D.P.R has also handled
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    /// <summary>
    /// Banner, interstitial and rewarded video objects; AdsManager creates and shows them through
    /// the public methods below.
    /// </summary>
    private BannerView bannerView;
    public InterstitialAd interstitial;
    public RewardBasedVideoAd rewardBasedVideo;
    private float deltaTime;



    /// <summary>
    /// AdsManager.Awake requests all three ads before this Start runs, since Awake of active
    /// objects precedes Start.
    /// </summary>
    public void Start()
    {
        //admob initializing,which is necessary to do always
        MobileAds.Initialize(ProductInfo.admobAppId);
    }//END OF START()

    public void Update()
    {

    }//END OF UPDATE()

    //creating adrequest always create admob ad request to show only personalize or nonpersonalize ads
    private AdRequest CreateAdRequest()
    {
        // The npa extra carries GDPR_Implementation.NPA as "0" or "1"; "1" asks AdMob for
        // non-personalized ads. The value is read on each request, so a changed choice applies
        // only to later loads.
        return new AdRequest.Builder()
        .AddExtra("npa", ""+GDPR_Implementation.NPA)
        .Build();
    }//END OF CreateAdRequest()

    //request and load banner ad
    public void RequestBanner()
    {
        string adUnitId = ProductInfo.bannerID;

        // Clean up banner ad before creating a new one.
        if (bannerView != null)
        {
            // The old banner is destroyed before the field is overwritten, so it is released
            // rather than left without a reference.
            bannerView.Destroy();
        }

        // Create a smart banner at the bottom of the screen.
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

        // Called when an ad request has successfully loaded.
        this.bannerView.OnAdLoaded += this.HandleAdLoaded;
        // Called when an ad request failed to load.
        this.bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        // Called when an ad is clicked.
        this.bannerView.OnAdOpening += this.HandleAdOpened;
        // Called when the user returned from the app after an ad click.
        this.bannerView.OnAdClosed += this.HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        this.bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;

        // Create an empty ad request.     
        AdRequest request = CreateAdRequest();
        //Now pass the CreteAdRequest to LoadAd method to load banner

        this.bannerView.LoadAd(request);
    }//END OF REQUESTBANNER()


    //request and load Interstitial
    public void RequestInterstitial()
    {

        string adUnitId = ProductInfo.interstitialID;

        // Clean up interstitial ad before creating a new one.
        if (interstitial != null)
        {
            // A new InterstitialAd is made for each load; the previous one is destroyed first.
            interstitial.Destroy();
        }



        // Create the interstitial.
        interstitial = new InterstitialAd(adUnitId);

        // Called when an ad request has successfully loaded.
        this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
        // Called when the ad is closed.
        this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

        // Create an empty ad request.     
        AdRequest request = CreateAdRequest();
        // Load the interstitial with the request.

        this.interstitial.LoadAd(request);

    }//END OF REQUESTINTERSTITIAL()

    public static string OutputMessage
    {
        set { outputMessage = value; }
    }

    static string outputMessage = string.Empty;


    //Request and load RewardedBased Video ad
    public void RequestRewardBasedVideo()
    {
        string adUnitId = ProductInfo.rewardedVideoID;//game have not inted to show video s
        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

        // Create an empty ad request.      
        AdRequest request = CreateAdRequest();
        // Unlike banner and interstitial, the ad unit id is passed with LoadAd instead of the
        // constructor.
        this.rewardBasedVideo.LoadAd(request, adUnitId);
    }//END OF REQUESTREWARDEDVIDEO()


    //shows the rewarded video if it has loaded
    public void ShowRewardedBasedVideo()
    {
        //when the rewarded video will load to watch
        if (this.rewardBasedVideo.IsLoaded())
        {
            // Does nothing when no video is loaded; the caller gets no signal.
            this.rewardBasedVideo.Show();
        }
    }//END OF SHOWREWARDEDVIDEO()


    //call this function to show interstitial ads
    public void ShowInterstitial()
    {
        //when interstital will load
        if (this.interstitial.IsLoaded())
        {
            // Shows only a loaded ad; reloading after a show is left to AdsManager.Update.
            this.interstitial.Show();
        }
        else
        {
            //if interstitial will not load means there is some problem either server side or client side
            print("Interstitial is not ready yet");
        }
    }//end of showInterstitial()

    //destroy the interstitial
    public void DestroyInterstitial()
    {
        // interstitial is null until RequestInterstitial has run.
        this.interstitial.Destroy();
    }//END OF DESTROYINTERSTITIAL()

    //call this to show banner
    public void ShowBanner()
    {
        // bannerView is null until RequestBanner has run; AdsManager.Awake calls it first.
        this.bannerView.Show();
    }//END OF SHOWBANNER()

    //Hide banner,but cannot destroy
    public void HideBanner()
    {
        this.bannerView.Hide();
    }//END OF HIDEBANNER()

    //destroying banner
    public void DestroyBanner()
    {
        this.bannerView.Destroy();
    }//END OF DESTROYBANNER()


    //after showing all ads everything has using all this events
    //these events are simple c# events concept we are using here

    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received");
    }//END OF HANDLEADLOADED()

    /// <summary>
    /// The ad callbacks below only log; no game state depends on them.
    /// </summary>
    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }//END OF HANDLEADFAILEDTOLOAD()

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }//END OF HANDLEADOPENED()

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }//END OF HANDLEADCLOSED()

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }//END OF HANDLEADLEFTAPPLICATION()

    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received");
    }//END OF HANDLEINTERSTITIALLOADED()

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: "
                            + args.Message);
    }//END OF HANDLEINTERSTITIALFAILEDTOLOAD()

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }//END OF HANDLEINTERSTITIALOPENED()

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
    }//END OF HANDLEINTERSTITIALCLOSED()

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }//END OF HANDLEINTERSTITIALLEFTAPPLICATION()

    #endregion

    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received");
    }//END OF HANDLEREWARDBASEDVIDEOLOADED()

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleRewardBasedVideoFailedToLoad event received with message: "
                            + args.Message);
    }//END OF HANDLEREWARDBASEDVIDEOFAILEDTOLOAD()

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoOpened event received");
    }//END OF HANDLEREWARDBASEDVIDEOOPENED()

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoStarted event received");
    }//END OF HANDLEREWARDBASEDVIDEOSTARTED()

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoClosed event received");
    }//END OF HANDLEREWARDBASEDVIDEOCLOSED()

    //HandleRewardBasedVideoRewarded is trigered when the ad is done on the user side and supposed to reward user for watching that ad
    //args.Type is to send the type of reward
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // The reward type and amount are only logged; nothing is granted here.
        string type = args.Type;
        double amount = args.Amount;
        print(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);
    }//END OF HANDLEREWARDBASEDVIDEOREWARDED()

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLeftApplication event received");
    }//END OF HANDLEREWARDBASEDVIDEOLEFTAPPLICATION()

    #endregion

}//END OF GOOGLE_ADMOB_SCRIPT
