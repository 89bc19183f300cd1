/*
 * Drives one race hover on an RVP VehicleParent, whose engine must be a HoverMotor. Nothing runs
 * until a game room calls OnHoverControllerInitalized. That call adds the balance, ranking and
 * racer components, tunes the motor, and starts a coroutine that follows boost start and end. Each
 * fixed step then holds the vehicle braked until the room starts, releases it once, refills boost,
 * and freezes it after the race completes. Top speed is kept in m/s as the time of the force
 * curve's last key; SetLimitMaxSpeed writes it from km/h, MaxSpeed reads it back, and boosting and
 * explosions change it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Race;
using GalroVan.HoverKing.Scenes;
using RVP;
using UnityEngine;
using UnityEngine.SceneManagement;
using Protocol = GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.HoverKing
{
    [RequireComponent(typeof(VehicleParent))]
    [RequireComponent(typeof(Animator))]
    public class HoverController : MonoBehaviour, IComparable<HoverController>
    {
        /// <summary>
        /// Unit choice for CurrentSpeed and MaxSpeed. KM multiplies m/s by 3.6 and MPH multiplies
        /// it by 2.23694.
        /// </summary>
        public enum MaxSpeedKind
        {
            KM,
            MPH
        }

        //-------------------------------
        [Header("Audio")]
        [SerializeField] private AudioClip m_AudioBooster = null;

        //-------------------------------
        // Developments
        //-------------------------------
        [Header("Developments")]
        [SerializeField] private float m_Velocities = 0f;

        //------------------------------
        // public macros
        //------------------------------
        public VehicleParent Parent
        {
            get { return m_Parent; }
        }

        public Gamer OwnerGamer;
        /// <summary>
        /// Zero means the racer has not finished. CompareTo ranks any positive value ahead of zero,
        /// and smaller values ahead of larger ones.
        /// </summary>
        public long FinishMilliSeconds;

        public bool IsRaceCompleted { get; set; } = false;

        private VehicleParent m_Parent;
        private Animator anim;
        private HoverControlUnit unit;
        private Transform tr;
        private HoverRacer m_Racer;
        private AbstractGameRoomControl m_GameroomControl;
        private HoverMotor m_Motor;
        private float m_BoostcurrentSeconds = 0f;
        private float m_ShieldSeconds = 0f;
        private bool m_IsEngineStarted;
        private HoverRankerCalculater rankerCalculater;
        public int CurrentRank { get; set; }

        private bool m_bDamaged = false;
        private bool m_bExplosion;
        /// <summary>
        /// Initialization replaces both defaults, with 190 km/h and a burn rate of 0.05.
        /// </summary>
        private float m_BaseMaxSpeed = 210f;
        private float m_BaseBoostPower;
        private float m_BaseBoostBurnRate = 0.1f;

        public Vector3 MissileLocation
        {
            get { return new Vector3(0f, 0f, 2f); }
        }

        public Vector3 ShildLocation
        {
            get { return new Vector3(0f, -0.3f, -0.2f); }
        }

        public Vector3 BoomLocation
        {
            get { return new Vector3(0f, 0f, -2.4f); }
        }

        public bool IsDamaged
        {
            get { return m_bDamaged; }
        }

        public AbstractGameRoomControl GetGameRoomControl()
        {
            return m_GameroomControl;
        }

        public HoverRacer GetRacer()
        {
            return m_Racer;
        }

        public Hover GetHover()
        {
            return unit.Hover;
        }

        //-----------------------------
        // Implemented method 
        //-----------------------------
        public void OnHoverControllerInitalized(Gamer gamer, RacePoint racePoint, AbstractGameRoomControl gameRoomControl)
        {
            // This method must run before the rest of the class does anything. Until then,
            // m_GameroomControl is null so FixedUpdate returns at once, and tr is null so Update
            // never requests a reset.
            Debug.Log($"HoverController, Gamer is Initalized. Gamer {gamer.GetGuid()}, Current Hover Id : {gamer.CurrentHoverId}");

            OwnerGamer = gamer;
            m_GameroomControl = gameRoomControl;

            gameObject.AddComponent<VehicleBalance>();

            // Stunt detect off
            StuntDetect stuntDetect = gameObject.GetComponent<StuntDetect>();
            if (null != stuntDetect)
            {
                stuntDetect.enabled = false;
            }

            rankerCalculater = gameObject.AddComponent<HoverRankerCalculater>();

            unit = gameObject.GetComponent<HoverControlUnit>();
            // Drawing is skipped when the control unit has no Hover, but the HoverControlUnit
            // component itself must exist or this line throws.
            unit.Hover?.Draw(gamer.GetEquipManager().GetEquipList());

            m_Racer = gameObject.AddComponent<HoverRacer>();
            m_Racer.resetReverseCount = 0;
            m_Racer.Initialize(this, racePoint, 10, OnDoItPassRacePoint);

            Parent.brakeIsReverse = false;

            // If the engine is not a HoverMotor, the cast yields null and the next line throws a
            // NullReferenceException.
            m_Motor = Parent.engine as HoverMotor;

            m_BaseBoostBurnRate = 0.05f;
            m_Motor.boostBurnRate = m_BaseBoostBurnRate;

            // Scales whatever power the motor has at this point, so a power of 2 becomes a base of
            // 7.
            m_BaseBoostPower = BoostPower() * 3.5f;
            SetBoostPower(m_BaseBoostPower);

            // 190 km/h becomes a last-key time of about 52.78 m/s.
            m_BaseMaxSpeed = 190f;
            SetLimitMaxSpeed(m_BaseMaxSpeed);

            tr = transform;
            StartCoroutine(OnDoItFixedUpdate());
        }

        //------------------------------
        // go method 
        //------------------------------
        private IEnumerator OnDoItFixedUpdate()
        {
            bool bPrevBoosting = false;
            while (!IsRaceCompleted)
            {
                bool bBoosting = m_Motor.boosting;
                // Acts only when the boosting flag changes, so the sound and booster effects fire
                // once per boost start or end, not on every step. The loop ends once
                // IsRaceCompleted is set.
                if (bPrevBoosting != bBoosting)
                {
                    bPrevBoosting = bBoosting;
                    if (bBoosting)
                    {
                        GameManager.Instance.PlayAudioEffect(m_AudioBooster);
                        // While boosting the cap rises 30%, from 190 to 247 km/h; a damage cap
                        // stays until it ends, which then restores the cap for the boost.
                        if (!m_bDamaged)
                            SetLimitMaxSpeed(m_BaseMaxSpeed * 1.3f);
                        GetHover().BoosterStart();
                    }
                    else
                    {
                        GameManager.Instance.PlayAudioEffectStop();
                        GetHover().BoosterEnd();
                        if (!m_bDamaged)
                            SetLimitMaxSpeed(m_BaseMaxSpeed);
                    }
                }

                yield return new WaitForFixedUpdate();
            }
        }

        private IEnumerator OnDoItBoostEffectStart()
        {
            float maxSeconds = 1f;
            float seconds = 0f;
            while (seconds <= maxSeconds && m_Motor.boosting)
            {
                seconds += Time.unscaledDeltaTime;
                Camera.main.fieldOfView = Mathf.Clamp(seconds, Camera.main.fieldOfView, 70f);
                yield return null;
            }

            if (!m_Motor.boosting)
            {
                Camera.main.fieldOfView = 55f;
            }
            else
            {
                Camera.main.fieldOfView = 70f;
            }
        }

        private IEnumerator OnDoItBoostEffectEnd()
        {
            float maxSeconds = 0.5f;
            float seconds = 0f;
            while (seconds <= maxSeconds && !m_Motor.boosting)
            {
                seconds += Time.unscaledDeltaTime;
                Camera.main.fieldOfView = 55f + (70f - Mathf.Clamp(seconds, 55f, 70f));
                yield return null;
            }

            Camera.main.fieldOfView = 55f;
        }

        public int CurrentSpeed(MaxSpeedKind maxSpeedKind = MaxSpeedKind.KM)
        {
            // velMag is in m/s. For example, 50 m/s gives 180 km/h (×3.6) or 112 mph (×2.23694 =
            // 111.85, rounded).
            float curMaxSpeed = Parent.velMag;
            if (maxSpeedKind == MaxSpeedKind.KM)
            {
                return Mathf.RoundToInt(curMaxSpeed * 3.6f);
            }

            return Mathf.RoundToInt(curMaxSpeed * 2.23694f);
        }

        public void SetLimitMaxSpeed(float maxSpeed)
        {
            // Only the time of the last key moves, not its value. MaxSpeed reads the same time
            // back, so SetLimitMaxSpeed(190) makes MaxSpeed() return 190.
            var lastKeyFrame = m_Motor.forceCurve.keys[m_Motor.forceCurve.keys.Length - 1];
            lastKeyFrame.time = CalculateMaxSpeed2CurveTime(maxSpeed);
            m_Motor.forceCurve.MoveKey(m_Motor.forceCurve.keys.Length - 1, lastKeyFrame);
        }

        public float BoostPower()
        {
            return m_Motor.power;
        }

        public void SetBoostPower(float power)
        {
            m_Motor.power = power;
        }

        public void SetShieldSeconds(float seconds)
        {
            // Adds to the remaining time instead of replacing it, so 3 s left plus 5 gives 8.
            // Update counts the total down to zero.
            m_ShieldSeconds += seconds;
        }

        public void SetRacePoint(RacePoint racePoint)
        {
            // rankerCalculater is only added during initialization, so calling this earlier
            // throws.
            rankerCalculater.SetRacePoint(racePoint);
        }

        public bool IsShield
        {
            get { return m_ShieldSeconds > 0f; }
        }

        private void Awake()
        {
            m_Parent = GetComponent<VehicleParent>();
            anim = GetComponent<Animator>();
        }

        public void Freeze(bool bFreeze, bool bKinematic)
        {
            // Freezing sets full e-brake and turns park holding off; releasing clears the e-brake
            // and turns park holding on. The kinematic flag is set separately.
            Parent.holdEbrakePark = !bFreeze;
            if (bFreeze)
            {
                Parent.SetEbrake(1f);
            }
            else
            {
                Parent.SetEbrake(0f);
            }

            GetComponent<Rigidbody>().isKinematic = bKinematic;
        }

        private void FixedUpdate()
        {
            // Unity's bool conversion also treats a destroyed game room control as missing.
            if (!m_GameroomControl)
            {
                return;
            }

            // Re-applies the brake on every step while the room waits to start.
            if (!m_GameroomControl.IsGameRoomStarted())
            {
                Freeze(true, false);
                return;
            }

            // After completion, RaceFinished runs on every later step, which keeps the body frozen
            // and kinematic.
            if (IsRaceCompleted)
            {
                RaceFinished();
                return;
            }

            // The flag makes the brake release happen on the first started step only, instead of
            // repeating on every step.
            if (!m_IsEngineStarted)
            {
                Freeze(false, false);
                m_IsEngineStarted = true;
            }
            
            UpdateBoost();
        }

        private void Update()
        {
            m_Velocities = Parent.localVelocity.z;
            // Counts the shield down by frame time and clamps it at zero, so IsShield turns false
            // once the time runs out.
            if (m_ShieldSeconds > 0f)
            {
                m_ShieldSeconds -= Time.deltaTime;
                if (m_ShieldSeconds < 0f)
                {
                    m_ShieldSeconds = 0f;
                }
            }

            // Before initialization tr is null, and the null-conditional then makes the comparison
            // false. Once initialized, a reset is requested on every frame the vehicle stays below
            // height 1.
            if (tr?.position.y < 1f && null != m_Racer)
            {
                m_Racer.RequestResetPosition();
            }
        }
        
        private void UpdateBoost()
        {
            if (!Parent.engine.boosting)
            {
                if (Parent.engine.boost < Parent.engine.maxBoost)
                {
                    m_BoostcurrentSeconds += Time.fixedDeltaTime;
                    // While not boosting and below maxBoost, each full second of fixed time adds
                    // 1/150 boost, so a gain of 1 takes 150 s. The timer keeps its count while
                    // boosting.
                    if (1f <= m_BoostcurrentSeconds)
                    {
                        m_BoostcurrentSeconds = 0f;
                        const float deltaBoost = 1f / 150f;
                        Parent.engine.boost += deltaBoost;
                    }
                }
            }
        }

        public int MaxSpeed(MaxSpeedKind maxSpeedKind = MaxSpeedKind.KM)
        {
            float curMaxSpeed = 0f;
            // Returns 0 when the engine is not a HoverMotor. A last-key time of 52.78 gives 190
            // km/h or 118 mph.
            HoverMotor curEngine = Parent.engine as HoverMotor;
            if (null != curEngine)
            {
                curMaxSpeed = curEngine.forceCurve.keys[curEngine.forceCurve.keys.Length - 1].time;
            }

            if (maxSpeedKind == MaxSpeedKind.KM)
            {
                return Mathf.RoundToInt(curMaxSpeed * 3.6f);
            }

            return Mathf.RoundToInt(curMaxSpeed * 2.23694f);
        }

        private void OnDoItPassRacePoint(RacePoint racePoint)
        {
            m_GameroomControl.OnPassRacePoint(this, racePoint);
        }

        private float CalculateMaxSpeed2CurveTime(float maxKmSpeed)
        {
            // Converts km/h to m/s, so 190 becomes 52.78 and 5 becomes about 1.39.
            float time = maxKmSpeed / 3.6f;
            return time;
        }

        public void Explosion()
        {
            // Ignored while an earlier explosion is still being handled or while the shield has
            // time left. DoItWaitDamaged clears the flag at its end.
            if (m_bExplosion)
            {
                return;
            }

            if (IsShield)
            {
                return;
            }

            m_bExplosion = true;
            string triggerExplosion = "damaged_base";
            string stateExplosion = "Demaged_Base";
            anim.SetTrigger(triggerExplosion);

            // Stays 0 if no clip in the controller has that name.
            float demagedLength = 0f;
            RuntimeAnimatorController ac = anim.runtimeAnimatorController;
            for (int i = 0; i < ac.animationClips.Length; i++)
            {
                if (ac.animationClips[i].name.Equals(stateExplosion))
                {
                    demagedLength = ac.animationClips[i].length;
                    break;
                }
            }

            StartCoroutine(DoItWaitDamaged(demagedLength));
        }

        private IEnumerator DoItWaitDamaged(float animClipSeconds)
        {
            m_bDamaged = true;
            // Caps speed at 5 km/h for 1.5 s of unscaled fixed time, then restores the base cap,
            // or the boosted one while boosting.
            SetLimitMaxSpeed(5f);
            float seconds = 0f;
            while (seconds < 1.5f)
            {
                seconds += Time.fixedUnscaledDeltaTime;
                yield return new WaitForFixedUpdate();
            }

            SetLimitMaxSpeed(m_Motor.boosting ? m_BaseMaxSpeed * 1.3f : m_BaseMaxSpeed);
            m_bDamaged = false;
            m_bExplosion = false;
        }

        public void AnimationCompleted()
        {
            Debug.Log("Animation is complated.");
        }

        private void RaceFinished()
        {
            // Freeze is called with bKinematic false, and the next line then sets it true, so the
            // body ends up kinematic.
            Freeze(true, false);
            GetComponent<Rigidbody>().isKinematic = true;
        }

        public int CompareTo(HoverController other)
        {
            // 피니시 되었을 때,
            if (FinishMilliSeconds == 0 && 0 < other.FinishMilliSeconds)
            {
                return 1;
            }
            if (0 < FinishMilliSeconds && other.FinishMilliSeconds == 0)
            {
                return -1;
            }
            if (0 < FinishMilliSeconds && 0 < other.FinishMilliSeconds)
            {
                return FinishMilliSeconds.CompareTo(other.FinishMilliSeconds);
            }

            // Neither racer has finished. On the same path, the smaller distance to the next point
            // ranks first; otherwise the higher PathId ranks first, so path 4 comes before path 3.
            // Both controllers must be initialized.
            if (rankerCalculater.PathId == other.rankerCalculater.PathId)
            {
                return rankerCalculater.GetNextDistance().CompareTo(other.rankerCalculater.GetNextDistance()); // 거리 체크
            }

            return rankerCalculater.PathId.CompareTo(other.rankerCalculater.PathId) * -1; // 패스 아이디 체크
        }
    }
}
