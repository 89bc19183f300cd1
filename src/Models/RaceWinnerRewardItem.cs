namespace GalroVan.Models
{
    /// <summary>
    /// Reward row: the products given for a rank in a league.
    /// </summary>
    [System.SerializableAttribute()]
    public class RaceWinnerRewardItem : TreeItem
    {
        public RaceWinnerRewardItem() : base() { }

        /// <summary> 파일명을 파기 위한 용도 </summary>
        public override string ContextName() { return string.Empty; }

        [Attributes.ColumnHeader("Race League Id", 80, 1, Attributes.ColumnHeaderAttribute.eEditFieldKind.RaceLeagueId)]
        public int RaceLeagueId;

        [Attributes.ColumnHeader("Rank", 40, 2, Attributes.ColumnHeaderAttribute.eEditFieldKind.ItemCountField)]
        public int Rank;

        /// <summary>
        /// Not a column; the products given for the rank.
        /// </summary>
        public int[] ProductIds;
    }
}
