/*
 * The level button stores the chosen number in "SelectedLevel", which LevelHandler.Start reads,
 * then shows the loading object and loads the GamePlay scene. LoadScene is called right after the
 * coroutine starts, so the load does not wait for its 5 s delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MeneLevelHandler : MonoBehaviour {

    public GameObject loading;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Levels(int level)
    {
        PlayerPrefs.SetInt("SelectedLevel", level);
        StartCoroutine(Loading());
        SceneManager.LoadScene("GamePlay");
    }

    IEnumerator Loading ()
    {
        loading.SetActive(true);
        yield return new WaitForSeconds (5.0f);
        

    }
}
