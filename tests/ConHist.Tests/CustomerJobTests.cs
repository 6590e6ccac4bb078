/*
 * Drives each customer job through the forms and then checks the stored rows with the list
 * procedure STP_GET_CUSTOMERS. Each test makes its own upper-case GUID id, seeds rows through Db,
 * opens a form, and presses buttons as a user would. A button that opens a dialog is pressed
 * through Ui.ClickAndHandle, which runs the test's checks on that dialog; the click returns only
 * once the handler ends the dialog, so every handler closes it or saves. Tests that use the
 * database end by asserting that the disposed forms left no connection to port 1433 open.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ConHist.Tests
{
    // One test per customer job, through the forms as the program joins them.
    public class CustomerJobTests
    {
        /// <summary>
        /// Reads the customer back from the list procedure rather than from a form, so a check sees
        /// what was stored. The result is null when no row has that id, and the call throws if two
        /// rows share it.
        /// </summary>
        static DataRow Saved(string id)
        {
            return Db.Saved("STP_GET_CUSTOMERS", id);
        }

        [Fact]
        public void MainWindowOpensTheCustomersList()
        {
            string id = Guid.NewGuid().ToString().ToUpper();
            Db.InsertCustomer(id, "Acme", "Wile E.");
            using (frmMain main = new frmMain())
            {
                main.Show();
                // The handler closes the list itself; without that the click on btnCustomers would
                // not return.
                Ui.ClickAndHandle<frmCustomers>(main, "btnCustomers", list =>
                {
                    Assert.Equal("Customers", list.Text);
                    Assert.NotNull(Ui.Row(Ui.Find<DataGridView>(list, "dataGridView1"), id));
                    list.Close();
                });
            }
        }

        [Fact]
        public void AddRecordInsertsANewCustomer()
        {
            string id = null;
            using (frmCustomers list = Ui.Show<frmCustomers>())
            {
                Ui.ClickAndHandle<frmEditCustomer>(list, "btnAdd", editor =>
                {
                    Assert.Equal(FormMode.NewRecord, editor.FormMode);
                    // In NewRecord mode the editor makes the id itself, so the handler copies it
                    // out to find the row after the editor has closed.
                    id = editor.ID;
                    Ui.Find<TextBox>(editor, "txtCompanyName").Text = "Initech";
                    Ui.Find<TextBox>(editor, "txtContactName").Text = "Bill Lumbergh";
                    Ui.Find<TextBox>(editor, "txtContactTitle").Text = "Vice President";
                    Ui.Find<TextBox>(editor, "txtEmail").Text = "bill@initech.example";
                    Ui.Click(editor, "btnSave");
                });
                // This passes only if the list reloads its grid after the editor saves and closes.
                Assert.NotNull(Ui.Row(Ui.Find<DataGridView>(list, "dataGridView1"), id));
            }
            // Checked after the using block, once the list is disposed, so any connection still
            // open was left by the forms.
            Assert.Equal(0, Db.OpenConnections());
            Assert.Equal("Vice President", Saved(id)["CONTACT_TITLE"]);
        }

        [Fact]
        public void EditRecordFillsFromTheSavedRowAndSaveRaisesTheVersion()
        {
            string id = Guid.NewGuid().ToString().ToUpper();
            Db.InsertCustomer(id, "Globex", "Hank Scorpio");
            using (frmCustomers list = Ui.Show<frmCustomers>())
            {
                Ui.Select(Ui.Find<DataGridView>(list, "dataGridView1"), id);
                Ui.ClickAndHandle<frmEditCustomer>(list, "btnEdit", editor =>
                {
                    TextBox company = Ui.Find<TextBox>(editor, "txtCompanyName");
                    Assert.Equal("Globex", company.Text);
                    // Db.InsertCustomer always stores this email, so the editor must have filled
                    // its fields from the saved row.
                    Assert.Equal("info@example.com", Ui.Find<TextBox>(editor, "txtEmail").Text);
                    company.Text = "Globex Corporation";
                    Ui.Click(editor, "btnSave");
                });
            }
            Assert.Equal(0, Db.OpenConnections());
            Assert.Equal("Globex Corporation", Saved(id)["COMPANY_NAME"]);
            // The row inserted by Db starts at version 1, and the one save through the editor
            // raises it to 2.
            Assert.Equal((short)2, Saved(id)["VERSION"]);
        }

        [Fact]
        public void DeleteRecordRemovesTheSelectedCustomer()
        {
            string id = Guid.NewGuid().ToString().ToUpper();
            Db.InsertCustomer(id, "Umbrella", "Albert Wesker");
            using (frmCustomers list = Ui.Show<frmCustomers>())
            {
                Ui.Select(Ui.Find<DataGridView>(list, "dataGridView1"), id);
                // Delete is pressed with a plain Click because no dialog is handled here. The row
                // must leave the grid at once, and the table as well.
                Ui.Click(list, "btnDelete");
                Assert.Null(Ui.Row(Ui.Find<DataGridView>(list, "dataGridView1"), id));
            }
            Assert.Equal(0, Db.OpenConnections());
            Assert.Null(Saved(id));
        }

        [Fact]
        public void HistoryOfAllCustomersListsCustomerRecords()
        {
            string id = Guid.NewGuid().ToString().ToUpper(), other = Guid.NewGuid().ToString().ToUpper();
            Db.InsertCustomer(id, "Cyberdyne", "Miles Dyson");
            Db.InsertCustomer(other, "Tyrell", "Eldon Tyrell");
            using (frmCustomers list = Ui.Show<frmCustomers>())
            {
                // Nothing is selected before this button is pressed, and both inserted customers
                // can then be picked in the record selector, so this history covers all customers.
                Ui.ClickAndHandle<frmHistory>(list, "btnShowHistory", history =>
                {
                    Assert.Equal("Customer Records", Ui.Find<Label>(history, "lblRelatedTable").Text);
                    DataGridView records = Ui.Find<DataGridView>(history, "dgvRecordSelector");
                    // Each record's first entry fills the detail panel, whichever record was shown before.
                    Ui.Select(records, other);
                    Assert.Equal(other, Ui.Detail(history, "ID"));
                    Ui.Select(records, id);
                    Assert.Equal(id, Ui.Detail(history, "ID"));
                    DataGridView entries = Ui.Find<DataGridView>(history, "dgvHistory");
                    // With the first record selected again, the entries grid holds its history.
                    // The first entry carries the values that Db.InsertCustomer stored.
                    Assert.Equal(id, (string)entries.Rows[0].Cells["ID"].Value);
                    Assert.Equal("Cyberdyne", (string)entries.Rows[0].Cells["COMPANY_NAME"].Value);
                    history.Close();
                });
            }
            Assert.Equal(0, Db.OpenConnections());
        }
    }
}
