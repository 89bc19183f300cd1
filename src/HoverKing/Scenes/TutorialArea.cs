/*
 * Initialize must be called to hand over the callback; when a collider enters, its attached
 * rigidbody is checked for a HoverController, the entered flag is set, and the callback gets this
 * area's kind and that hover.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GalroVan.HoverKing.Scenes
{
    /// <summary>
    /// A trigger box on the tutorial course; the first hover that drives into it starts the
    /// tutorial step of its kind.
    /// </summary>
    [RequireComponent(typeof(BoxCollider))]
    public class TutorialArea : MonoBehaviour
    {
        public enum TutorialKind
        {
            Movement,
            ItemBox,
            UseBoost,
            WeaponEquipment,
            UseShield
        }

        [SerializeField]
        private TutorialKind m_Kind;

        private UnityAction<TutorialKind, HoverController> m_OnDoItEntered;
        /// <summary>
        /// Set by the first hover and never cleared, so later hovers, or the same one driving in
        /// again, are ignored.
        /// </summary>
        private bool m_bEntered;

        /// <summary>
        /// Without this call the area still marks itself entered but reports nothing.
        /// </summary>
        public void Initialize(UnityAction<TutorialKind, HoverController> onDoItEntered)
        {
            m_OnDoItEntered = onDoItEntered;
        }

        private void OnTriggerEnter(Collider other)
        {
            // The hover is looked up on the rigidbody the collider belongs to, so a hover's child
            // collider still counts; colliders with no rigidbody are ignored.
            Rigidbody otherRigidbody = other.attachedRigidbody;
            if (null == otherRigidbody)
                return;

            HoverController hover = otherRigidbody.GetComponent<HoverController>();
            if (null == hover || m_bEntered)
                return;

            m_bEntered = true;
            m_OnDoItEntered?.Invoke(m_Kind, hover);
        }
    }
}
