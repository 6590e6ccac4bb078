/*
 * A dialog that inserts a new customer row or updates an existing one through stored procedures.
 * The caller sets FormMode, ID and Version before showing the form. In edit mode the Load handler
 * replaces the text box contents with the stored values for that ID and version, and closes the
 * form if that fails. Save goes through updateRecord to addRecord or editRecord. Each of these
 * opens its own connection, sends the four text boxes plus the current user id, and checks the
 * returned error code with Utils. The form closes only when the save reports success.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;


namespace ConHist
{
   // Edit area for a new or modified record
    public partial class frmEditCustomer : Form
    {
        /// <summary>
        /// The caller sets this before showing the form. It decides whether Load fetches the saved
        /// record and which procedure Save runs.
        /// </summary>
        private FormMode formMode;
        private string id;
        /// <summary>
        /// This is the row version the caller read. getSavedRecord asks for exactly this version
        /// and editRecord sends it with the update. Both declare the parameter as Int16, so the
        /// value has to fit in -32768..32767.
        /// </summary>
        private int version;

        /// <summary>
        /// This only builds the controls. No data is read until Load runs, so FormMode, ID and
        /// Version must be set before the form is shown.
        /// </summary>
        public frmEditCustomer()
        {
            InitializeComponent();
        }

        // Mode : Editing a record or inserting a new record
        internal FormMode FormMode
        {
            get { return formMode; }
            set { formMode = value; }
        }

        // ID
        internal string ID
        {
            get { return id; }
            set { id = value; }
        }


        // Version info on table
        internal int Version
        {
            get { return version; }
            set { version = value; }
        }

   
        // FormLoad event
        private void frmEditCustomer_Load(object sender, EventArgs e)
        {
            // When editing a record, retrieve saved version and place it to controls.
            // Controls hold modified versions for now, this retrieves saved versions
            if (this.FormMode == FormMode.EditRecord)
            {
                // getSavedRecord already shows its own message for database errors, reported
                // errors and wrong row counts. A false result therefore brings up that message and
                // then the one below before the form closes.
                bool success = this.getSavedRecord();
                if (!success)
                {
                    // Closing from inside Load ends ShowDialog, so the user never edits text boxes
                    // that were not filled from the stored row.
                    MessageBox.Show("Could not get saved version of this record." + Environment.NewLine + "Refresh your datasource and try again please");
                    // Close this form
                    this.Close();
                }
            }
        }


        // Cancel event is fired
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // No need for anything Closes edit form
            this.Close();
        }


        // Save event is fired
        private void btnSave_Click(object sender, EventArgs e)
        { 
            // On failure the form stays open with the user's input intact, so it can be corrected
            // and saved again. The save method has already shown why it failed.
            bool success = this.updateRecord();
            if (success)
            {
                // Close this form
                this.Close();
            }
        }


        // Save current changes to backend, close form is successful, else suspend
        private bool updateRecord()
        {
            // either insert a new record (id and version will be same)
            if (this.FormMode == FormMode.NewRecord)
                return this.addRecord();
            else if (this.FormMode == FormMode.EditRecord)// or update existing one
                return this.editRecord();
            
            // This is reached only when FormMode is neither value tested above. It reports success
            // without touching the database, so the form simply closes.
            return true;
        }

        

        // Insert a new record
        private bool addRecord()
        {
            // The connection is declared outside the try so that finally can close it when the
            // constructor, Open or the call throws. The null check covers a failure before it is
            // assigned.
            SqlConnection cnn = null;
            try
            {
                // The singleton supplies both the connection string and the user id that is sent
                // as @P_TRANSACTION_USER_ID.
                GlobalSettings settings=GlobalSettings.Instance;
                cnn = new SqlConnection(settings.ConnectionString);
                string sSQL = "STP_INS_CUSTOMER";
                SqlCommand cmd = cnn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = sSQL;

                // The code and message are InputOutput with starting values 0 and an empty string.
                // If the procedure does not set them, Utils reads back 0 and treats the call as a
                // success.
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

                SqlParameter pId = cmd.CreateParameter();
                pId.ParameterName = "@P_ID";
                pId.Direction = ParameterDirection.Input;
                pId.DbType = DbType.String;
                pId.Size = 64;
                // The ID chosen by the caller is passed as the key of the row to insert.
                pId.Value = this.ID;
                cmd.Parameters.Add(pId);

                SqlParameter pCompanyName = cmd.CreateParameter();
                pCompanyName.ParameterName = "@P_COMPANY_NAME";
                pCompanyName.Direction = ParameterDirection.Input;
                pCompanyName.DbType = DbType.String;
                // The sizes 64, 64, 32 and 64 match the MaxLength of the four text boxes, so
                // anything the user types fits its parameter.
                pCompanyName.Size = 64;
                pCompanyName.Value = this.txtCompanyName.Text;
                cmd.Parameters.Add(pCompanyName);

                SqlParameter pContactName = cmd.CreateParameter();
                pContactName.ParameterName = "@P_CONTACT_NAME";
                pContactName.Direction = ParameterDirection.Input;
                pContactName.DbType = DbType.String;
                pContactName.Size = 64;
                pContactName.Value = this.txtContactName.Text;
                cmd.Parameters.Add(pContactName);

                SqlParameter pContactTitle = cmd.CreateParameter();
                pContactTitle.ParameterName = "@P_CONTACT_TITLE";
                pContactTitle.Direction = ParameterDirection.Input;
                pContactTitle.DbType = DbType.String;
                pContactTitle.Size = 32;
                pContactTitle.Value = this.txtContactTitle.Text;
                cmd.Parameters.Add(pContactTitle);

                SqlParameter pEmail = cmd.CreateParameter();
                pEmail.ParameterName = "@P_EMAIL";
                pEmail.Direction = ParameterDirection.Input;
                pEmail.DbType = DbType.String;
                pEmail.Size = 64;
                pEmail.Value = this.txtEmail.Text;
                cmd.Parameters.Add(pEmail);

                SqlParameter pTransactionUser = cmd.CreateParameter();
                pTransactionUser.ParameterName = "@P_TRANSACTION_USER_ID";
                pTransactionUser.Direction = ParameterDirection.Input;
                pTransactionUser.DbType = DbType.String;
                pTransactionUser.Size = 64;
                pTransactionUser.Value =settings.UserId;
                cmd.Parameters.Add(pTransactionUser);

                // The connection is opened only after every parameter is built, so it stays open
                // just for the call itself.
                cnn.Open();
                cmd.ExecuteNonQuery();
                int iRetVal = -1;
                string sRetMessage = "";
                // The -1 start value never reaches the check, because ProcessReturnParameters
                // always overwrites it with the output code, or with 0 when that parameter is
                // absent.
                bool processOK = Utils.ProcessReturnParameters(cmd, ref iRetVal, ref sRetMessage);
                if (!processOK)
                {
                    // Errors that the procedure reports are shown here. Exceptions, such as a
                    // failed Open or a timeout, are shown in the catch instead. Both paths return
                    // false, so the dialog stays open.
                    Utils.ProcessErrorMessage(iRetVal, sRetMessage);
                    return false;
                }
                return true;
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message);
                return false;
            }
            finally
            {
                // This runs on every path, including the early return after a reported error.
                if (cnn != null)
                    cnn.Close();
            }
        }

        // Update a record
        private bool editRecord()
        {
            SqlConnection cnn = null;
            try
            {
                GlobalSettings settings=GlobalSettings.Instance;
                cnn = new SqlConnection(settings.ConnectionString);
                // It takes the same inputs as the insert, plus @P_VERSION carrying the version the
                // caller read.
                string sSQL = "STP_UPD_CUSTOMER";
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
                pMessage.Value = "";
                cmd.Parameters.Add(pMessage);

                SqlParameter pId = cmd.CreateParameter();
                pId.ParameterName = "@P_ID";
                pId.Direction = ParameterDirection.Input;
                pId.DbType = DbType.String;
                pId.Size = 64;
                pId.Value = this.ID;
                cmd.Parameters.Add(pId);

                SqlParameter pCompanyName = cmd.CreateParameter();
                pCompanyName.ParameterName = "@P_COMPANY_NAME";
                pCompanyName.Direction = ParameterDirection.Input;
                pCompanyName.DbType = DbType.String;
                pCompanyName.Size = 64;
                pCompanyName.Value = this.txtCompanyName.Text;
                cmd.Parameters.Add(pCompanyName);

                SqlParameter pContactName = cmd.CreateParameter();
                pContactName.ParameterName = "@P_CONTACT_NAME";
                pContactName.Direction = ParameterDirection.Input;
                pContactName.DbType = DbType.String;
                pContactName.Size = 64;
                pContactName.Value = this.txtContactName.Text;
                cmd.Parameters.Add(pContactName);

                SqlParameter pContactTitle = cmd.CreateParameter();
                pContactTitle.ParameterName = "@P_CONTACT_TITLE";
                pContactTitle.Direction = ParameterDirection.Input;
                pContactTitle.DbType = DbType.String;
                pContactTitle.Size = 32;
                pContactTitle.Value = this.txtContactTitle.Text;
                cmd.Parameters.Add(pContactTitle);

                SqlParameter pEmail = cmd.CreateParameter();
                pEmail.ParameterName = "@P_EMAIL";
                pEmail.Direction = ParameterDirection.Input;
                pEmail.DbType = DbType.String;
                pEmail.Size = 64;
                pEmail.Value = this.txtEmail.Text;
                cmd.Parameters.Add(pEmail);

                SqlParameter pTransactionUser = cmd.CreateParameter();
                pTransactionUser.ParameterName = "@P_TRANSACTION_USER_ID";
                pTransactionUser.Direction = ParameterDirection.Input;
                pTransactionUser.DbType = DbType.String;
                pTransactionUser.Size = 64;
                pTransactionUser.Value =settings.UserId;
                cmd.Parameters.Add(pTransactionUser);

                
                // The version goes in the same parameter list, so the update is tied to both the
                // ID and the version the user started from.
                SqlParameter pVersion = cmd.CreateParameter();
                pVersion.ParameterName = "@P_VERSION";
                pVersion.Direction = ParameterDirection.InputOutput;
                pVersion.DbType = DbType.Int16;
                pVersion.Value = this.version;
                cmd.Parameters.Add(pVersion);




                cnn.Open();
                cmd.ExecuteNonQuery();
                // Like -1 in addRecord, this start value is overwritten by ProcessReturnParameters
                // before it is read.
                int iRetVal = 0;
                string sRetMessage = "";
                bool processOK = Utils.ProcessReturnParameters(cmd, ref iRetVal, ref sRetMessage);
                if (!processOK)
                {
                    Utils.ProcessErrorMessage(iRetVal, sRetMessage);
                    return false;
                }
                // processOK is always true at this point, so this matches the plain return true in
                // addRecord.
                return processOK;
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message);
                return false;
            }
            finally
            {
                // The connection is closed whether the update succeeded, was rejected by the
                // procedure, or threw.
                if (cnn != null)
                    cnn.Close();
            }
        }


        // Retrieves saved version of the record from database and places it to controls
        private bool getSavedRecord()
        {
            SqlConnection cnn = null;
            try
            {
                GlobalSettings settings=GlobalSettings.Instance;
                cnn = new SqlConnection(settings.ConnectionString);
                // This asks for the row matching both ID and Version. Its values then overwrite
                // whatever the text boxes held when the form opened.
                string sSQL = "STP_GET_CUSTOMER_DETAIL";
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
                pMessage.Value = "";
                cmd.Parameters.Add(pMessage);

                SqlParameter pId = cmd.CreateParameter();
                pId.ParameterName = "@P_ID";
                pId.Direction = ParameterDirection.Input;
                pId.DbType = DbType.String;
                pId.Size = 64;
                pId.Value = this.ID;
                cmd.Parameters.Add(pId);

                SqlParameter pVersion = cmd.CreateParameter();
                pVersion.ParameterName = "@P_VERSION";
                pVersion.Direction = ParameterDirection.Input;
                pVersion.DbType = DbType.Int16;
                // The property and the field hold the same value, so this sends what editRecord
                // will later send.
                pVersion.Value = this.Version;
                cmd.Parameters.Add(pVersion);

              
                cnn.Open();

                int iRetVal = -1;
                string sRetMessage = "";


                SqlDataReader dataReader = cmd.ExecuteReader();

                // Columns come from the result set the procedure returns. The code below reads
                // COMPANY_NAME, CONTACT_NAME, CONTACT_TITLE and EMAIL by name.
                DataTable dtFormRecord = new DataTable("DT_CUSTOMER_DETAIL");
                // The output parameters are filled only once Load has closed the reader.
                dtFormRecord.Load(dataReader);
                // The reported error is checked before the row count, so a procedure error shows
                // its own message rather than the row-count one.
                bool processOK = Utils.ProcessReturnParameters(cmd, ref iRetVal, ref sRetMessage);
                if (!processOK)
                {
                    Utils.ProcessErrorMessage(iRetVal, sRetMessage);
                    return false;
                }
                // Zero rows and more than one row are both rejected. The text boxes are filled
                // only from a single row. For example, two rows for the same ID and version also
                // end in false and the form closes.
                processOK = dtFormRecord.Rows.Count == 1;
                if (!processOK)
                {
                   MessageBox.Show("Unexpected row count for specified version of record");
                   return false;
                }

                // ToString turns a DBNull value into an empty string, so a null column shows as an
                // empty box. A column name missing from the result throws and is handled in the
                // catch.
                txtCompanyName.Text= dtFormRecord.Rows[0]["COMPANY_NAME"].ToString() ;
                txtContactName.Text= dtFormRecord.Rows[0]["CONTACT_NAME"].ToString() ;
                txtContactTitle.Text= dtFormRecord.Rows[0]["CONTACT_TITLE"].ToString() ;
                txtEmail.Text= dtFormRecord.Rows[0]["EMAIL"].ToString() ;

                return true;

            }
            catch (Exception excep)
            {
                // Any exception shows its message and returns false, which makes Load close the
                // form.
                MessageBox.Show(excep.Message);
                return false;
            }
            finally
            {
                // The reader is already closed by Load; this releases the connection on every
                // path.
                if (cnn != null)
                    cnn.Close();
            }
        }



       
    }
}
