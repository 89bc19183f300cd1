using System.Collections.Generic;
using System.IO;
using GalroVan.Models;
using UnityEngine;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The payment (price) table.
    /// </summary>
    public class PaymentManager : AbstractGameAssetsManager
    {
        private List<PaymentItem> m_Items = new List<PaymentItem>();

        public override string GetSubFolder()
        {
            return GameAssetsManager.SubFolder;
        }

        public override string GetJsonName()
        {
            return "Payments.json";
        }

        /// <summary>
        /// Reads the table at once from DocumentDir, so its rows can be looked up as soon as this
        /// returns.
        /// </summary>
        public override void LoadGameAssets()
        {
            string json = File.ReadAllText(Path.Combine(DocumentDir(), GetJsonName()));
            m_Items = new List<PaymentItem>(JsonUtility.FromJson<GameAssetJsonData<PaymentItem>>(json).Data);
        }

        public PaymentItem FindPayment(int id)
        {
            return m_Items.Find(item => item.ID == id);
        }
    }
}
