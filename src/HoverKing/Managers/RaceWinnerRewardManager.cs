using System.Collections.Generic;
using System.IO;
using GalroVan.Models;
using UnityEngine;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The rewards of each rank in each league.
    /// </summary>
    public class RaceWinnerRewardManager : AbstractGameAssetsManager
    {
        private List<RaceWinnerRewardItem> m_Items = new List<RaceWinnerRewardItem>();

        public override string GetSubFolder()
        {
            return GameAssetsManager.SubFolder;
        }

        public override string GetJsonName()
        {
            return "RaceWinnerRewards.json";
        }

        /// <summary>
        /// Reads the table at once from DocumentDir, so its rows can be looked up as soon as this
        /// returns.
        /// </summary>
        public override void LoadGameAssets()
        {
            string json = File.ReadAllText(Path.Combine(DocumentDir(), GetJsonName()));
            m_Items = new List<RaceWinnerRewardItem>(JsonUtility.FromJson<GameAssetJsonData<RaceWinnerRewardItem>>(json).Data);
        }

        /// <summary>
        /// Returns null when the league gives nothing for the rank.
        /// </summary>
        public RaceWinnerRewardItem Find(int raceLeagueId, int rank)
        {
            return m_Items.Find(item => item.RaceLeagueId == raceLeagueId && item.Rank == rank);
        }
    }
}
