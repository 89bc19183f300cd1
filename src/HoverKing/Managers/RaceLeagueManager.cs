/*
 * Loads league rows from RaceLeagues.json, whose entrance coins and batteries the wallet check
 * compares.
 */
using GalroVan.Models;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The race league table.
    /// </summary>
    public class RaceLeagueManager : GameAssetsTable<RaceLeagueItem>
    {
        public override string GetJsonName()
        {
            return "RaceLeagues.json";
        }

        /// <summary>
        /// Null when no league has the id.
        /// </summary>
        public RaceLeagueItem Find(int id)
        {
            return FindById(id);
        }
    }
}
