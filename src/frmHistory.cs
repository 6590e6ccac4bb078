/*
 * Shows the change history of one record in three linked panels. On load the stored procedure is
 * called with details flag 0 for the table named by RelatedTable and the id in SpecificRecordId,
 * and the rows fill the top grid. Entering a different row there calls the same procedure with
 * flag 1 and that row's ID column, and the rows fill the middle grid. Entering a different row in
 * the middle grid puts that row into the property grid at the bottom. RelatedTable and
 * SpecificRecordId must be set before the form loads, because both queries read them.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace ConHist
{
    public partial class frmHistory : Form
    {
        /// <summary>
        /// Row last handled in the record grid. It starts at -1, so the first entry into row 0
        /// still counts as a change and loads its history.
        /// </summary>
        private int oldRowIndex = -1;
        /// <summary>
        /// Same role for the history grid. rowChanged puts it back to -1 each time it rebinds that
        /// grid.
        /// </summary>
        private int oldHistoryRowIndex = -1;
        /// <summary>
        /// Result of the record query. The top grid is bound to the DefaultView of its only table,
        /// so sorting in the grid goes through that view.
        /// </summary>
        private DataSet dsRecords = null;
        /// <summary>
        /// Result of the history query for the selected record. It is replaced on each successful
        /// row change and is the source of the middle grid.
        /// </summary>
        private DataSet dsHistoryDetails = null;

        /// <summary>
        /// Specific Record ID
        /// </summary>
        internal string SpecificRecordId { get; set; }

        /// <summary>
        /// Related Table Name
        /// </summary>
        internal string RelatedTable { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public frmHistory()
        {
            // Builds the controls and hooks up the Load handler and both CellEnter handlers, so
            // the query chain starts once the form is shown.
            InitializeComponent();
        }

        /// <summary>
        /// dispose method to destroy all components 
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base Form disposal also disposes the child controls in Controls, including the
            // grids bound to the data sets.
            base.Dispose(disposing);
        }

        #region Set History Form

        /// <summary>
        /// frmHistory_Load method to load the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmHistory_Load(object sender, EventArgs e)
        {
            //Set History Label
            if (RelatedTable == "CUSTOMERS")
            {
                // The comparisons are exact and case-sensitive. Any other value, including null,
                // leaves the designer text "Related Table : " on the label.
                lblRelatedTable.Text = "Customer Records";
            }

            if (RelatedTable == "EMPLOYEES")
            {
                lblRelatedTable.Text = "Employee Records";
            }
            //Get Record History. Failures have already been shown to the user inside
            // getHistoryRecords.
            getHistoryRecords();
        }

        /// <summary>
        /// getHistoryRecords method to get records from a history table
        /// </summary>
        /// <returns></returns>
        private bool getHistoryRecords()
        {
            // Runs the record query with @P_GET_DETAILS 0 and binds the result to the top grid. It
            // returns false after showing an error, and true once the grid is bound. On failure
            // dsRecords and the grid keep whatever they held before.
            GlobalSettings gS;
            SqlConnection dbConnection = null;
            String sqlStoredProc;
            SqlCommand cmdHistory;
            SqlParameter dbPrm;
            SqlDataReader drHistory;
            int iPMErrorCode;
            string strPMErrorMessage;
            bool bRet;
            DataSet dsRetRecords;
            DataTable dtRetRecords;


            try
            {
                gS = GlobalSettings.Instance;

                dbConnection = new SqlConnection(gS.ConnectionString);

                sqlStoredProc = "STP_GET_HISTORY_RECORDS";


                cmdHistory = dbConnection.CreateCommand();
                cmdHistory.CommandType = CommandType.StoredProcedure;
                cmdHistory.CommandText = sqlStoredProc;


                // The error code and message are InputOutput, so the procedure can overwrite the
                // values sent here. The two values are read back after the reader closes.
                dbPrm = cmdHistory.CreateParameter();
                dbPrm.ParameterName = "@P_ERROR_CODE";
                dbPrm.Direction = ParameterDirection.InputOutput;
                dbPrm.DbType = DbType.Int32;
                dbPrm.Value = 0;
                cmdHistory.Parameters.Add(dbPrm);

                dbPrm = cmdHistory.CreateParameter();
                dbPrm.ParameterName = "@P_ERROR_MESSAGE";
                dbPrm.Direction = ParameterDirection.InputOutput;
                dbPrm.DbType = DbType.String;
                // A variable-length output string needs a Size. Here the procedure can return at
                // most 512 characters of message.
                dbPrm.Size = 512;
                dbPrm.Value = "";
                cmdHistory.Parameters.Add(dbPrm);

                dbPrm = cmdHistory.CreateParameter();
                dbPrm.ParameterName = "@P_RELATED_TABLE";
                dbPrm.Direction = ParameterDirection.Input;
                dbPrm.DbType = DbType.String;
                dbPrm.Size = 64;
                dbPrm.Value = RelatedTable;
                cmdHistory.Parameters.Add(dbPrm);

                dbPrm = cmdHistory.CreateParameter();
                dbPrm.ParameterName = "@P_ID";
                dbPrm.Direction = ParameterDirection.Input;
                dbPrm.DbType = DbType.String;
                dbPrm.Size = 64;
                dbPrm.Value = SpecificRecordId;
                cmdHistory.Parameters.Add(dbPrm);

                dbPrm = cmdHistory.CreateParameter();
                dbPrm.ParameterName = "@P_GET_DETAILS";
                dbPrm.Direction = ParameterDirection.Input;
                dbPrm.DbType = DbType.Int16;
                // Flag 0 asks for the list of records. rowChanged sends 1 with a single record's
                // id to get its history entries.
                dbPrm.Value = 0;
                cmdHistory.Parameters.Add(dbPrm);

                dbConnection.Open();
                drHistory = cmdHistory.ExecuteReader();
                // These start values are passed by ref to ProcessReturnParameters, which fills
                // them from the command's output parameters.
                iPMErrorCode = -1;
                strPMErrorMessage = "";


                dsRetRecords = new DataSet("DS_RECORDS");
                dtRetRecords = new DataTable("DT_RECORDS");

                // DataTable.Load consumes and closes the reader, and the grid is bound only after
                // this. ADO.NET fills output values only once the reader is closed, so they are
                // read after it.
                dtRetRecords.Load(drHistory);
                bRet = Utils.ProcessReturnParameters(cmdHistory, ref iPMErrorCode, ref strPMErrorMessage);

                // When the procedure reports an error, the loaded table is thrown away and nothing
                // is bound.
                if (!bRet)
                {
                    Utils.ProcessErrorMessage(iPMErrorCode, strPMErrorMessage);
                    return (false);
                }
                dsRetRecords.Tables.Add(dtRetRecords);
                // Marks the loaded rows as unchanged, so the grid shows them as plain data and not
                // as pending additions.
                dsRetRecords.AcceptChanges();

                dsRecords = dsRetRecords;

                // Binding can make the grid enter its first cell. That raises CellEnter with row
                // 0, which loads that record's history straight away.
                dgvRecordSelector.DataSource = dsRecords.Tables[0].DefaultView;

                return (true);
            }
            catch (Exception ex)
            {
                // Any failure, from opening the connection to binding, ends here. The message is
                // shown and false is returned, and finally still closes the connection.
                MessageBox.Show(ex.Message);
                return (false);
            }
            finally
            {
                // The connection is null only if reading the settings or building the connection
                // threw. Closing a connection that never opened does no harm.
                if (dbConnection != null)
                    dbConnection.Close();
            }
        }

        /// <summary>
        /// dgvRecordSelector_CellEnter method to determine when a new row is selected in the History Record selector
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvRecordSelector_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Only a change of row counts. Moving across columns in the same row does not run the
            // history query again.
            if (oldRowIndex != e.RowIndex)
            {
                oldRowIndex = e.RowIndex;
                rowChanged();
            }


        }

        /// <summary>
        /// rowChanged method do take action when the selected record has changed. 
        /// </summary>
        private void rowChanged()
        {
            String id;
            GlobalSettings gS;
            SqlConnection dbConnection = null;
            String sqlStoredProc;
            SqlCommand cmdHistory;
            SqlParameter dbPrm;
            SqlDataReader drHistory;
            int iPMErrorCode;
            string strPMErrorMessage;
            bool bRet;
            DataSet dsRetRecords;
            DataTable dtRetRecords;


           // CurrentRow is null when the grid has no rows, for example after an empty result.
           if (dgvRecordSelector.CurrentRow == null) {
                return;
            }

           if (dgvRecordSelector.CurrentRow.Cells["ID"] == null)
           {
               return;
           }
           // The result must have a column named ID. A DBNull or null value becomes "" here and
           // takes the else branch, which empties the history grid.
           id = Convert.ToString(dgvRecordSelector.CurrentRow.Cells["ID"].Value);

            if (id != "")
           {
                #region Get History Details

                try
                {
                    gS = GlobalSettings.Instance;

                    dbConnection = new SqlConnection(gS.ConnectionString);

                    sqlStoredProc = "STP_GET_HISTORY_RECORDS";


                    cmdHistory = dbConnection.CreateCommand();
                    cmdHistory.CommandType = CommandType.StoredProcedure;
                    cmdHistory.CommandText = sqlStoredProc;


                    dbPrm = cmdHistory.CreateParameter();
                    dbPrm.ParameterName = "@P_ERROR_CODE";
                    dbPrm.Direction = ParameterDirection.InputOutput;
                    dbPrm.DbType = DbType.Int32;
                    dbPrm.Value = 0;
                    cmdHistory.Parameters.Add(dbPrm);

                    dbPrm = cmdHistory.CreateParameter();
                    dbPrm.ParameterName = "@P_ERROR_MESSAGE";
                    dbPrm.Direction = ParameterDirection.InputOutput;
                    dbPrm.DbType = DbType.String;
                    dbPrm.Size = 512;
                    dbPrm.Value = "";
                    cmdHistory.Parameters.Add(dbPrm);

                    dbPrm = cmdHistory.CreateParameter();
                    dbPrm.ParameterName = "@P_RELATED_TABLE";
                    dbPrm.Direction = ParameterDirection.Input;
                    dbPrm.DbType = DbType.String;
                    dbPrm.Size = 64;
                    dbPrm.Value = RelatedTable;
                    cmdHistory.Parameters.Add(dbPrm);

                    dbPrm = cmdHistory.CreateParameter();
                    dbPrm.ParameterName = "@P_ID";
                    dbPrm.Direction = ParameterDirection.Input;
                    dbPrm.DbType = DbType.String;
                    dbPrm.Size = 64;
                    dbPrm.Value = id;
                    cmdHistory.Parameters.Add(dbPrm);

                    dbPrm = cmdHistory.CreateParameter();
                    dbPrm.ParameterName = "@P_GET_DETAILS";
                    dbPrm.Direction = ParameterDirection.Input;
                    dbPrm.DbType = DbType.Int16;
                    // Flag 1, together with the id from the selected row, asks for the history
                    // entries of that one record.
                    dbPrm.Value = 1;
                    cmdHistory.Parameters.Add(dbPrm);

                    dbConnection.Open();
                    drHistory = cmdHistory.ExecuteReader();
                    iPMErrorCode = -1;
                    strPMErrorMessage = "";


                    dsRetRecords = new DataSet("DS_HISTORY_RECORDS");
                    dtRetRecords = new DataTable("DT_HISTORY_RECORDS");

                    // Same ordering as the record list: the output error parameters are read
                    // once Load has closed the reader.
                    dtRetRecords.Load(drHistory);
                    bRet = Utils.ProcessReturnParameters(cmdHistory, ref iPMErrorCode, ref strPMErrorMessage);

                    if (!bRet)
                    {
                        Utils.ProcessErrorMessage(iPMErrorCode, strPMErrorMessage);
                        // Unbinding keeps the previous record's entries from staying on screen
                        // beside an error about the new one.
                        dgvHistory.DataSource = null;
                        return;
                    }
                    dsRetRecords.Tables.Add(dtRetRecords);
                    dsRetRecords.AcceptChanges();

                    dsHistoryDetails = dsRetRecords;

                    // The rebound grid enters its first row again, which must refresh the panel
                    // even when the previous record's entry was also the first row.
                    oldHistoryRowIndex = -1;
                    // If the new history is empty, no row is entered, and the property grid keeps
                    // showing the last entry it was given.
                    dgvHistory.DataSource = dsHistoryDetails.Tables[0].DefaultView;

                    return;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    // Clears the history grid after an exception, as in the error branch above.
                    dgvHistory.DataSource = null;
                    return ;
                }
                finally
                {
                    if (dbConnection != null)
                        dbConnection.Close();
                }

                #endregion Get History Details
           }
           else
            {
                // A record with an empty ID has no history to fetch, so the middle grid is
                // emptied.
                dgvHistory.DataSource = null;
            }
        }

        /// <summary>
        /// dgvHistory_CellEnter method to determine when a new row is selected in the history of the selected record
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvHistory_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Works like the record grid's handler. The -1 reset in rowChanged lets row 0 of a
            // newly bound result count as new.
            if (oldHistoryRowIndex != e.RowIndex)
            {
                oldHistoryRowIndex = e.RowIndex;
                historyRowChanged();
            }

        }

        /// <summary>
        /// historyRowChanged method to take action when the selected history record has changed. 
        /// </summary>
        private void historyRowChanged()
        {
            String id;
            RowProperties rp;

            // There is no current row when the history grid is unbound or has no rows.
            if (dgvHistory.CurrentRow == null)
            {
                return;
            }

            if (dgvHistory.CurrentRow.Cells["ID"] == null)
            {
                return;
            }
            // A null or DBNull ID becomes "", and the property grid then keeps its previous
            // content.
            id = Convert.ToString(dgvHistory.CurrentRow.Cells["ID"].Value);

            if (id != "")
            {
                #region Get History Detail Record Details

                // Wraps the current grid row so the property grid can show its values as
                // properties.
                rp = new RowProperties();
                rp.Row = dgvHistory.CurrentRow;
                propertyGrid1.SelectedObject = rp;
                propertyGrid1.ExpandAllGridItems();
                // NoSort keeps the properties in the order RowProperties supplies them, not in
                // alphabetical order.
                propertyGrid1.PropertySort = PropertySort.NoSort;
                propertyGrid1.Refresh();

                #endregion Get History Detail Record Details
            }
         }
        #endregion Set History Form
    }
}
