/*
 * Switches UI text between English and Turkish. A static flag (1 for English, 0 for Turkish) is
 * read from PlayerPrefs in Awake and changed by the button handlers, which save it at once.
 * updateLanguages then swaps the two language button labels and rewrites every listed Text.
 */
using UnityEngine;
using UnityEngine.UI;
public class LanguageManager : MonoBehaviour
{
    [System.Serializable]
    public class TranslatedText 
    {
        public Text textGameObject;
        public string engText;
        public string turkishText;
    }

    /// <summary>
    /// Index 0 is shown while English is active and index 1 otherwise, so the array needs at least
    /// two entries.
    /// </summary>
    public GameObject[] languageButtonTexts;
    public TranslatedText[] classObject;

    /// <summary>
    /// Static, so other scripts can read the current language; any value other than 1 counts as
    /// Turkish.
    /// </summary>
    public static int currenLanguageEnglish = 1;
    public static string languageKey = "LANGUAGE_KEY";

    void Awake()
    {
        // Defaults to 1 (English) when no choice has been stored yet.
        currenLanguageEnglish = PlayerPrefs.GetInt(languageKey,1);
        updateLanguages();
    }

    public void changeLanguage()
    {
        TraverseScreenScript.traverScreen.playButtonClickSoundClip();
        if (currenLanguageEnglish == 1)
        {
            currenLanguageEnglish = 0;
            PlayerPrefs.SetInt(languageKey, currenLanguageEnglish);
            PlayerPrefs.Save();
            updateLanguages();
        }
        else
        {
            currenLanguageEnglish = 1;
            PlayerPrefs.SetInt(languageKey, currenLanguageEnglish);
            PlayerPrefs.Save();
            updateLanguages();
        }
    }

    void updateLanguages()
    {
        if (currenLanguageEnglish == 1)
        {
            languageButtonTexts[0].SetActive(true);
            languageButtonTexts[1].SetActive(false);

            foreach (TranslatedText textClass in classObject)
            {
                textClass.textGameObject.text = textClass.engText;
            }

        }
        else
        {
            languageButtonTexts[0].SetActive(false);
            languageButtonTexts[1].SetActive(true);

            foreach (TranslatedText textClass in classObject)
            {
                textClass.textGameObject.text = textClass.turkishText;
            }

        }

    }


    public void selectEngLang()
    {
        TraverseScreenScript.traverScreen.playButtonClickSoundClip();
        currenLanguageEnglish = 1;
        PlayerPrefs.SetInt(languageKey, currenLanguageEnglish);
        PlayerPrefs.Save();
        updateLanguages();
    }

    public void selectTurkishLang()
    {
        TraverseScreenScript.traverScreen.playButtonClickSoundClip();
        currenLanguageEnglish = 0;
        PlayerPrefs.SetInt(languageKey, currenLanguageEnglish);
        PlayerPrefs.Save();
        updateLanguages();
    }
    void Update()
    {
        
    }
}
