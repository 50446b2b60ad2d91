using UnityEngine;

public class ParticlesCollision : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Pushes any hit rigidbody straight away from this emitter with a fixed force of 100, whatever
    /// the distance.
    /// </summary>
    void OnParticleCollision(GameObject other)
    {
        Rigidbody rb = other.GetComponent<Rigidbody>();
        if (rb)
        {
            Vector3 pushDirection = other.transform.position - transform.position;
            pushDirection = pushDirection.normalized;
            rb.AddForce(pushDirection * 100);
        }
    }
}
