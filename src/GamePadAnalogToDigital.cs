/*
 * Turns four gamepad axes (D-pad and stick, vertical and horizontal) into single-frame presses.
 * When an axis passes 0.1 in either direction, its raw value is published in a static field for
 * one frame and then reset to 0. The axis then stays latched until it reads exactly 0 again, so
 * holding it produces only one press. Other scripts read the static fields.
 */
using UnityEngine;
using System.Collections;

public class GamePadAnalogToDigital : MonoBehaviour
{
    #region Variables and References
        /// <summary>
        /// The four public statics are shared by every instance, so two running components would
        /// write the same fields.
        /// </summary>
        public static float verticalAxisInputValue = 0;
        
        /// <summary>
        /// Latches, set after a press is reported and cleared only when the matching axis returns
        /// to exactly 0.
        /// </summary>
        private bool hasPressedVerticalDirectionalPad;
        private bool hasPressedHorizontalDirectionalPad;
        public static float horizontalAxisInputValue;
        private bool hasPressedVerticalDirectionalStick;
        private bool hasPressedHorizontalDirectionalStick;
        public static float verticalAxisStickInputValue;
        public static float horizontalAxisStickInputValue;
    #endregion
        
    #region Methods
        private void Start()
        {
            StartCoroutine("DetectGamePadAxisInputs");
        }
        
        private IEnumerator DetectGamePadAxisInputs()
        {
            while(true)
            {
                // Example: holding the D-pad up at 1.0 publishes 1 in frame N, resets it to 0 in
                // frame N+1 and latches, and it stays 0 until release. Readings between -0.1 and
                // 0.1, other than 0, neither fire nor release the latch.
                if(Input.GetAxis("GamePadVerticalDPad") > 0.1f || Input.GetAxis("GamePadVerticalDPad") < -0.1f)
                {
                    if(!this.hasPressedVerticalDirectionalPad)
                    {
                        verticalAxisInputValue = Input.GetAxis("GamePadVerticalDPad");
                        
                        // Each yield pauses the whole loop, so the axes checked below are read in
                        // the following frame rather than this one.
                        yield return 0;
                        
                        verticalAxisInputValue = 0;
                        
                        this.hasPressedVerticalDirectionalPad = true;
                    }
                }
            
                // Exact zero is required to re-arm, so an axis that rests slightly off centre
                // stays latched.
                if(Input.GetAxis("GamePadVerticalDPad") == 0)
                {
                    this.hasPressedVerticalDirectionalPad = false;
                }
                
                if(Input.GetAxis("GamePadHorizontalDPad") > 0.1f || Input.GetAxis("GamePadHorizontalDPad") < -0.1f)
                {
                    if(!this.hasPressedHorizontalDirectionalPad)
                    {
                        horizontalAxisInputValue = Input.GetAxis("GamePadHorizontalDPad");
                        
                        yield return 0;
                        
                        horizontalAxisInputValue = 0;
                        
                        this.hasPressedHorizontalDirectionalPad = true;
                    }
                }
            
                if(Input.GetAxis("GamePadHorizontalDPad") == 0)
                {
                    this.hasPressedHorizontalDirectionalPad = false;
                }
                
                if(Input.GetAxis("GamePadVertical") > 0.1f || Input.GetAxis("GamePadVertical") < -0.1f)
                {
                    if(!this.hasPressedVerticalDirectionalStick)
                    {
                        verticalAxisStickInputValue = Input.GetAxis("GamePadVertical");
                        
                        yield return 0;
                        
                        verticalAxisStickInputValue = 0;
                        
                        this.hasPressedVerticalDirectionalStick = true;
                    }
                }
            
                if(Input.GetAxis("GamePadVertical") == 0)
                {
                    this.hasPressedVerticalDirectionalStick = false;
                }
                
                if(Input.GetAxis("GamePadHorizontal") > 0.1f || Input.GetAxis("GamePadHorizontal") < -0.1f)
                {
                    if(!this.hasPressedHorizontalDirectionalStick)
                    {
                        horizontalAxisStickInputValue = Input.GetAxis("GamePadHorizontal");
                        
                        yield return 0;
                        
                        horizontalAxisStickInputValue = 0;
                        
                        this.hasPressedHorizontalDirectionalStick = true;
                    }
                }
            
                if(Input.GetAxis("GamePadHorizontal") == 0)
                {
                    this.hasPressedHorizontalDirectionalStick = false;
                }
                
                // One frame per loop pass when no axis fired.
                yield return null;
            }
        }
    #endregion
}
