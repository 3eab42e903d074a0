/*
 * Trigger volume that drives the Psicopata's reaction to the player. While the player stays inside
 * and the Psicopata is not attacking, it checks line of sight, starts pursuit and attacks within 2
 * units. en_zona keeps the chase going after sight is lost for as long as the player remains
 * inside. Leaving the trigger resets en_zona, switches agitation off and swaps the capsule
 * collider back for the mesh collider. hacer_ojos_ciegos suppresses both pursuit and attack.
 */
using UnityEngine;

public class VistaPsicopata : MonoBehaviour
{
    private Psicopata psicopata;
    private Jugador jugador;
    private float escala_x_inicial = 1.35f;
    private float escala_x_final = 0.6f;

    [HideInInspector] public MeshCollider mesh_collider;
    [HideInInspector] public CapsuleCollider capsule_collider;
    /// <summary>
    /// Set when the player is seen while hacer_ojos_ciegos is false. It lets pursuit continue when
    /// line of sight is lost.
    /// </summary>
    [HideInInspector] public bool en_zona;
    /// <summary>
    /// When true, a sighting clears en_zona and agitation instead of chasing, and
    /// atacar_si_esta_cerca does nothing.
    /// </summary>
    [HideInInspector] public bool hacer_ojos_ciegos;
    private Agitacion agitacion;


    void Awake()
    {
        psicopata = FindObjectOfType<Psicopata>();
        jugador = FindObjectOfType<Jugador>();
        mesh_collider = GetComponent<MeshCollider>();
        capsule_collider = GetComponent<CapsuleCollider>();
        agitacion = FindObjectOfType<Agitacion>();
    }
    /// <summary>
    /// Pursuit runs before the attack check on each stay callback. Nothing happens while
    /// psicopata.atacando is true.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Jugador") && !psicopata.atacando)
        {
            perseguir_al_jugador();
            atacar_si_esta_cerca();

        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Jugador"))
        {
            en_zona = false;
            mesh_collider.enabled = true;
            capsule_collider.enabled = false;
            agitacion.activada = false;
        }
    }
    private void perseguir()
    {
        psicopata.actualizar_destino(jugador.posicion_para_la_persecucion(), Psicopata.PersiguiendoA.Jugador);
        psicopata.activar_estado(psicopata.EstadoPersecucion);
        agitacion.activada = true;
    }
    private void atacar_si_esta_cerca()
    {
        // World-space distance between the two transforms: 1.5 triggers atacar, while exactly 2.0
        // does not.
        if (Vector3.Distance(psicopata.transform.position, jugador.transform.position) < 2f && !hacer_ojos_ciegos)
        {
            psicopata.atacar();
        }
    }
    private void perseguir_al_jugador()
    {
        if (this.lo_ve())
        {
            if (hacer_ojos_ciegos)
            {
                en_zona = false;
                agitacion.activada = false;
            }
            else
            {
                this.perseguir();
                en_zona = true;
            }
            // After any sighting, blinded or not, the capsule collider replaces the mesh collider
            // until OnTriggerExit restores the mesh.
            mesh_collider.enabled = false;
            capsule_collider.enabled = true;
        }
        else
        {

            // Without line of sight, the chase goes on only if the player was seen earlier. Each
            // call refreshes the destination from the player's current position.
            if (en_zona)
            {
                if (hacer_ojos_ciegos)
                {
                    en_zona = false;
                    agitacion.activada = false;
                    return;
                }
                this.perseguir();
            }

        }
    }
    public bool lo_ve()
    {
        // The player counts as seen only when the returned hit's collider is tagged Jugador. No
        // hit, or a hit on another object in these layers, means not seen.
        RaycastHit hit = psicopata.raycast_hit(jugador.transform.position, LayerMask.GetMask("Estatico", "EstaticoLigeroAlSonido", "Jugador", "Elemento","ElementoConColision","PisoAgente","Techo"));
        return hit.collider && hit.transform.gameObject.CompareTag("Jugador");
    }
    /// <summary>
    /// Only the local x scale changes, to 1.35 when agrandar is true and 0.6 otherwise. The y and z
    /// scales are kept.
    /// </summary>
    public void ajustar_escala_de_vision(bool agrandar)
    {
        if (agrandar) transform.localScale = new Vector3(escala_x_inicial, transform.localScale.y, transform.localScale.z);
        else transform.localScale = new Vector3(escala_x_final, transform.localScale.y, transform.localScale.z);
    }

}
