using System.Collections.Generic;
using System.IO;
using GalroVan.Models;
using UnityEngine;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The product table: what purchases and rewards give.
    /// </summary>
    public class ProductManager : AbstractGameAssetsManager
    {
        private List<ProductItem> m_Items = new List<ProductItem>();

        public override string GetSubFolder()
        {
            return GameAssetsManager.SubFolder;
        }

        public override string GetJsonName()
        {
            return "Products.json";
        }

        /// <summary>
        /// Reads the table at once from DocumentDir, so its rows can be looked up as soon as this
        /// returns.
        /// </summary>
        public override void LoadGameAssets()
        {
            string json = File.ReadAllText(Path.Combine(DocumentDir(), GetJsonName()));
            m_Items = new List<ProductItem>(JsonUtility.FromJson<GameAssetJsonData<ProductItem>>(json).Data);
        }

        public ProductItem FindProduct(int id)
        {
            return m_Items.Find(item => item.ID == id);
        }
    }
}
