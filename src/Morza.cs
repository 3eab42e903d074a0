/*
 * Vise puzzle. While the wallet holds a wooden box, using the vise clamps the box in place; using
 * it again breaks the box, reveals the blue key child and alerts Psicopata with a noise at the
 * player's position. caja_colocada drives both the action Update offers and the step
 * accion_general runs.
 */
using UnityEngine;

public class Morza : Elemento
{
    public CajaDeMadera caja_de_madera;  
    public Vector3 caja_posicion;
    public Vector3 caja_rotacion;

    private GameObject llave_azul;
    private Animator animator;
    private bool caja_colocada;
    private Psicopata psicopata;   

    protected override void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();
        // The blue key must be the first child; Start hides it until the box is broken.
        llave_azul = transform.GetChild(0).gameObject;    
        psicopata = FindObjectOfType<Psicopata>();
    }

    protected override void Start()
    {
        base.Start();
        llave_azul.SetActive(false);   
    }
    private void Update()
    {
        if (Cartera.cartera.contiene<CajaDeMadera>() || caja_colocada)       
            asignar_accion(Accion.Agarrar, true);      
        else
            asignar_accion(Accion.SinAccion, true);
    }   

    public override void accion_general()
    {
        if (caja_colocada)        
            romper_caja();       
        else        
            colocar_caja(); 
    }
    /// <summary>
    /// Parents the box to the vise at the configured local pose and makes its collider a trigger
    /// with no action of its own. It then empties the player's hands and clears the held object.
    /// </summary>
    private void colocar_caja()
    {   
        caja_de_madera.gameObject.SetActive(true);
        caja_de_madera.transform.GetComponent<Collider>().isTrigger = true;
        caja_de_madera.asignar_accion(Accion.SinAccion, true);
        caja_de_madera.transform.parent = transform;
        caja_de_madera.transform.localPosition = caja_posicion;
        caja_de_madera.transform.localEulerAngles = caja_rotacion;
        caja_de_madera.inmovilizar();
        caja_de_madera.colocar();
        ObjetosEnMano.vaciar_manos();
        Cartera.cartera.objeto_en_mano = null;
        caja_colocada = true;
    }
   
    private void romper_caja()
    {
        caja_de_madera.explotar();
        llave_azul.SetActive(true);
        animator.Play("Cerrar");
        caja_colocada = false;
        caja_de_madera.trigger(false);
        psicopata.nuevo_ruido(FindObjectOfType<Jugador>().transform, false);
    }    
}
