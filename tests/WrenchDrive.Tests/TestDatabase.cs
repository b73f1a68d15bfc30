// Test helper: Shared.Tools on a fresh copy of the sample database of the SQL Server stand-in
using System;
using System.Data;
using System.IO;

namespace WrenchDrive.Tests
{
    public static class TestDatabase
    {
        /// <summary>Tools of user admin on server 1, connected to a new database file made from the schema and the sample content.</summary>
        public static Shared.Tools NewTools()
        {
            string sErr = string.Empty;
            Shared.Tools oTools = new Shared.Tools("Nucleus", 1, "admin");
            // A new GUID-named file per call, so every test starts from the sample content and
            // never sees another test's writes.
            string sFile = Path.Combine(Path.GetTempPath(), "WrenchDriveTest" + Guid.NewGuid().ToString("N") + ".db");
            // Any result but 1 is taken as failure; throwing with sErr stops the test at setup
            // instead of at a later, puzzling assert.
            if (oTools.Connect(sFile, ref sErr) != 1)
                throw new InvalidOperationException(sErr);
            return oTools;
        }

        /// <summary>The first table of a T-SQL query on the tools' database.</summary>
        public static DataTable Query(Shared.Tools oTools, string sSQL)
        {
            DataSet oDs = null;
            string sErr = string.Empty;
            if (oTools.GetData(oTools.Native, new[] { "*," + sSQL }, ref oDs, ref sErr) != 1)
                throw new InvalidOperationException(sErr);
            return oDs.Tables[0];
        }

        /// <summary>Runs T-SQL statements in one transaction on the tools' database.</summary>
        public static void Execute(Shared.Tools oTools, params string[] saSQL)
        {
            string[] saResults = null;
            string sErr = string.Empty;
            if (oTools.ExecuteSQL(oTools.Native, saSQL, ref saResults, ref sErr) != 1)
                throw new InvalidOperationException(sErr);
        }
    }
}
