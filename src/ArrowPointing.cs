using UnityEngine;

public class ArrowPointing: MonoBehaviour
{
	
	public GameObject target;

	// Use this for initialization
	void Start()
	{
		target = GameObject.FindWithTag ("cylender");
	}
	// Update is called once per frame
	void Update()
	{
		// Searched again while missing, because passed checkpoints are destroyed and the next one
		// is activated.
		if (!target)
			target = GameObject.FindWithTag("cylender");

		if (target)
			transform.LookAt(target.transform);
	}
}
