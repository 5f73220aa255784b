/*
 * Once at Start, gives every Renderer on this object and its active children the sortingOrder
 * order.
 */
using UnityEngine;
 
public class ParticleDepth : MonoBehaviour
{
    public int order;
 
    void Start()
    {
        Renderer[] renders = this.GetComponentsInChildren<Renderer>();
        foreach (Renderer render in renders)
        {
            render.sortingOrder = order;
        }
    }
}
