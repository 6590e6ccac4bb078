using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConHist.Tests
{
    // Drives the forms as a user would: finds controls by name and clicks buttons.
    static class Ui
    {
        internal static T Show<T>() where T : Form, new()
        {
            T form = new T();
            form.Show();
            return form;
        }

        internal static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        internal static void Click(Form form, string button)
        {
            Find<Button>(form, button).PerformClick();
        }

        // Clicks a button that opens a dialog of type T, and runs act on that dialog once its
        // modal loop shows it. act ends the dialog, by a click or by closing it.
        internal static void ClickAndHandle<T>(Form form, string button, Action<T> act) where T : Form
        {
            Exception failure = null;
            bool shown = false;
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (sender, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                    return;
                timer.Stop();
                shown = true;
                try
                {
                    act(dialog);
                }
                catch (Exception ex)
                {
                    failure = ex;
                    dialog.Close();
                }
            };
            timer.Start();
            Click(form, button);
            timer.Dispose();
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
            Assert.True(shown, typeof(T).Name + " was not shown");
        }

        // The grid row whose ID column holds id, or null.
        internal static DataGridViewRow Row(DataGridView grid, string id)
        {
            return grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (string)r.Cells["ID"].Value == id);
        }

        // The value that the history window's detail panel shows for column.
        internal static object Detail(frmHistory history, string column)
        {
            RowProperties detail = (RowProperties)Find<PropertyGrid>(history, "propertyGrid1").SelectedObject;
            return detail.Cells.Cast<Cell>().Single(c => c.ColumnName == column).ColumnValue;
        }

        internal static void Select(DataGridView grid, string id)
        {
            grid.CurrentCell = Row(grid, id).Cells[0];
        }
    }
}
