using System.Collections.Generic;
using System.IO;
using System.Linq;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.Models;
using UnityEngine;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The part table.
    /// </summary>
    public class PartManager : AbstractGameAssetsManager
    {
        private List<PartItem> m_Items = new List<PartItem>();

        public override string GetSubFolder()
        {
            return GameAssetsManager.SubFolder;
        }

        public override string GetJsonName()
        {
            return "Parts.json";
        }

        /// <summary>
        /// Reads the table at once from DocumentDir, so its rows can be looked up as soon as this
        /// returns.
        /// </summary>
        public override void LoadGameAssets()
        {
            string json = File.ReadAllText(Path.Combine(DocumentDir(), GetJsonName()));
            m_Items = new List<PartItem>(JsonUtility.FromJson<GameAssetJsonData<PartItem>>(json).Data);
        }

        public PartItem FindPart(int id)
        {
            return m_Items.Find(item => item.ID == id);
        }

        /// <summary>
        /// The equip kinds of every part in an equip group, which are taken off together; null
        /// when no part is in the group.
        /// </summary>
        public List<EquipKind> GetEquipOrdered(int equipGroupOrdered)
        {
            List<EquipKind> kinds = m_Items.Where(item => item.EquipGroupOrdered == equipGroupOrdered).Select(item => item.Equip).Distinct().ToList();
            return 0 < kinds.Count ? kinds : null;
        }
    }
}
