using UnityEngine;

/// <summary>
/// Las manos del jugador: el objeto, el hueso o el arma que tiene agarrado.
/// </summary>
public class Cartera : MonoBehaviour
{
    public static Cartera cartera;

    [HideInInspector] public Objeto objeto_en_mano;
    [HideInInspector] public Hueso hueso_en_mano;
    // Un arma es también un objeto, así que un arma en mano también es el objeto en mano.
    [HideInInspector] public Arma arma_en_mano;

    private void Awake()
    {
        cartera = this;
    }

    public bool contiene_algo()
    {
        return contiene_objeto() || contiene_hueso();
    }

    public bool contiene_objeto()
    {
        return objeto_en_mano != null;
    }

    public bool contiene_hueso()
    {
        return hueso_en_mano != null;
    }

    public bool contiene<T>() where T : Objeto
    {
        return objeto_en_mano is T;
    }

    /// <summary>
    /// El objeto agarrado, o si no el hueso; null con las manos vacías.
    /// </summary>
    public Elemento obtener_contenido()
    {
        if (contiene_objeto())
            return objeto_en_mano;
        return hueso_en_mano;
    }
}
