/*
 * Sets up one of 17 levels from PlayerPrefs "SelectedLevel" and runs a 60-second countdown. Start
 * enables the matching level and car, recolours some car materials, and places DestinationPoint 4
 * units above the object tagged "DestinationTag". Update counts down and, under 11 s, switches to
 * two red decimals with a warning clip. Under 1 s it shows the failed panel, destroys
 * LevelComplete and nearly stops time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelHandler : MonoBehaviour
{
    private AudioSource timerunningClip;
    public AudioClip[] GamePlaySpeek;


    bool IsTimesUp,shotTime;
    /// <summary>
    /// Static, so the value is shared and kept between scene loads until Start sets it.
    /// </summary>
    public static float Timer = 0;
    public Text timerText;
    public GameObject  levelfailedPanel;
    public GameObject LevelComplete;
    public GameObject stayTimer;

    public Transform DestinationPoint;
    private Transform Destination;

    public static int SelectedLevel;
    public GameObject[] LevelArray;
    private Vector3 pos;

    private Transform CarsPostion;
    public GameObject[] Cars;
    public Material[] CarMaterialcolor;




    // Use this for initialization
    void Start()
    {
        // Vertical offset applied to the destination marker.
        pos = new Vector3(0, 4f, 0);
        timerunningClip = GetComponent<AudioSource>();

        // LevelArray index is always level minus 1, but the car and colour vary per level: level 3
        // uses Cars[3], level 4 uses Cars[2]. A value outside 1-17, such as 0 when the key is
        // unset, enables nothing and leaves Timer unchanged.
        SelectedLevel = PlayerPrefs.GetInt("SelectedLevel");

        if (SelectedLevel == 1)
        {
            LevelArray[0].SetActive(true);
            Cars[0].SetActive(true);
            Timer=60f;

        }
        else if (SelectedLevel == 2)
        {
            LevelArray[1].SetActive(true);
            Cars[1].SetActive(true);
            Timer = 60f;
        }
        else if (SelectedLevel == 3)
        {
            LevelArray[2].SetActive(true);
            Cars[3].SetActive(true);
            Timer = 60f;
        }
        else if (SelectedLevel == 4)
        {
            LevelArray[3].SetActive(true);
            Cars[2].SetActive(true);
            Timer = 60f;
        }
        else if (SelectedLevel == 5)
        {
            LevelArray[4].SetActive(true);
            Cars[1].SetActive(true);
            // Colours are set on entries of the material array; Cars[1] is reused with black (5),
            // white (8) and grey (15).
            CarMaterialcolor[1].color = Color.black;
            Timer = 60f;
        }
        else if (SelectedLevel == 6)
        {
            LevelArray[5].SetActive(true);
            Cars[5].SetActive(true);
            Timer = 60f;
        }
        else if (SelectedLevel == 7)
        {
            LevelArray[6].SetActive(true);
            Cars[4].SetActive(true);
            Timer = 60f;
        }
        else if (SelectedLevel == 8)
        {
            LevelArray[7].SetActive(true);
            Cars[1].SetActive(true);
            CarMaterialcolor[1].color = Color.white;
            Timer = 60f;
        }
        else if (SelectedLevel == 9)
        {
            LevelArray[8].SetActive(true);
            Cars[0].SetActive(true);
            CarMaterialcolor[0].color = Color.black;
            Timer = 60f;
        }
        else if (SelectedLevel == 10)
        {
            LevelArray[9].SetActive(true);
            Cars[4].SetActive(true);
            CarMaterialcolor[4].color = Color.yellow;
            Timer = 60f;
        }
        else if (SelectedLevel == 11)
        {
            LevelArray[10].SetActive(true);
            Cars[2].SetActive(true);
            CarMaterialcolor[2].color = Color.blue;
            Timer = 60f;
        }
        else if (SelectedLevel == 12)
        {
            LevelArray[11].SetActive(true);
            Cars[5].SetActive(true);
            CarMaterialcolor[5].color = Color.grey;
            Timer = 60f;
        }
        else if (SelectedLevel == 13)
        {
            LevelArray[12].SetActive(true);
            Cars[3].SetActive(true);
            CarMaterialcolor[3].color = Color.green;
            Timer = 60f;
        }
        else if (SelectedLevel == 14)
        {
            LevelArray[13].SetActive(true);
            Cars[0].SetActive(true);
            CarMaterialcolor[0].color = Color.cyan;
            Timer = 60f;
        }
        else if (SelectedLevel == 15)
        {
            LevelArray[14].SetActive(true);
            Cars[1].SetActive(true);
            CarMaterialcolor[1].color = Color.grey;
            Timer = 60f;
        }
        else if (SelectedLevel == 16)
        {
            LevelArray[15].SetActive(true);
            Cars[3].SetActive(true);
            CarMaterialcolor[3].color = Color.black;
            Timer = 60f;
        }
        else if (SelectedLevel == 17)
        {
            LevelArray[16].SetActive(true);
            Cars[4].SetActive(true);
            CarMaterialcolor[4].color = Color.red;
            Timer = 60f;
        }
       
      // An active object tagged DestinationTag must exist at this point; the marker goes to its
      // position plus pos.
      Destination = GameObject.FindGameObjectWithTag("DestinationTag").transform;
       DestinationPoint.gameObject.transform.position = Destination.transform.position  + pos;
    }

    // Update is called once per frame
    void Update()
    {
        // Counts down in scaled time, so once time is nearly stopped after failure the timer
        // barely moves.
        Timer -= Time.deltaTime;
        timerText.text =Timer.ToString("f0");

        // Example: Timer 10.4 shows "10.40" in red; shotTime lets the warning clip start only on
        // the first such frame.
        if (Timer < 11)
        {
            timerText.text = Timer.ToString("f2");
            timerText.color = Color.red;
            if (!shotTime)
            {
                StartCoroutine(startAudioClip(GamePlaySpeek[0]));
                shotTime = true;
            }

        }
        // IsTimesUp makes the failure steps run once, while the text and stayTimer are set every
        // frame afterwards.
        if (Timer < 1)
        {
            timerText.text = "Timer's Up";
            if (!IsTimesUp)
            {
                StartCoroutine(startAudioClip(GamePlaySpeek[1]));
                // Removing the LevelComplete object means it can no longer be shown once the level
                // has failed.
                Destroy(LevelComplete);
                Time.timeScale = 0.0001f;
                levelfailedPanel.SetActive(true);
                IsTimesUp = true;
            }
            stayTimer.SetActive (false);

        }

    }



    /// <summary>
    /// Waits the clip's length in scaled time and then disables the source; at 0.0001 scale after
    /// failure that wait is stretched 10000 times in real time.
    /// </summary>
    private IEnumerator startAudioClip(AudioClip sound)
    {
        timerunningClip.clip = sound;
        timerunningClip.enabled = true;
        yield return new WaitForSeconds(timerunningClip.clip.length);
        timerunningClip.enabled = false;

    }
}
