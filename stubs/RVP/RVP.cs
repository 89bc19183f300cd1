// Stand-in for Randomation Vehicle Physics (namespace RVP): the physics is not rebuilt. VehicleParent keeps the inputs the
// game sets and, each FixedUpdate, drives its transform: the forward speed (kept in rb.velocity) builds up towards
// accelInput times the top speed (the time of the HoverMotor force curve's last key, in m/s), a boost raises the top speed,
// brakes and the e-brake slow it, and steer turns the vehicle by up to 90 degrees a second once it moves.
using UnityEngine;

namespace RVP
{
    public abstract class Motor : MonoBehaviour
    {
        public bool ignition;
        public float power = 1f;
        public bool boosting;
        public float boost = 1f;
        public float maxBoost = 1f;
        public float boostBurnRate = 0.1f;
    }

    public class HoverMotor : Motor
    {
        public AnimationCurve forceCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(50f, 0f));
    }

    /// <summary>
    /// These components are empty here; in RVP, StuntDetect detects stunts and VehicleBalance keeps
    /// the vehicle balanced, and this stub does neither.
    /// </summary>
    public class StuntDetect : MonoBehaviour { }
    public class VehicleBalance : MonoBehaviour { }

    public class VehicleParent : MonoBehaviour
    {
        const float DefaultTopSpeed = 50f, MaxTurnDegrees = 90f;
        [System.NonSerialized] public Rigidbody rb;
        public Motor engine;
        public float accelInput, brakeInput, steerInput, ebrakeInput;
        public bool boostButton, brakeIsReverse = true, holdEbrakePark = true;
        public float velMag;
        public Vector3 localVelocity;

        public void SetAccel(float f) => accelInput = Mathf.Clamp(f, 0f, 1f);
        public void SetBrake(float f) => brakeInput = Mathf.Clamp(f, 0f, 1f);
        public void SetSteer(float f) => steerInput = Mathf.Clamp(f, -1f, 1f);
        public void SetEbrake(float f) => ebrakeInput = Mathf.Clamp(f, 0f, 1f);
        public void SetBoost(bool b) => boostButton = b;

        protected void Awake()
        {
            if (rb == null) rb = GetComponent<Rigidbody>() ?? gameObject.AddComponent<Rigidbody>();
            if (engine == null)
            {
                Motor[] motors = GetComponentsInChildren<Motor>();
                engine = motors.Length > 0 ? motors[0] : gameObject.AddComponent<HoverMotor>();
            }
        }

        float TopSpeed()
        {
            AnimationCurve curve = (engine as HoverMotor)?.forceCurve;
            return curve != null && curve.length > 0 ? curve.keys[curve.length - 1].time : DefaultTopSpeed;
        }

        protected void FixedUpdate()
        {
            float dt = Time.fixedDeltaTime;
            Transform tr = transform;
            Vector3 forward = tr.forward;
            float speed = Vector3.Dot(rb.velocity, forward);
            if (rb.isKinematic) speed = 0f;
            else
            {
                bool on = engine.ignition;
                engine.boosting = on && boostButton && engine.boost > 0f;
                if (engine.boosting) engine.boost = Mathf.Clamp(engine.boost - engine.boostBurnRate * dt, 0f, engine.maxBoost);
                float top = TopSpeed() * (engine.boosting ? 1.3f : 1f);
                float target = on ? accelInput * top : 0f, rate = top * (engine.boosting ? 0.5f : 0.25f);
                if (brakeInput > 0f) { target = brakeIsReverse && speed <= 0.5f ? -0.3f * brakeInput * top : 0f; rate += top * brakeInput; }
                float ebrake = holdEbrakePark && accelInput <= 0f && Mathf.Abs(speed) < 1f ? 1f : ebrakeInput;
                if (ebrake > 0f) { target *= 1f - ebrake; rate += top * 2f * ebrake; }
                speed = target > speed ? System.Math.Min(speed + rate * dt, target) : System.Math.Max(speed - rate * dt, target);
                float turn = steerInput * MaxTurnDegrees * dt * Mathf.Clamp(Mathf.Abs(speed) / 5f, 0f, 1f) * (speed < 0f ? -1f : 1f);
                if (turn != 0f) tr.Rotate(new Vector3(0f, turn, 0f));
                forward = tr.forward;
                // The transform is moved directly and rb.velocity is only set afterwards, whereas
                // RVP moves the vehicle through forces on its Rigidbody.
                tr.position = tr.position + forward * (speed * dt);
            }
            rb.velocity = forward * speed;
            localVelocity = new Vector3(0f, 0f, speed);
            velMag = Mathf.Abs(speed);
        }
    }

    public class CameraControl : MonoBehaviour
    {
        public Transform target;

        public void Initialize() => Follow();
        protected void LateUpdate() => Follow();

        void Follow()
        {
            if (target == null) return;
            Vector3 at = target.position - target.forward * 6f + new Vector3(0f, 2.5f, 0f);
            transform.position = at;
            transform.rotation = Quaternion.LookRotation(target.position - at);
        }
    }
}
