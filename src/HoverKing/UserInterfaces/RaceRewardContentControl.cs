/*
 * Shows the race result panel. Initalize activates the panel and, for a winner, fires the emblem
 * trigger. It then writes each supplied record into the matching row and sets one animator bool
 * per row to show or hide it. A pointer-up on the panel clears the emblem trigger and all six row
 * bools, then runs the finish callback. Rows map to animator parameters by index, from "1st" for
 * row 0 to "6th" for row 5.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Scenes;
using Debug = UnityEngine.Debug;

namespace GalroVan.HoverKing.UserInterfaces
{
    public class RaceRewardContentControl : MonoBehaviour
    {
        public delegate void OnDoItClickedFinishReward();

        [SerializeField]
        private RaceRewardElementContentControl[] m_Elements;

        [SerializeField]
        private Animator rewardContentAnimator;

        [SerializeField]
        private Animator winnerAnimator;

        /// <summary>
        /// Trigger name shared by DoItWinnerAnimation, which sets it, and OnPointerUp, which resets
        /// it.
        /// </summary>
        private const string WinnerEmblemTriggerName = "DoItWinnerEmblem";

        private RaceRewardContentControl.OnDoItClickedFinishReward m_OnDoItClickedFinishReward;

        // Use this for initialization
        void Start()
        {
            if (m_Elements == null)
            {
                Debug.LogError("RaceRewardElementContentControl is not set.");
                return;
            }
        }

        public void Initalize(List<RaceRecordElement> raceRecordElements, bool bWinner, bool bAdvertisement, RaceRewardContentControl.OnDoItClickedFinishReward onDoItClickedFinishReward)
        {
            this.m_OnDoItClickedFinishReward = onDoItClickedFinishReward;

            // An Animator on an inactive object is not running, so the panel is activated before
            // any parameter is set.
            if (false == gameObject.activeInHierarchy)
            {
                gameObject.SetActive(true);
            }

            if (bWinner)
            {
                DoItWinnerAnimation();
            }

            // Rows past the end of the record list are not rewritten, but their bool is set false.
            // For example, 4 records and 6 rows show rows 0 to 3 and hide rows 4 and 5. Records
            // beyond the row count are ignored.
            for (int i = 0; i < m_Elements.Length; i++)
            {
                bool bValue = (i < raceRecordElements.Count);

                if (bValue)
                {                    
                    RaceRecordElement element = raceRecordElements[i];
                    RaceRewardElementContentControl control = m_Elements[i];
                    // Seconds use the custom pattern "0.00 Sec", so 83.4 becomes "83.40 Sec".
                    control.SetRank(element.Rank, element.Name, element.Seconds.ToString("0.00 Sec"), element.ProductIds);                    
                }

                SetRewardAnimationValues(i, bValue);
            }

        }

        /// <summary>
        /// Sets the emblem trigger once per pass and shows rows 0 to count-1.
        /// </summary>
        private void Test(int count)
        {
            for(int i=0; i<count; i++)
            {
                DoItWinnerAnimation();
                SetRewardAnimationValues(i, true);
            }
        }

        private void SetRewardAnimationValues(int i, bool bValue)
        {
            // Indices outside 0..5 set no parameter but are still logged.
            switch(i)
            {
                case 0:
                    rewardContentAnimator.SetBool("1st", bValue);
                    break;
                case 1:
                    rewardContentAnimator.SetBool("2nd", bValue);
                    break;
                case 2:
                    rewardContentAnimator.SetBool("3rd", bValue);
                    break;
                case 3:
                    rewardContentAnimator.SetBool("4th", bValue);
                    break;
                case 4:
                    rewardContentAnimator.SetBool("5th", bValue);
                    break;
                case 5:
                    rewardContentAnimator.SetBool("6th", bValue);
                    break;
            }

            Debug.LogFormat("SetReward Animation Values : {0}, Value : {1}", i, bValue);
        }

        private void DoItWinnerAnimation()
        {
            if (null == winnerAnimator)
            {
                return;
            }

            winnerAnimator.SetTrigger(WinnerEmblemTriggerName);
        }


        public void OnPointerUp(BaseEventData baseEventData)
        {
            // Resetting clears a trigger that was set but not yet consumed, so it cannot fire on
            // the next showing.
            if(null != winnerAnimator)
            {
                winnerAnimator.ResetTrigger(WinnerEmblemTriggerName);
            }

            // Clears the six fixed rows handled by SetRewardAnimationValues, whatever the element
            // count is.
            for (int i = 0; i < 6; i++)
            {
                this.SetRewardAnimationValues(i, false);
            }

            Debug.Log("OnPointerUp RaceRewardContentControl.");

            if (null == m_OnDoItClickedFinishReward)
            {
                return;
            }
            m_OnDoItClickedFinishReward();
        }
    }
}
