/*
 * Runs the player car's crash and finish logic. Each ColliderTag collision marks one hit image red
 * and plays a short slow-motion camera effect, and the third such collision shows the failed
 * screen. Hitting a PersonHit object fails the level at once. Staying inside a LevelCompletedTag
 * trigger counts stayTimer down, and leaving it resets the count to 5. PersonHit and completion
 * nearly freeze time at a timeScale of 0.0001, and every outcome plays a clip through SoundMaster
 * on the one shared AudioSource.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CarCollider : MonoBehaviour
{
    public  Transform ITManager;
    public AudioClip[] soundclips;
    private AudioSource soundMaster;
    public GameObject timertext;
    public GameObject staytime;
    public GameObject LevelCompleted;
    public GameObject LevelFailed;
    public bool crash = false;
    public int levelcounter;
    private LevelHandler handler;
    public Text StayText;
    public float stayTimer = 5.0f;
    public GameObject CrashCamera;

    public Image[] HitImages;
    public int counter;



    Transform findTarget;
	public Transform Arrow;
	Transform CarTranformation;

    // Use this for initialization
    void Start()
    {
        findTarget = GameObject.FindGameObjectWithTag("DestinationTag").transform;
        CarTranformation = GameObject.FindGameObjectWithTag("Player").transform;
        // The selected level is kept so that completing it can raise the saved levelUnlocked
        // value.
        levelcounter = LevelHandler.SelectedLevel;
        
		soundMaster = GetComponent<AudioSource> ();
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame ITManager is moved to the car's position, and Arrow is aimed at the
        // DestinationTag object found in Start.
        ITManager.transform.position = transform.position;
        Arrow.transform.LookAt(findTarget); 

        soundMaster = GetComponent<AudioSource>();

    }

    void OnCollisionEnter(Collision info)
    {
        if (info.gameObject.CompareTag("ColliderTag"))
        {
            

            // Counter values 0 and 1 take the hit branch, so HitImages needs at least two entries;
            // the third hit fails the level.
            if (counter < 2)
            {
               
                StartCoroutine(SlowMotionCameraEffect());
                HitImages[counter].color = Color.red;
                StartCoroutine(SoundMaster(soundclips[1]));
                counter = counter + 1;
            }
            else
            {
                
                timertext.SetActive(false);
                staytime.SetActive(false);
                
                LevelFailed.SetActive(true);
                StartCoroutine(SoundMaster(soundclips[2]));
                this.crash = true;
                StartCoroutine(SlowMotionCameraEffect());
            }

        }

        else if (info.gameObject.CompareTag("PersonHit"))
        {

            timertext.SetActive(false);
            staytime.SetActive(false);
            
            LevelFailed.SetActive(true);
            Time.timeScale = 0.0001f;
            StartCoroutine(SoundMaster(soundclips[3]));
        }
    }

    void OnTriggerStay(Collider info)
    {
        if (info.tag == "LevelCompletedTag")
        {

            

            StayText.gameObject.SetActive(true);

            // Counts down in scaled time while inside. With f0 formatting, 5.0 first shows as "5",
            // and completion fires once the timer drops below 1, about 4 seconds in at normal
            // speed.
            stayTimer -= Time.deltaTime;
            StayText.text = stayTimer.ToString("f0");

            if (stayTimer < 1.0f)
            {
                
                LevelCompleted.SetActive(true);
                staytime.SetActive(false);
                LevelHandler.Timer = 100000;
                timertext.SetActive(false);
                Destroy(info.gameObject);
                Time.timeScale = 0.0001f;
                StartCoroutine(SoundMaster(soundclips[0]));
                // Only raises the saved unlock level, so replaying an earlier level never lowers
                // it.
                if (PlayerPrefs.GetInt("levelUnlocked") < levelcounter)
                {
                    PlayerPrefs.SetInt("levelUnlocked", levelcounter);
                }

            }
        }
    }
    void OnTriggerExit(Collider info)
    {
        if (info.tag == "LevelCompletedTag")
        {   

            StayText.gameObject.SetActive(false);
            stayTimer = 5.0f;
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so 0.75 seconds at timeScale 0.2 lasts about 3.75 real
    /// seconds before the speed returns to 1.
    /// </summary>
    IEnumerator SlowMotionCameraEffect()
    {
        CrashCamera.SetActive(true);
        Time.timeScale = 0.2f;
        yield return new WaitForSeconds(0.75f);
        Time.timeScale = 1.0f;
        CrashCamera.SetActive(false);
    }

   

    /// <summary>
    /// Plays the clip on the enabled source, which is disabled again after the clip's length in
    /// scaled time unless another clip has taken it over. At timeScale 0.0001, a 2-second clip waits
    /// 20000 real seconds.
    /// </summary>
    IEnumerator SoundMaster(AudioClip sound)
    {
        soundMaster.clip = sound;
        
        soundMaster.enabled = true;
        soundMaster.Play();
        yield return new WaitForSeconds(soundMaster.clip.length);
        if (soundMaster.clip == sound)
            soundMaster.enabled = false;
    }
}
