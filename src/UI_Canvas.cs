using UnityEngine;

/// <summary>
/// La interfaz en pantalla: el párpado del parpadeo, el punto de mira y los controles de movimiento.
/// </summary>
public class UI_Canvas : MonoBehaviour
{
    public static UI_Canvas ui_canvas;

    public GameObject parpado;
    public GameObject punto;
    // El joystick y los botones con los que se mueve el jugador.
    public GameObject controles_de_movimiento;

    private void Awake()
    {
        ui_canvas = this;
    }

    /// <summary>
    /// Muestra u oculta los controles de movimiento.
    /// </summary>
    public void estado_ui_de_movimiento(bool estado)
    {
        controles_de_movimiento.SetActive(estado);
    }
}
