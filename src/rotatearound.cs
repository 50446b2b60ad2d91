/*
 * Each frame runs one of three branches: a trailer only prints, a cylinder spins 4 degrees about
 * Y, and otherwise the object orbits sphereObject around world up at speed degrees per second. A
 * trailer hitting a "Finish" object sets sphereObject to the object tagged "Player".
 */
using UnityEngine;

public class rotatearound : MonoBehaviour {
	public GameObject sphereObject;
	public float speed;
    public bool isCylender, isTrailer;
    Vector3 rotate;

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update ()
    {
        if(isTrailer)
        {
            print("cam");
        }
        else if(isCylender)
        {
            // The step is per frame, not scaled by deltaTime, so at 60 fps it turns 240 degrees
            // per second.
            transform.Rotate(0, 4, 0);
        }
        else
        {
            transform.RotateAround(sphereObject.transform.position, Vector3.up, speed * Time.deltaTime);   
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Finish" && isTrailer)
        {
            sphereObject = GameObject.FindWithTag("Player");
        }
    }
}
