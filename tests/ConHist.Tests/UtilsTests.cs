/*
 * Unit tests pinning how Utils.ProcessReturnParameters turns a command's error-code and
 * error-message parameters into its boolean result and ref outputs.
 */
using System.Data;
using System.Data.SqlClient;
using Xunit;

namespace ConHist.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void CommandWithoutErrorCodeCountsAsSuccess()
        {
            SqlCommand cmd = new SqlCommand();
            // Seeded with non-default values so the assertions show that a command without these
            // parameters resets code to 0 and message to empty.
            int code = -1;
            string message = null;

            Assert.True(Utils.ProcessReturnParameters(cmd, ref code, ref message));
            Assert.Equal(0, code);
            Assert.Equal("", message);
        }

        [Fact]
        public void NonzeroErrorCodeFailsWithTheMessage()
        {
            SqlCommand cmd = new SqlCommand();
            // Names must match those the method reads; 51000 serves as a nonzero code.
            cmd.Parameters.Add("@P_ERROR_CODE", SqlDbType.Int).Value = 51000;
            cmd.Parameters.Add("@P_ERROR_MESSAGE", SqlDbType.NVarChar, 512).Value = "Record was changed";
            int code = 0;
            string message = "";

            Assert.False(Utils.ProcessReturnParameters(cmd, ref code, ref message));
            Assert.Equal(51000, code);
            Assert.Equal("Record was changed", message);
        }
    }
}
