using System.Collections.Generic;
using System.Linq;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.Models;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The part table.
    /// </summary>
    public class PartManager : GameAssetsTable<PartItem>
    {
        public override string GetJsonName()
        {
            return "Parts.json";
        }

        public PartItem FindPart(int id)
        {
            return FindById(id);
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
