/*
 * Maps a text key, Name, to its Korean string, with non-empty defaults so a new row shows
 * placeholder text. Copy overwrites both fields from another row, and ContextName returns Name.
 */
namespace GalroVan.Models
{
    [System.SerializableAttribute()]
    public class LocalizationItem : TreeItem
    {
        public LocalizationItem() : base() { }

        /// <summary> 파일명을 파기 위한 용도 </summary>
        public override string  ContextName() { return Name; }

        public override void Copy(TreeItem treeItem)
        {
            // A source of another type makes copySource null, and the next line then throws.
            LocalizationItem copySource = treeItem as LocalizationItem;
            Name = copySource.Name;
            Korean = copySource.Korean;
        }

        [Attributes.ColumnHeader("Name", 200, 1, Attributes.ColumnHeaderAttribute.eEditFieldKind.EditField)]
        public string Name = "default text name";

        [Attributes.ColumnHeader("Korean", 200, 2, Attributes.ColumnHeaderAttribute.eEditFieldKind.EditField)]
        public string Korean = "기본 한국 이름";
    }
}
