/*
 * Declares the static material-swap event, keyed by material ID, that MaterialSwapper subscribes
 * to.
 */
using UnityEngine;

public class MaterialDebugger : MonoBehaviour 
{
    public delegate void SwapMaterialHandler(int materialID);
    public static event SwapMaterialHandler OnMaterialSwap;

    public bool enableMaterialSwapping;

    void Update () 
    {
    }
}
