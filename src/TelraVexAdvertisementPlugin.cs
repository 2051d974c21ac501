/*
 * Fetches a semicolon-separated list of ad entries from webSiteURL and keeps those whose IMAGE_ID
 * differs from gameIDRestriction. It then downloads one image per kept entry as a Sprite named
 * after its index. With eight or more items six entries are picked at random; with fewer, every
 * kept entry is used. Update starts the downloads, places each finished sprite into
 * sortedSpriteImages by name and, once every slot is filled, copies them into the static
 * preLoadedImages and sets TelraVexAdvertisementBanner.proceedingCheck. playStoreURL holds each
 * chosen entry's store link in the same order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TelraVexAdvertisementPlugin : MonoBehaviour
{
    public string webSiteURL = @"http://ads.example/values.php";
    public static List<string> playStoreURL = new List<string>();

    /// <summary>
    /// Set once the image downloads have been started, so Update starts them only once.
    /// </summary>
    private bool imageRequestCheck = false;
    /// <summary>
    /// True while sortedSpriteImages still waits to be filled; Update clears it after the copy into
    /// preLoadedImages.
    /// </summary>
    private bool arrayFillCheck = false;
    /// <summary>
    /// Starts at 1 and counts filled slots, so it passes the slot count only when every slot holds
    /// a sprite.
    /// </summary>
    private int counterCheck = 1;

    private List<string> gameID = new List<string>();
    private List<string> imageURL = new List<string>();
    private List<string> imageID = new List<string>();

    public string gameIDRestriction;
    /// <summary>
    /// Raw pieces of the downloaded text split on ';'; both parsing loops skip the last piece.
    /// </summary>
    private string[] items;
    public static List<Sprite> preLoadedImages = new List<Sprite>();
    /// <summary>
    /// Indexed by download order: a sprite named "2" goes to slot 2, so slot i matches imageURL[i]
    /// and playStoreURL[i].
    /// </summary>
    private Sprite[] sortedSpriteImages;

    private void Awake()
    {
        //the lists are static: start them again for this instance's load
        playStoreURL.Clear();
        preLoadedImages.Clear();
        // Cleared so the banner waits until this load has refilled the lists.
        TelraVexAdvertisementBanner.proceedingCheck = false;
        StartCoroutine(loadTextFromSite());
    }

    void Update()
    {
        //check if array is filled proper
        if (arrayFillCheck)
        {
            counterCheck = 1;
            // Sorting runs after this check in Update, so sprites sorted in one frame are copied
            // on the next frame.
            foreach (Sprite item in sortedSpriteImages)
            {
                if (item != null)
                {
                    counterCheck = counterCheck + 1;
                    if (counterCheck > sortedSpriteImages.Length)
                    {
                        for (int x = 0; x < sortedSpriteImages.Length; x++)
                        {
                            // Overwrites the unsorted list in place, so afterwards
                            // preLoadedImages[i] is the image for playStoreURL[i].
                            preLoadedImages[x] = sortedSpriteImages[x];
                            if (x == sortedSpriteImages.Length - 1)
                            {
                                arrayFillCheck = false;
                                TelraVexAdvertisementBanner.proceedingCheck = true;
                                Debug.Log("proceeding successfull");
                                Debug.Log(sortedSpriteImages.Length);
                            }
                        }
                    }
                }

            }
        }

        //once text is received, request images one by one
        if (!imageRequestCheck)
        {
            // imageID is filled only after the text has been parsed, so this waits for
            // loadTextFromSite.
            if (imageID.Count > 0)
            {
                imageRequestCheck = true;
                for (int x = 0; x < imageID.Count; x++)
                {
                    // The index x becomes the sprite name, which lets the sorting step restore the
                    // order whatever order the downloads finish in.
                    StartCoroutine(loadImagesData(imageURL[x], x));
                }
            }
        }

        //check if any sprite gets prepared, add to sprite list
        if (preLoadedImages.Count > 0)
        {
            Debug.Log("still doing");
            // Runs every frame while any sprite exists, matching each sprite name against indices
            // 0 to items.Length - 1.
            for (int i = 0; i < items.Length; i++)
            {
                for (int j = 0; j < preLoadedImages.Count; j++)
                {
                    if (preLoadedImages[j].name == i.ToString())
                    {
                        sortedSpriteImages[i] = preLoadedImages[j];
                    }
                }
            }
        }
    }

    //load request url from website first
    IEnumerator loadTextFromSite()
    {
        using WWW textData = new WWW(webSiteURL);

        yield return textData;
        // An empty reply counts as no connection and is retried after 0.2 seconds through
        // waitForSomeTime.
        if (textData.text != string.Empty)
        {
            string txtsFromSite = textData.text;


            items = txtsFromSite.Split(';');
                  
            // Eight or more pieces take the random six-entry path; fewer pieces keep every entry.
            if (items.Length >= 8)
            {
                Debug.Log("going with new method");
                if (txtsFromSite != string.Empty)
                {

                    Debug.Log("i m inside");
                    //create arrays
                    List<string> gameIDData = new List<string>();
                    List<string> gameURLData = new List<string>();
                    List<string> gameImageLinkData = new List<string>();
                    List<string> gameImageIDData = new List<string>();
                    List<int> indexData = new List<int>();

                    //pass the each line in a variable
                    for (int n = 0; n < items.Length - 1; n++)
                    {
                        //get game id position
                        if (getRequiredDataString(items[n], "IMAGE_ID:") != gameIDRestriction)
                        {
                            string gameIDValue = getRequiredDataString(items[n], "ID:");
                            string gameURLValue = getRequiredDataString(items[n], "URL:");
                            string gameImageLink = getRequiredDataString(items[n], "LINK:");
                            string gameImageIDValue = getRequiredDataString(items[n], "IMAGE_ID:");

                            //add to list
                            gameIDData.Add(gameIDValue);
                            gameURLData.Add(gameURLValue);
                            gameImageLinkData.Add(gameImageLink);
                            gameImageIDData.Add(gameImageIDValue);
                        }

                    }
                    Debug.Log("going with new method,data loaded");
                    if (gameIDData.Count > 0)
                    {
                        Debug.Log("going with new method, going for randomization");
                        // Draws six indices into the kept entries and retries a repeat. After more
                        // than 40 retries a value that is still a repeat is accepted, so with
                        // fewer than six entries some indices repeat.
                        for (int n = 0; n < 6; n++)
                        {
                            //generate array for random txt positioning
                            int value = 0;
                            int minValue = 0;
                            int arrayCountTemp = gameIDData.Count;

                            value = Random.Range(minValue, arrayCountTemp);
                            if (indexData.Count == 0)
                            {
                                Debug.Log("i m in if,adding index");
                                indexData.Add(value);
                            }
                            else
                            {
                                if (indexData.Contains(value) && value <= arrayCountTemp - 1)
                                {
                                    int counterTemp = 0;
                                    while (indexData.Contains(value))
                                    {
                                        Debug.Log("i have: " + value + "i m in else if,randomizing again");
                                        value = Random.Range(minValue, arrayCountTemp);
                                        counterTemp = counterTemp + 1;
                                        if (counterTemp > 40)
                                        {
                                            if (indexData.Contains(value))
                                            {
                                                Debug.Log("cant find diff no, going with: " + value);
                                                break;
                                            }
                                        }
                                    }

                                    Debug.Log("i have: " + value + "adding to list");
                                    indexData.Add(value);
                                }
                                else
                                {
                                    Debug.Log("i m in else,adding index");
                                    indexData.Add(value);
                                }
                            }

                        }



                        // Six slots to match the six chosen entries; arrayFillCheck now lets
                        // Update watch for them to fill.
                        sortedSpriteImages = new Sprite[6];
                        arrayFillCheck = true;
                        for (int n = 0; n < 6; n++)
                        {
                            // The four lists are filled in the same order, so index n refers to
                            // one entry across gameID, playStoreURL, imageURL and imageID.
                            gameID.Add(gameIDData[indexData[n]]);
                            playStoreURL.Add(gameURLData[indexData[n]]);
                            imageURL.Add(gameImageLinkData[indexData[n]]);
                            imageID.Add(gameImageIDData[indexData[n]]);
                            Debug.Log(indexData[n]);
                        }
                    }
                }
            }
            else
            {
                Debug.Log("going with old method");
                if (txtsFromSite != string.Empty)
                {
                    arrayFillCheck = true;

                    for (int n = 0; n < items.Length - 1; n++)
                    {
                        //get game id position
                        if (getRequiredDataString(items[n], "IMAGE_ID:") != gameIDRestriction)
                        {
                            string gameIDValue = getRequiredDataString(items[n], "ID:");
                            string gameURLValue = getRequiredDataString(items[n], "URL:");
                            string gameImageLink = getRequiredDataString(items[n], "LINK:");
                            string gameImageIDValue = getRequiredDataString(items[n], "IMAGE_ID:");

                            //add to list
                            gameID.Add(gameIDValue);
                            playStoreURL.Add(gameURLValue);
                            imageURL.Add(gameImageLink);
                            imageID.Add(gameImageIDValue);

                        }

                    }
                    // One slot for each entry kept.
                    sortedSpriteImages = new Sprite[imageID.Count];
                }
            }


        }
        else
        {
            Debug.Log("noConnection,waiting for connection");
            StartCoroutine(waitForSomeTime());
        }



    }

    //with all data, request images one by one
    IEnumerator loadImagesData(string image, int x)
    {
        using WWW wwwImage = new WWW(image);
        yield return wwwImage;
        Texture2D tex = wwwImage.texture;
        // The whole texture becomes the sprite, with its pivot at the bottom-left corner
        // (Vector2.zero).
        Sprite sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
        // The name carries the entry index for the sorting step in Update.
        sprite.name = x.ToString();
        preLoadedImages.Add(sprite);
    }

    //wait for some time, if connection fails, try again and again
    IEnumerator waitForSomeTime()
    {
        // Retries without limit, 0.2 seconds apart, until a non-empty reply arrives.
        yield return new WaitForSeconds(0.2f);
        Debug.Log("req again text data");
        StartCoroutine(loadTextFromSite());
    }

    /// <summary>
    /// Returns the text after the first occurrence of key, up to the next '|' or the end. For
    /// "ID:7|URL:x" and key "URL:" it gives "x". IndexOf finds the first match, so key "ID:" also
    /// matches inside "IMAGE_ID:" if that field comes first.
    /// </summary>
    string getRequiredDataString(string data, string key)
    {
        string requiredData = data.Substring(data.IndexOf(key) + key.Length);
        if (requiredData.Contains("|"))
        {
            requiredData = requiredData.Remove(requiredData.IndexOf("|"));
        }

        return requiredData;
    }
}
