/*
 * Shows one race-start countdown graphic at a time. Awake hides all four objects and keeps them in
 * a list. Each Next call moves one step through None, Third, Second, First and Go, hides every
 * graphic, and shows the one for the new step. Once at Go, Next returns false and changes nothing,
 * because there is no wraparound.
 */
using System.Collections.Generic;

using UnityEngine;

namespace GalroVan.HoverKing.UserInterfaces.Games
{
    /// <summary>
    /// AR과 그 밖에 것들도 경주 준비 상황 시 표시할 UI를 제어한다.
    /// </summary>
    public class CountDownControl : MonoBehaviour
    {
        /// <summary>
        /// 카운트에 따라 보여줄 UI 종류
        /// </summary>
        public enum eStepKind { None, Go, First, Second, Third }

        [SerializeField]
        private GameObject m_Third;
        [SerializeField]
        private GameObject m_Second;
        [SerializeField]
        private GameObject m_First;
        [SerializeField]
        private GameObject m_Go;

        /// <summary>
        /// Used only to hide all graphics at once; Next picks each graphic directly.
        /// </summary>
        private List<GameObject> m_Countdowns = new List<GameObject>();

        /// <summary>
        /// Starts at None, so the first Next shows Third.
        /// </summary>
        private eStepKind m_CurrentKind = eStepKind.None;

        private void Awake()
        {
            // 3초부터 시작한다.
            m_Third.gameObject.SetActive(false);
            m_Second.gameObject.SetActive(false);
            m_First.gameObject.SetActive(false);
            m_Go.gameObject.SetActive(false);

            m_Countdowns.Add(m_Third);
            m_Countdowns.Add(m_Second);
            m_Countdowns.Add(m_First);
            m_Countdowns.Add(m_Go);
        }

        /// <summary>
        /// 다음 단계로 넘어간다
        /// </summary>
        /// <returns>정상적인 경우에는 <c>true</c> 비정상경우 <c>false</c></returns>
        public bool Next()
        {
            var isValid = true;
            switch(m_CurrentKind)
            {
                case eStepKind.None:
                    m_CurrentKind = eStepKind.Third;
                    break;
                case eStepKind.Third:
                    m_CurrentKind = eStepKind.Second;
                    break;
                case eStepKind.Second:
                    m_CurrentKind = eStepKind.First;
                    break;
                case eStepKind.First:
                    m_CurrentKind = eStepKind.Go;
                    break;
                // Reached only from Go, which ends the countdown.
                default:
                    isValid = false;
                    break;
            }

            if(false == isValid)
            {
                return false;
            }

            // Hiding everything first leaves exactly one graphic visible after each step.
            ActivateImages(false);

            switch (m_CurrentKind)
            {
                case eStepKind.Third:
                    m_Third.SetActive(true);
                    break;
                case eStepKind.Second:
                    m_Second.SetActive(true);
                    break;
                case eStepKind.First:
                    m_First.SetActive(true);
                    break;
                case eStepKind.Go:
                    m_Go.SetActive(true);
                    break;
            }

            return true;
        }

        private void ActivateImages(bool bActive)
        {
            for(int i = 0; i < m_Countdowns.Count; ++i)
            {
                m_Countdowns[i].SetActive(bActive);
            }
        }
    }
}
