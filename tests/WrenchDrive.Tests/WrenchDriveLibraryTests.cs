// Job 11 (and job 3's ValidateRootPath): the WrenchDrive library calls the host makes, on the sample database
using System.Data;
using System.Linq;
using Shared;
using Xunit;

namespace WrenchDrive.Tests
{
    /// <summary>
    /// Tests the WrenchDrive library calls against a sample database: each test builds a fresh
    /// WrenchDrive through NewWrenchDrive, seeds rows with TestDatabase.Execute, then checks the
    /// returned code or FunctionReturn along with the values written back through ref and out
    /// parameters. These tests assert 1 for success, 0 for not configured or refused, and -1 where
    /// a row or file is missing. Path tests compare results with the share root that the helper
    /// hands out, so they hold wherever that share lives.
    /// </summary>
    public class WrenchDriveLibraryTests
    {
        /// <summary>
        /// Tools goes to the constructor by ref, so oTools holds whatever the constructor leaves in
        /// it. sShare is the shared root that expected paths are built from.
        /// </summary>
        static WrenchDrive NewWrenchDrive(out Tools oTools, out string sShare)
        {
            oTools = SettingsTests.NewTools(out sShare);
            return new WrenchDrive(ref oTools);
        }

        [Fact]
        public void Job11_RootAndDrivePaths_MapBetweenDriveLetterAndSharedPath()
        {
            WrenchDrive oWd = NewWrenchDrive(out Tools oTools, out string sShare);
            string sErr = string.Empty, sPath = string.Empty, sLetter = string.Empty, sShared = string.Empty;
            // Config 5 gives the USER object type its own root, so the USER lookup below resolves
            // by type alone, whatever object id is passed.
            TestDatabase.Execute(oTools, @"INSERT INTO CONFIG_WRENCH_DRIVE VALUES (5, 1, 'W:\Users', 0, 0)");
            Assert.Equal(@"W:\Documents", oWd.GetRootPath(NucleusEnumerators.Nucleus_Objects.WrenchDrive, -1));
            Assert.Equal(@"W:\Users", oWd.GetRootPath(NucleusEnumerators.Nucleus_Objects.USER, 99)); // USER: by type alone
            Assert.Equal(FunctionReturn.Result.Success, oWd.GetSharedRootPath(-1, NucleusEnumerators.Nucleus_Objects.WrenchDrive, out string sRoot).FunctionResult);
            Assert.Equal(sShare + @"\Documents", sRoot);
            // With the sample letter W, the drive path is just the letter root, W:\.
            Assert.Equal(1, oWd.GetDrivePath(ref sPath, ref sErr));
            Assert.Equal(@"W:\", sPath);

            // Round trip: W:\Documents\PL1 becomes sShare\Documents\PL1, and the call also reports
            // the letter W and the share it used. The reverse call restores the drive form.
            sPath = @"W:\Documents\PL1";
            Assert.Equal(1, oWd.ReplaceDriveLetterWithSharedPath(ref sPath, ref sLetter, ref sShared, ref sErr));
            Assert.Equal(new[] { sShare + @"\Documents\PL1", "W", sShare }, new[] { sPath, sLetter, sShared });
            Assert.Equal(1, oWd.ReplaceSharedPathWithDriveLetter(ref sPath, ref sLetter, ref sShared, ref sErr));
            Assert.Equal(@"W:\Documents\PL1", sPath);
            // The file is not on disk, so the result is 0, yet sPath is still left in its shared
            // form.
            Assert.Equal(0, oWd.CheckFileExists(ref sPath, ref sErr));
            Assert.Equal(sShare + @"\Documents\PL1", sPath);

            // no drive letter configured yet: the paths stay as they are and the calls say so
            TestDatabase.Execute(oTools, "UPDATE SERVER_MST SET WRENCH_DRIVE_LETTER = ''");
            // The letter reported by the earlier round trip is cleared so it is not passed back
            // in.
            sLetter = string.Empty;
            Assert.Equal(0, oWd.ReplaceSharedPathWithDriveLetter(ref sPath, ref sLetter, ref sShared, ref sErr));
            Assert.Equal(sShare + @"\Documents\PL1", sPath);
            sPath = @"W:\Documents\PL1";
            Assert.Equal(0, oWd.ReplaceDriveLetterWithSharedPath(ref sPath, ref sLetter, ref sShared, ref sErr));
            Assert.Equal(@"W:\Documents\PL1", sPath);
            // With no letter, CheckFileExists gives -1 rather than 0, and GetDrivePath gives 0.
            Assert.Equal(-1, oWd.CheckFileExists(ref sPath, ref sErr));
            Assert.Equal(0, oWd.GetDrivePath(ref sPath, ref sErr));
        }

        [Theory]
        [InlineData(3, 1)]  // enabled leaf
        [InlineData(1, 0)]  // not enabled
        [InlineData(99, -1)] // no DP_LEVEL_DOC row
        public void Job11_CheckWrenchDriveEnabled_ReadsGenealogyFlag(int iGenoKey, int iExpected)
        {
            WrenchDrive oWd = NewWrenchDrive(out _, out _);
            string sErr = string.Empty;
            // Genealogy key 3 has the flag set, key 1 has it cleared, and key 99 has no
            // DP_LEVEL_DOC row at all.
            Assert.Equal(iExpected, oWd.CheckWrenchDriveEnabled(iGenoKey, ref sErr));
        }

        [Fact]
        public void Job11_CheckWrenchDriveConfigured_CountsDynamicAndStaticPaths()
        {
            WrenchDrive oWd = NewWrenchDrive(out Tools oTools, out _);
            string sErr = string.Empty;
            // One dynamic path, matched by genealogy key 3, and one static path, matched by key 4,
            // so each key finds exactly one kind. Key 6 matches neither and gives 0.
            TestDatabase.Execute(oTools, "INSERT INTO WRENCH_DRIVE_PATH_DYNAMIC VALUES (1, 21, -1, 3)",
                @"INSERT INTO WRENCH_DRIVE_PATH_STATIC VALUES (1, -1, 4, 21, 'W:\Documents\VLV')");
            Assert.Equal(new[] { 1, 1, 0 }, new[] { oWd.CheckWrenchDriveConfigured(3, out int iDyn, out int iStatic, ref sErr), iDyn, iStatic });
            Assert.Equal(new[] { 1, 0, 1 }, new[] { oWd.CheckWrenchDriveConfigured(4, out iDyn, out iStatic, ref sErr), iDyn, iStatic });
            Assert.Equal(0, oWd.CheckWrenchDriveConfigured(6, out iDyn, out iStatic, ref sErr));
            // The object overload for WrenchDrive -1 sees both paths. Config 5 sees none and
            // reports "No paths configured." in sErr.
            Assert.Equal(new[] { 1, 1, 1 }, new[] { oWd.CheckWrenchDriveConfigured(-1, NucleusEnumerators.Nucleus_Objects.WrenchDrive, out iDyn, out iStatic, ref sErr), iDyn, iStatic });
            Assert.Equal(0, oWd.CheckWrenchDriveConfigured(5, NucleusEnumerators.Nucleus_Objects.WrenchDrive, out iDyn, out iStatic, ref sErr));
            Assert.Equal("No paths configured.", sErr);
        }

        [Fact]
        public void Job11_CreateWrenchDriveSecurityFlag_WritesFlagAndOneStatusPerServer()
        {
            WrenchDrive oWd = NewWrenchDrive(out Tools oTools, out _);
            // A second server, so each flag should fan out to two status rows.
            TestDatabase.Execute(oTools, "INSERT INTO SERVER_MST VALUES (2, 'V', '/tmp')");
            // Operation 2 is expected back unchanged as OPERATION_ID.
            var eOperation = (NucleusEnumerators.Utilities.WrenchDriveSecurityOperation)2;
            // A remark containing a quote must be stored intact. Object -1 of type USER is stored
            // as login id 1.
            Assert.Equal(FunctionReturn.Result.Success, oWd.CreateWrenchDriveSecurityFlag(-1, NucleusEnumerators.Nucleus_Objects.USER, -1, eOperation, "admin", "O'Neil").FunctionResult);
            Assert.Equal(FunctionReturn.Result.Success, oWd.CreateWrenchDriveSecurityFlag(42, NucleusEnumerators.Nucleus_Objects.USER, 7, eOperation, "admin", "").FunctionResult);

            DataTable oDt = TestDatabase.Query(oTools, "SELECT WS_ID, OBJECT_ID, OBJECT_TYPE, ORDER_ID, SERVER_ID, LOGIN_ID, OPERATION_ID, STATUS, REMARKS FROM WRENCH_DRIVE_AFFECTIVITY ORDER BY WS_ID");
            Assert.Equal(new object[] { 1, 1, 1, -1, 1, 1, 2, 0, "O'Neil" }, oDt.Rows[0].ItemArray); // object -1: the user's LOGIN_ID
            Assert.Equal(new object[] { 2, 42, 1, 7, 1, 1, 2, 0, "" }, oDt.Rows[1].ItemArray);
            Assert.Equal(0, TestDatabase.Query(oTools, "SELECT WS_ID FROM WRENCH_DRIVE_AFFECTIVITY WHERE MODIFIED_DATE IS NULL").Rows.Count);
            // Two flags times two servers gives four status rows, each starting at STATUS 0 with 0
            // ATTEMPTS.
            Assert.Equal(new[] { "1:1", "1:2", "2:1", "2:2" }, TestDatabase.Query(oTools, "SELECT WS_ID, SERVER_ID FROM WRENCH_DRIVE_AFFECTIVITY_STATUS WHERE STATUS = 0 AND ATTEMPTS = 0 ORDER BY WS_ID, SERVER_ID")
                .Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1]));
        }

        /// <summary>FillSampleValues as the wizard calls it: genealogy levels as code (0) or description (1), a custom property's first value, none for a property without values.</summary>
        [Theory]
        [InlineData(0, "PL1", "PMP")]
        [InlineData(1, "North Plant", "Pumps")]
        public void Job11_FillSampleValues_CodesOrDescriptions(int iFCL, string sLevel0, string sLevel2)
        {
            WrenchDrive oWd = NewWrenchDrive(out _, out _);
            string sErr = string.Empty;
            // IS_CC 0 rows are genealogy levels and IS_CC 1 rows are custom properties.
            // SAMPLE_VALUE is the column the call fills in.
            DataSet oDsLevels = new DataSet();
            DataTable oDt = oDsLevels.Tables.Add();
            oDt.Columns.Add("FIELD_NAME");
            oDt.Columns.Add("IS_CC", typeof(int));
            oDt.Columns.Add("SAMPLE_VALUE");
            oDt.Rows.Add("LEVEL_0", 0, "");
            oDt.Rows.Add("LEVEL_2", 0, "");
            oDt.Rows.Add("CHAR_MATERIAL", 1, "");
            oDt.Rows.Add("CHAR_STATUS", 1, "");
            // Seeded with "old" so the test shows that a property without values is cleared to "".
            oDt.Rows.Add("CHAR_NO_VALUES", 1, "old"); // a property without values gets no sample
            // "3,4" is the key list passed through as a string. iFCL picks codes (0) or
            // descriptions (1) for the levels.
            Assert.Equal(1, oWd.FillSampleValues(iFCL, ref oDsLevels, "3,4", ref sErr));
            Assert.Equal(new[] { sLevel0, sLevel2 }, new[] { oDt.Rows[0]["SAMPLE_VALUE"], oDt.Rows[1]["SAMPLE_VALUE"] });
            Assert.Contains(oDt.Rows[2]["SAMPLE_VALUE"].ToString(), new[] { "SS", "CS", "PVC" }); // TOP 1 without ORDER BY: any of its values
            Assert.Contains(oDt.Rows[3]["SAMPLE_VALUE"].ToString(), new[] { "WIP", "REL" });
            Assert.Equal("", oDt.Rows[4]["SAMPLE_VALUE"]);
        }

        /// <summary>Job 3's ValidateRootPath: a root above another configuration's root, or below it, is refused.</summary>
        [Fact]
        public void Job3_ValidateRootPath_RefusesPathOfAnotherConfiguration()
        {
            WrenchDrive oWd = NewWrenchDrive(out Tools oTools, out _);
            string sErr = string.Empty;
            // Config 8's root ends in a backslash, so the check must match it as a parent of paths
            // below it.
            TestDatabase.Execute(oTools, @"INSERT INTO CONFIG_WRENCH_DRIVE VALUES (7, 1, 'W:\Projects\P7', 0, 0), (8, 1, 'W:\Archive\', 0, 0)");
            // A path unrelated to either root is accepted.
            Assert.Equal(1, oWd.ValidateRootPath(@"W:\Other", -1, ref sErr));
            Assert.Equal(1, oWd.ValidateRootPath(@"W:\Projects\P7", 7, ref sErr)); // its own root
            // W:\Projects lies above config 7's root, so it is refused when checked for another
            // object (-1).
            Assert.Equal(0, oWd.ValidateRootPath(@"W:\Projects", -1, ref sErr));
            Assert.Equal("Given Root Path already exists for another object.", sErr);
            // W:\Archive\2020 lies below config 8's root and is refused as well, despite the
            // trailing backslash.
            Assert.Equal(0, oWd.ValidateRootPath(@"W:\Archive\2020", -1, ref sErr));
        }
    }
}
