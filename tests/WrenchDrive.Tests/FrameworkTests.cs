// The framework's Shared.Tools and Nucleus_GateWay.cUtilities as the module calls them, on the stand-in's database
using System.Data;
using System.IO;
using System.Linq;
using Shared;
using Xunit;

namespace WrenchDrive.Tests
{
    /// <summary>
    /// Runs the framework's Tools and cUtilities calls on the test database, checking return codes,
    /// error text and what the data holds afterwards.
    /// </summary>
    public class FrameworkTests
    {
        [Fact]
        public void GetData_NamesTablesSplitsBatchesSkipsEmptyEntriesAndStartsFresh()
        {
            Tools oTools = TestDatabase.NewTools();
            string sErr = string.Empty;
            DataSet oDs = new DataSet();
            // A table present before the call; the assert on table names shows GetData drops it
            // and starts from an empty DataSet.
            oDs.Tables.Add("OLD");
            // Each entry is a table name, a comma and SQL; * keeps the default names Table and
            // Table1, and null and empty entries are skipped. The last entry holds two SELECTs
            // with no space between 21 and SELECT; the lexer splits them as SQL Server does, so
            // that entry fills two tables.
            string[] saSQL = { "LEVELS,SELECT LEVEL_FIELD FROM LEVEL_MASTER", null, "",
                "*,SELECT ROOT_PATH FROM CONFIG_WRENCH_DRIVE WHERE CONFIG_TYPE=21SELECT WRENCH_DRIVE_LETTER FROM SERVER_MST " }; // as LoadDetails glues them
            // GetData returns 1 on success and -1 on failure, and a failure puts its message in
            // sErr.
            Assert.Equal(1, oTools.GetData(oTools.Native, saSQL, ref oDs, ref sErr));
            Assert.Equal(new[] { "LEVELS", "Table", "Table1" }, oDs.Tables.Cast<DataTable>().Select(t => t.TableName));
            // Tables[1] and Tables[2] come from the two statements of the glued entry, in order.
            Assert.Equal(@"W:\Documents", oDs.Tables[1].Rows[0]["ROOT_PATH"]);
            Assert.Equal("W", oDs.Tables[2].Rows[0]["WRENCH_DRIVE_LETTER"]);

            Assert.Equal(-1, oTools.GetData(oTools.Native, new[] { "*,SELECT * FROM NO_SUCH_TABLE" }, ref oDs, ref sErr));
            Assert.NotEmpty(sErr);
        }

        [Fact]
        public void ExecuteSQL_RollsBackEveryStatementWhenOneFails()
        {
            Tools oTools = TestDatabase.NewTools();
            string sErr = string.Empty;
            string[] saResults = null;
            // The update runs first and the insert then fails, so the letter must still be W
            // afterwards.
            Assert.Equal(-1, oTools.ExecuteSQL(oTools.Native, new[] { "UPDATE SERVER_MST SET WRENCH_DRIVE_LETTER = 'Z'", "INSERT INTO NO_SUCH_TABLE VALUES (1)" }, ref saResults, ref sErr));
            Assert.NotEmpty(sErr);
            Assert.Equal("W", TestDatabase.Query(oTools, "SELECT WRENCH_DRIVE_LETTER FROM SERVER_MST").Rows[0][0]);
        }

        [Fact]
        public void GetFieldValue_GivesSuccessNoDataOrGeneralError()
        {
            Tools oTools = TestDatabase.NewTools();
            string sErr = string.Empty, sValue = "old";
            Assert.Equal(Enumerators.ReturnCodes.SUCCESS, oTools.GetFieldValue("SELECT WRENCH_DRIVE_LETTER FROM SERVER_MST WHERE SERVER_ID = '1'", ref sValue, ref sErr));
            Assert.Equal("W", sValue);
            // A row whose column is NULL still counts as SUCCESS and gives an empty string.
            Assert.Equal(Enumerators.ReturnCodes.SUCCESS, oTools.GetFieldValue("SELECT LEVEL_2 FROM GENEALOGY WHERE GENO_KEY = 1", ref sValue, ref sErr));
            Assert.Equal("", sValue); // NULL
            // No row at all gives NO_DATA_FOUND; a failing query gives GENERAL_ERROR with sErr
            // filled.
            Assert.Equal(Enumerators.ReturnCodes.NO_DATA_FOUND, oTools.GetFieldValue("SELECT WRENCH_DRIVE_LETTER FROM SERVER_MST WHERE SERVER_ID = 99", ref sValue, ref sErr));
            Assert.Equal(Enumerators.ReturnCodes.GENERAL_ERROR, oTools.GetFieldValue("SELECT X FROM NO_SUCH_TABLE", ref sValue, ref sErr));
            Assert.NotEmpty(sErr);
        }

        [Fact]
        public void FindIllegalCharacters_RefusesEachCharacterAFolderNameCannotHold()
        {
            Tools oTools = TestDatabase.NewTools();
            string sErr = string.Empty;
            // 1 means the name is accepted; spaces, hyphens and parentheses pass.
            Assert.Equal(1, oTools.FindIllegalCharacters("Stainless Steel-316 (A)", ref sErr));
            foreach (char c in @"/\:*?<>|")
            {
                // Cleared each time, so each character's own message is checked.
                sErr = string.Empty;
                Assert.Equal(0, oTools.FindIllegalCharacters("A" + c + "B", ref sErr));
                Assert.NotEmpty(sErr);
            }
        }

        /// <summary>CreateWrenchDriveFolder as the wizard's LoadPath fills it: both display styles, empty values skipped, folders made on the share, a row without root path failing alone.</summary>
        [Fact]
        public void CreateWrenchDriveFolder_BuildsPathsForBothDisplayStylesAndCreatesThem()
        {
            // Paths under W:\Documents land under sShare\Documents, as the last asserts read them.
            Tools oTools = SettingsTests.NewTools(out string sShare);
            Nucleus_GateWay.cUtilities oUtil = new Nucleus_GateWay.cUtilities(ref oTools);
            DataSet oDs = null;
            string sErr = string.Empty;
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Success, oUtil.GetSchemaWrenchDriveCreateFolder(ref oDs, ref sErr));
            // The third value is the genealogy key and the fourth the display style: 0 gives
            // values only and 1 gives value-description, as the expected paths show.
            oDs.Tables["INPUT_MAIN"].Rows.Add(1, -1, 3, 0, null, null);
            oDs.Tables["INPUT_MAIN"].Rows.Add(2, -1, 6, 1, null, null);
            oDs.Tables["INPUT_MAIN"].Rows.Add(3, 99, 3, 0, null, null);
            foreach (int iProcess in new[] { 1, 2, 3 })
            {
                oDs.Tables["FOLDER_CREATION_LOGIC"].Rows.Add(iProcess, 3, "LEVEL_0", null, null);
                // Material's value is SS, except for process 2, where it is empty and that folder
                // is left out.
                oDs.Tables["FOLDER_CREATION_LOGIC"].Rows.Add(iProcess, 18, "Material", iProcess == 2 ? "" : "SS", "CHAR_MATERIAL");
                oDs.Tables["FOLDER_CREATION_LOGIC"].Rows.Add(iProcess, 3, "LEVEL_3", null, null); // empty level
                oDs.Tables["FOLDER_CREATION_LOGIC"].Rows.Add(iProcess, 3, "LEVEL_2", null, null);
            }
            Assert.Equal(NucleusEnumerators.ReturnCode_Nucleus.Success, oUtil.CreateWrenchDriveFolder(ref oDs, ref sErr));

            DataRowCollection oRows = oDs.Tables["INPUT_MAIN"].Rows;
            // Row 1, genealogy 3 with style 0: PL1, SS, LEVEL_3 skipped as empty, then PMP. Row 2,
            // genealogy 6 with style 1: PL1-North Plant, Material skipped, LEVEL_3 skipped, then
            // CNV-Conveyors. Status 1 marks success; row 3 alone gets 0.
            Assert.Equal(new object[] { @"W:\Documents\PL1\SS\PMP\", 1 }, new[] { oRows[0]["PATH"], oRows[0]["_PROCESS_STATUS_"] });
            Assert.Equal(new object[] { @"W:\Documents\PL1-North Plant\CNV-Conveyors\", 1 }, new[] { oRows[1]["PATH"], oRows[1]["_PROCESS_STATUS_"] });
            Assert.Equal(0, oRows[2]["_PROCESS_STATUS_"]);
            Assert.True(Directory.Exists(Path.Combine(sShare, "Documents", "PL1", "SS", "PMP")));
            Assert.True(Directory.Exists(Path.Combine(sShare, "Documents", "PL1-North Plant", "CNV-Conveyors")));
        }
    }
}
