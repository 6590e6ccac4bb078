/*
 * Loads the customer list from the STP_GET_CUSTOMERS stored procedure into a read-only grid and
 * lets the user add, edit, delete or view the history of customer records. Add and edit open
 * frmEditCustomer as a modal dialog, delete calls STP_DEL_CUSTOMER, and the history buttons open
 * frmHistory. After each add, edit or delete, bindData reloads the grid, so the ID and VERSION the
 * grid shows match the database. Every database call opens its own connection from GlobalSettings
 * and closes it in a finally block. A bad procedure return code goes to Utils.ProcessErrorMessage,
 * any other exception goes to a message box, and in both cases the method returns false.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;


namespace ConHist
{
    // Highest data entry level controls. Gets list of records from database, retrieves
    //  detail of a modified record, can make new configurations or delete configurations,
    // retrieves history of configuration.
    public partial class frmCustomers : Form
    {
        /// <summary>
        /// Replaced only after a successful load; a failed reload leaves the grid bound to the
        /// previous table.
        /// </summary>
        DataSet dsForm = null;
        
        public frmCustomers()
        {
            InitializeComponent();
        }


        // FormLoad event of this form
        private void frmCustomers_Load(object sender, EventArgs e)
        {
            // A failed first load closes the form, so the list is never shown without data.
            bool success = this.bindData();
            if (!success)
            {
                this.Close();
            }
        }

        // Bind header data from backend
        private bool bindData()
        {

            // Declared outside the try so the finally block can close it even when Open, the
            // reader or the parameter check throws.
            SqlConnection cnn = null;
            try
            {
                GlobalSettings settings=GlobalSettings.Instance;
                cnn = new SqlConnection(settings.ConnectionString);
                string sSQL = "STP_GET_CUSTOMERS";
                SqlCommand cmd = cnn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = sSQL;

                // The error code and message are InputOutput and seeded with 0 and an empty
                // string, so the procedure can write its status back into them.
                SqlParameter pRetVal = cmd.CreateParameter();
                pRetVal.ParameterName = "@P_ERROR_CODE";
                pRetVal.Direction = ParameterDirection.InputOutput;
                pRetVal.DbType = DbType.Int32;
                pRetVal.Value = 0;
                cmd.Parameters.Add(pRetVal);

                SqlParameter pMessage = cmd.CreateParameter();
                pMessage.ParameterName = "@P_ERROR_MESSAGE";
                pMessage.Direction = ParameterDirection.InputOutput;
                pMessage.DbType = DbType.String;
                pMessage.Size = 512;
                pMessage.Value = "";
                cmd.Parameters.Add(pMessage);

                // Open the connection and return the data in a DataReader
                cnn.Open();

                // Output parameters are filled only once the reader is closed, so they are checked
                // after the rows are loaded; on a nonzero code the grid keeps its previous data.
                SqlDataReader dataReader = cmd.ExecuteReader();
                // Starting values that are passed by ref to Utils.ProcessReturnParameters, which
                // reads the procedure's status into them.
                int iRetVal = -1;
                string sRetMessage ="";

                DataSet dsList = new DataSet("DS_CUSTOMERS");

                DataTable dtList = new DataTable("DT_CUSTOMERS");
                dtList.Load(dataReader);
                bool processOK = Utils.ProcessReturnParameters(cmd, ref iRetVal, ref sRetMessage);
                if (!processOK)
                {
                    Utils.ProcessErrorMessage(iRetVal, sRetMessage);
                    return false;
                }
                // The table is attached and bound only after the status check passes, so a failing
                // procedure never replaces the grid's data.
                dsList.Tables.Add(dtList);
                // Marks every loaded row Unchanged, so the view holds no pending edits.
                dsList.AcceptChanges();
                this.dsForm =dsList;
                // The grid's columns come from the procedure's result set; the button handlers
                // read the ID and VERSION cells by these column names.
                this.dataGridView1.DataSource=this.dsForm.Tables[0].DefaultView;
                return true;

            }
            catch (Exception excep)
            {
                // Connection, SQL and conversion errors all end here and return false; during form
                // load this closes the form.
                MessageBox.Show(excep.Message);
                return false;
            }
            finally
            {
                // cnn is still null only if the SqlConnection constructor threw, for example on a
                // bad connection string.
                if (cnn != null)
                    cnn.Close();
            }
        }


        
        // Edit an existing record. 
        private void btnEdit_Click(object sender, EventArgs e)
        {

            // A record is not selected
            if (this.dataGridView1.CurrentRow== null)
                return;

            // No oid is available
            if (this.dataGridView1.CurrentRow.Cells["ID"] == null)
                return;

            // Oid
            string sID = this.dataGridView1.CurrentRow.Cells["ID"].Value.ToString();

            // Version
            int version = int.Parse(this.dataGridView1.CurrentRow.Cells["VERSION"].Value.ToString());

            // Launch edit window
            frmEditCustomer f = new frmEditCustomer();
            // The selected row's ID and VERSION are handed to the edit form, so it works on the
            // version the grid showed.
            f.FormMode = FormMode.EditRecord;
            f.ID = sID;
            f.Version = version;
            f.Text = "Edit Record";
            // ShowDialog blocks until the editor closes. Dispose is called explicitly because a
            // form shown modally is not disposed when it closes. The rebind then runs whether or
            // not the user saved.
            f.ShowDialog();
            f.Dispose();
            // Rebind and get actual information
            this.bindData();
        }

        // Refresh Data from backend
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // A failed refresh shows its error and keeps the grid bound to the earlier data.
            this.bindData();
        }

        // Add a record
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Launch edit window
            frmEditCustomer f = new frmEditCustomer();
            f.FormMode = FormMode.NewRecord;
            // The new key is created here as an upper-case GUID string of 36 characters, such as
            // 3F2504E0-4F89-11D3-9A0C-0305E82C3301, and it starts at version 0.
            f.ID=Guid.NewGuid().ToString().ToUpper();
            f.Version = 0;
            f.Text = "Add Record";
            f.ShowDialog();
            f.Dispose();
            // Rebind and get actual information
            this.bindData();
        }


        // Delete a selected record
        private void btnDelete_Click(object sender, EventArgs e)
        {

            // A record is not selected
            if (this.dataGridView1.CurrentRow== null)
                return;

            // No oid is available
            if (this.dataGridView1.CurrentRow.Cells["ID"] == null)
                return;

            // Oid
            string sID = this.dataGridView1.CurrentRow.Cells["ID"].Value.ToString();

            // Version
            int version = int.Parse(this.dataGridView1.CurrentRow.Cells["VERSION"].Value.ToString());

            // Delete record and rebind
            this.deleteRecord(sID, version);
            // The grid is reloaded even when deleteRecord returned false, so it reflects whatever
            // the database now holds.
            this.bindData();
        }


        // Do actual work of deletion of a record from backend
        private bool deleteRecord(string recordToDelete, int version)
        {
            SqlConnection cnn = null;
            try
            {
                GlobalSettings settings=GlobalSettings.Instance;
                cnn = new SqlConnection(settings.ConnectionString);
                string sSQL = "STP_DEL_CUSTOMER";
                SqlCommand cmd = cnn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = sSQL;

                SqlParameter pRetVal = cmd.CreateParameter();
                pRetVal.ParameterName = "@P_ERROR_CODE";
                pRetVal.Direction = ParameterDirection.InputOutput;
                pRetVal.DbType = DbType.Int32;
                pRetVal.Value = 0;
                cmd.Parameters.Add(pRetVal);

                SqlParameter pMessage = cmd.CreateParameter();
                pMessage.ParameterName = "@P_ERROR_MESSAGE";
                pMessage.Direction = ParameterDirection.InputOutput;
                pMessage.DbType = DbType.String;
                pMessage.Size = 512;
                pMessage.Value ="";
                cmd.Parameters.Add(pMessage);

                // The record id goes in as a string of up to 64 characters, which leaves room for
                // the 36-character GUID keys created in btnAdd_Click.
                SqlParameter pId = cmd.CreateParameter();
                pId.ParameterName = "@P_ID";
                pId.Direction = ParameterDirection.Input;
                pId.DbType = DbType.String;
                pId.Size = 64;
                pId.Value =recordToDelete ;
                cmd.Parameters.Add(pId);

                SqlParameter pVersion = cmd.CreateParameter();
                pVersion.ParameterName = "@P_VERSION";
                pVersion.Direction = ParameterDirection.Input;
                // The version is sent as Int16. A grid value above 32767 cannot be converted, so
                // executing the call throws and the catch block shows the message.
                pVersion.DbType = DbType.Int16;
                pVersion.Value = version;
                cmd.Parameters.Add(pVersion);

                SqlParameter pTransactionUser = cmd.CreateParameter();
                pTransactionUser.ParameterName = "@P_TRANSACTION_USER_ID";
                pTransactionUser.Direction = ParameterDirection.Input;
                pTransactionUser.DbType = DbType.String;
                pTransactionUser.Size = 64;
                // The current Windows user name from GlobalSettings is passed so the procedure can
                // record who made the change.
                pTransactionUser.Value = settings.UserId;
                cmd.Parameters.Add(pTransactionUser);

                cnn.Open();
                // No reader is opened here, so the output parameters are filled as soon as
                // ExecuteNonQuery returns and can be checked at once.
                cmd.ExecuteNonQuery();
                int iRetVal = -1;
                string sRetMessage = "";
                bool processOK = Utils.ProcessReturnParameters(cmd, ref iRetVal, ref sRetMessage);
                if (!processOK)
                {
                    Utils.ProcessErrorMessage(iRetVal, sRetMessage);
                    return false;
                }
                return true;

            }
            catch (Exception excep)
            {
                // The return value is not used by btnDelete_Click; this message box and
                // Utils.ProcessErrorMessage are the user's only sign that a delete failed.
                MessageBox.Show(excep.Message);
                return false;
            }
            finally
            {
                if (cnn != null)
                    cnn.Close();
            }
        }


        // Fetch history records from backend
        private void btnShowCurrentHistory_Click(object sender, EventArgs e)
        {
            // A record is not selected
            if (this.dataGridView1.CurrentRow== null)
                return;

            // No oid is available
            if (this.dataGridView1.CurrentRow.Cells["ID"] == null)
                return;

            // Oid
            string sID = this.dataGridView1.CurrentRow.Cells["ID"].Value.ToString();

            // Launch history window
            frmHistory f = new frmHistory();
            // The history window is told which table to read and which record id to filter on; the
            // id is taken from the selected row's ID cell.
            f.RelatedTable = "CUSTOMERS";
            f.SpecificRecordId = sID;
            f.ShowDialog();
            f.Dispose();
        }

        // Fetch history records of all records from backend
        private void btnShowHistory_Click(object sender, EventArgs e)
        {
             // Launch history window
            frmHistory f = new frmHistory();
            // Opens the same history window for the same table, but with no record id set.
            f.RelatedTable = "CUSTOMERS";
            f.SpecificRecordId = "";
            f.ShowDialog();
            f.Dispose();
        }

    }
}
