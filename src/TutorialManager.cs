/*
 * Runs the tutorial as a sequence of steps keyed by a static point count. StartTutorial resets
 * failures and starts the entry transition. StartStepOneTutorial turns off scoring, leaves only
 * flipping enabled and spawns the first block set. FeedbackTutorial acts on the current
 * tutorialProgressPoints: at set counts it swaps block sets, shows the next instruction after a
 * delay and unlocks controls. At 13 points it wraps up, picks a final message from playerFails,
 * and after six seconds marks the tutorial as played and returns to normal play.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public GameObject stepOneInstruction;
    public GameObject stepTwoInstruction;
    public GameObject stepThreeInstruction;
    public GameObject stepFourInstruction;
    public GameObject stepFiveInstruction;
    public UILabel tutorialPromptLabel;
    public Animation tutorialPromptAnimator;
 
    public Transform step1BlockSet1;
    public Transform step1BlockSet2;
    public Transform step2BlockSet1;
    public Transform step3BlockSet1;
    public Transform step4BlockSet1;

    /// <summary>
    /// Public and static, so it is shared across the scene; it is reset to 0 when step one starts.
    /// </summary>
    public static int tutorialProgressPoints = 0;

    bool listenForPlayerFeedback;

    public string[] finalMessages;

    public UILabel finalMessageLabel;

    public GameObject excellentObject;
    public GameObject notPreparedObject;
    public GameObject destinyObject;
    public GameObject environmentInitializedObject;
    public GameObject initializationObject;

    /// <summary>
    /// Raised by PlayerBlockCollider on each TutorialBlocks hit and reset by StartTutorial. A count
    /// of zero at the end selects the destinyObject text.
    /// </summary>
    public static int playerFails = 0;
    
    static TutorialManager _instance;
    
    /// <summary>
    /// Finds the scene's TutorialManager on first use and caches it. FindObjectOfType returns null
    /// if none exists, and the lookup then repeats on every access.
    /// </summary>
    public static TutorialManager Instance{
       get{
            if(_instance == null)
            {
                _instance =  FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
            }
            return _instance;
       }
    }
    
    
    /// <summary>
    /// Failures are reset first, so hits from earlier runs do not count toward the final message.
    /// </summary>
    public void StartTutorial(){
        playerFails = 0;
        GameManager.Instance.InitializeGameVariables();
        FishEyeController.Instance.InterpolateFishEye(true);
        HudManager.Instance.HideAllPanels();
        PlayerStateManager.inTutorial = true;
        PlayerStateManager.Instance.CubeSlam();
    }

    public void StartStepOneTutorial(){
        PlaneDissolver.Instance.StopAllCoroutines();
        PlaneDissolver.Instance.StartCoroutine("DissolveInAll");
        FishEyeController.Instance.InterpolateFishEye(false);
        Thinksquirrel.Utilities.CameraShake.ShakeAll();
        LevelManager.Instance.SetSpeedsBasedOnMultiplierLevel(0);
        PlayerBlockInteractionModel.Instance.InstantiateHeatWave();
        tutorialProgressPoints = 0;
        GameManager.pointScoringEnabled = false;
        GameManager.meterScoringEnabled = false;
        // Taken together, these toggles leave translation and wall ride off and flipping on, so
        // step one tests flips only.
        PlayerController.flipEnabled = false;
        PlayerController.translateEnabled = false;
        PlayerController.wallrideEnabled = false;
        listenForPlayerFeedback = true;
        PlayerController.flipEnabled = true;
        // The pattern to spawn is chosen by assigning testBlock before calling
        // SpawnBlockPatternFromPool, and every step uses this order.
        BlockPatternManager.Instance.testBlock = step1BlockSet1;
        BlockPatternManager.Instance.SpawnBlockPatternFromPool(true);
        // The prompt text comes from a GameObject's name, so renaming that object changes the text
        // shown.
        tutorialPromptLabel.text=initializationObject.name;
        tutorialPromptAnimator.Play();
        // Invoke by method name; the instruction appears one second after the prompt animation
        // starts.
        Invoke("EnableStepOneInstructions",1);
    }

    public void FeedbackTutorial(){

        if(listenForPlayerFeedback){
            
            // Only exact counts act, so points in between change nothing. The steps need 3, 3, 3
            // and 4 points: 1 and 2 alternate the step one block sets, 3 ends step one, 6 ends
            // step two, 9 ends step three and 13 ends step four.
            switch(tutorialProgressPoints){
                case 1:
                    BlockPatternManager.Instance.DespawnAllBlockPatterns();
                    BlockPatternManager.Instance.testBlock = step1BlockSet2;
                    BlockPatternManager.Instance.SpawnBlockPatternFromPool(true);
                    break;
                case 2:
                    BlockPatternManager.Instance.DespawnAllBlockPatterns();
                    BlockPatternManager.Instance.testBlock = step1BlockSet1;
                    BlockPatternManager.Instance.SpawnBlockPatternFromPool(true);
                    break;
                case 3:
                    PlaneDissolver.Instance.StopAllCoroutines();
                    PlaneDissolver.Instance.StartCoroutine("DissolveInAll");
                    stepOneInstruction.SetActive(false);
                    tutorialPromptLabel.text=excellentObject.name;
                    tutorialPromptAnimator.Play();
                    MasterAudio.PlaySoundAndForget("Achievement1");
                    Invoke("EnableStepTwoInstructions",1);
                    BlockPatternManager.Instance.DespawnAllBlockPatterns();
                    BlockPatternManager.Instance.testBlock = step2BlockSet1;
                    BlockPatternManager.Instance.SpawnBlockPatternFromPool(true);
                    // Step two unlocks steering and wall rides; flipping stays on from step one.
                    PlayerController.translateEnabled = true;
                    PlayerController.wallrideEnabled = true;
                    break;
                case 6:
                    PlaneDissolver.Instance.StopAllCoroutines();
                    PlaneDissolver.Instance.StartCoroutine("DissolveInAll");
                    stepTwoInstruction.SetActive(false);
                    tutorialPromptLabel.text=excellentObject.name;
                    tutorialPromptAnimator.Play();
                    MasterAudio.PlaySoundAndForget("Achievement1");
                    Invoke("EnableStepThreeInstructions",1);
                    BlockPatternManager.Instance.DespawnAllBlockPatterns();
                    BlockPatternManager.Instance.testBlock = step3BlockSet1;
                    BlockPatternManager.Instance.SpawnBlockPatternFromPool(true);
                    break;
                case 9:
                    PlaneDissolver.Instance.StopAllCoroutines();
                    PlaneDissolver.Instance.StartCoroutine("DissolveInAll");
                    stepThreeInstruction.SetActive(false);
                    tutorialPromptLabel.text=excellentObject.name;
                    tutorialPromptAnimator.Play();
                    MasterAudio.PlaySoundAndForget("Achievement1");
                    Invoke("EnableStepFourInstructions",1);
                    BlockPatternManager.Instance.DespawnAllBlockPatterns();
                    BlockPatternManager.Instance.testBlock = step4BlockSet1;
                    BlockPatternManager.Instance.SpawnBlockPatternFromPool(true);
                    // Step four shows the HUD and starts meter scoring from a multiplier of 0;
                    // point scoring stays off until SpawnVelocibox.
                    HudManager.Instance.ShowGameHudPanel();
                    GameManager.multiplier=0;
                    GameManager.meterScoringEnabled = true;
                    break;
                case 13:
                    PlaneDissolver.Instance.StopAllCoroutines();
                    PlaneDissolver.Instance.StartCoroutine("DissolveInAll");
                    // Timeline after 13 points: the prompt shows at 1 s, the step five instruction
                    // from 2 s to 6 s, and the hand-off at 6 s. The final message is set now,
                    // before step five shows.
                    PlayerBlockInteractionModel.Instance.StopPlayerRun();
                    LevelManager.Instance.SetMenuSpeed();
                    FOVManager.Instance.StartWarpSpeed();
                    FishEyeController.Instance.InterpolateFishEye(true);
                    // The next run starts on the ground plane.
                    GameManager.currentPlane = VelociboxPlane.ground;
                    stepFourInstruction.SetActive(false);
                    Invoke("EnvironmentInitializePrompt",1);
                    SetFinalMessage();
                    Invoke("EnableStepFiveInstructions",2);
                    Invoke("DisableStepFiveInstructions",6);
                    BlockPatternManager.Instance.DespawnAllBlockPatterns();
                    BlockPatternManager.Instance.testBlock = null;
                    Invoke("SpawnVelocibox",6);
                    break;
            }
        }
    }

    void SpawnVelocibox(){
        // PlayerPrefs keeps the flag across sessions. Point scoring is turned back on and
        // inTutorial cleared before CubeSlam is called again, this time outside the tutorial.
        PlayerPrefs.SetInt("TutorialPlayed",1);
        GameManager.pointScoringEnabled = true;
        PlayerStateManager.inTutorial = false;
        PlayerStateManager.Instance.CubeSlam();
    }

    void EnableStepOneInstructions(){
        stepOneInstruction.SetActive(true);
    }

    void EnableStepTwoInstructions(){
        stepTwoInstruction.SetActive(true);
    }

    void EnableStepThreeInstructions(){
        stepThreeInstruction.SetActive(true);
    }
    

    void EnableStepFourInstructions(){
        stepFourInstruction.SetActive(true);
    }

    void EnableStepFiveInstructions(){
        stepFiveInstruction.SetActive(true);
    }

    void DisableStepFiveInstructions(){
        stepFiveInstruction.SetActive(false);
    }

    void EnvironmentInitializePrompt(){
        tutorialPromptLabel.text=environmentInitializedObject.name;
        tutorialPromptAnimator.Play();
        MasterAudio.PlaySoundAndForget("Achievement2");
    }
    void SetFinalMessage(){
        // Only a tutorial with no TutorialBlocks hits shows the destiny text, and the
        // "initialized" achievement is set only when GameManager's steam flag is on.
        if(playerFails == 0){
            finalMessageLabel.text = destinyObject.name;
            if(GameManager.Instance.steam){
                SteamAchievementsManager.Instance.SetAchievements("initialized");
            }
        }
        else{
            finalMessageLabel.text = notPreparedObject.name;
        }
    }

}
