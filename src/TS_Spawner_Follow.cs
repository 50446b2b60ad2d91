using UnityEngine;

/// <summary>
/// A chase follow that damps height and yaw while holding a fixed distance behind the current
/// player form.
/// </summary>
public class TS_Spawner_Follow : MonoBehaviour
{

    public Transform target;



    public float rotationDamping;
    public float heightDamping;
    public float distance = 10.0f;
    public float height = 5.0f;

    private void Start()
    {

    }

    private void Update()
    {
    }
    private void LateUpdate()
    {
        // If neither tag is in the scene, target stays null and the lines below throw.
        if (!target) {
            GetTargetTransform();
        }

        // Calculate the current rotation angles
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        // With distance 10 and yaw 0 the camera sits 10 units behind the target on -Z.
        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        // Always look at the target
        transform.LookAt(target);
    }

    /// <summary>
    /// Chooses the tag from AppController.isPlayer; the matching object must already be active,
    /// since inactive ones are not found.
    /// </summary>
    public void GetTargetTransform()
    {
        if (AppController.isPlayer)
        {
            target = GameObject.FindGameObjectWithTag("Player").transform;
            print("player is found");

        }
        else
        {
            target = GameObject.FindGameObjectWithTag("Robot").transform;
            print("Robot is found");

        }

    }







}
