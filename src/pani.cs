using UnityEngine;

public class pani : MonoBehaviour {
	
	public Renderer rend;
	public float scrollSpeed = 0.5f;
	void Start () {
		// Loads build index 1 after a fixed 3-second delay.
		Invoke("load",3f);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	void load()
	{
		Application.LoadLevel(1);
	}
}
