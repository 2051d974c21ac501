/*
 * Runs whole host sessions against local files and checks what the scripts print, what they write
 * to the prefs file and the static state they leave. A country lookup file decides whether the
 * consent screen appears, and the stored answer sets the ads' npa flag on later starts. Other
 * countries and failed lookups go straight to the menu. Further tests press menu buttons for ad
 * settings, ads, quit and rate, language, sound and notifications, and the promotion tests feed a
 * generated list of store entries. A prefs key that was never written reads as -1 through
 * Session.Pref.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class JobTests
{
    /// <summary>
    /// A country lookup answer for Germany, written once and shared by the EU tests.
    /// </summary>
    static readonly string Germany = Session.Url("de.json", "{\"status\":\"success\",\"query\":\"127.0.0.1\",\"countryCode\":\"DE\"}");

    /// <summary>
    /// Counts literal occurrences; escaping keeps characters such as dots or brackets in the
    /// searched text from acting as regex syntax.
    /// </summary>
    static int Count(string text, string part)
    {
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    [Theory]
    [InlineData("yesPersonalizedAds", 0)]
    [InlineData("noPersonalizeAds", 1)]
    public void AnEuCountryAsksForConsentOnce(string answer, int npa)
    {
        // Empty prefs hold no earlier consent answer, so the lookup result decides what is shown.
        string prefs = Session.NewPrefs("");
        string shown = Session.Run(prefs, Germany, Session.Missing, "wait 1", "show", "press Consent privacyPolicy");
        Assert.Contains("ConsentUI", shown);
        Assert.Contains("Message \"Country Code: DE\"", shown);
        Assert.Contains("Open URL: http://privacy-host.example/privacyPolicy.html", shown);
        Assert.Equal(1, Session.Pref(prefs, "isEUCountry"));
        // This is still -1 because showing the consent screen stores the EU flag but no answer
        // yet.
        Assert.Equal(-1, Session.Pref(prefs, "consentCheck"));

        Host.Do("press Consent " + answer);
        // Personalised ads give NPA 0 and declining gives 1; the ads object exists once either
        // answer is pressed.
        Assert.Equal(npa, Session.Pref(prefs, "NPA"));
        Assert.NotNull(Session.Object("Ads"));

        // A second start with the same prefs file skips the screen and sends the stored flag with
        // the banner request.
        string again = Session.Run(prefs, Germany, Session.Missing, "wait 1", "show");
        Assert.DoesNotContain("ConsentUI", again);
        Assert.Contains("banner request ca-app-pub-0000000000000000/1111111111 npa=" + npa, again);
    }

    [Fact]
    public void AnotherCountryOrNoAnswerGoesToTheMenu()
    {
        string prefs = Session.NewPrefs("");
        string shown = Session.Run(prefs, Session.Url("us.json", "{\"countryCode\":\"US\",\"query\":\"\"}"), Session.Missing, "wait 1", "show");
        Assert.Contains("\nAds\n", shown);
        Assert.Equal(1, Session.Pref(prefs, "consentCheck"));
        // Outside the EU, consent is marked as checked without asking, and the EU flag is never
        // written.
        Assert.Equal(-1, Session.Pref(prefs, "isEUCountry"));

        string failed = Session.Url("fail.json", "{\"status\":\"fail\",\"message\":\"reserved range\",\"query\":\"127.0.0.1\"}");
        string printed = Session.Run(Session.NewPrefs(""), failed, Session.Missing, "wait 1");
        // This cuts the output at the first banner request. It also requires the menu to be
        // reached, since an IndexOf of -1 would make Substring throw.
        string beforeMenu = printed.Substring(0, printed.IndexOf("AdMob: banner request"));
        Assert.Equal(2, Count(beforeMenu, "noConnection"));
    }

    [Fact]
    public void AdSettingsOfferPersonalisationOnlyInTheEu()
    {
        // Default prefs carry no EU flag, so the button is absent.
        Assert.DoesNotContain("PersonalizedAdsButton", Session.Menu(Session.NewPrefs(), "show"));

        string prefs = Session.NewPrefs("consentCheck=1\nisEUCountry=1");
        string shown = Session.Menu(prefs, "show");
        Assert.Contains("PersonalizedAdsButton", shown);
        // The submenu stays hidden until its button is pressed. Choosing an answer stores it and
        // hides the submenu again.
        Assert.DoesNotContain("PersonalizedAdsMenu", shown);
        Host.Do("press Settings personalizedAdsButtonFun");
        Assert.True(Session.Object("PersonalizedAdsMenu").activeSelf);
        Host.Do("press Settings noPersonalizeAds");
        Assert.Equal(1, Session.Pref(prefs, "NPA"));
        Assert.False(Session.Object("PersonalizedAdsMenu").activeSelf);
    }

    [Fact]
    public void AdsShowTheBannerAndAnInterstitialAfterAVideo()
    {
        string printed = Session.Menu(Session.NewPrefs("consentCheck=1\nNPA=1"), "press Ads showNonSkipableVideoAdd ErrorText WatchVideoButton WatchVideo");
        Assert.Contains("AdMob: banner request ca-app-pub-0000000000000000/1111111111 npa=1", printed);
        Assert.Contains("AdMob: banner shown", printed);
        // Only the output after the finished rewarded video is searched, and within it a new
        // interstitial request must follow the interstitial being shown.
        string afterVideo = printed.Substring(printed.IndexOf("Unity Ads: rewardedVideo shown and finished"));
        Assert.Contains("AdMob: interstitial request", afterVideo.Substring(afterVideo.IndexOf("AdMob: interstitial shown")));
        Assert.False(AdsManager.instance.isAdmobRewardedVideoReady());
        // Forcing the flag and passing nulls checks only that the call returns without throwing.
        AdsManager.instance.rewardedVideoCheck = true;
        AdsManager.instance.showRewardedVideo(null, null, null);
    }

    [Fact]
    public void QuitAndRateButtons()
    {
        string printed = Session.Menu(Session.NewPrefs(), "press Ads rateButton");
        Assert.Contains("Open URL: " + ProductInfo.RateMeUrl, printed);
        Assert.False(Engine.quit);
        Session.Menu(Session.NewPrefs(), "press Ads yesButton");
        Assert.True(Engine.quit);
        // The quit flag is static, so it is reset for the tests that follow.
        Engine.quit = false;
    }

    [Fact]
    public void TheLanguageSwitchesAllTextsAndIsRemembered()
    {
        string prefs = Session.NewPrefs();
        string shown = Session.Menu(prefs, "press Language changeLanguage", "show");
        Assert.Contains("PlayText \"Oyna\"", shown);
        Assert.Contains("QuitText \"Çıkış\"", shown);
        Assert.Contains("TurkishLabel", shown);
        Assert.DoesNotContain("EnglishLabel", shown);

        // A fresh start with the same prefs still shows the switched texts, so the language choice
        // is kept in prefs.
        Assert.Contains("PlayText \"Oyna\"", Session.Menu(prefs, "show"));
    }

    [Fact]
    public void SoundTurnsOffBothSourcesAndStaysOff()
    {
        string prefs = Session.NewPrefs();
        string printed = Session.Menu(prefs, "press Sound soundOnOffButton", "show", "press Language changeLanguage");
        // There is one click sound: the press that turns sound off plays it, and the later
        // language press plays none.
        Assert.Equal(1, Count(printed, "Sounds plays ButtonClick"));
        Assert.Contains("\nSoundOff\n", printed);
        Assert.Contains("\nGameSoundOff\n", printed);
        Assert.DoesNotContain("\nSoundOn\n", printed);
        Assert.Equal(0, Session.Pref(prefs, "SOUND"));

        // A new start reads SOUND 0 from prefs, so a card click plays no swap sound.
        string again = Session.Menu(prefs, "show", "click P0Card0");
        Assert.Contains("\nSoundOff\n", again);
        Assert.DoesNotContain("plays CardSwap", again);
    }

    [Fact]
    public void NotificationsAreScheduledOnTheFirstStartOnly()
    {
        string prefs = Session.NewPrefs();
        string printed = Session.Menu(prefs);
        Assert.Equal(10, Count(printed, "Notification scheduled"));
        // Id 11 is one of the ten and is due in one day; the delay is printed in TimeSpan's
        // d.hh:mm:ss form.
        Assert.Contains("Notification scheduled: 11 \"Pisti Card Game\" \"TADAAAAA\" in 1.00:00:00", printed);
        // A second start with the same prefs schedules nothing.
        Assert.Equal(0, Count(Session.Menu(prefs), "Notification scheduled"));
    }

    // Entries of the promotion list; the restricted one is this game's own.
    static string List(int others, string image, bool own)
    {
        // For List(2, img, true) this gives ID:1 with URL store/1 and IMAGE_ID game1, then ID:2
        // with game2, then the own entry ID:0 with URL store/0. Every entry points at the same
        // image link.
        return string.Concat(Enumerable.Range(1, others).Select(i => "ID:" + i + "|URL:store/" + i + "|LINK:" + image + "|IMAGE_ID:game" + i + ";\n"))
            + (own ? "ID:0|URL:store/0|LINK:" + image + "|IMAGE_ID:pisti;\n" : "");
    }

    // Each start publishes its own list, whatever an earlier start left.
    [Theory]
    [InlineData(9, 6, true)]
    [InlineData(3, 3, true)]
    [InlineData(3, 3, false)]
    public void PromotionPicksUpToSixOtherGamesInSlotOrder(int others, int picked, bool own)
    {
        // The image file is not a real PNG, and the run must still print no exception.
        string image = Session.Url("image.png", "not a png");
        string printed = Session.Run(Session.NewPrefs(), Session.Missing, Session.Url("list.txt", List(others, image, own)), "wait 1");
        Assert.DoesNotContain("Exception", printed);
        // Nine other games are cut to six and three stay three. The own entry never appears,
        // whether or not it is listed.
        Assert.Equal(picked, TelraVexAdvertisementPlugin.playStoreURL.Count);
        Assert.DoesNotContain("store/0", TelraVexAdvertisementPlugin.playStoreURL);
        Assert.Equal(picked, TelraVexAdvertisementPlugin.playStoreURL.Distinct().Count());
        // Preloaded images are named by slot, from 0 up to picked minus one, in order.
        Assert.Equal(Enumerable.Range(0, picked).Select(i => i.ToString()), TelraVexAdvertisementPlugin.preLoadedImages.Take(picked).Select(s => s.name));
        Assert.True(TelraVexAdvertisementBanner.proceedingCheck);
    }
}
