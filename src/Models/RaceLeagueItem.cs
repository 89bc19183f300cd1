namespace GalroVan.Models
{
    /// <summary>
    /// League row: the race course scene it races on and the coins and batteries its entrance
    /// costs.
    /// </summary>
    [System.SerializableAttribute()]
    public class RaceLeagueItem : TreeItem
    {
        public RaceLeagueItem() : base() { }

        /// <summary> 파일명을 파기 위한 용도 </summary>
        public override string ContextName() { return Name; }

        [Attributes.ColumnHeader("League Name", 100, 1, Attributes.ColumnHeaderAttribute.eEditFieldKind.EditField)]
        public string Name = string.Empty;

        /// <summary>
        /// Scene name of the race course.
        /// </summary>
        [Attributes.ColumnHeader("Race Course", 100, 2, Attributes.ColumnHeaderAttribute.eEditFieldKind.RaceLeagueFiles)]
        public string RaceCourse = string.Empty;

        [Attributes.ColumnHeader("Entrance Coin", 60, 3, Attributes.ColumnHeaderAttribute.eEditFieldKind.ItemCountField)]
        public int EntranceCoin;

        [Attributes.ColumnHeader("Entrance Battery", 60, 4, Attributes.ColumnHeaderAttribute.eEditFieldKind.ItemCountField)]
        public int EntranceBattery;
    }
}
