/*
 * Handles the level scene's buttons through string commands covering objectives, level flow,
 * rate-us, steering mode and pause, plus banner and interstitial ads. Outside free mode, Start
 * freezes time and shows only the objective panel for AppController.GoToLevel until
 * "cancelObjective" restores time. Start also resets steering to the wheel. "pause" nearly stops
 * time, freezes the camera and its rigidbody and opens the menu; "resume" reverses each step.
 * Interstitials show only on the first pause after a scene load, guarded by ispaused.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using admob;


public class LevelController : MonoBehaviour
{
    public GameObject pauseMenu;
    public GameObject loadingObj, Cam_Object, popUp,objective,rateUsDailog,robotCanvas;
    public GameObject[] objectives;
    bool ispaused;
    int lvlNumber;
    float count;
    public AudioClip clickButton;
    AudioSource aud;
    /// <summary>
    /// Position in the three-step "controls" cycle; static, so it is shared by all instances, and
    /// Start resets it to 0.
    /// </summary>
    public static int controlCount;
	// Use this for initialization
	void Start ()
    {
        //on objective panel//
        if (!AppController.IsFreeMode)
        {
            // A tiny non-zero scale holds the game while the objective panel is open.
            Time.timeScale = 0.000001f;
            foreach (GameObject g in objectives)
            {
                g.SetActive(false);
            }
            // GoToLevel is used directly as an index, so it must be within the objectives array.
            objectives[AppController.GoToLevel].SetActive(true);
            objective.SetActive(true);
        }
        ispaused = false;
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        RCC_Settings.Instance.useSteeringWheelForSteering = true;
        controlCount = 0;
        aud = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void loadToNextLevel()
    {
        // Loads build index 1; the "next" command sets AppController.IsNextLevel first.
        Application.LoadLevel(1);
    }
    void loading()
    {
        loadingObj.SetActive(false);
    }
    void Click()
    {
        aud.PlayOneShot(clickButton);
    }
    ///for ads////
    void showLetfBanner()
    {
        Admob.Instance().showBannerRelative(AdSize.LetfBanner, AdPosition.MIDDLE_LEFT, 0, "defaultBanner");

    }
    // Waits in real time, as the pause menu stops scaled time.
    IEnumerator showLetfBannerRealtime()
    {
        yield return new WaitForSecondsRealtime(0.12f);
        showLetfBanner();
    }
    void showSmartBanner()
    {
        Admob.Instance().showBannerRelative(AdSize.SmartBanner, AdPosition.TOP_CENTER, 0, "defaultBanner");

    }

    //button Click Method
    public void ButtonClick(string s)
    {
        // Every command plays the click first, using the AudioSource taken in Start.
        Click();
        if (s == "cancelObjective")
        {
            Time.timeScale = 1;
            objective.SetActive(false);

        }
        if (s == "cancel")
        {
            popUp.SetActive(false);

        }
        if (s == "next")
        {
            Time.timeScale = 1;
            AppController.IsNextLevel = true;
            loadingObj.SetActive(true);
            Invoke("loadToNextLevel", 0.5f);
            // The banner is removed, and a top smart banner comes back 0.15 s later; time scale is
            // set to 1 first so this scaled-time Invoke fires.
            Admob.Instance().removeBanner("defaultBanner");
            Invoke("showSmartBanner", 0.15f);
        }
        if (s == "reply")
        {
            Time.timeScale = 1;
            Admob.Instance().removeBanner("defaultBanner");
            Invoke("showSmartBanner", 0.15f);
            // Reloads the current scene by its build index.
            Application.LoadLevel(Application.loadedLevel);

        }
        if (s == "yes")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.robotgame");
            // Storing IsRateUs = 1 stops GameController from counting toward the prompt again.
            PlayerPrefs.SetInt("IsRateUs", 1);
            PlayerPrefs.Save();
            rateUsDailog.SetActive(false);
        }
        if (s == "no")
        {
            rateUsDailog.SetActive(false);
        }

        //contol logic
        if (s == "controls")
        {
            // Cycle from a fresh Start: the first press gives accelerometer, the second neither
            // flag, the third the steering wheel, with controlCount going 0, 1, 2 and back to 0.
            if (controlCount == 0)
            {
                RCC_Settings.Instance.useAccelerometerForSteering = true;
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                controlCount += 1;
            }
            else if (controlCount == 1)
            {
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                controlCount += 1;
            }
            else if (controlCount == 2)
            {
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                RCC_Settings.Instance.useSteeringWheelForSteering = true;
                controlCount = 0;
            }

        }
        if (s == "tilt")
        {
            RCC_Settings.Instance.useAccelerometerForSteering = true;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
        }
        if (s == "LftRightBtns")
        {
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
        }
        if (s == "menu")
        {
            Time.timeScale = 1;
            AppController.IsNextLevel = false;
            // Build index 0 is loaded with IsNextLevel cleared.
            Application.LoadLevel(0);
        }
        if (s == "resume")
        {
            Time.timeScale = 1;
            if (AppController.isRobot)
            {
                robotCanvas.SetActive(true);
            }
            Admob.Instance().removeBanner("defaultBanner");
            // Re-enables the camera script and unfreezes its rigidbody, undoing the "pause" steps.
            Cam_Object.GetComponent<RCC_Camera>().enabled = true;
            Cam_Object.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            pauseMenu.SetActive(false);
            Invoke("showSmartBanner", 0.15f);
        }
        if (s == "pause")
        {
            if (AppController.isRobot)
            {
                robotCanvas.SetActive(false);
            }
            Admob.Instance().removeBanner("defaultBanner");
            Cam_Object.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            Cam_Object.GetComponent<RCC_Camera>().enabled = false;
            pauseMenu.SetActive(true);
            // ispaused is set false only in Start, so the ad chain runs on the first pause per
            // scene load only.
            if (!ispaused)
            {
                StartCoroutine(showLetfBannerRealtime());
                // Same provider order as elsewhere: Unity Ads, then AdMob (reloaded after
                // showing), then Heyzap, then StartApp.
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else if (Admob.Instance().isInterstitialReady())
                {
                    Admob.Instance().showInterstitial();
                    Admob.Instance().loadInterstitial();
                }
                else if (Heyzap.HZInterstitialAd.IsAvailable())
                {
                    Heyzap.HZInterstitialAd.fetch();
                    Heyzap.HZInterstitialAd.show();
                }
                else
                {
                    StartApp.StartAppWrapper.loadAd();
                    StartApp.StartAppWrapper.showAd();
                }
                ispaused = true;
            }
            // Time is stopped last; the banner coroutine waits in real time, so it still fires.
            Time.timeScale = 0.000001f;
        }
    }
}
