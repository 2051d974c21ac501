using UnityEngine;

/// <summary>
/// Settings-screen counterpart of GDPR_Implementation, using the same PlayerPrefs keys so both read
/// and write one stored choice.
/// </summary>
public class GDPR_Settings : MonoBehaviour
{
    //NPA is using to secure the value of NPA and to access by other Scripts
    public static int NPA = 0;
    private const string NPAKey = "NPA";
    int consentCheck = 0;
    private const string consentCheckKey = "consentCheck";
    //isEUCountry to check whether is it european country or not, the personalize button is only shown for european countries

    int isEUCountry = 0;
    private const string isEUCountryKey = "isEUCountry";

    public GameObject personalizedAdsButton;
    public GameObject personalizedAdsMenu;
    public string privacyPolicyUrl = ProductInfo.privacyPolicyUrl;


    void Awake()
    {
        //loading the saved values, the personalize button is shown only for european countries
        NPA = PlayerPrefs.GetInt(NPAKey, 0);
        consentCheck = PlayerPrefs.GetInt(consentCheckKey, 0);
        isEUCountry = PlayerPrefs.GetInt(isEUCountryKey, 0);

        // isEUCountry is only saved as 1 by GDPR_Implementation when the lookup matched its list;
        // the default 0 keeps the button hidden.
        if ( isEUCountry != 0)
        {
            personalizedAdsButton.SetActive(true);
            personalizedAdsMenu.SetActive(false);
        }
        else
        {
            personalizedAdsButton.SetActive(false);
            personalizedAdsMenu.SetActive(false);
        }

        
        

    }//END OF AWAKE()

    void Update()
    {
       
    }//END OF UPDATE()

    public void personalizedAdsButtonFun()
    {
        //showing personalize UI when user click on personalize button
        personalizedAdsMenu.SetActive(true);
      
    }//END OF personalizedAdsButtonFun()

    //called when user click on yes from personalize UI
    public void yesPersonalizedAds()
    {

        //NPA = 0 ads will shown for personalized manner
        GDPR_Implementation.NPA = 0;
        // Writes GDPR_Implementation.NPA, the value CreateAdRequest sends, so only ads requested
        // after this use the new choice.
        PlayerPrefs.SetInt(NPAKey, GDPR_Implementation.NPA);
        // A nonzero consentCheck makes GDPR_Implementation skip the country lookup on later
        // launches.
        PlayerPrefs.SetInt(consentCheckKey, 1);
        personalizedAdsMenu.SetActive(false);
       

    }//END OF yesPersonalizedAds()

    //called when user click on no from personalize UI
    public void noPersonalizeAds()
    {
        //NPA = 1 ads will shown for non-personalized manner
        GDPR_Implementation.NPA = 1;
        PlayerPrefs.SetInt(NPAKey, GDPR_Implementation.NPA);
        PlayerPrefs.SetInt(consentCheckKey, 1);
        personalizedAdsMenu.SetActive(false);
        

    }//END OF noPersonalizeAds()

    //opening privacy pilicy through web browser in this functoin
    public void privacyPolicy()
    {
        Application.OpenURL(privacyPolicyUrl);
    }//END OF privacyPolicy()

}//END OF GDPR_Setting
