/*
 * Handles the robot's triggers and collisions. Inside a "hitCollider" trigger the kick collider is
 * enabled, and leaving turns it off. Each "cylender" touch advances AppController.counter toward
 * CubeScript.index. Hard hits on "ColliderTag" objects or the ground play sounds.
 */
using UnityEngine;

public class RobotHitControl : MonoBehaviour
{
    public GameObject kick,bodyMesh;
    public GameObject lvlCompleteText,lvlComplete;
    public bool isRobot;
    public  AudioClip clickButton;
    AudioSource audioSource;
    Vector3 collisionForce;
    public Texture[] robotTextures;


    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // The texture is picked by carCount so the robot matches the car; robotTextures needs an
        // entry for each index Spawner can choose (0-3).
        bodyMesh.GetComponent<Renderer>().material.mainTexture = robotTextures[AppController.carCount];
    }

    void Update()
    {

    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "hitCollider")
        {
            kick.GetComponent<Collider>().enabled = true;
        }
        if (col.gameObject.tag == "cylender")
        {
            AppController.iscylender = true;
            // Trace with index 3: at counter 0 the collider is disabled, the counter becomes 1 and
            // the object is destroyed; the same happens at 1. At 2 the collider stays on, the
            // counter reaches 3, lastCylender turns true and that object is kept.
            if(AppController.counter<CubeScript.index-1)
            {
                col.gameObject.GetComponent<Collider>().enabled = false;
                print("col.gameObject.GetComponent<Collider> ().enabled = false; : " + AppController.counter);

            }

            if (AppController.counter < CubeScript.index)
            {
                AppController.counter++;
                print("AppController.counter : " + AppController.counter);
            }
            
           
            if ( AppController.counter  == CubeScript.index)
            {
                AppController.lastCylender = true;
                print("AppController.counter == CubeScript.index");

            }
            else
            {
                Destroy(col.gameObject);
                print("Destroy (col.gameObject);");
            }
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "hitCollider")
        {
            kick.GetComponent<Collider>().enabled = false;
        }
        if (col.gameObject.tag == "cylender")
        {
            // Leaving the final cylinder clears lastCylender again.
            if(AppController.counter == CubeScript.index)
            {
                AppController.lastCylender = false;
            }
           
        }


    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "ColliderTag")
        {
                // A relative speed above 10 plays the source's own clip, while a ground landing
                // above 5 plays clickButton only when robotLandSound is set.
                if (collision.relativeVelocity.magnitude > 10)
                {
                    audioSource.Play();
                }
        }
        if (collision.gameObject.tag == "ground")
        {
            if (collision.relativeVelocity.magnitude > 5 && AppController.robotLandSound)
            {
                audioSource.PlayOneShot(clickButton);
            }
        }
    }
}
