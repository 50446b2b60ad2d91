/*
 * Counts the cylinders the player passes. Entering one sets iscylender so CubeScript shows the
 * next, raises the shared counter up to CubeScript.index and destroys it. The last cylinder is not
 * destroyed; it sets lastCylender while the player stays inside.
 */
using UnityEngine;

public class Cylender : MonoBehaviour {

	public GameObject lvlCompleteText,lvlComplete;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col) {
		if (col.gameObject.tag == "cylender") {
			AppController.iscylender = true;
			if( AppController.counter< (CubeScript.index-1))
			    col.gameObject.GetComponent<Collider> ().enabled = false;
			if(AppController.counter<CubeScript.index)
			  AppController.counter++;

			if (AppController.counter == CubeScript.index) {
				AppController.lastCylender = true;


			} else {
				Destroy (col.gameObject);
			}
		}
	}

		void OnTriggerExit(Collider col) {
			if (col.gameObject.tag == "cylender" && AppController.counter == CubeScript.index) {
			AppController.lastCylender = false;
			}
		}
}
