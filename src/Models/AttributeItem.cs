/*
 * Holds one attribute row pairing a commonAttributes value with a float Value edited by slider,
 * with ParentID referring to another entry. ContextName returns an empty string, so the row gives
 * no name of its own. HoverItem, PartItem and ItemPropertyItem each hold an array of these.
 */
using UnityEngine;

using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.Models
{
    [System.SerializableAttribute()]
    public class AttributeItem : TreeItem
    {
        public AttributeItem() : base() { }

        /// <summary> 파일명을 파기 위한 용도 </summary>
        public override string ContextName() { return string.Empty; }

        [Attributes.ColumnHeader("Parent ID", 50, 1, Attributes.ColumnHeaderAttribute.eEditFieldKind.ReferenceAttributes, true)]
        public int ParentID;

        [Attributes.ColumnHeader("Attribute", 100, 2, Attributes.ColumnHeaderAttribute.eEditFieldKind.CommonAttributes)]
        public commonAttributes CommonAttribute;

        [Attributes.ColumnHeader("Value", 100, 3, Attributes.ColumnHeaderAttribute.eEditFieldKind.Slider)]
        public float Value;
    }
}
