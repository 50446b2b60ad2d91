// Stand-ins for the car assets the scripts switch: Realistic Car Controller's settings and camera
// (RCC_Settings, RCC_Camera) and the traffic system's car scripts (TSSimpleCar, TSAntiRollBar).
// They hold the flags and enabled states the scripts set; no car is driven here.
using UnityEngine;

public class RCC_Settings
{
    // One shared settings object; the scripts reach it as both Instance and instance.
    public static readonly RCC_Settings Instance = new RCC_Settings();
    public static RCC_Settings instance => Instance;
    public bool useAccelerometerForSteering;
    public bool useSteeringWheelForSteering = true;
}

public class RCC_Camera : Behaviour { }

public class TSSimpleCar : Behaviour { }

public class TSAntiRollBar : Behaviour { }
