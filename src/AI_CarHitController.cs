/*
 * Wrecks an AI car after a hard enough hit. A Player contact above 19 or a Robot contact above 13
 * in relative speed turns on child 1. After 1.1 seconds changeTexture retextures the car, disables
 * its driving components, hides child 1 and counts the wreck. After 3 seconds the car is moved to
 * the destroyPos object found in Start.
 */
using UnityEngine;

public class AI_CarHitController: MonoBehaviour
{
	public GameObject destroyPosition;
	private GameObject firePrefeb;

	public Texture taxiTexture;

	Vector3 collisionForce;
	bool isWrecked;

	// Use this for initialization
	void Start()
	{
		destroyPosition = GameObject.FindWithTag ("destroyPos");

	}
	// Update is called once per frame
	void Update()
	{

	}

	void OnCollisionEnter(Collision col)
	{
		// This flag is set on the first wreck, so later hits queue no more Invokes and the car is
		// counted only once.
		if (isWrecked)
			return;
		if (col.gameObject.tag == "Player") {
			collisionForce = col.impulse / Time.fixedDeltaTime;
			if (col.relativeVelocity.magnitude > 19.0f) {
				isWrecked = true;
				gameObject.transform.GetChild (1).gameObject.SetActive (true);
				Invoke ("changeTexture",1.1f);
				Invoke ("removingDemageCar", 3.0f);
			}
		}
		if (col.gameObject.tag == "Robot") {
			collisionForce = col.impulse / Time.fixedDeltaTime;
			if (col.relativeVelocity.magnitude > 13.0f) {
				isWrecked = true;
				gameObject.transform.GetChild (1).gameObject.SetActive (true);
				Invoke ("changeTexture",1.1f);
				Invoke ("removingDemageCar", 3.0f);
			}
		}
	}

	void changeTexture () {
		gameObject.transform.GetChild (0).gameObject.transform.GetChild (0).gameObject.transform.GetChild (0).gameObject.GetComponent<Renderer>().material.mainTexture=taxiTexture;
		gameObject.GetComponent<TSSimpleCar> ().enabled = false;
		gameObject.GetComponent<TSAntiRollBar> ().enabled = false;
		gameObject.transform.GetChild (1).gameObject.SetActive (false);
		AppController.destroyCarCount++;
	}

	void removingDemageCar() {
		this.transform.position = destroyPosition.transform.position;

	}
}
