namespace ConHist
{
    /// <summary>
    /// One column of a grid row: its header text and the value it holds.
    /// </summary>
    public class Cell
    {
        public string ColumnName { get; set; }

        public object ColumnValue { get; set; }
    }
}
