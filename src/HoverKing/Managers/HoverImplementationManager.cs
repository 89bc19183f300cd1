using System.Collections.Generic;
using System.IO;
using GalroVan.Models;
using UnityEngine;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The parts that each hover may equip.
    /// </summary>
    public class HoverImplementationManager : AbstractGameAssetsManager
    {
        private List<HoverImplementationItem> m_Items = new List<HoverImplementationItem>();

        public override string GetSubFolder()
        {
            return GameAssetsManager.SubFolder;
        }

        public override string GetJsonName()
        {
            return "HoverImplementations.json";
        }

        /// <summary>
        /// Reads the table at once from DocumentDir, so its rows can be looked up as soon as this
        /// returns.
        /// </summary>
        public override void LoadGameAssets()
        {
            string json = File.ReadAllText(Path.Combine(DocumentDir(), GetJsonName()));
            m_Items = new List<HoverImplementationItem>(JsonUtility.FromJson<GameAssetJsonData<HoverImplementationItem>>(json).Data);
        }

        /// <summary>
        /// Looks the row up by its hover id, not by its own id.
        /// </summary>
        public HoverImplementationItem FindHoverImplementation(int hoverId)
        {
            return m_Items.Find(item => item.HoverId == hoverId);
        }
    }
}
