// Replacement for an outside first-person camera-look asset that can't be had: only the member the
// game's scripts call. There is no mouse here, so it turns nothing; it holds the sensitivity and is
// switched on and off with the player's movement.
using UnityEngine;

public class FP_CameraLook : MonoBehaviour
{
    public float LookSensitivity = 2f;
}
