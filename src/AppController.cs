/*
 * Holds game-wide state in static fields that survive scene loads and that the other scripts read
 * and write directly, such as the cylinder counter, selected level, free-mode flag and
 * destroyed-car count.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;
public class AppController : MonoBehaviour {
	public static bool IsSound = true;
	public static bool isRobot=false;
	public static bool isPlayer = false;
	public static bool robotLandSound = false;
	public static bool iscylender;
	public static bool IsNextLevel;
	public static bool lvlCompleted;
	public static bool lastCylender;
	public static bool IsFreeMode;
	public static bool GameOver;
	public static int counter;
	public static int controlType;
	public static int GoToLevel = 0;
	public static int destroyCarCount;
	public static int carCount;
}
