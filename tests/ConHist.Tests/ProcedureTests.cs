/*
 * Checks the procedures' own rules without the forms: the optimistic version check, the error code
 * for a repeated id, the history kept for deleted records, and the refusal of an unknown related
 * table. Each test calls Db directly with fresh ids. It asserts on the returned error code, on
 * output parameters or on the rows returned.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace ConHist.Tests
{
    // The procedures' rules, through SqlClient and the SQL Server stand-in.
    public class ProcedureTests
    {
        static string NewId()
        {
            return Guid.NewGuid().ToString().ToUpper();
        }

        [Fact]
        public void StaleVersionIsRefusedOnUpdateAndDelete()
        {
            string id = NewId();
            Assert.Equal(0, Db.InsertEmployee(id, "Ada", "Byron"));

            SqlCommand update = Db.Command("STP_UPD_EMPLOYEE", Db.Text("@P_ID", id), Db.Text("@P_EMPLOYEE_NAME", "Ada"),
                Db.Text("@P_EMPLOYEE_SURNAME", "Lovelace"), Db.Text("@P_TRANSACTION_USER_ID", "tests"), Db.Version(1));
            // The update is accepted on the current version 1 and writes back 2 through the
            // InputOutput version parameter.
            Assert.Equal(0, Db.Run(update));
            Assert.Equal((short)2, update.Parameters["@P_VERSION"].Value);

            SqlCommand stale = Db.Command("STP_UPD_EMPLOYEE", Db.Text("@P_ID", id), Db.Text("@P_EMPLOYEE_NAME", "Augusta"),
                Db.Text("@P_EMPLOYEE_SURNAME", "King"), Db.Text("@P_TRANSACTION_USER_ID", "tests"), Db.Version(1));
            // Version 1 is now stale, so this update is refused with a nonzero code and a message
            // naming the conflict.
            Assert.NotEqual(0, Db.Run(stale));
            Assert.Contains("changed or deleted", (string)stale.Parameters["@P_ERROR_MESSAGE"].Value);

            // A delete with the same stale version is refused as well. The record read at version
            // 2 still holds the first update's surname.
            Assert.NotEqual(0, Db.Run(Db.Command("STP_DEL_EMPLOYEE", Db.Text("@P_ID", id), Db.Version(1), Db.Text("@P_TRANSACTION_USER_ID", "tests"))));
            var saved = Db.Rows(Db.Command("STP_GET_EMPLOYEE_DETAIL", Db.Text("@P_ID", id), Db.Version(2)));
            Assert.Equal("Lovelace", saved.Rows.Cast<DataRow>().Single()["EMPLOYEE_SURNAME"]);
        }

        [Fact]
        public void DuplicateIdGives2627()
        {
            string id = NewId();
            Assert.Equal(0, Db.InsertEmployee(id, "Ada", "Lovelace"));
            // 2627 is SQL Server's error number for a duplicate key, passed back through
            // @P_ERROR_CODE.
            Assert.Equal(2627, Db.InsertEmployee(id, "Charles", "Babbage"));
        }

        [Fact]
        public void DeletedRecordKeepsItsHistoryAndTheFilterByIdNarrowsIt()
        {
            string deleted = NewId(), kept = NewId();
            Db.InsertEmployee(deleted, "Niklaus", "Wirth");
            Db.InsertEmployee(kept, "John", "Backus");
            Assert.Equal(0, Db.Run(Db.Command("STP_DEL_EMPLOYEE", Db.Text("@P_ID", deleted), Db.Version(1), Db.Text("@P_TRANSACTION_USER_ID", "deleter"))));

            // An empty id with details 0 lists each record once, and deleted records stay in the
            // list.
            var all = Db.History("EMPLOYEES", "", 0).Rows.Cast<DataRow>().Select(r => (string)r["ID"]).ToList();
            Assert.Contains(deleted, all);
            Assert.Contains(kept, all);
            Assert.Equal(all.Count, all.Distinct().Count());
            Assert.Equal(new[] { kept }, Db.History("EMPLOYEES", kept, 0).Rows.Cast<DataRow>().Select(r => (string)r["ID"]));

            // Details 1 for the deleted id gives its entries oldest first. The delete entry keeps
            // the deleting user and the record's last values.
            var entries = Db.History("EMPLOYEES", deleted, 1).Rows.Cast<DataRow>().ToList();
            Assert.Equal(new[] { "INSERT", "DELETE" }, entries.Select(r => (string)r["TRANSACTION_TYPE"]));
            Assert.Equal("deleter", entries[1]["TRANSACTION_USER_ID"]);
            Assert.Equal("Wirth", entries[1]["EMPLOYEE_SURNAME"]);
        }

        [Fact]
        public void UnknownRelatedTableGivesAnError()
        {
            SqlCommand cmd = Db.Command("STP_GET_HISTORY_RECORDS", Db.Text("@P_RELATED_TABLE", "ORDERS"), Db.Text("@P_ID", ""),
                new SqlParameter("@P_GET_DETAILS", SqlDbType.SmallInt) { Value = (short)0 });
            Assert.NotEqual(0, Db.Run(cmd));
        }
    }
}
