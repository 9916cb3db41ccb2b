// The car controller package: plain stand-ins, not a vehicle simulation. They hold what the
// scripts set and read; the car's speed and a button's input are fed by the host.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool mobileController;
    public float speed, gasInput, brakeInput, handbrakeInput, steerInput;
    public bool repairNow, ABS, ASR, effectKapali;
    public float minEngineSoundPitch, maxEngineSoundPitch, minEngineSoundVolume, maxEngineSoundVolume,
        maxGearShiftingSoundVolume, maxCrashSoundVolume, maxWindSoundVolume, maxBrakeSoundVolume;
}

public class RCCCarCamera : MonoBehaviour
{
    public float distance, height;
}

public class RCCUIController : MonoBehaviour
{
    public float input;
}
