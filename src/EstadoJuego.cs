using UnityEngine;

/// <summary>
/// Gestiona diferentes valores en base a lo que eliga anteriormente en el MainMenu,
/// estos valores son: <br/>
/// Dificultad: Facil, Normal, Dificil, Extrema. <br/>
/// Bloqueos Adicionales: Si ,No. <br/>
/// Pisos Crujen: Si, No. <br/>
/// Codigo en escena. <br/>
/// </summary>
public class EstadoJuego : MonoBehaviour
{
    // Las opciones que pudo recuperar del MainMenu.
    /// <summary>
    /// Dificil is the value used when EstablecerOpciones is never called.
    /// </summary>
    [HideInInspector]
    public Dificultad dificultad = Dificultad.Dificil;

    [HideInInspector]
    public bool bloqueosAdicionales;

    [HideInInspector]
    public bool pisosCrujen;

    [HideInInspector]
    public string codigoEnEscena;

    // Esta instancia es única en todo el juego para que en el resto de scripts se puedan
    // hacer ciertas cosas en referente a lo que el usuario eligió hacer en el Main Menu.
    public static EstadoJuego estadoJuego;

    /// <summary>
    /// The first instance survives scene loads; any later one destroys itself, so the chosen
    /// options are kept.
    /// </summary>
    private void Awake()
    {
        if (estadoJuego == null)
        {
            // Gracias a esta función cada que se cambie de escena se mantendran los datos y no se perderan al terminar una escena.
            DontDestroyOnLoad(gameObject);
            estadoJuego = this;
        }
        else if (estadoJuego != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Actualiza los valores de las opciones que el usuario eligió.
    /// </summary>
    /// <param name="dif"></param>
    /// <param name="bloqueos"></param>
    /// <param name="crujen"></param>
    /// <param name="codigo"></param>
    public void EstablecerOpciones(int dif, bool bloqueos, bool crujen, string codigo)
    {
        // The int is cast without a range check and follows the enum order: 0 Extrema, 1 Dificil,
        // 2 Normal, 3 Facil. Reordering the enum changes which difficulty each value picks.
        dificultad = (Dificultad)dif;
        bloqueosAdicionales = bloqueos;
        pisosCrujen = crujen;
        codigoEnEscena = codigo;
    }

    /// <summary>
    /// Las dificultades que se pueden elegir.
    /// </summary>
    public enum Dificultad { Extrema, Dificil, Normal, Facil };
}
