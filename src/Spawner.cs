/*
 * Chooses the level and the vehicle before play starts. Awake, outside free mode, shows only
 * level[GoToLevel], picks a random car index into AppController.carCount and hides all vehicles.
 * Start then activates that vehicle at the object tagged "startPosition", or in free mode at a
 * random freeModePoz entry. FindWithTag returns only active objects, so Start's lookup relies on
 * Awake having activated the level first.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{

    public GameObject[] vehicle;
    public GameObject[] level;
    public GameObject instantiatePoz;
    public GameObject[] freeModePoz;
    bool isEntered;
    int carIndex;


	void Awake ()
    {
        if (!AppController.IsFreeMode)
        {
            foreach (GameObject L in level)
            {
                L.SetActive(false);
            }
            level[AppController.GoToLevel].SetActive(true);

        }
        // The integer Random.Range excludes its maximum, giving 0 to 3, so vehicle needs at least
        // four entries.
        carIndex = Random.Range(0, 4);
        AppController.carCount = carIndex;
        foreach (GameObject g in vehicle)
        {
            g.SetActive(false);
        }

    }

    // Use this for initialization
    void Start ()
    {
        if (!AppController.IsFreeMode)
        {
            instantiatePoz = GameObject.FindWithTag("startPosition");
            vehicle[carIndex].SetActive(true);
            print("startPosition");
            vehicle[carIndex].transform.position = instantiatePoz.transform.position;
            vehicle[carIndex].transform.rotation = instantiatePoz.transform.rotation;
        }
        else
        {
            // The integer range over Length can pick any entry, from the first to the last.
            instantiatePoz = freeModePoz[Random.Range(0, freeModePoz.Length)];
            vehicle[carIndex].SetActive(true);
            vehicle[carIndex].transform.position = instantiatePoz.transform.position;
            vehicle[carIndex].transform.rotation = instantiatePoz.transform.rotation;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	}

}
