/*
 * Rusty key pickup: a grab runs Objeto's pickup, then shows the held rusty key model, starting at
 * its "E_Llave" animation.
 */
using UnityEngine;

public class LlaveOxidada : Objeto
{
    public override void accion_general()
    {
        base.accion_general();       
        ObjetosEnMano.activar_elemento(ObjetosEnMano.llaveOxidada, "E_Llave");
    }
    public override void accion_secundaria(bool expulsarHaciaAdelante)
    {
        base.accion_secundaria(expulsarHaciaAdelante);
    }
}
