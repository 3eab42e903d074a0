using UnityEngine;

/// <summary>
/// CLASE PADRE de todo lo que el jugador puede usar: objetos, puertas, espejos, huesos...
/// La Vista lo encuentra con su rayo y el Controlador ejecuta su acción; el número de la acción es
/// el índice de su icono en Controlador.iconos.
/// </summary>
public class Elemento : MonoBehaviour
{
    public enum Accion { SinAccion, Agarrar, Romper }

    // Set in the scene where the element's script sets none (Vestimenta).
    public Accion accion;

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    /// <summary>
    /// Cambia la acción que ofrece el elemento. disponible dice si el elemento se ofrece; solo la
    /// acción decide lo que el jugador puede hacer, así que nada lo lee.
    /// </summary>
    public void asignar_accion(Accion nueva_accion, bool disponible)
    {
        accion = nueva_accion;
    }

    /// <summary>
    /// La acción con E o con un click.
    /// </summary>
    public virtual void accion_general()
    {
    }

    /// <summary>
    /// Soltar lo que se tiene en la mano: hacia adelante (R) o dejándolo caer.
    /// </summary>
    public virtual void accion_secundaria(bool expulsarHaciaAdelante)
    {
    }
}
