using GalroVan.Models;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The rewards of each rank in each league.
    /// </summary>
    public class RaceWinnerRewardManager : GameAssetsTable<RaceWinnerRewardItem>
    {
        public override string GetJsonName()
        {
            return "RaceWinnerRewards.json";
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
