/*
 * Feeds mobile touch input to the vehicle on every frame. It always requests full acceleration and
 * never boosts. Steering comes from the first touch's screen half, and is 0 with no touch.
 */
using UnityEngine;
using RVP;

//Sets examples input for mobile device

[RequireComponent(typeof(VehicleParent))]
[DisallowMultipleComponent]
public class MobileInputController : MonoBehaviour
{
    VehicleParent _vp;
    void Start()
    {
        _vp = GetComponent<VehicleParent>();
    }

    void Update()
    {
        _vp.SetAccel(1f);
        var  steer = 0f;
        var boost = false;
        InputTouch(out steer);
        
        _vp.SetSteer(steer);
        _vp.SetBoost(boost);
    }

    void InputTouch(out float steer)
    {
        steer = 0f;
        
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];
            Vector3 viewTouchPosition = Camera.main.ScreenToViewportPoint(touch.position);

            float acntSteer = 0f;
            // The left half of the viewport steers fully left (-1), and anywhere else steers fully
            // right (1). Camera.main must exist while a finger is down.
            if (viewTouchPosition.x < 0.5f)
            {
                acntSteer = -1f;
            }
            else
            {
                acntSteer = 1f;
            }
            
            steer = acntSteer;
        }  
    }
    
    void InputKeyboard(out float steer, out bool boost)
    {
        steer = 0f;
        steer = Input.GetAxis("Accel");
        boost = Input.GetButton("Boost");
    }
}
