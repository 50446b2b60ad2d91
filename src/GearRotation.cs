using UnityEngine;

/// <summary>
/// Holds only an unused Animation field.
/// </summary>
public class GearRotation : MonoBehaviour {
    Animation anim;
    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {
	}
}
