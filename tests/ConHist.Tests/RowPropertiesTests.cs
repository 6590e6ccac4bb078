/*
 * Checks how RowProperties shows one grid row in a property grid. Its Cells property uses
 * CellCollectionConverter, which expands into one descriptor per column. Each descriptor is named
 * by the column's header text and reads its value from the cell.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Xunit;

namespace ConHist.Tests
{
    public class RowPropertiesTests
    {
        // An unbound grid with two columns and the row E-1, Ada.
        static DataGridView Grid()
        {
            DataGridView grid = new DataGridView();
            // With no new-row placeholder, Rows[0] is the only row until a test adds more.
            grid.AllowUserToAddRows = false;
            grid.Columns.Add("ID", "ID");
            grid.Columns.Add("EMPLOYEE_NAME", "Employee Name");
            grid.Rows.Add("E-1", "Ada");
            return grid;
        }

        [Fact]
        public void CellsExpandIntoOneDescriptorPerColumn()
        {
            DataGridView grid = Grid();
            RowProperties rp = new RowProperties();
            rp.Row = grid.Rows[0];

            PropertyDescriptor cells = TypeDescriptor.GetProperties(rp)["Cells"];
            Assert.IsType<CellCollectionConverter>(cells.Converter);
            PropertyDescriptorCollection lines = cells.Converter.GetProperties(cells.GetValue(rp));

            Assert.Equal(2, lines.Count);
            // The display name is the header text, not the column name: the second column shows
            // Employee Name, not EMPLOYEE_NAME.
            Assert.Equal("ID", lines[0].DisplayName);
            Assert.Equal("E-1", lines[0].GetValue(rp.Cells));
            Assert.Equal("Employee Name", lines[1].DisplayName);
            Assert.Equal("Ada", lines[1].GetValue(rp.Cells));
        }

        [Fact]
        public void AssigningAnotherRowReplacesTheCellsAndAnEmptyCellReadsEmpty()
        {
            DataGridView grid = Grid();
            grid.Rows.Add("E-2", null);
            RowProperties rp = new RowProperties();
            rp.Row = grid.Rows[0];
            // Assigning a second row must replace the first row's cells rather than add to them,
            // so the count stays at 2.
            rp.Row = grid.Rows[1];

            PropertyDescriptorCollection lines = new CellCollectionConverter().GetProperties(rp.Cells);
            Assert.Equal(2, lines.Count);
            Assert.Equal("E-2", lines[0].GetValue(rp.Cells));
            // The second row's null cell must give an empty description rather than null.
            Assert.Equal("", lines[1].Description);
        }
    }
}
