using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Net.NetworkInformation;

namespace ConHist.Tests
{
    // Calls the procedures as the forms do, through SqlClient, the SQL Server stand-in and MariaDB.
    static class Db
    {
        internal static SqlCommand Command(string procedure, params SqlParameter[] parameters)
        {
            // Each command gets its own connection, which Run or Rows opens and closes around the
            // call.
            SqlCommand cmd = new SqlConnection(GlobalSettings.Instance.ConnectionString).CreateCommand();
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = procedure;
            // Every procedure takes these two in-out parameters and reports failure through them
            // instead of raising an error.
            cmd.Parameters.Add("@P_ERROR_CODE", SqlDbType.Int).Value = 0;
            cmd.Parameters["@P_ERROR_CODE"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.Add("@P_ERROR_MESSAGE", SqlDbType.NVarChar, 512).Value = "";
            cmd.Parameters["@P_ERROR_MESSAGE"].Direction = ParameterDirection.InputOutput;
            // SqlClient binds stored procedure parameters by name, so adding the caller's
            // parameters after the error pair is harmless.
            cmd.Parameters.AddRange(parameters);
            return cmd;
        }

        // Runs the procedure and returns its error code.
        internal static int Run(SqlCommand cmd)
        {
            cmd.Connection.Open();
            cmd.ExecuteNonQuery();
            cmd.Connection.Close();
            // Output values are filled once ExecuteNonQuery returns, so they can still be read
            // after Close.
            return (int)cmd.Parameters["@P_ERROR_CODE"].Value;
        }

        internal static DataTable Rows(SqlCommand cmd)
        {
            DataTable table = new DataTable();
            cmd.Connection.Open();
            using (SqlDataReader reader = cmd.ExecuteReader())
                table.Load(reader);
            cmd.Connection.Close();
            return table;
        }

        // The row of the list procedure whose ID is id, or null.
        internal static DataRow Saved(string listProcedure, string id)
        {
            // IDs are compared exactly, and SingleOrDefault throws if two rows share one ID.
            return Rows(Command(listProcedure)).Rows.Cast<DataRow>().SingleOrDefault(r => (string)r["ID"] == id);
        }

        // Connections still open to the SQL Server stand-in (port 1433 in App.config) once the
        // pool has closed its idle ones: those that the code left open.
        internal static int OpenConnections()
        {
            SqlConnection.ClearAllPools();
            return IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections()
                .Count(c => c.RemoteEndPoint.Port == 1433 && c.State == TcpState.Established);
        }

        internal static SqlParameter Text(string name, string value)
        {
            // Every text parameter is sent as NVarChar with size 64.
            return new SqlParameter(name, SqlDbType.NVarChar, 64) { Value = value };
        }

        internal static SqlParameter Version(short value)
        {
            // InputOutput, so the procedure can hand back the raised version in the same
            // parameter.
            return new SqlParameter("@P_VERSION", SqlDbType.SmallInt) { Value = value, Direction = ParameterDirection.InputOutput };
        }

        internal static int InsertEmployee(string id, string name, string surname)
        {
            return Run(Command("STP_INS_EMPLOYEE", Text("@P_ID", id), Text("@P_EMPLOYEE_NAME", name),
                Text("@P_EMPLOYEE_SURNAME", surname), Text("@P_TRANSACTION_USER_ID", "tests")));
        }

        internal static int InsertCustomer(string id, string company, string contact)
        {
            return Run(Command("STP_INS_CUSTOMER", Text("@P_ID", id), Text("@P_COMPANY_NAME", company),
                Text("@P_CONTACT_NAME", contact), Text("@P_CONTACT_TITLE", "Owner"), Text("@P_EMAIL", "info@example.com"),
                Text("@P_TRANSACTION_USER_ID", "tests")));
        }

        internal static DataTable History(string table, string id, short details)
        {
            // details 0 gives one row per record and 1 gives every entry. With an empty id all
            // records are returned.
            return Rows(Command("STP_GET_HISTORY_RECORDS", Text("@P_RELATED_TABLE", table), Text("@P_ID", id),
                new SqlParameter("@P_GET_DETAILS", SqlDbType.SmallInt) { Value = details }));
        }
    }
}
