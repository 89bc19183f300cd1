/*
 * Fills one result row. Rank, gamer name and a preformatted time go into their texts when those
 * are wired, and the reward product ids go to the winner reward block if the row has one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GalroVan.Models;
using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.HoverKing.UserInterfaces
{
    public class RaceRewardElementContentControl : MonoBehaviour
    {
        [SerializeField]
        private Text m_Rank;

        [SerializeField]
        private Text m_GamerName;

        [SerializeField]
        private Text m_Seconds;

        [SerializeField]
        private Text m_Distance;

        [SerializeField]
        private RaceWinnerRewardContentControl m_WinnerRewardContent;


        public void SetRank(int rank, string gamerName, string seconds, List<int> rewardProductIds)
        {
            if (null != m_Rank)
            {
                m_Rank.text = rank.ToString();
            }

            if (null != m_GamerName)
            {
                m_GamerName.text = gamerName;
            }

            if (null != m_Seconds)
            {
                m_Seconds.text = seconds;
            }

            // Rows without a winner reward block skip the rewards. A null id list passed on hides
            // that block.
            if (null == m_WinnerRewardContent)
            {
                return;
            }
            m_WinnerRewardContent.Initalize(rewardProductIds);
        }
    }
}
