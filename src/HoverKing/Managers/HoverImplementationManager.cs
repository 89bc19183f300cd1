using GalroVan.Models;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The parts that each hover may equip.
    /// </summary>
    public class HoverImplementationManager : GameAssetsTable<HoverImplementationItem>
    {
        public override string GetJsonName()
        {
            return "HoverImplementations.json";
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
