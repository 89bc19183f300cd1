/*
 * A Button that steers the OwnerGamerInput given in Initialize to the left or right while it is
 * held. Pointer down and up only flip a pressed flag. The work happens in each FixedUpdate, which
 * either sets the side's button state plus a steer value that grows with hold time, or releases
 * the side's button when not held. Nothing happens until Initialize supplies the input, and the
 * None kind never sends anything.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GalroVan.HoverKing.Games;

namespace GalroVan.HoverKing.UserInterfaces
{
    public class HorizantalButton : Button
    {
        public enum eHorizontalKind
        {
            None,
            Left,
            Right
        }

        private float m_PressTime;
        private bool m_IsPressed;
        private eHorizontalKind m_HorizontalKind;
        private OwnerGamerInput m_OwnerGamerInput;

        public void Initialize(OwnerGamerInput ownerGamerInput, eHorizontalKind horizontalKind)
        {
            this.m_OwnerGamerInput = ownerGamerInput;
            this.m_HorizontalKind = horizontalKind;        
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            m_IsPressed = true;
        }
        
        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            m_IsPressed = false;
            // Resetting the time here makes every new press start again at the softer steer value.
            m_PressTime = 0f;
        }

        private void FixedUpdate()
        {
            if(null == this.m_OwnerGamerInput)
            {            
                return;
            }

            if(false == m_IsPressed)
            {
                // On release only the side's button flag is cleared; the last steer value sent is
                // not reset here.
                switch(m_HorizontalKind)
                {
                    case eHorizontalKind.Left:
                        this.m_OwnerGamerInput.SetLeftButton(false);
                        break;

                    case eHorizontalKind.Right:
                        this.m_OwnerGamerInput.SetRightButton(false);
                        break;
                }

                return;
            }        
            m_PressTime = m_PressTime + Time.deltaTime;

            switch(this.m_HorizontalKind)
            {
                case eHorizontalKind.Left:
                    this.m_OwnerGamerInput.SetLeftButton(true);
                    // Lerp clamps its factor to 0..1, so steering starts at 0.7 in magnitude and
                    // reaches 1.0 after one second held. For Left, half a second gives -0.85.
                    this.m_OwnerGamerInput.SetSteerInput(Mathf.Lerp(-0.7f, -1.0f, m_PressTime));
                    break;

                case eHorizontalKind.Right:
                    this.m_OwnerGamerInput.SetRightButton(true);
                    this.m_OwnerGamerInput.SetSteerInput(Mathf.Lerp(0.7f, 1.0f, m_PressTime));
                    break;
            }
        }

    }
}
