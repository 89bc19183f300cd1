/*
 * Names an effect and locates its object by asset name and asset bundle name; ContextName returns
 * the effect name. All three strings start empty rather than null.
 */
using UnityEngine;

using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.Models
{
    [System.SerializableAttribute()]
    public class EffectItem : TreeItem
    {
        public EffectItem() : base() { }

        /// <summary> 파일명을 파기 위한 용도 </summary>
        public override string  ContextName() { return Name; }

        [UnityEngine.SerializeField]
        [Attributes.ColumnHeader("Effect Name", 200, 1, Attributes.ColumnHeaderAttribute.eEditFieldKind.EditField)]
        public string Name = string.Empty;

        /// <summary>
        /// Uses the same AssetBundleObject and AssetBundle edit kinds as the matching pair of
        /// fields in AssetbundleItem.
        /// </summary>
        [Attributes.ColumnHeader("Asset Name", 200, 2, Attributes.ColumnHeaderAttribute.eEditFieldKind.AssetBundleObject)]
        public string AssetName = string.Empty;

        [Attributes.ColumnHeader("Asset bundle Name", 200, 3, Attributes.ColumnHeaderAttribute.eEditFieldKind.AssetBundle)]
        public string AssetBundleName = string.Empty;
    }
}
