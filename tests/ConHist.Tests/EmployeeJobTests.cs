/*
 * Drives each employee job through the forms, from the main window through the list, the editor
 * and the history window. Outcomes are checked against the list procedure STP_GET_EMPLOYEES. Rows
 * are seeded with Db.InsertEmployee, or by the editor, which makes its own id. A button that opens
 * a dialog is pressed through Ui.ClickAndHandle, whose handler must end the dialog before the
 * click returns. Database tests finish by asserting that the disposed forms left no connection to
 * port 1433 open. The version checks expect an insert to start at 1 and each save to add one.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ConHist.Tests
{
    // One test per employee job, through the forms as the program joins them.
    public class EmployeeJobTests
    {
        /// <summary>
        /// Reads the employee back from the list procedure. The result is null when no row has the
        /// id.
        /// </summary>
        static DataRow Saved(string id)
        {
            return Db.Saved("STP_GET_EMPLOYEES", id);
        }

        [Fact]
        public void MainWindowOpensTheEmployeesList()
        {
            using (frmMain main = new frmMain())
            {
                main.Show();
                // Only the title of the list that opens is checked, so nothing is seeded here. The
                // handler closes the list so that the click returns.
                Ui.ClickAndHandle<frmEmployees>(main, "btnEmployees", list =>
                {
                    Assert.Equal("Employees", list.Text);
                    list.Close();
                });
            }
        }

        [Fact]
        public void ListLoadsAndRefreshReloads()
        {
            string first = Guid.NewGuid().ToString().ToUpper(), second = Guid.NewGuid().ToString().ToUpper();
            Db.InsertEmployee(first, "Grace", "Hopper");
            using (frmEmployees list = Ui.Show<frmEmployees>())
            {
                Assert.NotNull(Ui.Row(Ui.Find<DataGridView>(list, "dataGridView1"), first));
                // This row is inserted after the list has loaded, so it can appear in the grid
                // only once Refresh reloads it.
                Db.InsertEmployee(second, "Alan", "Turing");
                Ui.Click(list, "btnRefresh");
                Assert.NotNull(Ui.Row(Ui.Find<DataGridView>(list, "dataGridView1"), second));
            }
            Assert.Equal(0, Db.OpenConnections());
        }

        [Fact]
        public void AddRecordInsertsANewEmployee()
        {
            string id = null;
            using (frmEmployees list = Ui.Show<frmEmployees>())
            {
                Ui.ClickAndHandle<frmEditEmployee>(list, "btnAdd", editor =>
                {
                    Assert.Equal(FormMode.NewRecord, editor.FormMode);
                    // The id comes from the editor in NewRecord mode, so it is copied out of the
                    // handler to look the row up later.
                    id = editor.ID;
                    Ui.Find<TextBox>(editor, "txtName").Text = "Edsger";
                    Ui.Find<TextBox>(editor, "txtSurname").Text = "Dijkstra";
                    Ui.Click(editor, "btnSave");
                });
                Assert.NotNull(Ui.Row(Ui.Find<DataGridView>(list, "dataGridView1"), id));
            }
            Assert.Equal(0, Db.OpenConnections());
            Assert.Equal("Dijkstra", Saved(id)["EMPLOYEE_SURNAME"]);
            // A record created through the editor starts at version 1.
            Assert.Equal((short)1, Saved(id)["VERSION"]);
        }

        [Fact]
        public void EditRecordFillsFromTheSavedRowAndSaveRaisesTheVersion()
        {
            string id = Guid.NewGuid().ToString().ToUpper();
            Db.InsertEmployee(id, "Barbara", "Liskov");
            using (frmEmployees list = Ui.Show<frmEmployees>())
            {
                Ui.Select(Ui.Find<DataGridView>(list, "dataGridView1"), id);
                Ui.ClickAndHandle<frmEditEmployee>(list, "btnEdit", editor =>
                {
                    // Edit opens the same editor type as Add, now in EditRecord mode and filled
                    // from the selected row.
                    Assert.Equal(FormMode.EditRecord, editor.FormMode);
                    TextBox name = Ui.Find<TextBox>(editor, "txtName");
                    Assert.Equal("Barbara", name.Text);
                    Assert.Equal("Liskov", Ui.Find<TextBox>(editor, "txtSurname").Text);
                    name.Text = "Barbara Jane";
                    Ui.Click(editor, "btnSave");
                });
            }
            Assert.Equal(0, Db.OpenConnections());
            Assert.Equal("Barbara Jane", Saved(id)["EMPLOYEE_NAME"]);
            // Version 1 from the insert plus the one save gives 2.
            Assert.Equal((short)2, Saved(id)["VERSION"]);
        }

        [Fact]
        public void CancelClosesTheEditorWithoutSaving()
        {
            string id = null;
            using (frmEmployees list = Ui.Show<frmEmployees>())
            {
                Ui.ClickAndHandle<frmEditEmployee>(list, "btnAdd", editor =>
                {
                    id = editor.ID;
                    Ui.Find<TextBox>(editor, "txtName").Text = "Nobody";
                    Ui.Click(editor, "btnCancel");
                    // Cancel must hide the editor. Hiding it also ends the modal loop, so the
                    // click on Add can return.
                    Assert.False(editor.Visible);
                });
            }
            // The typed name was never saved, so no row holds the editor's id.
            Assert.Null(Saved(id));
        }

        [Fact]
        public void DeleteRecordRemovesTheSelectedEmployee()
        {
            string id = Guid.NewGuid().ToString().ToUpper();
            Db.InsertEmployee(id, "Ken", "Thompson");
            using (frmEmployees list = Ui.Show<frmEmployees>())
            {
                Ui.Select(Ui.Find<DataGridView>(list, "dataGridView1"), id);
                Ui.Click(list, "btnDelete");
                Assert.Null(Ui.Row(Ui.Find<DataGridView>(list, "dataGridView1"), id));
            }
            Assert.Equal(0, Db.OpenConnections());
            Assert.Null(Saved(id));
        }

        [Fact]
        public void HistoryOfTheCurrentEmployeeShowsItsRecordEntriesAndColumns()
        {
            string id = Guid.NewGuid().ToString().ToUpper();
            Db.InsertEmployee(id, "Donald", "Knuth");
            // One update on version 1 gives the record a second history entry, so the history
            // window has an insert and an update to show.
            Db.Run(Db.Command("STP_UPD_EMPLOYEE", Db.Text("@P_ID", id), Db.Text("@P_EMPLOYEE_NAME", "Donald E."),
                Db.Text("@P_EMPLOYEE_SURNAME", "Knuth"), Db.Text("@P_TRANSACTION_USER_ID", "tests"), Db.Version(1)));
            using (frmEmployees list = Ui.Show<frmEmployees>())
            {
                Ui.Select(Ui.Find<DataGridView>(list, "dataGridView1"), id);
                Ui.ClickAndHandle<frmHistory>(list, "btnShowCurrentHistory", history =>
                {
                    Assert.Equal("Employee Records", Ui.Find<Label>(history, "lblRelatedTable").Text);
                    DataGridView records = Ui.Find<DataGridView>(history, "dgvRecordSelector");
                    // The current-history button limits the record selector to the selected
                    // employee. It holds exactly one real row once the grid's new-row placeholder
                    // is skipped.
                    Assert.Equal(id, (string)records.Rows.Cast<DataGridViewRow>().Single(r => !r.IsNewRow).Cells["ID"].Value);

                    DataGridView entries = Ui.Find<DataGridView>(history, "dgvHistory");
                    // Entries come oldest first: the inserted name, then the updated one.
                    Assert.Equal(new[] { "Donald", "Donald E." },
                        entries.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => (string)r.Cells["EMPLOYEE_NAME"].Value));

                    // Making the second entry current must move the detail panel to that entry's
                    // values.
                    entries.CurrentCell = entries.Rows[1].Cells[0];
                    Assert.Equal("Donald E.", Ui.Detail(history, "EMPLOYEE_NAME"));
                    history.Close();
                });
            }
            Assert.Equal(0, Db.OpenConnections());
        }
    }
}
