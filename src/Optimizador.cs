/*
 * Shows one floor's meshes at a time. Start gathers every object under the three configured root
 * arrays, descendants included, collects their MeshRenderers per floor, hides them all and shows
 * floor 1. ActivarPiso then swaps which floor's renderers are enabled and skips the work when that
 * floor is already active. Only the renderers' enabled flags change; the objects themselves stay
 * active.
 */
using System.Collections.Generic;
using UnityEngine;

public class Optimizador : MonoBehaviour
{
    public GameObject[] objetosPiso1;
    private List<GameObject> objetosTotalesPiso1 = new List<GameObject>();
    public GameObject[] objetosPiso2;
    private List<GameObject> objetosTotalesPiso2 = new List<GameObject>();
    public GameObject[] objetosPiso3;
    private List<GameObject> objetosTotalesPiso3 = new List<GameObject>();

    private List<MeshRenderer> mallasPiso1 = new List<MeshRenderer>();
    private List<MeshRenderer> mallasPiso2 = new List<MeshRenderer>();
    private List<MeshRenderer> mallasPiso3 = new List<MeshRenderer>();

    /// <summary>
    /// Starts at 0, so the first ActivarPiso(1) from Start is not skipped.
    /// </summary>
    private int pisoActivado;

    void Start()
    {
        ExtraerHijosEnUnaLista(objetosPiso1, objetosTotalesPiso1);
        ExtraerHijosEnUnaLista(objetosPiso2, objetosTotalesPiso2);
        ExtraerHijosEnUnaLista(objetosPiso3, objetosTotalesPiso3);
        ExtraerMeshRendererEnUnaLista(objetosTotalesPiso1, mallasPiso1);
        ExtraerMeshRendererEnUnaLista(objetosTotalesPiso2, mallasPiso2);
        ExtraerMeshRendererEnUnaLista(objetosTotalesPiso3, mallasPiso3);

        DesactivarMeshRenderer(mallasPiso1,mallasPiso2,mallasPiso3);

        ActivarPiso(1);
    }
    /// <summary>
    /// Values other than 1, 2 or 3 change no renderers but are still stored. So ActivarPiso(5)
    /// followed by ActivarPiso(1) runs the floor-1 swap again even if floor 1 was already shown.
    /// </summary>
    public void ActivarPiso(int piso)
    {
        switch (piso)
        {
            case 1:
                if (pisoActivado != piso)
                { 
                    DesactivarMeshRenderer(mallasPiso2, mallasPiso3);
                    ActivarMeshRenderer(mallasPiso1); 
                }
                break;
            case 2:
                if (pisoActivado != piso)
                { 
                    DesactivarMeshRenderer(mallasPiso1, mallasPiso3);
                    ActivarMeshRenderer(mallasPiso2); 
                }
                break;
            case 3:
                if (pisoActivado != piso)
                { 
                    DesactivarMeshRenderer(mallasPiso1, mallasPiso2);
                    ActivarMeshRenderer(mallasPiso3);
                }
                break;
        }
        pisoActivado = piso;
    }
    private void ActivarMeshRenderer(List<MeshRenderer> lista)
    {
        for (int i = 0; i < lista.Count; i++)
        {
            lista[i].enabled = true;
        }
    }
    /// <summary>
    /// params lets a caller hide any number of floors in one call.
    /// </summary>
    private void DesactivarMeshRenderer(params List<MeshRenderer>[] listas)
    {
        for (int listasIndex = 0; listasIndex < listas.Length; listasIndex++)
        {
            for (int i = 0; i < listas[listasIndex].Count; i++)
            {
                listas[listasIndex][i].enabled = false;
            }
        }        
    }
    /// <summary>
    /// Objects without a MeshRenderer are skipped, so empty parent objects add nothing.
    /// </summary>
    private void ExtraerMeshRendererEnUnaLista(List<GameObject> objetos, List<MeshRenderer> lista)
    {
        for (int i = 0; i < objetos.Count; i++)
        {
            MeshRenderer mesh = objetos[i].GetComponent<MeshRenderer>();
            if (mesh != null)
            {
                lista.Add(mesh);
            }
        }
    }

    private void ExtraerHijosEnUnaLista(GameObject[] objetos, List<GameObject> lista)
    {
        for (int i = 0; i < objetos.Length; i++)
        {
            ExtraerHijosEnUnaLista(objetos[i], lista);
        }
    }
    /// <summary>
    /// Adds the object, then walks its children depth-first through recursive calls.
    /// </summary>
    private void ExtraerHijosEnUnaLista(GameObject objeto, List<GameObject> lista)
    {
        lista.Add(objeto);
        for (int i = 0; i < objeto.transform.childCount; i++)
        {
            lista.Add(objeto.transform.GetChild(i).gameObject);
            ExtraerHijosEnUnaLista(objeto.transform.GetChild(i).gameObject, lista);
        }
    }
}
