/*
 * Marked Obsolete with the error flag set, so any reference to this class fails to compile. In
 * Start it adds a PointerUp entry to the required EventTrigger that logs the click and calls the
 * delegate.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GalroVan.HoverKing.UserInterfaces
{
    [System.Obsolete("do not use anywhere", true)]
    [RequireComponent(typeof(Image), typeof(EventTrigger))]
    public class AnimatedButton : MonoBehaviour
    {
        public delegate void OnDoClickedAnimatedButton(GameObject selectedObj);
        public OnDoClickedAnimatedButton onDoItClickedAnimatedButton;

        void Start()
        {
            // Delegate 를 초기화 시키기 위한 작업
            onDoItClickedAnimatedButton = new OnDoClickedAnimatedButton(OnDoItTouchClicked);

            EventTrigger trigger = GetComponent<EventTrigger>();
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerUp; //마우스를 뗄 때
            entry.callback.AddListener((eventData) =>
            {
                Debug.Log("Name : " + gameObject.name + " clicked.");
                onDoItClickedAnimatedButton(gameObject);
            });

            trigger.triggers.Add(entry);
        }

        void OnDoItTouchDown()
        {
        }

        void OnDoItTouchClicked(GameObject selectedObj)
        {
        }
    }
}
