/*
 * Each frame it casts a ray forward, up to distancia_minima, against three layers and keeps the
 * Elemento hit. Other code reads it through the static vista instance.
 */
using UnityEngine;

public class Vista : MonoBehaviour
{
    public static Vista vista;
    public Elemento elemento_en_vista;
    public float distancia_minima;


    void Awake()
    {
        vista = this;
    }
    void Update()
    {
        RaycastHit hit = new RaycastHit();
        LayerMask mask = LayerMask.GetMask("Elemento","ElementoConColision","Hueso");
        Physics.Raycast(transform.position, transform.forward, out hit,distancia_minima, mask);
        // A hit on an object without an Elemento component also leaves elemento_en_vista null, so
        // algun_objeto_en_vista then reports false.
        elemento_en_vista = hit.collider == null ? null : hit.transform.GetComponent<Elemento>();
    }
    public int obtener_elemento()
    {

        // A held bone blocks every action: -1 is returned whatever is in view. Otherwise the
        // result is the Accion value cast to int.
        if(Cartera.cartera.contiene_hueso()) return -1;
        if (elemento_en_vista == null || elemento_en_vista.accion == Elemento.Accion.SinAccion) return -1;

        return (int)elemento_en_vista.accion;
    }
    public bool algun_objeto_en_vista()
    {
        return elemento_en_vista != null;
    }
}
