/*
 * Polls the keyboard each frame, with e grabbing, r dropping, c crouching and space shooting. It
 * also refreshes HUD images from the Vista and Cartera singletons. A pointer press runs the same
 * action as e. Awake publishes the static instance and caches the scene's FP_Controller and Camara
 * transform, which the drop and crouch actions use.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// Este script se encarga de controlar los clicks y las teclas del usuario
public class Controlador : MonoBehaviour, IPointerDownHandler
{
    public static Controlador controlador;
    public UnityEngine.UI.Image imagenPrincipal;
    public UnityEngine.UI.Image imagenInferior;
    public UnityEngine.UI.Image imagenSuperiorIzquierda;
    public Sprite[] iconos;
    FP_Controller fp_controller;
    Transform camara;

    void Awake() {
        controlador = this;
        fp_controller = GameObject.FindObjectOfType<FP_Controller>();
        camara = GameObject.FindObjectOfType<Camara>().transform;
    }

    // Update is called once per frame
    void Update()
    { 
        AlPresionar();
        ActualizarIcono();
    }

    void ActualizarIcono() {
        // A value of -1 means nothing is in view. Any other value indexes iconos, so the array
        // needs an entry for each element number returned.
        if (Vista.vista.obtener_elemento() == -1) {
            imagenPrincipal.enabled = false;
        } else {
            imagenPrincipal.enabled = true;
            imagenPrincipal.sprite = iconos[Vista.vista.obtener_elemento()];
        }

        imagenInferior.enabled = Cartera.cartera.contiene_algo();

    }
    public void AlPresionar() {

        // AGARRAR
        if (Input.GetKeyDown("e")) {
            agarrar_objeto();
        }

        // SOLTAR
        if (Input.GetKeyDown("r")) {
            soltar_objeto();
        }

        // AGACHARSE
        if (Input.GetKeyDown("c")) {
            agacharse();
        }

        // DISPARAR
        if (Input.GetKeyDown("space")) {
            disparar();
        }
    }

    public void agarrar_objeto() {
        if (Vista.vista.algun_objeto_en_vista() && Vista.vista.elemento_en_vista.accion != Elemento.Accion.SinAccion) {
            Vista.vista.elemento_en_vista.accion_general();
        }
    }

    public void soltar_objeto() {
        // A held bone is launched from the camera along its forward direction. The check below can
        // then also run the held content's secondary action, so both steps may happen on one
        // press.
        if (Cartera.cartera.hueso_en_mano != null) {
            Cartera.cartera.hueso_en_mano.GetComponent<DispararRigidbody>().disparar(camara.position, camara.forward, 1.0f, Cartera.cartera.hueso_en_mano.transform.position);
        }

        if (Cartera.cartera.contiene_algo()) {
            Cartera.cartera.obtener_contenido().accion_secundaria(true);
        }
    }

    public void disparar() {
        if (Cartera.cartera.arma_en_mano != null) {
            Cartera.cartera.arma_en_mano.disparar();
        }
    }

    public bool agacharse(bool pararse = false) {
        if (pararse) {fp_controller.crouch = false; return fp_controller.crouch;}
        // Crouching with room to stand gives crouch false and stands up. Crouching under an
        // obstacle, or standing, gives crouch true. The pararse path forces false without checking
        // CanStand.
        fp_controller.crouch = !(fp_controller.IsCrouching() && fp_controller.CanStand());
        return fp_controller.crouch;
    }


    /// <summary>
    /// Uses the same guard as agarrar_objeto, so elements whose accion is SinAccion ignore clicks.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData) {
        if (Vista.vista.algun_objeto_en_vista() && Vista.vista.elemento_en_vista.accion != Elemento.Accion.SinAccion) {
            Vista.vista.elemento_en_vista.accion_general();
        }
    }
}
