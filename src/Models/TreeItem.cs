namespace GalroVan.Models
{
    /// <summary>
    /// Base of every table row: the row id, the name that files and lists show, and a copy of the
    /// row's columns.
    /// </summary>
    [System.SerializableAttribute()]
    public abstract class TreeItem
    {
        protected TreeItem() { }

        /// <summary>
        /// Unique within its table; other tables refer to the row by it.
        /// </summary>
        [Attributes.ColumnHeader("ID", 50, 0, Attributes.ColumnHeaderAttribute.eEditFieldKind.NonEdit)]
        public int ID;

        /// <summary> 파일명을 파기 위한 용도 </summary>
        public abstract string ContextName();

        /// <summary>
        /// Copies the columns of another row of the same table, leaving the id unchanged. The base
        /// row has no columns besides the id, so nothing is copied here.
        /// </summary>
        public virtual void Copy(TreeItem treeItem) { }
    }
}
