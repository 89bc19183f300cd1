/*
 * Turns presses on the left and right steer buttons into a steer value of -1, 0 or 1 for a hover
 * controller. The pointer handlers only set the value. A coroutine started in Start pushes the
 * value to the controller every frame and marks the racer as player-controlled while a button is
 * held. Nothing is sent until Initalize supplies a controller.
 */
namespace GalroVan.HoverKing.UserInterfaces
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    using System.Collections;

    public class MovementContentControl : MonoBehaviour
    {
        public delegate void OnDoItClickedMovement();

        private HoverController ownerHoverController;
        private bool bCanMovement = false;
        /// <summary>
        /// -1 for left, 1 for right, 0 for none.
        /// </summary>
        private int pressValue = 0;
        /// <summary>
        /// Seconds the current press has lasted; reset on release.
        /// </summary>
        private float pressDeltaTime = 0.0f;

        private OnDoItClickedMovement onDoItClickedMovement;

        void Start()
        {
            StartCoroutine(DoItSteer());
        }

        /// <summary>
        /// The callback runs each frame a steer button is held.
        /// </summary>
        public void Initalize(HoverController hoverController, OnDoItClickedMovement onDoItClickedMovement, bool bCanMovement = false)
        {
            SetMovement(bCanMovement);
            ownerHoverController = hoverController;
            this.onDoItClickedMovement = onDoItClickedMovement;
        }

        public void SetMovement(bool bCanMovement)
        {
            this.bCanMovement = bCanMovement;
            // Switching movement off lets go of a held button.
            if (false == bCanMovement)
                pressValue = 0;
        }
        
        public void OnClicked_LeftPointerDown(BaseEventData eventData)
        {
            // Presses are ignored while movement is off.
            if (false == bCanMovement)
                return;
            pressValue = -1;
        }

        public void OnClicked_LeftPointerUp(BaseEventData eventData)
        {
            if (false == bCanMovement)
                return;
            pressValue = 0;
            pressDeltaTime = 0.0f;
        }

        public void OnClicked_RightPointerDown(BaseEventData eventData)
        {
            if (false == bCanMovement)
                return;
            pressValue = 1;
        }

        public void OnClicked_RightPointerUp(BaseEventData eventData)
        {
            if (false == bCanMovement)
                return;
            pressValue = 0;
            pressDeltaTime = 0.0f;
        }

        private IEnumerator DoItSteer()
        {
            while(true) {

                if (null != ownerHoverController)
                {
                    if (pressValue != 0)
                        pressDeltaTime += Time.deltaTime;

                    if (pressValue != 0) {
                        if (null != onDoItClickedMovement)
                            onDoItClickedMovement.Invoke();
                    }

                    // The value is sent every frame, including 0 when idle, so a release stops
                    // steering on the next frame.
                    ownerHoverController.Parent.SetSteer(pressValue);
                    ownerHoverController.GetRacer().IsOwnerControl = (0 == pressValue) ? false : true;
                }

                yield return null;
            }
        }
    }
}
