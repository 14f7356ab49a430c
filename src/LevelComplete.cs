/*
 * Works as a level-select button and as a screen controller: a button whose name is its level
 * number can be clicked only when that number is below the saved levelup value. Clicking it
 * through BtnControl saves myLevel, shows the loading object, may show a Heyzap ad, and then loads
 * the loading scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Heyzap;

public class LevelComplete : MonoBehaviour 
{

    public GameObject loading;
    public int num;
    Button myButton;
    void Awake()
    {
        if (gameObject.GetComponent<Button>())
        {
            myButton  = GetComponent<Button>();
            // If the button's name is not an integer, int.Parse throws here.
            num = int.Parse(myButton.name);
        }
            
    }

    void Start()
    {
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS); 
      

        if (myButton)
        {
            if (num < PlayerPrefs.GetInt("levelup"))
            {
                myButton.interactable = true;

            }
            else
            {
                myButton.interactable = false;

            }

        }
    }
	
	// Update is called once per frame
	void Update () 
    {	
	}

    public void BtnControl(int level)
    {
        PlayerPrefs.SetInt("myLevel", level);
        StartCoroutine(LoadLevel());
    }

    IEnumerator LoadLevel()
    {
        loading.SetActive(true);
        yield return new WaitForSeconds(2f);

        if (HZInterstitialAd.IsAvailable()) 
        {
            HZInterstitialAd.Show();
        } 
        else if (HZVideoAd.IsAvailable()) 
        {
            HZVideoAd.Show(); 
        }
      
       yield return new WaitForSeconds(.5f);
       Application.LoadLevel("loading");
    }

    public void BtnBack(string btnback)
    {
        if(btnback == "back")
        {
            // Scene index 0 is the first scene in the build list.
            Application.LoadLevel(0);
        }
    }

}
