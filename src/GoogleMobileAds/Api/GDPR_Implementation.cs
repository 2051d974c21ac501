using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

//Main Script to initialize GDPR, checks the country of the user and shows the consent UI for european countries

public class GDPR_Implementation : MonoBehaviour
{
    //public to access by othre scripts like GoogleMobileAdsDemoScript and AdsManager
   public static int NPA=0;
    
    //this string is load the personalized or not
    private const string NPAKey = "NPA";

    //consentCheck is secure the value to not load GDPR UI again and again
    int consentCheck = 0;
    /// <summary>
    /// Same key as GDPR_Settings; any nonzero stored value skips the lookup and loads the scene at
    /// build index 1.
    /// </summary>
    private const string consentCheckKey = "consentCheck";

   

    //counts the failed requests, after the second failure the menu scene is loaded without the GDPR UI
    int networkCount = 0;

    //to check if it is eurocountry or not,if it is then update isEUCountry to 1 and save it in isEUCountryKey
    int isEUCountry = 0;
    private const string isEUCountryKey = "isEUCountry";

    public GameObject loadingUI;
    public GameObject consentUI;

    private string[] items;
    public string webSiteURL = "http://ip-api.com/json";//to send query and get the data in json format

    public Text message;

    public string privacyPolicyUrl = ProductInfo.privacyPolicyUrl;
    string countryName=string.Empty;
    /// <summary>
    /// Matched exactly and case-sensitively against the two-letter code parsed from the response.
    /// </summary>
    string[] countriesList = new string[] {"BE", "EL", "LT", "PT", "BG", "ES", "LU", "RO", "CZ","FR","HU","SI","DK","HR","MT","SK","DE","IT","NL","FI","EE","CY","AT","SE","IE","LV","PL","UK","CH","NO","IS","LI","GB","GR"};


    void Awake()
    {
        //keeping the screen awake
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
       
        //get the value of NPA key from playerPref and place it in NPA variable for back up
        NPA = PlayerPrefs.GetInt(NPAKey, 0);

        //get the consentCheckKey ,if not value is allocated by default set it to 0
        consentCheck = PlayerPrefs.GetInt(consentCheckKey, 0);

        //get the value of isEUCountry,if not value is allocated by default set to 0
        isEUCountry = PlayerPrefs.GetInt(isEUCountryKey, 0);


        //if the country was already checked no need to check it again
        if (consentCheck != 0)
        {
          
            //directly go for MenuScene
            SceneManager.LoadScene(1);
           
        }
        else
        {
            //but if the country is not already checked then call the enumerator
            StartCoroutine(fetchUserCountry());
        }
        


    }//END OF AWAKE()

    
    
    IEnumerator fetchUserCountry()
    {


        using WWW countryData = new WWW(webSiteURL); //passing the query as WWW Type, this class will return data to us    

        yield return countryData;//countryData has returend the output of the service which is in json format
        

            // A response without this key counts as a failed request and goes to the retry path.
            if (countryData.text.Contains("\"countryCode\":"))
        {

            string currentText = countryData.text;//this data is recived in json format


            // Each comma item holds one field. For "countryCode":"DE" the value after the key is
            // "DE" with quotes, which the Remove calls strip to DE; as the last field the item
            // ends in }, which TrimEnd removes first.
            items = currentText.Split(','); //spliting the current text by comma ','

            
            Debug.Log("going with old method");

            if (currentText != String.Empty)
            {
              
                //all these to get the value of country code like "countryCode":"US"
                for (int i = 0; i < items.Length; i++)
                {
                    if (items[i].Contains("\"countryCode\":"))
                    {
                        countryName = getRequiredDataString(items[i], "\"countryCode\":").TrimEnd('}');//the last field ends the json
                        countryName = countryName.Remove(0, 1);//removing the first character of the string
                        countryName = countryName.Remove(countryName.Length - 1);//removing last position value
                        message.text = "Country Code: " + countryName;
                        //if countryName to be found in countryList then give the GDPR consent to show
                        if (checkEUCountries(countryName) == true)
                        {
                            loadingUI.SetActive(false);
                            consentUI.SetActive(true);//show consent page

                            // Held in memory only; it is saved when the user answers in
                            // yesPersonalizedAds or noPersonalizeAds, so closing the app at the
                            // consent UI repeats the lookup next launch.
                            consentCheck = 1;//saved once the user answers, to not to check every time
                            isEUCountry = 1;//set to 1 as is found eurocounty
                            // Saved now so GDPR_Settings shows the personalize button even before
                            // the user answers.
                            PlayerPrefs.SetInt(isEUCountryKey, isEUCountry);//save to key
                            Debug.Log(countryName);
                        }
                        else
                        {
                            //if users has found non-european country target transfer to next scene without any GDPR UI
                            SceneManager.LoadScene(1);
                            // LoadScene takes effect at the end of the frame, so these lines still
                            // run and the flag is saved.
                            consentCheck = 1;//but store the vlaue of check
                            PlayerPrefs.SetInt(consentCheckKey, consentCheck);//store the data but is not eurocounty 
                            Debug.Log(countryName);
                        }
                    }//END OF GETTING COUNTRYCODE
                }
            }//END OF GW TTING DETAILS
        }//END OF CHACKING DATA
        else
        {
            
            networkCount = networkCount + 1;
            
          
            Debug.Log("noConnection,waiting for connection");//but sometimes internet connect getting failed

            // First failure retries after 0.2 seconds; the second loads the menu without saving
            // consentCheck, so the lookup runs again next launch.
            if (networkCount < 2)
            {
               
                StartCoroutine(waitForSomeTime());//make the loop again for one again
            }
            else
            {
                SceneManager.LoadScene(1);//if it does not work for second time, go to MenuScene without the GDPR UI
            }
        }
      
    }//END OF FETCHUSERCOUNTRY()

    //waiting for some time before requesting again
    IEnumerator waitForSomeTime()
    {
        yield return new WaitForSeconds(0.2f);
        Debug.Log("req again text data");
        StartCoroutine(fetchUserCountry());
    }//END OF WAITFORSOMETIME()

    //returning the value that follows the key in data
    private string getRequiredDataString(string data, string key)
    {
        // Callers pass only items containing key, so IndexOf is not -1 here. Anything from the
        // next ':' on is cut off.
        string datas = data.Substring(data.IndexOf(key) + key.Length);
        if (datas.Contains(":"))
        {
            datas = datas.Remove(datas.IndexOf(":"));
        }
        return datas;

    }//END OF GETREQURIEDSTRING()

   


    //check the country code against the european countries list
    private bool checkEUCountries(string countryCode)
    {
        // Keeps looping after a match; the result is the same either way.
        bool found = false;
        foreach (string i in countriesList)
        {
            if (i == countryCode)
            {
                found = true;
            }
        }
        return found;
    }//END OF CHACKEURCOUNTY()

     //call when user press on yes button to give personalize ads
    public void yesPersonalizedAds()
    {

        //set NPA to 0, and save on playerpref and load menu scene
        NPA = 0;
        PlayerPrefs.SetInt(NPAKey, NPA);
        // consentCheck is 1 here, because the consent UI is only shown from the branch that sets
        // it.
        PlayerPrefs.SetInt(consentCheckKey, consentCheck);//save to key
        SceneManager.LoadScene(1);

    }//END OF YESPERSONALIZED()

    //call when user press on no button to not give personalize ads
    public void noPersonalizeAds()
    {
        //set NPA to 1, and save on playerpref and load menu scene
        NPA = 1;
        PlayerPrefs.SetInt(NPAKey, NPA);
        PlayerPrefs.SetInt(consentCheckKey, consentCheck);//save to key
        SceneManager.LoadScene(1);
    }//END OF NOPERSONALIZED()


    //opening the privacy policy in the browser
    public void privacyPolicy()
    {
        Application.OpenURL(privacyPolicyUrl);
    }//END OF PRIVACYPOLICY()
}//END OF GDPR_IMPLEMENTAION


#region AdFailedToLoadEventArgs class
namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
#endregion
