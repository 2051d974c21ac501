using UnityEngine;

/// <summary>
/// Holds only static values read by the ad, GDPR and notification scripts. RateMeUrl is built from
/// BundleIdentifier, so changing the identifier changes the rating link.
/// </summary>
public class ProductInfo : MonoBehaviour
{
   
    //developer can check,this property only for gameName
    public static string gameName = "Pisti Card Game";
    //this property check since when game version to be released
    public const string BundleVersion = "0.2";
    //this check the versionnumber in android project
    public const string BundleVersionCode = "2";


    //this is app id of admob given by admob during app registatino
    public const string admobAppId = "ca-app-pub-0000000000000000~0000000000";
    //this is banner id given by admob during banner registration
    public const string bannerID = "ca-app-pub-0000000000000000/1111111111";
    //this is interstitial id given by admob during interstitial registration
    public const string interstitialID = "ca-app-pub-0000000000000000/2222222222";
    //this is rewardVideo id given by admob during rewardVideo registration
    public const string rewardedVideoID = "";
    //this is nativeExpress id given by admob during nativeExpress registration
    public const string nativeExpressID = "";
    //this is unityAds id given by unityAds
    public const string unityAdsId = "0000000";


    //this is bundle identifier generaly used in android setting, using here to direct link of game
    public const string BundleIdentifier = "com.FendeVia.OfflinePistiCardGame";
    //this is direct link to rate to appstore using bundleIdentifier
    public const string RateMeUrl = "https://play.google.com/store/apps/details?id=" + BundleIdentifier;
    //this is redirect link to more games on appstore
    public const string MoreGamesUrl = "https://play.google.com/store/apps/developer?id=Sample+Developer&c=apps";

    //this is used for GDPR purpose to show the privacy policy of your game

    public const string privacyPolicyUrl = "http://privacy-host.example/privacyPolicy.html";


    public const string shareGameText = "";
    public const string rateGameText = "";

    public const string spinUnlockedText = "F";
    public const string themeUnlockedText = "";


    /// <summary>
    /// Holds one empty entry, so its Length is 1, not 0.
    /// </summary>
    public static string[] tutorialText = new string[] { string.Empty };
  
}//End OF PRODUCT_INFO
