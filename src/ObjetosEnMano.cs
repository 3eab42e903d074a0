/*
 * Holds the hand-held view models, one child per item, in static fields. Any script can show one
 * with activar_elemento or hide them all with vaciar_manos. Awake fills the fields and Start hides
 * everything, so calls must come after Awake.
 */
using UnityEngine;

public class ObjetosEnMano : MonoBehaviour          
{   
    public static GameObject bambu, martillo, pinza, codigo, llaveOxidada,llaveRoja,llaveAzul,
        tenaza, caja_de_madera, escopeta, agarrar,soplete, mujer, botella_1, botella_2, botella_3;

    /// <summary>
    /// Child order fixes the mapping: the object needs at least 16 children, in the order listed,
    /// or GetChild throws.
    /// </summary>
    private void Awake()
    {
        bambu = transform.GetChild(0).gameObject;
        martillo = transform.GetChild(1).gameObject;
        pinza = transform.GetChild(2).gameObject;
        codigo = transform.GetChild(3).gameObject;
        llaveOxidada = transform.GetChild(4).gameObject;
        llaveRoja = transform.GetChild(5).gameObject;
        llaveAzul = transform.GetChild(6).gameObject;
        tenaza = transform.GetChild(7).gameObject;
        caja_de_madera = transform.GetChild(8).gameObject;
        escopeta = transform.GetChild(9).gameObject;
        agarrar = transform.GetChild(10).gameObject;
        soplete = transform.GetChild(11).gameObject;
        mujer = transform.GetChild(12).gameObject;
        botella_1 = transform.GetChild(13).gameObject;
        botella_2 = transform.GetChild(14).gameObject;
        botella_3 = transform.GetChild(15).gameObject;
    }

    void Start()          
    {
        vaciar_manos();                                              
    }

    /// <summary>
    /// Only turns the given model on and leaves hiding the others to vaciar_manos. Rebind resets
    /// the Animator before Play so the named state starts fresh; an empty name skips the Animator
    /// entirely.
    /// </summary>
    public static void activar_elemento(GameObject elemento, string animacion_inicial = "")         
    {
        elemento.SetActive(true);
        if (animacion_inicial != string.Empty)        
        {
            elemento.GetComponentInChildren<Animator>().Rebind();     
            elemento.GetComponentInChildren<Animator>().Play(animacion_inicial);
                    
        }           
    }

    /// <summary>
    /// Hides all sixteen models; Objeto.soltar_objeto and Morza call this when the held object
    /// leaves the hand.
    /// </summary>
    public static void vaciar_manos()
    {        
        bambu.SetActive(false);  
        martillo.SetActive(false);    
        pinza.SetActive(false);      
        codigo.SetActive(false);    
        llaveOxidada.SetActive(false);   
        llaveRoja.SetActive(false);    
        llaveAzul.SetActive(false);   
        tenaza.SetActive(false);  
        caja_de_madera.SetActive(false);  
        escopeta.SetActive(false);      
        agarrar.SetActive(false); 
        soplete.SetActive(false);      
        mujer.SetActive(false);      
        botella_1.SetActive(false);       
        botella_2.SetActive(false);       
        botella_3.SetActive(false);     
    }    
}
