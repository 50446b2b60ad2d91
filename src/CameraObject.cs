/*
 * Serializable wrapper so a camera GameObject can be assigned in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class CameraObject
{
	public GameObject cam;
}
