/*
 * Converts the error code and message that each stored procedure returns through output parameters
 * into a success flag, and shows the error to the user. The forms call ProcessReturnParameters
 * after every command, then call ProcessErrorMessage when it returns false.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ConHist
{
    public class Utils
    {
        /// <summary>
        /// If a parameter is not in the command, its code counts as 0 and its message as empty, so
        /// a command without either parameter always reports success.
        /// </summary>
        public static bool ProcessReturnParameters(SqlCommand cmd, ref int retError, ref string retMessage)
        {
            if (cmd.Parameters.Contains("@P_ERROR_CODE")) // Same as P_RET_CODE in Oracle scripts
             retError = (int)cmd.Parameters["@P_ERROR_CODE"].Value;
          else
             retError = 0;

          if (cmd.Parameters.Contains("@P_ERROR_MESSAGE")) // Same as P_RET_MESSAGE in Oracle scripts
             retMessage =  (string)cmd.Parameters["@P_ERROR_MESSAGE"].Value;
          else
             retMessage = "";

          if (retError != 0)
             return false;
          else
             return true;
        }



        public static void ProcessErrorMessage(int retError, string retMessage)
        {
            // Code 2627 gets a fixed duplicate-ID text; any other nonzero code shows the
            // procedure's message followed by the code itself.
            if (retError == 2627)
                MessageBox.Show("Specified ID already exists in the database");
            else
                MessageBox.Show("Operation failed with message : " + retMessage + Environment.NewLine + "Return code : " + retError);
        }
    }
}
