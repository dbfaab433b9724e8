/*
 * Chooses per-pixel or per-vertex rendering for four lights around the play area. At quality level
 * 3 or above, a loop runs every 0.1 s. It renders the light on the side matching
 * GameManager.currentPlane per vertex and the other three per pixel. Below level 3, all four stay
 * per vertex. The choice is remade on start, on enable and whenever QualitySelectButton raises
 * OnQualityChange.
 */
using UnityEngine;
using System.Collections;

public class DynamicLightModeSwitcher : MonoBehaviour
{
    #region Variables And References
        public Light topLight;
        public Light bottomLight;
        public Light leftLight;
        public Light rightLight;
    #endregion
        
    #region Methods
        private void Start()
        {
            // OnEnable also runs before Start on the first activation, so the lights are evaluated
            // twice then; stopping before starting in EnableOrDisableDynamicLights keeps that from
            // leaving two loops.
            EnableOrDisableDynamicLights();
        }
        
        private void OnEnable()
        {
            // Subscribed in OnEnable so a quality change re-evaluates the lights while this object
            // is active; re-evaluated here too, as disabling stops the switching loop.
            QualitySelectButton.OnQualityChange += EnableOrDisableDynamicLights;
            EnableOrDisableDynamicLights();
        }

        private void OnDisable()
        {
            QualitySelectButton.OnQualityChange -= EnableOrDisableDynamicLights;
        }
        
        private void EnableOrDisableDynamicLights()
        {
            // Stopping first keeps at most one loop per component each time this runs;
            // StopCoroutine by name matches because the loop is also started by name.
            StopCoroutine("SwitchLightsContinuously");
            if(QualitySettings.GetQualityLevel() >= 3)
            {
                StartCoroutine("SwitchLightsContinuously");
            }
            else
            {
                // Dropping below level 3 also stops the loop, so these four assignments are the
                // lasting state.
                topLight.renderMode = LightRenderMode.ForceVertex;
                bottomLight.renderMode = LightRenderMode.ForceVertex;
                leftLight.renderMode = LightRenderMode.ForceVertex;
                rightLight.renderMode = LightRenderMode.ForceVertex;
            }
        }
        
        private IEnumerator SwitchLightsContinuously()
        {
            while(true)
            {
                // The wait comes before the switch, so after the loop starts the lights keep their
                // previous modes for the first 0.1 s.
                yield return new WaitForSeconds(0.1f);
                // A plane value that matches none of the four cases leaves all modes as they were.
                switch(GameManager.currentPlane)
                {
                    case VelociboxPlane.ceiling:
                        topLight.renderMode = LightRenderMode.ForceVertex;
                        bottomLight.renderMode = LightRenderMode.ForcePixel;
                        leftLight.renderMode = LightRenderMode.ForcePixel;
                        rightLight.renderMode = LightRenderMode.ForcePixel;
                        break;
                    case VelociboxPlane.ground:
                        topLight.renderMode = LightRenderMode.ForcePixel;
                        bottomLight.renderMode = LightRenderMode.ForceVertex;
                        leftLight.renderMode = LightRenderMode.ForcePixel;
                        rightLight.renderMode = LightRenderMode.ForcePixel;
                        break;
                    case VelociboxPlane.left:
                        topLight.renderMode = LightRenderMode.ForcePixel;
                        bottomLight.renderMode = LightRenderMode.ForcePixel;
                        leftLight.renderMode = LightRenderMode.ForceVertex;
                        rightLight.renderMode = LightRenderMode.ForcePixel;
                        break;
                    case VelociboxPlane.right:
                        topLight.renderMode = LightRenderMode.ForcePixel;
                        bottomLight.renderMode = LightRenderMode.ForcePixel;
                        leftLight.renderMode = LightRenderMode.ForcePixel;
                        rightLight.renderMode = LightRenderMode.ForceVertex;
                        break;
                }
            }
        }
    #endregion
}
