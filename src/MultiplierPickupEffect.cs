/*
 * On each enable, tints the particle start colour by GameManager.multiplier: multiplier 1 uses
 * multiplierPickupColour[0], 3 uses [2], and 0 leaves the colour unchanged.
 */
using UnityEngine;

public class MultiplierPickupEffect : MonoBehaviour
{
    #region Variables and References
        public Color[] multiplierPickupColour;
    
        private ParticleSystem _particleSystem;
    #endregion
        
    #region Methods
        private void OnEnable()
        {
            if(!_particleSystem)
            {
                _particleSystem = this.particleSystem;
            }
            
            if(GameManager.multiplier != 0)
            {
                _particleSystem.startColor = multiplierPickupColour[GameManager.multiplier - 1];
            }
        }
    #endregion
}
