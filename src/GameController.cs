/*
 * Runs the in-level flow of a vehicle that can turn into a robot, driven by static AppController
 * flags. Update watches those flags: a cleared level is saved in PlayerPrefs, the completion UI is
 * shown, and every second game over opens a rate-us dialog. ButtonClicked("switch") freezes both
 * bodies and plays a particle effect at the object tagged "particlePos". After 1.5 s,
 * tranfarmPlayer swaps car and robot, cameras, control panels and the follow target, and 0.95 s
 * later afterTranfarm hides the effect and restores physics. The car in play is always
 * cars[AppController.carCount], so that index must be set before any switch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using admob;
public class GameController : MonoBehaviour
{
    public GameObject[] robots;
    public GameObject[] cars;
    public GameObject[] cameras;
    public GameObject[] UIControlls;
    public GameObject particlePrefeb,particlePrefebPos;
    public GameObject lvlCompleteText,lvlComplete,rateUsDailog,clearSound;
    public GameObject TS_Spawner;
	// Use this for initialization
	void Start ()
    {
        // The robot starts hidden and the flags say the car is in control; tranfarmPlayer reads
        // isRobot to decide which way to switch.
        robots[0].SetActive(false);
        AppController.isRobot = false;
        AppController.isPlayer = true;
	}
    // Update is called once per frame
    void Update()
    {
        if (AppController.GameOver)
        {
          
            UIControlls[1].SetActive(false);
            //for rate us
            if (PlayerPrefs.GetInt("IsRateUs") != 1)
            {
                // Counts game-over events toward the rate-us prompt, skipped once IsRateUs is 1.
                // Trace: count 0 becomes 1 with no dialog, the next event makes it 2, which opens
                // the dialog and resets it to 0, so the prompt appears on every second event.
                PlayerPrefs.SetInt("lvlClearCount", PlayerPrefs.GetInt("lvlClearCount") + 1);
                if (PlayerPrefs.GetInt("lvlClearCount") == 2)
                {
                    PlayerPrefs.SetInt("lvlClearCount", 0);
                    rateUsDailog.SetActive(true);
                }
            }
            // Clearing the flag makes this block run once per game-over event rather than every
            // frame.
            AppController.GameOver = false;
        }
        if (AppController.lvlCompleted)
        {
            // Unlock key is "level" plus the level number, e.g. GoToLevel 3 writes "level3" = 1;
            // Save flushes it to storage at once.
            PlayerPrefs.SetInt("level" +AppController.GoToLevel, 1);
            PlayerPrefs.Save();
            lvlCompleteText.SetActive(true);
            clearSound.SetActive(true);
            AppController.lvlCompleted = false;
            // The completion panel appears 2 scaled seconds later; setting GameOver makes the next
            // Update frame run the rate-us block and hide the robot controls.
            Invoke("lvlCleared", 2f);
            AppController.GameOver = true;
        }
    }
    void lvlCleared()
    {
        lvlComplete.SetActive(true);
    }
    public void ButtonClicked(string str)
    {
        if (str == "switch")
        {
            particlePrefebPos = GameObject.FindWithTag("particlePos");
            // Both bodies go kinematic so physics does not move them during the 1.5 s effect;
            // afterTranfarm turns physics back on.
            robots[0].gameObject.GetComponent<Rigidbody>().isKinematic = true;
            cars[AppController.carCount].gameObject.GetComponent<Rigidbody>().isKinematic = true;
            particlePrefeb.transform.position = particlePrefebPos.transform.position;
            particlePrefeb.transform.rotation = particlePrefebPos.transform.rotation;
            particlePrefeb.SetActive(true);
           Invoke("tranfarmPlayer",1.5f);
        }
    }
    //transform method-/////////////////////////////////////////////////////
   void tranfarmPlayer()
    {
        // isRobot selects the direction: false turns car into robot, true turns robot back into
        // car, and each branch flips the flag for the next press.
        if (!AppController.isRobot)
        {
            robots[0].SetActive(true);
            cars[AppController.carCount].SetActive(false);
            // The robot takes the car's pose so it appears where the car stood; the reverse branch
            // copies the robot's pose back to the car.
            robots[0].transform.position = cars[AppController.carCount].transform.position;
            robots[0].transform.rotation = cars[AppController.carCount].transform.rotation;
            AppController.isRobot = true;
            cameras[1].SetActive(true);
            cameras[0].SetActive(false);
            UIControlls[1].SetActive(true);
            UIControlls[0].SetActive(false);
            AppController.isPlayer = false;
            // Runs after isPlayer changes so the follower looks up the right tag; the new object
            // is already active, which FindGameObjectWithTag needs since it returns only active
            // objects.
            TS_Spawner.GetComponent<TS_Spawner_Follow>().GetTargetTransform();

        }
        else
        {
            robots[0].SetActive(false);
            cars[AppController.carCount].SetActive(true);
            cars[AppController.carCount].transform.position = robots[0].transform.position;
            cars[AppController.carCount].transform.rotation = robots[0].transform.rotation;
            cameras[1].SetActive(false);
            cameras[0].SetActive(true);
            UIControlls[1].SetActive(false);
            UIControlls[0].SetActive(true);
            AppController.isRobot = false;
            AppController.isPlayer = true;
            TS_Spawner.GetComponent<TS_Spawner_Follow>().GetTargetTransform();

        }
        // From the button press, the effect lasts about 2.45 scaled seconds before physics
        // resumes.
        Invoke("afterTranfarm",0.95f);
    }
    void afterTranfarm()
    {
        particlePrefeb.SetActive(false);
        robots[0].gameObject.GetComponent<Rigidbody>().isKinematic = false;
        cars[AppController.carCount].gameObject.GetComponent<Rigidbody>().isKinematic = false;
    }
    //method for advertisments////////
    void showAd()
    {
		// Shows a left banner, then the first ready interstitial in order: Unity Ads, AdMob
		// (reloaded right after for the next call), Heyzap, and StartApp as the fallback that
		// loads and shows.
		Admob.Instance().showBannerRelative(AdSize.LetfBanner,AdPosition.MIDDLE_LEFT,0, "defaultBanner");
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
    }
}
