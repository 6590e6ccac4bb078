/*
 * Turns a grid row into a CellCollection of Cell objects, each holding a column header and a
 * value, so the row can be shown as a property list. Assigning Row rebuilds that collection in
 * place, keeping the same instance that Cells returns.
 */
namespace ConHist
{
    using System.Windows.Forms;
    using System.ComponentModel;

    public class RowProperties
    {
        private DataGridViewRow row;
        internal DataGridViewRow Row
        {
            get { return row; }
            set
            {
                row = value;
                // Row must not be set to null, since setCollection reads row.Cells; each
                // assignment is what refreshes the cell values, which are read only at that
                // moment.
                this.setCollection();
            }
        }

        CellCollection cellCollection = new CellCollection();
        Cell[] cells = null;

        private void setCollection()
        {
            this.cells = new Cell[row.Cells.Count];
            this.cellCollection.Clear();
            for (int i = 0; i < row.Cells.Count; i++)
            {
                Cell c = new Cell();
                c.ColumnName = row.Cells[i].OwningColumn.HeaderText;
                c.ColumnValue = row.Cells[i].Value;

                this.cellCollection.Add(c);
                this.cells[i] = c;
            }
        }
        [TypeConverter(typeof(CellCollectionConverter))]
        public CellCollection Cells
        {
            get { return this.cellCollection; }
        }
    }
}
