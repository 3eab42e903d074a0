/*
 * Blue key pickup: a grab runs the shared pickup from Objeto, then shows the held blue key model,
 * starting at its "E_Llave" animation.
 */
using UnityEngine;

public class LlaveAzul : Objeto          
{
    public override void accion_general()          
    {
        base.accion_general();
        ObjetosEnMano.activar_elemento(ObjetosEnMano.llaveAzul, "E_Llave");
    }
    public override void accion_secundaria(bool expulsarHaciaAdelante)
    {
        base.accion_secundaria(expulsarHaciaAdelante);
    }
}
