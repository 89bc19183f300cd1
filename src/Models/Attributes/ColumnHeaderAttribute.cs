/*
 * Defines column metadata for fields and properties. ColumnOptions carries a single bold flag.
 * ColumnHeaderAttribute takes a name, width, index, edit kind and parent-column flag in its
 * constructor and exposes them only through getters, so each applied attribute's values stay
 * fixed.
 */
using System;

namespace GalroVan.Models.Attributes
{
    public class ColumnOptions
    {
        /// <summary>
        /// A public mutable field; it stays false unless a caller sets it.
        /// </summary>
        public bool IsBold = false;
    }

    /// <summary>
    /// Applies to properties and fields, and gives each one its header text, width, index and edit kind.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ColumnHeaderAttribute : Attribute
    {
        /// <summary>
        /// Only NonEdit is used in this code, as the default kind.
        /// </summary>
        public enum eEditFieldKind
        {
            NonEdit,
            EditField,
            ItemCountField,
            AssetBundleObject,
            AssetBundle,
            AssetBundleKind,
            Sprite,
            SpriteAtlas,
            CommonAttributes,
            ReferenceAttributes,
            ItemCategories,
            Assetbundles,
            AssetbundlesId,
            MarketProductKinds,
            EquipKind,
            HoverId,
            PartId,
            ItemId,
            PaymentId,
            ProductId,
            ResourceId,
            ResourceKind,
            StoreSectionKind,
            ContentIdInProduct,
            PaymentKinds,
            LocalizationId,
            LocalizeName,
            RaceLeagueFiles,
            RaceLeagueId,
            SpriteIcon,
            Slider,
            SaleKind,
            BooleanKind
        }

        /// <summary>
        /// These initial values are always replaced, because the constructor assigns every field.
        /// </summary>
        private string m_ColumnName = string.Empty;
        private int m_Width = 0;
        private int m_ColumnIndex = 0;
        private bool m_bParentColumn = false;
        private eEditFieldKind m_EditFieldKind = eEditFieldKind.NonEdit;

        /// <summary>
        /// Only the name, width and index are required. For example, [ColumnHeader("Name", 120, 0)]
        /// gives a non-editable column that is not a parent column. Width and index are stored
        /// without checks, so negative values or duplicate indices are accepted.
        /// </summary>
        public ColumnHeaderAttribute(string columnName, int width, int columnIndex, eEditFieldKind kind = eEditFieldKind.NonEdit, bool bParentColumn = false)
        {
            m_ColumnName = columnName;
            m_Width = width;
            m_ColumnIndex = columnIndex;
            m_EditFieldKind = kind;
            m_bParentColumn = bParentColumn;
        }

        /// <summary>
        /// This property has no setter, and neither do the other properties. Values can only be
        /// given through the constructor arguments.
        /// </summary>
        public string ColumnName
        {
            get
            {
                return m_ColumnName;
            }
        }

        public int Width
        {
            get
            {
                return m_Width;
            }
        }

        public int ColumnIndex
        {
            get
            {
                return m_ColumnIndex;
            }
        }

        /// <summary>
        /// Reports the bParentColumn constructor argument, which defaults to false.
        /// </summary>
        public bool ParentColumn
        {
            get
            {
                return m_bParentColumn;
            }
        }

        public eEditFieldKind EditFieldKind
        {
            get
            {
                return m_EditFieldKind;
            }
        }
    }
}
