using System.Collections.Generic;
using System.IO;
using GalroVan.Models;
using UnityEngine;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// One game table of GameAssetsManager's sub folder, its rows of type T.
    /// </summary>
    public abstract class GameAssetsTable<T> : AbstractGameAssetsManager where T : TreeItem
    {
        protected List<T> m_Items = new List<T>();

        public override string GetSubFolder()
        {
            return GameAssetsManager.SubFolder;
        }

        /// <summary>
        /// Reads the table at once from DocumentDir, so its rows can be looked up as soon as this
        /// returns.
        /// </summary>
        public override void LoadGameAssets()
        {
            string json = File.ReadAllText(Path.Combine(DocumentDir(), GetJsonName()));
            m_Items = new List<T>(JsonUtility.FromJson<GameAssetJsonData<T>>(json).Data);
        }

        protected T FindById(int id)
        {
            return m_Items.Find(item => item.ID == id);
        }
    }
}
