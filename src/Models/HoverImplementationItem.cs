/*
 * Names a hover implementation, ties it to a hover id and lists the parts it can take as
 * CanPartsItem rows; ContextName returns the name.
 */
using UnityEngine;

using GalroVan.HoverKing.Backends.Protocols.Games;

namespace GalroVan.Models
{
    [System.SerializableAttribute()]
    public class HoverImplementationItem : TreeItem
    {
        public HoverImplementationItem() : base() { }

        /// <summary> 파일명을 파기 위한 용도 </summary>
        public override string  ContextName() { return Name; }

        [Attributes.ColumnHeader("Hover Name", 150, 1, Attributes.ColumnHeaderAttribute.eEditFieldKind.EditField)]
        public string Name = string.Empty;

        [UnityEngine.SerializeField]
        [Attributes.ColumnHeader("Hover Id", 50, 2, Attributes.ColumnHeaderAttribute.eEditFieldKind.HoverId)]
        public int HoverId;

        /// <summary>
        /// Has no column header, so the parts array sits beside the tagged columns; it has no
        /// initializer.
        /// </summary>
        public CanPartsItem[] CanPartsItems;
    }
}
