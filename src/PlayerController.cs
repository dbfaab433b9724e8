/*
 * Turns player input into calls on a PlayerMovementModel. Update picks a scheme from the keyboard,
 * accelerometer, touch and gamepad flags. Each scheme calls TranslateLaterally with -1, 0 or 1 to
 * steer, SetKeyPressed per side for wall rides, and Flip180Degrees for flips. A coroutine started
 * in Start switches gamePadEnabled at runtime to whichever device was used last. The static enable
 * flags are shared by every instance, so other classes such as the tutorial can switch single
 * actions off.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour {
    
    public PlayerMovementModel pm;
    
    public bool accelerometerEnabled;

    public bool mobileTouch;

    public bool gamePadEnabled;

    public static bool flipEnabled = true;

    public static bool translateEnabled = true;

    public static bool wallrideEnabled = true;

	
    void Start()
    {
        // Started by string name, which StopCoroutine(string) can match; it loops without end.
        StartCoroutine("GamePadSwitcher");
    }

    /// <summary>
    /// Switches between keyboard and gamepad based on whichever was used last. This resumes after
    /// Update each frame, so Update has already run the old scheme; the flip calls here keep the
    /// switching press from being lost, while flipEnabled allows flips. The stick must pass 0.5 to switch, above the 0.1 steering
    /// deadzone, so slight drift does not take over.
    /// </summary>
    IEnumerator GamePadSwitcher(){
        while(true){
            yield return null;
            if(gamePadEnabled == true){
                if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetButtonDown("Left") || Input.GetButtonDown("Right")){
                    gamePadEnabled = false;
                }
                else if(Input.GetKeyDown(KeyCode.UpArrow) ||Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("Flip") || Input.GetButtonDown("Alternate Flip")){
                    gamePadEnabled = false;
                    if(flipEnabled){
                        ControlKeyboard180DegreesFlip();
                    }
                }
            }
            else if(gamePadEnabled == false){
                if(Input.GetAxis("GamePadHorizontal") > .5f || Input.GetAxis("GamePadHorizontal") < -.5f){
                    gamePadEnabled = true;
                }
                else if(Input.GetButtonDown("GamePadJump")){
                    gamePadEnabled = true;
                    if(flipEnabled){
                        ControlGamePad180DegreesFlip();
                    }
                }

            }
        }

    }
   
	void Update () {
	
        // Keyboard input runs only when no other scheme is set. The touch and gamepad blocks below
        // do not exclude each other, so with both flags true both run in the same frame.
        if(!accelerometerEnabled && !mobileTouch && !gamePadEnabled){
            if(translateEnabled){
                ControlKeyboardTranslation();
            }
            if(wallrideEnabled){
                ControlKeyboard90DegreesFlip();
            }
            if(flipEnabled){
                if(Input.GetKeyDown(KeyCode.UpArrow) ||Input.GetKeyDown(KeyCode.DownArrow) || Input.GetButtonDown("Flip") || Input.GetButtonDown("Alternate Flip") || Input.GetKeyDown(KeyCode.Space)){
                    ControlKeyboard180DegreesFlip();
                }
            }
        }

        // Accelerometer steering still takes its flips from screen taps, and it is skipped when
        // touch or gamepad is set.
        if(accelerometerEnabled && !mobileTouch && !gamePadEnabled){
            if(translateEnabled){
                ControlAccelerometerTranslation();
            }
            if(flipEnabled){
               ControlAccelerometer180DegreesFlip(); 
            }
            if(wallrideEnabled){
                ControlAccelerometer90DegreesFlip();
            }
        }
        
        if(mobileTouch){
            if(translateEnabled){
                ControlTouchTranslation();
            }
            if(flipEnabled){
                ControlTouch180DegreesFlip();
            }
            if(wallrideEnabled){
                ControlTouch90DegreesFlip();
            }
        }
       
        if(gamePadEnabled){
            if(translateEnabled){
                ControlGamePadTranslation();
            }
            if(wallrideEnabled){
                ControlGamePad90DegreesFlip();
            }
            // GetButtonDown is true for one frame only, so a held jump gives a single flip.
            if(flipEnabled && Input.GetButtonDown("GamePadJump")){
                ControlGamePad180DegreesFlip();
            }
        } 
       
	}

    void ControlKeyboardTranslation(){
        // Steering is -1 for left, 1 for right and 0 when neither or both directions are held, so
        // opposing presses cancel.
        if(!Input.GetKey(KeyCode.LeftArrow) && !Input.GetButton("Left") && !Input.GetKey(KeyCode.RightArrow) && !Input.GetButton("Right")){
            pm.TranslateLaterally(0);
        }
        else{ 
            if(Input.GetKey(KeyCode.LeftArrow) || Input.GetButton("Left")){
                if(Input.GetKey(KeyCode.RightArrow) || Input.GetButton("Right")){
                    pm.TranslateLaterally(0);
                }
                else{
                    pm.TranslateLaterally(-1);
                }
            }
            else if(Input.GetKey(KeyCode.RightArrow) || Input.GetButton("Right")){
                pm.TranslateLaterally(1);
            }
        }
        
        // A release of an arrow, A or D sends 0 after the held checks above. It overrides them for
        // that frame even if another direction is still held.
        if(Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.D)){
            pm.TranslateLaterally(0);
        }
    }

    /// <summary>
    /// Used by keyboard Update and by GamePadSwitcher; the flip sound plays after the model call.
    /// </summary>
    void ControlKeyboard180DegreesFlip(){
       pm.Flip180Degrees(); 
       MasterAudio.PlaySoundAndForget("Flip");

    }
    void ControlKeyboard90DegreesFlip(){
        // Each side reports its held state separately: a held key sends true every frame and its
        // release frame sends false.
        if(Input.GetKey(KeyCode.LeftArrow) || Input.GetButton("Left")){
            pm.SetKeyPressed(-1,true);
        }
        if(Input.GetKey(KeyCode.RightArrow) || Input.GetButton("Right")){
            pm.SetKeyPressed(1,true);
        }
        if(Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetButtonUp("Left")){
            pm.SetKeyPressed(-1,false);
        } 
        if(Input.GetKeyUp(KeyCode.RightArrow) || Input.GetButtonUp("Right")){
            pm.SetKeyPressed(1,false);
        }  
    }
   
    void ControlGamePadTranslation(){
        if(Input.GetAxis("GamePadHorizontal") < -.1f){
            pm.TranslateLaterally(-1);
        }
        else if(Input.GetAxis("GamePadHorizontal") > .1f){
            pm.TranslateLaterally(1);
        }
        else
        {
            pm.TranslateLaterally(0);
        }
    }
    void ControlGamePad180DegreesFlip(){
        pm.Flip180Degrees(); 
        MasterAudio.PlaySoundAndForget("Flip");
    }
    void ControlGamePad90DegreesFlip(){
        // With the 0.1 deadzone, an axis of 0.5 sets right held and clears left, 0 clears both,
        // and -0.5 sets left held and clears right.
        if(Input.GetAxis("GamePadHorizontal") < -.1f){
            pm.SetKeyPressed(-1,true);
        }
        if(Input.GetAxis("GamePadHorizontal") > .1f){
            pm.SetKeyPressed(1,true);
        }
        if(Input.GetAxis("GamePadHorizontal") > -.1f){
            pm.SetKeyPressed(-1,false);
        } 
        if(Input.GetAxis("GamePadHorizontal") <.1f){
            pm.SetKeyPressed(1,false);
        }  
    }


    void ControlTouchTranslation(){
        // Buttons are looked up by name every frame; touch steering uses the same cancel rule as
        // the keyboard.
        VCButtonBase leftButton = VCButtonBase.GetInstance("LeftButton");
        VCButtonBase rightButton = VCButtonBase.GetInstance("RightButton");
        if(leftButton.Pressed == false && rightButton.Pressed == false){
            pm.TranslateLaterally(0);
        }
        else if(leftButton.Pressed == true && rightButton.Pressed == true){
            pm.TranslateLaterally(0);
        }
        else if(leftButton.Pressed == true){
           pm.TranslateLaterally(-1);
        }
        else if(rightButton.Pressed == true){
            pm.TranslateLaterally(1);
        }
        // A press that ends this frame forces 0 even if the other button is still down; steering
        // resumes on the next frame.
        if(leftButton.PressEndedThisFrame == true || rightButton.PressEndedThisFrame == true){
            pm.TranslateLaterally(0);
        }
    }

    void ControlTouch180DegreesFlip(){
        // PressBeganThisFrame gives one flip per tap, however long the button is held.
        VCButtonBase button = VCButtonBase.GetInstance("UpButton");
        if(button.PressBeganThisFrame == true){
            pm.Flip180Degrees();
            MasterAudio.PlaySoundAndForget("Flip");
        }
    }
    void ControlTouch90DegreesFlip(){
         VCButtonBase leftButton = VCButtonBase.GetInstance("LeftButton");
        VCButtonBase rightButton = VCButtonBase.GetInstance("RightButton");
        if(leftButton.Pressed == true){
            pm.SetKeyPressed(-1, true);
        }
        if(rightButton.Pressed == true){
            pm.SetKeyPressed(1, true);
        }
        if(leftButton.PressEndedThisFrame == true){
            pm.SetKeyPressed(-1, false);
        }
        if(rightButton.PressEndedThisFrame == true){
            pm.SetKeyPressed(1, false);
        }
 
    }

    void ControlAccelerometerTranslation(){
        // Tilt beyond 0.1 either way steers. At exactly -0.1 or 0.1 no branch matches, so
        // TranslateLaterally is not called that frame.
        if(Input.acceleration.x > -.1f && Input.acceleration.x < .1f){
            pm.TranslateLaterally(0);
        }
        else if(Input.acceleration.x < -.1f){
            pm.TranslateLaterally(-1);
        }
        else if(Input.acceleration.x > .1f){
            pm.TranslateLaterally(1);
        }
    }


    void ControlAccelerometer180DegreesFlip(){
        if(Input.touchCount > 0){
            // Only the first touch is checked, and only on the frame it begins.
            if(Input.GetTouch(0).phase == TouchPhase.Began){
                pm.Flip180Degrees();
            }
        }
    }
    void ControlAccelerometer90DegreesFlip(){
        // Tilt sets one side held and clears the other. Between -0.1 and 0.1 no call is made, so
        // nothing clears the side last sent as held.
        if(Input.acceleration.x < -.1f){
            pm.SetKeyPressed(-1,true);
            pm.SetKeyPressed(1,false);
        }
        if(Input.acceleration.x > .1f){
            pm.SetKeyPressed(1,true);
            pm.SetKeyPressed(-1,false);
        }
    }
}
