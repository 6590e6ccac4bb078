using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;

namespace ConHist
{
    internal static class Utils
    {
        #region completeHistoryRecordUpdate

        internal static Boolean ProcessReturnParameters(System.Data.SqlClient.SqlCommand cmd, ref int returnCode, ref string returnMessage)
        {
            returnCode = -1;
            returnMessage = "";

            foreach (System.Data.SqlClient.SqlParameter param in cmd.Parameters)
            {
                if (param.Direction == ParameterDirection.Output || param.Direction == ParameterDirection.InputOutput)
                {
                    if (param.ParameterName == "@P_ERROR_CODE")
                    {
                        // int.Parse throws when the procedure leaves the code as DBNull, which
                        // callers catch as a general exception.
                        returnCode = int.Parse(param.Value.ToString());
                    }
                    if (param.ParameterName == "@P_ERROR_MESSAGE")
                    {
                        returnMessage = param.Value.ToString();
                    }

                }
            }

            return returnCode == 0;
        }

        internal static void ProcessErrorMessage(int returnCode, string returnMessage)
        {
            MessageBox.Show("Error occured. " + Environment.NewLine + "Error code : " + returnCode + Environment.NewLine + "Error Message : " + returnMessage);
        }

        #endregion
    }
}
