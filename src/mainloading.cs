/*
 * Drives a timed loading bar: speed grows by 20 per second and is truncated to an int for the
 * slider. The text shows the slider's value with "%": after 2.5 s speed is 50, giving "50%", and
 * the Slider clamps the value to its range.
 */
using UnityEngine;
using UnityEngine.UI;

public class mainloading : MonoBehaviour {
	public Slider sl;
	public float speed;
	public int changeText;
	public Text mytex;
	void Start () {
		sl.value = 0;
		
	}
	
	// Update is called once per frame
	void Update () 
	{

		speed += Time.deltaTime * 20;
		changeText = (int)speed;
		sl.value = changeText;
		mytex.text = sl.value + "%";

	}
}
