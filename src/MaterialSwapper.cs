/*
 * Sets this object's material when GameManager or MaterialDebugger raises a material swap. It
 * picks an index in materials from the ID and the current difficulty. The array is laid out in
 * blocks: basic uses the ID itself, super offsets players by 9, and practice offsets everything by
 * 18.
 */
using UnityEngine;

public class MaterialSwapper : MonoBehaviour 
{
    #region Variables And References
        public Material[] materials;
        public bool isPlayer;
        
        private Renderer _renderer;
    #endregion
        
    #region Methods
        private void OnEnable()
        {
            MaterialDebugger.OnMaterialSwap += SwapMaterial;
            GameManager.OnMaterialSwap += SwapMaterial;
        }
        
        private void OnDisable()
        {
            MaterialDebugger.OnMaterialSwap -= SwapMaterial;
            GameManager.OnMaterialSwap -= SwapMaterial;
        }
        
        /// <summary>
        /// Removing a handler that is not subscribed does nothing, so unsubscribing again here
        /// after OnDisable is harmless.
        /// </summary>
        private void OnDestroy()
        {
            MaterialDebugger.OnMaterialSwap -= SwapMaterial;
            GameManager.OnMaterialSwap -= SwapMaterial;
        }
        
        private void Start () 
        {
            _renderer = renderer;
        }
    
        public void SwapMaterial(int materialID)
        {
            switch(GameManager.Instance.difficulty)
            {
                case Difficulty.basic:
                    if(materials[materialID] == null)
                    {
                        Debug.Log(transform.name + " has no material assigned.");
                        return;
                    }
                    _renderer.material = materials[materialID];
                    break;
                case Difficulty.super:
                    if(isPlayer)
                    {
                        // Example: a player object with ID 3 under super uses materials[12], and
                        // practice with ID 3 uses materials[21], so the array needs at least ID +
                        // 19 entries there.
                        _renderer.material = materials[materialID + 9];
                        return;
                    }
                    else if(materialID == 8)
                    {
                        _renderer.material = materials[8];
                        break;
                    }
                    else
                    {
                        _renderer.material = materials[9];
                        break;
                    }
                case Difficulty.practice:
                    _renderer.material = materials[materialID + 18];
                    break;
                case Difficulty.ultra:
                    // Ultra ignores the ID and shows materials[9]; only basic and ultra check for
                    // an empty slot before assigning.
                    if(materials[9] == null)
                    {
                        Debug.Log(transform.name + " has no material assigned.");
                        return;
                    }
                    _renderer.material = materials[9];
                    break;
            }
        }
    #endregion
}
