/*
 * Shows a smoothed frame time and frame rate on a text label every frame.
 */
namespace GalroVan.HoverKing.UserInterfaces
{
    using UnityEngine;
    using UnityEngine.UI;

    public class FPSContentControl : MonoBehaviour
    {
        [SerializeField]
        private Text framePerSecondsText;


        private float deltaTime = 0.0f;
        
        private float beforeDeltaTime = 0.0f;
        private int frameCount = 0;

        private void Start()
        {
            
        }

        private void Update()
        {
            beforeDeltaTime = Time.deltaTime;
            frameCount++;

            // Moves the average 10% toward each unscaled frame time; at a steady 0.02 s it settles
            // at "20.0 ms, (50 FPS)".
            deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
            var msec = deltaTime * 1000.0f;
            var fps = 1.0f / deltaTime;

            framePerSecondsText.text =  string.Format("{0:0.0} ms, ({1:0.} FPS)", msec, fps);
        }

        private void FixedUpdate()
        {
            
        }
    }
}
