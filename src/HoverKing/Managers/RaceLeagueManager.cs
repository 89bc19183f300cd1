using System.Collections.Generic;
using System.IO;
using GalroVan.Models;
using UnityEngine;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The race league table.
    /// </summary>
    public class RaceLeagueManager : AbstractGameAssetsManager
    {
        private List<RaceLeagueItem> m_Items = new List<RaceLeagueItem>();

        public override string GetSubFolder()
        {
            return GameAssetsManager.SubFolder;
        }

        public override string GetJsonName()
        {
            return "RaceLeagues.json";
        }

        /// <summary>
        /// Reads the table at once from DocumentDir, so its rows can be looked up as soon as this
        /// returns.
        /// </summary>
        public override void LoadGameAssets()
        {
            string json = File.ReadAllText(Path.Combine(DocumentDir(), GetJsonName()));
            m_Items = new List<RaceLeagueItem>(JsonUtility.FromJson<GameAssetJsonData<RaceLeagueItem>>(json).Data);
        }

        public RaceLeagueItem Find(int id)
        {
            return m_Items.Find(item => item.ID == id);
        }
    }
}
