/*
 * Describes one asset bundle entry as a tree row: five editable fields, each tagged with a column
 * header that gives its caption and edit kind, plus a NonEdit column for the asset name without
 * extension. ToString joins the inherited ID and these fields into one labelled line, and
 * ContextName hands back Name.
 */
using UnityEngine;

using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.Models
{
    [System.SerializableAttribute()]
    public class AssetbundleItem : TreeItem
    {
        public AssetbundleItem() : base() { }

        /// <summary>
        /// Builds a one-line summary that leaves out AssetNameWithoutExtension; strings left at
        /// their empty defaults show as nothing after their label, and the enums print by name.
        /// </summary>
        public override string ToString()
        {
            return "Id : " + ID +
                ", Name : " + Name +
                ", Kind : " + Assetbundles +
                ", AssetBundle Kind : " + AssetbundleKind +
                ", Asset Name : " + AssetName +
                ", AssetBundleName : " + AssetBundleName;
        }

        /// <summary> 파일명을 파기 위한 용도 </summary>
        public override string  ContextName() { return Name; }

        /// <summary>
        /// The header order numbers run 1 to 6 without following declaration order; this
        /// first-declared field is column 2.
        /// </summary>
        [Attributes.ColumnHeader("Kind", 50, 2, Attributes.ColumnHeaderAttribute.eEditFieldKind.Assetbundles)]
        public assetbundles Assetbundles;

        [Attributes.ColumnHeader("Asset Bundle Kind", 100, 3, Attributes.ColumnHeaderAttribute.eEditFieldKind.AssetBundleKind)]
        public eAssetBundleKind AssetbundleKind;

        [Attributes.ColumnHeader("Name", 100, 1, Attributes.ColumnHeaderAttribute.eEditFieldKind.EditField)]
        public string Name = string.Empty;

        [Attributes.ColumnHeader("Asset Name", 100, 4, Attributes.ColumnHeaderAttribute.eEditFieldKind.AssetBundleObject)]
        public string AssetName = string.Empty;

        [Attributes.ColumnHeader("Asset bundle Name", 100, 5, Attributes.ColumnHeaderAttribute.eEditFieldKind.AssetBundle)]
        public string AssetBundleName = string.Empty;

        [Attributes.ColumnHeader("Asset bundle Name", 100, 6, Attributes.ColumnHeaderAttribute.eEditFieldKind.NonEdit)]
        public string AssetNameWithoutExtension = string.Empty;
    }
}
