using System;
using System.Windows.Forms;

namespace ConHist
{
    // Main window: one button for each list.
    public partial class frmMain : Form
    {
        public frmMain()
        {
            InitializeComponent();
        }

        // Open the employees list
        private void btnEmployees_Click(object sender, EventArgs e)
        {
            frmEmployees f = new frmEmployees();
            f.ShowDialog();
            f.Dispose();
        }

        // Open the customers list
        private void btnCustomers_Click(object sender, EventArgs e)
        {
            frmCustomers f = new frmCustomers();
            f.ShowDialog();
            f.Dispose();
        }
    }
}
