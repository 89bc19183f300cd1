using GalroVan.Models;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The asset bundle table: where each hover, part, item and effect asset is found.
    /// </summary>
    public class AssetbundlesManager : GameAssetsTable<AssetbundleItem>
    {
        public override string GetJsonName()
        {
            return "Assetbundles.json";
        }

        /// <summary>
        /// Returns null for an unknown id.
        /// </summary>
        public AssetbundleItem FindAssetbundle(int id)
        {
            return FindById(id);
        }
    }
}
