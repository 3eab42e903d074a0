using UnityEngine;

// Este script activas objetos del mapa dependiendo de que 'código' se activo en la escena.


public class CodigoEnEscena : MonoBehaviour
{
    [Header("iTownGamePlay")]
    public GameObject iTownGamePlay;

    void Start()
    {
        Analizar();
    }

    void Analizar() {
        // An empty code switches off all level content. A code not listed below leaves objects in
        // their scene state.
        if (EstadoJuego.estadoJuego.codigoEnEscena == string.Empty) {
            DesactivarTodo();
            return;
        }

        switch (EstadoJuego.estadoJuego.codigoEnEscena) {
            case "ITOWN":
                iTownGamePlay.SetActive(true);
                break;
        }
    }

    void DesactivarTodo() {
        iTownGamePlay.SetActive(false);
    }
}
