/*
 * Keeps the look sensitivity, the settings slider and the value saved under key "s" in step with
 * each other.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sensibilidad : MonoBehaviour
{

    [HideInInspector] public Slider slider;
    FP_CameraLook cameraLook;

    void Awake()
    {
        slider = GetComponent<Slider>();
        cameraLook = FindObjectOfType<FP_CameraLook>();
    }

    void OnEnable()
    {
        float sensibilidad = CentroDeDatos.CargarFloat("s");

        // A stored 0 is treated as nothing saved, so the camera's current sensitivity is shown and
        // saved instead.
        if (sensibilidad != 0f)
        {
            slider.value = sensibilidad;
            cameraLook.LookSensitivity = sensibilidad;
        }
        else
        {
            slider.value = cameraLook.LookSensitivity;
            CentroDeDatos.GuardarFloat("s", cameraLook.LookSensitivity);
        }
    }

    /// <summary>
    /// Applies the slider value to the camera and saves it, so the next OnEnable restores that
    /// value.
    /// </summary>
    public void AsignarValor()
    {
        cameraLook.LookSensitivity = slider.value;
        CentroDeDatos.GuardarFloat("s", slider.value);
    }

}
