/*
 * Base for pickable world objects. Grabbing hides the object and records it as Cartera's held
 * object; dropping or throwing reactivates it near the camera with physics on. A thrown heavy
 * object that hits the floor or stairs reports noise to Psicopata and plays a landing sound. In
 * water, objects drift to the water's height, and their physics turns off after half a second
 * unless they are held.
 */
using UnityEngine;

/// <summary>
/// CLASE PADRE DEL LOS OBJETOS EN EL UNIVERSO
/// </summary>
public class Objeto : Elemento
{
    protected Psicopata psicopata;
    private Rigidbody rb;
    private Camara camara;
    private bool arrojado;
    protected bool liviano;

    public enum SonidoAlCaer { Solido, Vidrio }
    public SonidoAlCaer sonidoAlCaer;

    protected override void Awake()
    {
        base.Awake();

        psicopata = FindObjectOfType<Psicopata>();
        rb = GetComponent<Rigidbody>();
        camara = FindObjectOfType<Camara>();
        asignar_accion(Accion.Agarrar,true);
    }

    /// <summary>
    /// Whatever the wallet already holds is dropped straight down first, so the previous item is
    /// released before this one takes its place.
    /// </summary>
    public override void accion_general()
    {
        if (Cartera.cartera.contiene_algo())
            Cartera.cartera.obtener_contenido().accion_secundaria(false);
        agarrar_objeto();
    }
    public override void accion_secundaria(bool expulsarHaciaAdelante)
    {
        // Only the object currently in hand can be dropped. A forward throw starts 0.1 below the
        // camera at speed 5 along the view; a plain drop starts 0.3 below at speed 1 downward.
        if (Cartera.cartera.contiene_objeto() && Cartera.cartera.objeto_en_mano == this)
        {
            if (expulsarHaciaAdelante)           
                soltar_objeto(new Vector3(0f, -0.1f, 0f), camara.transform.forward, 5f);
            else
                soltar_objeto(new Vector3(0f, -0.3f, 0f), -camara.transform.up, 1f);
        }
    }
    
    public void agarrar_objeto()
    {
        arrojado = false;
        Cartera.cartera.objeto_en_mano = this;
        gameObject.SetActive(false);
        AudioSource.PlayClipAtPoint(Sonidos.sonidos.agarrar_objeto,transform.position,1);
    }
    public void soltar_objeto(Vector3 desfaseDeLaCamara, Vector3 direccion, float fuerza)
    {        
        // Hand state is cleared before the object reappears, so no held model stays visible while
        // it is back in the world.
        Cartera.cartera.objeto_en_mano = null;
        ObjetosEnMano.vaciar_manos();
        gameObject.SetActive(true);
        gameObject.transform.position = camara.transform.position + desfaseDeLaCamara;
        rb.isKinematic = false;
        rb.useGravity = true;
        rb.velocity = direccion * fuerza;
        // The int overload of Random.Range excludes its maximum, so each axis spins at a whole
        // value from -3 to 2 rad/s.
        rb.angularVelocity = new Vector3(Random.Range(-3, 3), Random.Range(-3, 3), Random.Range(-3, 3));
        arrojado = true;
    }

    private void OnCollisionEnter(Collision coll)
    {
        if (arrojado)       
            colision(coll);         
    }
    private void colision(Collision coll)
    {
        string tag = coll.gameObject.tag;
        if (tag.Equals("Piso") || tag.Equals("Escalera"))
        {
            // Light objects stay silent and keep arrojado, so later floor hits still pass through
            // here.
            if (!liviano)
            {
                psicopata.nuevo_ruido(transform, false);
                arrojado = false;
                switch (sonidoAlCaer)
                {                    
                    case SonidoAlCaer.Solido:
                        AudioSource.PlayClipAtPoint(Sonidos.sonidos.caida_objeto[Random.Range(0, Sonidos.sonidos.caida_objeto.Length)], transform.position, 0.75f);
                        break;
                        case SonidoAlCaer.Vidrio:
                        AudioSource.PlayClipAtPoint(Sonidos.sonidos.caida_botella, transform.position, 0.225f);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Freezes the body once it has settled in water, but not while this object is the one in hand.
    /// </summary>
    private void dormir_rigidbody()
    {
        if (Cartera.cartera.objeto_en_mano != this)
        {
            rb.isKinematic = true;
            rb.useGravity = false;
        }  
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Agua"))
        {
            if (rb.isKinematic == false)
            {
                Invoke("dormir_rigidbody", 0.5f);
            }
            transform.position = new Vector3(transform.position.x,
                 (Mathf.Lerp(transform.position.y, other.transform.position.y, 1f * Time.deltaTime)),
                transform.position.z);            
        }
    }
}
