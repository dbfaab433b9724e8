/*
 * Handles the player's trigger hits on blocks and keeps its box collider shaped for the current
 * plane. A "Blocks" hit while not invulnerable stops the run and the game, and shows a message
 * first in demo mode. A "TutorialBlocks" hit gives failure feedback and raises
 * TutorialManager.playerFails.
 */
using UnityEngine;

public class PlayerBlockCollider : MonoBehaviour {
    
    public PlayerBlockInteractionModel playerBlockInteractionModel;
    public BoxCollider boxCollider;
    Vector3 colliderSize = new Vector3(0.5f,1,1);
    void OnTriggerEnter(Collider other)
    {
     		
        if(!playerBlockInteractionModel.invulnerable && other.tag=="Blocks"){
            if(GameManager.Instance.demo){
                DemoGameOverMessage.Instance.SetGameOverMessage("GAME OVER");
            }
            playerBlockInteractionModel.StopPlayerRun();
            GameManager.Instance.StopGame();
        }
        else if(!playerBlockInteractionModel.invulnerable && other.tag=="TutorialBlocks"){
           BadBlockFeedback.Instance.FeedbackFailure();
            TutorialManager.playerFails++;
        }
    }

    void LateUpdate(){
        // Only x and y are swapped between the two pairs of planes; z stays at 1 from the
        // initializer.
        if(GameManager.currentPlane == VelociboxPlane.ceiling || GameManager.currentPlane == VelociboxPlane.ground){
            colliderSize.x = 0.5f;
            colliderSize.y = 1;
            boxCollider.size = colliderSize;
        }
        else if(GameManager.currentPlane == VelociboxPlane.left || GameManager.currentPlane == VelociboxPlane.right){
            colliderSize.x = 1;
            colliderSize.y = 0.5f;
            boxCollider.size = colliderSize;
        }
    }
}
