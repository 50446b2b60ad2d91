/*
 * Drives the gameplay scene's pause, retry, home, next-level and quit buttons through
 * Time.timeScale and scene loads, plus the steering-mode buttons. Start plays an instruction at
 * 0.2 time scale. The three steering handlers cycle RCC_Settings, each hiding its own button and
 * showing the next. The cycle runs wheel button to accelerometer (tlte shown), to neither flag
 * (acceration shown), and back to the steering wheel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameHandler : MonoBehaviour
{
    public GameObject PauseMenuPanel;
    public GameObject LoadingPenel;
    public GameObject steering;
    public GameObject tlte;
    public GameObject acceration;
    private Transform SportsCars;
    public GameObject instruction;


    // Use this for initialization
    void Start()
    {
        steering.SetActive(true);
        StartCoroutine(startFirstText());
    }
    IEnumerator startFirstText()
    {
        Time.timeScale = 0.2f;
        instruction.SetActive(true);
        // WaitForSeconds uses scaled time, so at 0.2 scale the wait is five times longer in real
        // time: a 4.3 s clip gives 2 scaled seconds, about 10 real seconds.
        yield return new WaitForSeconds(instruction.GetComponent<AudioSource>().clip.length - 2.3f);
        Time.timeScale = 1.0f;
        instruction.SetActive(false);
    }


    public void PauseBtn()
    {
        // Time is slowed almost to a stop rather than set to zero; OnResumeBtn sets it back to 1.
        Time.timeScale = 0.00001f;
        PauseMenuPanel.SetActive(true);

    }

    public void OnResumeBtn()
    {
        Time.timeScale = 1;
        PauseMenuPanel.SetActive(false);
    }

    public void OnRetry()
    {
        Time.timeScale = 1;
        StartCoroutine(Loading("GamePlay"));
    }

    public void OnHome()
    {
        Time.timeScale = 1;
        StartCoroutine(Loading("Garage"));
        // Static flag read by MainMenuButtonHandler.Start: false keeps the menu camera at its
        // start, while NextLevel sets it true to open at the level selection view.
        MainMenuButtonHandler.LevelSelectionPanel = false;

    }

    public void OnQuit()
    {
        Application.Quit();
    }

    public void NextLevel()
    {
        Time.timeScale = 1;
        StartCoroutine(Home());
        MainMenuButtonHandler.LevelSelectionPanel = true;
    }



    IEnumerator Home()
    {
        LoadingPenel.SetActive(true);
        yield return new WaitForSeconds(.5f);
        SceneManager.LoadScene("Garage");

    }

    /// <summary>
    /// Time scale is reset to 1 before this starts, so the loading panel shows for about one real
    /// second before the scene loads.
    /// </summary>
    IEnumerator Loading(string text)
    {
        LoadingPenel.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        SceneManager.LoadScene(text);
        LoadingPenel.SetActive(false);
    }

    public void Onsteeting()
    {
                RCC_Settings.instance.useAccelerometerForSteering = true;
                RCC_Settings.instance.useSteeringWheelForSteering = false;
                    steering.SetActive(false);
                    tlte.SetActive(true);
                    acceration.SetActive(false);

    }

    public void Ontlte()
    {
        RCC_Settings.instance.useAccelerometerForSteering = false;
        RCC_Settings.instance.useSteeringWheelForSteering = false;
                    steering.SetActive(false);
                    tlte.SetActive(false);
                    acceration.SetActive(true);


    }

    public void Onacceration()
    {
                RCC_Settings.instance.useAccelerometerForSteering = false;
                RCC_Settings.instance.useSteeringWheelForSteering = true;
                    steering.SetActive(true);
                    tlte.SetActive(false);
                    acceration.SetActive(false);




    }








}
