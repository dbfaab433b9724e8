/*
 * Replays a fade and a scale tween on this object each time PlayerBlockInteractionModel raises
 * OnPickUp, subscribing only while enabled.
 */
using UnityEngine;

public class MultiplierFeedback : MonoBehaviour
{
    #region Variables & References
        public TweenAlpha tweenAlpha;
        public TweenScale tweenScale;
    #endregion
        
    #region Methods
        void OnEnable()
        {
            PlayerBlockInteractionModel.OnPickUp += StartFeedbackAnimation;
        }
        
        void OnDisable()
        {
            PlayerBlockInteractionModel.OnPickUp -= StartFeedbackAnimation;
        }
        
        void OnDestroy()
        {
            PlayerBlockInteractionModel.OnPickUp -= StartFeedbackAnimation;
        }
        
        private void StartFeedbackAnimation()
        {
            // Resetting before each PlayForward makes a pickup during a running animation restart
            // both tweens from the start.
            tweenAlpha.ResetToBeginning();
            tweenAlpha.PlayForward();
            tweenScale.ResetToBeginning();
            tweenScale.PlayForward();
        }
    #endregion
}
