using System.Collections.Generic;
using System.Linq;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.Models;
using UnityEngine;

namespace GalroVan.HoverKing.Managers
{
    /// <summary>
    /// The garage catalogue. Its rows are sorted into hovers, consumable items, and the parts and
    /// colours each hover may wear once the tables they point into are loaded.
    /// </summary>
    public class GaragePurchaseManager : GameAssetsTable<GaragePurchaseItem>
    {
        private List<GaragePurchaseItem> m_Hovers = new List<GaragePurchaseItem>();
        private List<GaragePurchaseItem> m_ConsumeItems = new List<GaragePurchaseItem>();

        /// <summary>
        /// Hover id to the parts (colours apart) that the hover may equip.
        /// </summary>
        private Dictionary<int, List<GaragePurchaseItem>> m_Parts = new Dictionary<int, List<GaragePurchaseItem>>();
        private Dictionary<int, List<GaragePurchaseItem>> m_Colors = new Dictionary<int, List<GaragePurchaseItem>>();

        public override string GetJsonName()
        {
            return "GaragePurchases.json";
        }

        /// <summary>
        /// Sorts the rows on sale by what their product gives. A row whose payment, product,
        /// content or asset bundle is missing is logged and left out of every list, so the garage
        /// never shows what cannot be bought or drawn. A part goes to each hover whose
        /// implementation lists it, and only to HoverId when the row names one.
        /// </summary>
        public void LoadGameAssetWithProductPayment(PaymentManager payments, ProductManager products, AssetbundlesManager assetbundles, HoverManager hovers, PartManager parts, ItemManager items, HoverImplementationManager hoverImplementations)
        {
            m_Hovers.Clear();
            m_ConsumeItems.Clear();
            m_Parts.Clear();
            m_Colors.Clear();

            foreach (GaragePurchaseItem garagePurchase in m_Items)
            {
                if (SaleKind.Prohibition == garagePurchase.MarketSailKind)
                {
                    continue;
                }

                ProductItem product = products.FindProduct(garagePurchase.ProductId);
                bool bFound = null != product && null != payments.FindPayment(garagePurchase.PaymentId);
                if (bFound && MarketProductKind.HoversProduct == product.ProductKind)
                {
                    HoverItem hover = hovers.FindHover(product.ContentId);
                    bFound = null != hover && null != assetbundles.FindAssetbundle(hover.AssetbundlesID);
                    if (bFound)
                    {
                        m_Hovers.Add(garagePurchase);
                    }
                }
                else if (bFound && MarketProductKind.ItemsProduct == product.ProductKind)
                {
                    bFound = null != items.FindItem(product.ContentId);
                    if (bFound)
                    {
                        m_ConsumeItems.Add(garagePurchase);
                    }
                }
                else if (bFound && MarketProductKind.PartsProduct == product.ProductKind)
                {
                    PartItem part = parts.FindPart(product.ContentId);
                    bFound = null != part && null != assetbundles.FindAssetbundle(part.AssetbundlesId);
                    if (bFound)
                    {
                        Dictionary<int, List<GaragePurchaseItem>> target = EquipKind.BodyColor == part.Equip ? m_Colors : m_Parts;
                        foreach (HoverItem hover in hovers.Hovers)
                        {
                            HoverImplementationItem implementation = hoverImplementations.FindHoverImplementation(hover.ID);
                            if ((0 < garagePurchase.HoverId && garagePurchase.HoverId != hover.ID) || null == implementation?.CanPartsItems
                                || false == implementation.CanPartsItems.Any(canPart => canPart.PartId == part.ID))
                            {
                                continue;
                            }

                            if (false == target.ContainsKey(hover.ID))
                            {
                                target[hover.ID] = new List<GaragePurchaseItem>();
                            }
                            target[hover.ID].Add(garagePurchase);
                        }
                    }
                }
                else
                {
                    bFound = false;
                }

                if (false == bFound)
                {
                    Debug.LogErrorFormat("GaragePurchaseManager, GaragePurchase is not on sale. Id : {0}, Name : {1}, PaymentId : {2}, ProductId : {3}", garagePurchase.ID, garagePurchase.Name, garagePurchase.PaymentId, garagePurchase.ProductId);
                }
            }
        }

        public GaragePurchaseItem FindGaragePurchase(int id)
        {
            return FindById(id);
        }

        public List<GaragePurchaseItem> GetHovers()
        {
            return m_Hovers;
        }

        public List<GaragePurchaseItem> GetConsumeItems()
        {
            return m_ConsumeItems;
        }

        /// <summary>
        /// An empty list for a hover with no parts.
        /// </summary>
        public List<GaragePurchaseItem> GetParts(int hoverId)
        {
            return m_Parts.ContainsKey(hoverId) ? m_Parts[hoverId] : new List<GaragePurchaseItem>();
        }

        public List<GaragePurchaseItem> GetColors(int hoverId)
        {
            return m_Colors.ContainsKey(hoverId) ? m_Colors[hoverId] : new List<GaragePurchaseItem>();
        }
    }
}
