/*
 * Sets up and watches a level's cylinder sequence. Start resets the shared counters, hides every
 * cylinder but the first and stores their count in the static index that Cylender reads. When
 * Cylender flags a pass, Update shows the cylinder at the new counter. Once counter reaches index
 * while lastCylender is set, the level completes if enough cars were destroyed; otherwise a popup
 * shows the destroyed and remaining counts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class CubeScript : MonoBehaviour {

	public GameObject[] cylinders;
	public int[] CarToDestroy;
	public GameObject popUp;
	public Text destroyedCar;
	public Text remainingCar;
	public static int index = 0;
	private bool isEntered;

	// Use this for initialization
	void Start () {
		AppController.counter = 0; 
		AppController.destroyCarCount = 0;
		index = cylinders.Length;
		foreach (GameObject i in cylinders) {
			i.active = false;
		}
		cylinders [0].SetActive (true);
	}

	// Update is called once per frame
	void Update () {
		if (AppController.counter == index) 
		{
			if(AppController.lastCylender==true)
			{
				print ("lastcylender");
				// isEntered makes this check run once per stay and is reset when lastCylender
				// clears.
				if (isEntered==false) {
					print ("isEntered");
				if (AppController.destroyCarCount >= CarToDestroy [AppController.GoToLevel]) {
					AppController.lvlCompleted = true;
						print ("lvlCompleted");
				} else {
				
							print ("popUp");
						popUp.SetActive (true);
						destroyedCar.text = "" + AppController.destroyCarCount;
						if (AppController.destroyCarCount <= CarToDestroy [AppController.GoToLevel]) {
							remainingCar.text = "" + (CarToDestroy [AppController.GoToLevel] - AppController.destroyCarCount);
						}
				}
				isEntered = true;
			}
			} else {
					print ("isEntered = false");
				isEntered = false;
			}

		}

		if (AppController.counter < index && AppController.iscylender == true) {
			cubeController();
			AppController.iscylender = false;
		}
	}

	void cubeController () {
		if (cylinders[AppController.counter] != null) {
			cylinders[AppController.counter].SetActive(true);
		}
	
	}
}
