// Replacement for an outside on-screen joystick asset that can't be had: only the member the game's
// scripts call, set while the stick is held.
using UnityEngine;
using UnityEngine.EventSystems;

public class FP_Joystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [HideInInspector] public bool enMovmiento;

    public void OnPointerDown(PointerEventData eventData)
    {
        enMovmiento = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        enMovmiento = false;
    }
}
