using UnityEngine;

/// <summary>
/// En este script se gestiona el estado de la escena, activando los elementos y trabas acorde con el estado del juego
/// gestionado aquí <see cref="EstadoJuego"/> <br/>
/// También lleva la cuenta de la hora de la escena.
/// </summary>
public class EstadoEscena : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can use it from their Start on; the last scene instance to
    /// wake wins.
    /// </summary>
    public static EstadoEscena estadoEscena;

    [Header("Elementos")]
    // La escena se inicializa en base a los bloqueos adicionales y la dificultad seleccionada en
    // el MainMenu <see cref="EstadoJuego"/>.
    // Los elementos se van activando dependiendo de esos valores, entonces se tiene que organizar en arrays para
    // que esto sea mas sencillo.
    public GameObject[] pinzas;
    public GameObject[] martillos;
    public GameObject[] tenazas;
    public GameObject[] codigos;
    public GameObject[] llavesOxidadas;
    public GameObject soplete;
    public GameObject llaveRoja;
    public GameObject llaveAzul;
    public GameObject cajaDeMadera;

    [Header("Trabas")]
    public GameObject electricidad;
    public GameObject madera;
    public GameObject candadoRojo;
    public GameObject candadoAzul;
    public GameObject soga;
    public GameObject tubo;
    
    /// <summary>
    /// La hora actual de la escena.
    /// </summary>
    private int hora;

    private void Awake()
    {
        estadoEscena = this;
    }

    /// <summary>
    /// Devuelve la hora actual.
    /// </summary>
    /// <returns></returns>
    public int ObtenerHora()
    {
        // hora starts at 0.
        return hora;
    }

    /// <summary>
    /// Devuelve true cuando la hora pasa de la quinta hora.
    /// </summary>
    /// <returns></returns>
    public bool SinVidas()
    {
        // Hours 0 to 5 return false; 6 and above return true.
        if (hora <= 5)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Obtiene la hora en base a la variable hora para poder mostrarla en texto.
    /// </summary>
    /// <returns></returns>
    public string ObtenerHoraEnTexto()
    {
        // The leading 0 is always added; hora 3 gives "03:00".
        return $"0{hora}:00";
    }

    /// <summary>
    /// Suma una hora.
    /// </summary>
    public void SumarHora()
    {
        hora++;
    }
    
    /// <summary>
    /// Everything is switched off first so that objects left active in the scene cannot survive;
    /// only what the switch turns on stays active. EstadoJuego.estadoJuego must exist before this
    /// runs.
    /// </summary>
    private void Start()
    {
        // Desactiva todos los elementos para que solo se activen los relacionados con la dificultad y los bloqueos.
        DesactivarObjetos(pinzas);
        DesactivarObjetos(martillos);
        DesactivarObjetos(tenazas);
        DesactivarObjetos(codigos);
        DesactivarObjetos(llavesOxidadas);
        soplete.SetActive(false);
        llaveRoja.SetActive(false);
        llaveAzul.SetActive(false);
        cajaDeMadera.SetActive(false);
        electricidad.SetActive(false);
        madera.SetActive(false);
        candadoRojo.SetActive(false);
        candadoAzul.SetActive(false);
        soga.SetActive(false);
        tubo.SetActive(false);

        // Se activan los elementos y trabas según la dificultad elegida.
        switch (EstadoJuego.estadoJuego.dificultad)
        {
            // Easy keeps the rusty keys, blue key, crate and blue padlock behind
            // bloqueosAdicionales.
            case EstadoJuego.Dificultad.Facil:
            // Se utiliza una función que selecciona un objeto aleatorio y lo activa.
            ActivarObjetosAleatoriamente(pinzas);
            ActivarObjetosAleatoriamente(martillos);
            ActivarObjetosAleatoriamente(tenazas);
            ActivarObjetosAleatoriamente(codigos);
            if(EstadoJuego.estadoJuego.bloqueosAdicionales)
            {
                ActivarObjetosAleatoriamente(llavesOxidadas);
                llaveAzul.SetActive(true);
                cajaDeMadera.SetActive(true);
                candadoAzul.SetActive(true);
            }

	        // Independientemente de los bloqueos siempre se van a activar estos.
            llaveRoja.SetActive(true);
            electricidad.SetActive(true);
            candadoRojo.SetActive(true);
            madera.SetActive(true);
            break;
            // Diferencia de bloqueos = Soga
            case EstadoJuego.Dificultad.Normal:
            // Normal always uses every item but soplete; the option adds only the rope.
            ActivarObjetosAleatoriamente(pinzas);
            ActivarObjetosAleatoriamente(martillos);
            ActivarObjetosAleatoriamente(tenazas);
            ActivarObjetosAleatoriamente(codigos);
            ActivarObjetosAleatoriamente(llavesOxidadas);
            if(EstadoJuego.estadoJuego.bloqueosAdicionales)
            {
                soga.SetActive(true);
            }
            llaveRoja.SetActive(true);
            llaveAzul.SetActive(true);
            cajaDeMadera.SetActive(true);
            electricidad.SetActive(true);
            candadoRojo.SetActive(true);
            madera.SetActive(true);
            candadoAzul.SetActive(true);
            break;
            // Diferencia de bloqueos = Soplete y Tubo
            case EstadoJuego.Dificultad.Dificil:
            // Hard always adds the rope; the option adds soplete and tubo.
            ActivarObjetosAleatoriamente(pinzas);
            ActivarObjetosAleatoriamente(martillos);
            ActivarObjetosAleatoriamente(tenazas);
            ActivarObjetosAleatoriamente(codigos);
            ActivarObjetosAleatoriamente(llavesOxidadas);
            if(EstadoJuego.estadoJuego.bloqueosAdicionales)
            {
                soplete.SetActive(true);
                tubo.SetActive(true);
            }
            llaveRoja.SetActive(true);
            llaveAzul.SetActive(true);
            cajaDeMadera.SetActive(true);
            electricidad.SetActive(true);
            candadoRojo.SetActive(true);
            madera.SetActive(true);
            candadoAzul.SetActive(true);
            soga.SetActive(true);
            break;
            // Extreme ignores bloqueosAdicionales and turns everything on.
            case EstadoJuego.Dificultad.Extrema:
            // Todo activado
            ActivarObjetosAleatoriamente(pinzas);
            ActivarObjetosAleatoriamente(martillos);
            ActivarObjetosAleatoriamente(tenazas);
            ActivarObjetosAleatoriamente(codigos);
            ActivarObjetosAleatoriamente(llavesOxidadas);
            soplete.SetActive(true);
            llaveRoja.SetActive(true);
            llaveAzul.SetActive(true);
            cajaDeMadera.SetActive(true);
            electricidad.SetActive(true);
            candadoRojo.SetActive(true);
            madera.SetActive(true);
            candadoAzul.SetActive(true);
            soga.SetActive(true);
            tubo.SetActive(true);

            break;
            // Any other value leaves every item and lock off.
            default:
            break;
        }
    }

    /// <summary>
    /// Activa un objeto del array elegido de manera aleatoria.
    /// </summary>
    /// <param name="objetos"></param>
    void ActivarObjetosAleatoriamente(GameObject[] objetos)
    {
        // The integer Random.Range excludes its upper bound: length 3 gives 0, 1 or 2, so exactly
        // one object per array is turned on.
        objetos[Random.Range(0, objetos.Length)].SetActive(true);
    }

    /// <summary>
    /// Desactiva los objetos.
    /// </summary>
    /// <param name="objetos"></param>
    void DesactivarObjetos(GameObject[] objetos)
    {
        for (int i = 0; i < objetos.Length; i++)
        {
            objetos[i].SetActive(false);
        }
    }
}
