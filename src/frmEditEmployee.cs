/*
 * Edits an employee's name and surname through stored procedures, in one of two modes chosen by
 * FormMode. In EditRecord mode the Load handler fetches the saved record for ID and Version and
 * fills the text boxes, closing the form when that fails. Save runs the insert or update procedure
 * and closes the form only when it reports success. Each database method opens its own connection,
 * sends error code and message parameters with its inputs, hands the command to
 * Utils.ProcessReturnParameters for the outcome, and closes the connection in finally. Callers set
 * FormMode, ID and Version before showing the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace ConHist
{
    public partial class frmEditEmployee : Form
    {
        public frmEditEmployee()
        {
            InitializeComponent();
        }

        #region Global Variables

        #region FormMode

        /// <summary>
        /// The default 0 matches neither enum value; in that case Load fetches nothing and Save
        /// closes the form without a database call.
        /// </summary>
        FormMode formMode;
        internal FormMode FormMode
        {
            get { return formMode; }
            set { formMode = value; }
        }

        #endregion

        #region ID

        string id;
        internal string ID
        {
            get { return id; }
            set { id = value; }
        }

        #endregion

        #region VERSION

        /// <summary>
        /// Version of the record the form was opened for; sent both to the detail lookup and to the
        /// update procedure.
        /// </summary>
        int version;
        internal int Version
        {
            get { return version; }
            set { version = value; }
        }

        #endregion

        #endregion

        /// <summary>
        /// Only EditRecord mode loads data; a new record starts with empty text boxes.
        /// </summary>
        private void frmEditEmployee_Load(object sender, EventArgs e)
        {
            if (FormMode == FormMode.EditRecord)
            {
                Boolean processResult = getSavedRecord();

                if (!processResult)
                {
                    MessageBox.Show("Could not get saved version of this record." + Environment.NewLine + "Refresh your datasource and try again please");
                    // Closing from inside Load ends the form before the user can edit, after both
                    // this message and any already shown by getSavedRecord, e.g. its row-count
                    // message.
                    this.Close();
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // On false the form stays open with the typed values kept, so the user can correct
            // them and save again; the failing method has already shown its message.
            if (updateRecord())
            {
                this.Close();
            }
        }

        private Boolean updateRecord()
        {
            if (FormMode == FormMode.NewRecord)
            {
                return addRecord();
            }
            else if (FormMode == FormMode.EditRecord)
            {
                return editRecord();
            }

            // Reached only when FormMode is neither value, e.g. the unset default 0, so Save just
            // closes the form.
            return true;
        }

        /// <summary>
        /// Returns true only when ProcessReturnParameters accepts the procedure's outputs; any
        /// exception, from opening the connection to running the procedure, is shown in a message
        /// box and turned into false.
        /// </summary>
        private Boolean addRecord()
        {
            SqlConnection con = null;
            try
            {
                GlobalSettings gs = GlobalSettings.Instance;
                // A fresh connection for each call; con stays null if anything before this
                // assignment throws, which the null check in finally allows for.
                con = new SqlConnection(gs.ConnectionString);

                string spname = "STP_INS_EMPLOYEE";

                SqlCommand cmd = con.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = spname;

                //return parameters
                SqlParameter P_Return_Code = cmd.CreateParameter();
                P_Return_Code.ParameterName = "@P_ERROR_CODE";
                // InputOutput with an initial 0 lets the procedure write back its error code,
                // which is read after execution.
                P_Return_Code.Direction = ParameterDirection.InputOutput;
                P_Return_Code.DbType = DbType.Int32;
                P_Return_Code.Value = 0;
                cmd.Parameters.Add(P_Return_Code);

                SqlParameter P_Return_Message = cmd.CreateParameter();
                P_Return_Message.ParameterName = "@P_ERROR_MESSAGE";
                P_Return_Message.Direction = ParameterDirection.InputOutput;
                P_Return_Message.DbType = DbType.String;
                // Size bounds the message text the procedure can hand back through this parameter.
                P_Return_Message.Size = 512;
                P_Return_Message.Value = "";
                cmd.Parameters.Add(P_Return_Message);

                //Parameters For STP
                SqlParameter P_ID = cmd.CreateParameter();
                P_ID.ParameterName = "@P_ID";
                P_ID.Direction = ParameterDirection.Input;
                P_ID.DbType = DbType.String;
                P_ID.Size = 64;
                // ID must be set by the caller: a null Value is not sent as SQL NULL, so the
                // procedure sees the parameter as not supplied.
                P_ID.Value = ID;
                cmd.Parameters.Add(P_ID);

                SqlParameter P_EMPLOYEE_NAME = cmd.CreateParameter();
                P_EMPLOYEE_NAME.ParameterName = "@P_EMPLOYEE_NAME";
                P_EMPLOYEE_NAME.Direction = ParameterDirection.Input;
                P_EMPLOYEE_NAME.DbType = DbType.String;
                P_EMPLOYEE_NAME.Size = 64;
                // The text boxes cap input at 64 characters through MaxLength in the designer,
                // matching this parameter Size, so typed names fit unchanged.
                P_EMPLOYEE_NAME.Value = this.txtName.Text;
                cmd.Parameters.Add(P_EMPLOYEE_NAME);

                SqlParameter P_EMPLOYEE_SURNAME = cmd.CreateParameter();
                P_EMPLOYEE_SURNAME.ParameterName = "@P_EMPLOYEE_SURNAME";
                P_EMPLOYEE_SURNAME.Direction = ParameterDirection.Input;
                P_EMPLOYEE_SURNAME.DbType = DbType.String;
                P_EMPLOYEE_SURNAME.Size = 64;
                P_EMPLOYEE_SURNAME.Value = this.txtSurname.Text;
                cmd.Parameters.Add(P_EMPLOYEE_SURNAME);

                SqlParameter P_TRANSACTION_USER_ID = cmd.CreateParameter();
                P_TRANSACTION_USER_ID.ParameterName = "@P_TRANSACTION_USER_ID";
                P_TRANSACTION_USER_ID.Direction = ParameterDirection.Input;
                P_TRANSACTION_USER_ID.DbType = DbType.String;
                P_TRANSACTION_USER_ID.Size = 64;
                // The acting user's ID from GlobalSettings goes with both the insert and the
                // update.
                P_TRANSACTION_USER_ID.Value = gs.UserId;
                cmd.Parameters.Add(P_TRANSACTION_USER_ID);


                //connection Open
                con.Open();

                // The output parameters hold the procedure's values once this returns.
                cmd.ExecuteNonQuery();

                // Return Parameters Handling
                int returnCode = -1;
                // These start values go by ref to ProcessReturnParameters, which may replace them
                // before ProcessErrorMessage reports them.
                string returnMessage = "";

                Boolean retVal = Utils.ProcessReturnParameters(cmd, ref returnCode, ref returnMessage);

                if (!retVal)
                {
                    Utils.ProcessErrorMessage(returnCode, returnMessage);

                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
            finally
            {
                // Runs on every path, including the early returns and the catch, so the connection
                // opened above is closed before the method returns.
                if (con != null)
                    con.Close();
            }
        }

        /// <summary>
        /// Same steps as addRecord against the update procedure, adding the version the form was
        /// opened with.
        /// </summary>
        private Boolean editRecord()
        {
            SqlConnection con = null;
            try
            {
                GlobalSettings gs = GlobalSettings.Instance;
                con = new SqlConnection(gs.ConnectionString);

                string spname = "STP_UPD_EMPLOYEE";

                SqlCommand cmd = con.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = spname;

                //return parameters
                SqlParameter P_Return_Code = cmd.CreateParameter();
                P_Return_Code.ParameterName = "@P_ERROR_CODE";
                P_Return_Code.Direction = ParameterDirection.InputOutput;
                P_Return_Code.DbType = DbType.Int32;
                P_Return_Code.Value = 0;
                cmd.Parameters.Add(P_Return_Code);

                SqlParameter P_Return_Message = cmd.CreateParameter();
                P_Return_Message.ParameterName = "@P_ERROR_MESSAGE";
                P_Return_Message.Direction = ParameterDirection.InputOutput;
                P_Return_Message.DbType = DbType.String;
                P_Return_Message.Size = 512;
                P_Return_Message.Value = "";
                cmd.Parameters.Add(P_Return_Message);

                //Parameters For STP
                SqlParameter P_ID = cmd.CreateParameter();
                P_ID.ParameterName = "@P_ID";
                P_ID.Direction = ParameterDirection.Input;
                P_ID.DbType = DbType.String;
                P_ID.Size = 64;
                P_ID.Value = ID;
                cmd.Parameters.Add(P_ID);

                SqlParameter P_EMPLOYEE_NAME = cmd.CreateParameter();
                P_EMPLOYEE_NAME.ParameterName = "@P_EMPLOYEE_NAME";
                P_EMPLOYEE_NAME.Direction = ParameterDirection.Input;
                P_EMPLOYEE_NAME.DbType = DbType.String;
                P_EMPLOYEE_NAME.Size = 64;
                P_EMPLOYEE_NAME.Value = this.txtName.Text;
                cmd.Parameters.Add(P_EMPLOYEE_NAME);

                SqlParameter P_EMPLOYEE_SURNAME = cmd.CreateParameter();
                P_EMPLOYEE_SURNAME.ParameterName = "@P_EMPLOYEE_SURNAME";
                P_EMPLOYEE_SURNAME.Direction = ParameterDirection.Input;
                P_EMPLOYEE_SURNAME.DbType = DbType.String;
                P_EMPLOYEE_SURNAME.Size = 64;
                P_EMPLOYEE_SURNAME.Value = this.txtSurname.Text;
                cmd.Parameters.Add(P_EMPLOYEE_SURNAME);

                SqlParameter P_TRANSACTION_USER_ID = cmd.CreateParameter();
                P_TRANSACTION_USER_ID.ParameterName = "@P_TRANSACTION_USER_ID";
                P_TRANSACTION_USER_ID.Direction = ParameterDirection.Input;
                P_TRANSACTION_USER_ID.DbType = DbType.String;
                P_TRANSACTION_USER_ID.Size = 64;
                P_TRANSACTION_USER_ID.Value = gs.UserId;
                cmd.Parameters.Add(P_TRANSACTION_USER_ID);

                SqlParameter P_Version = cmd.CreateParameter();
                P_Version.ParameterName = "@P_VERSION";
                P_Version.Direction = ParameterDirection.InputOutput;
                // Sent as Int16 although the field is an int: a version outside the Int16 range,
                // e.g. 40000, cannot be converted, so the command throws and the catch shows the
                // message.
                P_Version.DbType = DbType.Int16;
                P_Version.Value = this.version;
                cmd.Parameters.Add(P_Version);

                //connection Open
                con.Open();

                cmd.ExecuteNonQuery();

                // Return Parameters Handling
                int returnCode = 0;
                string returnMessage = "";

                Boolean retVal = Utils.ProcessReturnParameters(cmd, ref returnCode, ref returnMessage);

                if (!retVal)
                {
                    Utils.ProcessErrorMessage(returnCode, returnMessage);

                    return false;
                }

                // retVal is true at this point, so this matches the success path of addRecord.
                return retVal;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
            finally
            {
                if (con != null)
                    con.Close();
            }
        }

        /// <summary>
        /// Loads the stored name and surname for ID and Version into the text boxes; succeeds only
        /// when the procedure reports success and returns exactly one row.
        /// </summary>
        private Boolean getSavedRecord()
        {
            SqlConnection con = null;
            try
            {
                GlobalSettings gs = GlobalSettings.Instance;
                con = new SqlConnection(gs.ConnectionString);

                string spname = "STP_GET_EMPLOYEE_DETAIL";

                SqlCommand cmd = con.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = spname;

                //return parameters
                SqlParameter P_Return_Code = cmd.CreateParameter();
                P_Return_Code.ParameterName = "@P_ERROR_CODE";
                P_Return_Code.Direction = ParameterDirection.InputOutput;
                P_Return_Code.DbType = DbType.Int32;
                P_Return_Code.Value = 0;
                cmd.Parameters.Add(P_Return_Code);

                SqlParameter P_Return_Message = cmd.CreateParameter();
                P_Return_Message.ParameterName = "@P_ERROR_MESSAGE";
                P_Return_Message.Direction = ParameterDirection.InputOutput;
                P_Return_Message.DbType = DbType.String;
                P_Return_Message.Size = 512;
                P_Return_Message.Value = "";
                cmd.Parameters.Add(P_Return_Message);

                //Parameters For STP
                SqlParameter P_ID = cmd.CreateParameter();
                P_ID.ParameterName = "@P_ID";
                P_ID.Direction = ParameterDirection.Input;
                P_ID.DbType = DbType.String;
                P_ID.Size = 64;
                P_ID.Value = ID;
                cmd.Parameters.Add(P_ID);

                SqlParameter P_Version = cmd.CreateParameter();
                P_Version.ParameterName = "@P_VERSION";
                // Input only here, unlike the version parameter in editRecord.
                P_Version.Direction = ParameterDirection.Input;
                P_Version.DbType = DbType.Int16;
                P_Version.Value = this.Version;
                cmd.Parameters.Add(P_Version);
                //connection Open
                con.Open();

                int returnCode = -1;
                string returnMessage = "";

                //DataSet (We must get Data in a dataset to avoid handling connection states explicitly.)
                SqlDataReader rd = cmd.ExecuteReader();

                DataTable dt = new DataTable("DT_EMPLOYEE_DETAIL");
                // DataTable.Load reads the rest of the result set and closes the reader, which
                // fills the output parameters read next.
                dt.Load(rd);
                // Reading the outputs before dt.Load would find them unfilled, because they arrive
                // only once the reader is closed.
                Boolean retVal = Utils.ProcessReturnParameters(cmd, ref returnCode, ref returnMessage);

                if (!retVal)
                {
                    Utils.ProcessErrorMessage(returnCode, returnMessage);

                    return false;
                }

                // Zero rows, e.g. when the procedure finds nothing for this ID and Version, and
                // several rows both fail here; frmEditEmployee_Load then shows its own message and
                // closes the form.
                if (dt.Rows.Count != 1)
                {
                    MessageBox.Show("Unexpected row count for specified version of record");
                    return false;
                }

                // A missing column throws and is caught below; a database NULL becomes an empty
                // string through ToString.
                txtName.Text = dt.Rows[0]["EMPLOYEE_NAME"].ToString();
                txtSurname.Text = dt.Rows[0]["EMPLOYEE_SURNAME"].ToString();

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
            finally
            {
                if (con != null)
                    con.Close();
            }
        }

    }
}
