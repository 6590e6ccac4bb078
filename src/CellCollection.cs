namespace ConHist
{
    using System.Collections;

    /// <summary>
    /// The cells of one grid row, in column order, as RowProperties fills them.
    /// </summary>
    public class CellCollection : CollectionBase
    {
        public Cell this[int index]
        {
            get { return (Cell)this.List[index]; }
        }

        public void Add(Cell cell)
        {
            this.List.Add(cell);
        }
    }
}
