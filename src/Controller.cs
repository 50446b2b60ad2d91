/*
 * Drives the main menu. onButtonPress dispatches on the button's string name: it switches between
 * the panels in menus, toggles the sound preference, opens store pages and shows the rate and quit
 * dialogs. A numeric name stores the chosen level in AppController.GoToLevel. Choosing a level or
 * free mode shows the loading panel, shows a banner and interstitial after 0.3 seconds, and loads
 * scene 2 after 2.9 seconds. Banners go through the admob plugin under the name defaultBanner.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using admob;


public class Controller : MonoBehaviour {
    public GameObject[] menus;
    public Button[] buttons;
    public GameObject soundButton,muteButton;
    public GameObject askToQuit;
    public GameObject AskToRate;
    public AudioClip clickButton;
    public Text CoinsLabel;
    private AudioSource aud;
    void Awake()
    {
        // Clears any banner left over before Start shows the left banner.
        Admob.Instance().removeBanner("defaultBanner");
    }


    private void Start()
    {

        // With IsNextLevel set, the menu opens straight on menus[2], the panel that challengesMode
        // also opens; the flag is then cleared so this happens only once.
        if (AppController.IsNextLevel==true)
        {
            menus[2].SetActive(true);
            menus[0].SetActive(false);
            AppController.IsNextLevel = false;
        }else
        {
            Invoke("showLetfBanner", 0.35f);
            menus[0].SetActive(true);
            menus[2].SetActive(false);
           
        }

        // Level buttons 0 to 9 keep their scene setting unless their levelN preference is 1, which
        // makes them interactable; buttons needs at least ten entries.
        for (int i = 0; i < 10; i++)
        {
            if (PlayerPrefs.GetInt("level" + i) == 1)
            {
                buttons[i].interactable = true;
            }
        }
        aud = GetComponent<AudioSource>();
        Admob.Instance().showBannerRelative(AdSize.LetfBanner, AdPosition.MIDDLE_LEFT, 0, "defaultBanner");
    }


    void Update()
    {

        // Runs every frame, so a Sound or Mute press shows on the next frame. A soundoff value of
        // 0 means full volume and the Sound button; any other value mutes and shows the Mute
        // button.
        if (PlayerPrefs.GetInt("soundoff") == 0)
        {
            AudioListener.volume = 1;
            muteButton.SetActive(false);
            soundButton.SetActive(true);
        }
        else
        {
            AudioListener.volume = 0;
            muteButton.SetActive(true);
            soundButton.SetActive(false);
        }

    }




    void Click()
    {
        aud.PlayOneShot(clickButton);
    }

    void showLetfBanner()
    {
    }

    void showSmartBanner()
    {
    }


    /// <summary>
    /// Names are checked in order. A name that matches no case is parsed as a level number, so a
    /// non-numeric unknown name throws a FormatException.
    /// </summary>
    public void onButtonPress(string btn)
    {

        if (btn == "Play")
        {
            menus[1].SetActive(true);
            menus[0].SetActive(false);
            Click();
            Invoke("showSmartBanner", 0.35f);
        }
        else
         if (btn == "Remove Ads")
        {

        }
        else
         if (btn == "Back")
        {
            menus[0].SetActive(true);
            menus[1].SetActive(false);
            menus[2].SetActive(false);

        }
        else
         if (btn == "Rate Dialogue")
        {
            menus[4].SetActive(true);
        }
        else
         if (btn == "quit")
        {
            Click();
            // Quitting asks the player to rate first unless IsRateUs is 1; choosing "later" then
            // opens the quit dialog.
            if (PlayerPrefs.GetInt("IsRateUs") == 1)
            {
                askToQuit.SetActive(true);
            }
            else
            {
                AskToRate.SetActive(true);
            }
        }
        else
         if (btn == "freeMode")
        {
            Click();
            menus[2].SetActive(false);
            menus[3].SetActive(true);
            AppController.IsFreeMode = true;
            Admob.Instance().removeBanner("defaultBanner");
            Invoke("showAdd", 0.3f);
            Invoke("loadToNextLevel", 2.9f);
           
        }
        else
         if (btn == "challengesMode")
        {
            menus[1].SetActive(false);
            menus[2].SetActive(true);
            AppController.IsFreeMode = false;
            Admob.Instance().removeBanner("defaultBanner");
            Invoke("showBannerAd", 0.3f);
        }

        else
         if (btn == "yes")
        {
            Click();
            Application.Quit();
        }
        else
         if (btn == "no")
        {
            Click();
            askToQuit.SetActive(false);
        }
        else
         if (btn == "now")
        {

            Click();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.robot.car.war.cop.free.apps");
            // Stores IsRateUs so later quits skip the rate prompt.
            PlayerPrefs.SetInt("IsRateUs", 1);
            PlayerPrefs.Save();
            AskToRate.SetActive(false);
        }
        else
         if (btn == "later")
        {
            AskToRate.SetActive(false);

            askToQuit.SetActive(true);
            Click();
        }
        else
         if (btn == "Rate")
        {
            Click();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.robot.car.war.cop.free.apps");
        }
        else
         if (btn == "More")
        {
            Click();
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
        }
        else
         if (btn == "Sound")
        {
            // Stores soundoff 1, so Update mutes the listener and swaps in the Mute button.
            PlayerPrefs.SetInt("soundoff", 1);
            Click();
        }
        else
         if (btn == "Mute")
        {
            Click();
            PlayerPrefs.SetInt("soundoff", 0);
        }
        else
        {
            // For example, a button named "3" stores GoToLevel 3, which CubeScript uses to index
            // CarToDestroy.
            AppController.GoToLevel = int.Parse(btn);
            Click();

            menus[2].SetActive(false);
            menus[3].SetActive(true);
            Invoke("showAdd", 0.3f);

            Invoke("loadToNextLevel", 2.9f);
        }
    }

    void loadToNextLevel()
    {
        
        Application.LoadLevelAsync(2);
    }

    void showBannerAd()
    {
        Admob.Instance().showBannerRelative(AdSize.SmartBanner, AdPosition.TOP_CENTER, 0, "defaultBanner");
    }
    void showAdd()
    {
        Admob.Instance().showBannerRelative(AdSize.SmartBanner, AdPosition.TOP_CENTER, 0, "defaultBanner");
        // Shows the interstitial, then loads the next one for a later call.
        Admob.Instance().showInterstitial();
        Admob.Instance().loadInterstitial();
    }
}
