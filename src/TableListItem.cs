namespace ValtaVex
{
    /// <summary>
    /// One line of the table list: a source table, the target table its CV_ method writes, and the
    /// target tables whose rows are summed to compare the counts (by default the target itself).
    /// </summary>
    public class TableListItem
    {
        public TableListItem(string fromTableName, string toTableName, params string[] toCountTableNames)
        {
            FromTableName = fromTableName;
            ToTableName = toTableName;
            ToCountTableNames = toCountTableNames.Length > 0 ? toCountTableNames : new[] { toTableName };
        }

        public string FromTableName { get; private set; }
        public string ToTableName { get; private set; }
        public string[] ToCountTableNames { get; private set; }
        public int FromDataCount { get; set; }
        public int ToDataCount { get; set; }

        public override string ToString()
        {
            return FromTableName;
        }
    }
}
