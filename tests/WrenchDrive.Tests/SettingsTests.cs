// Jobs 1-4: the settings window as the start runs it (load, save, browse root path, Configure/Edit)
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WrenchDrive.Tests
{
    /// <summary>
    /// Each test builds its own database and share folder, opens frmWrenchDriveSettings without
    /// blocking, and then reads its controls or clicks its buttons inside Ui.Run. Ui.Run records
    /// every message box and hands over every other form. The test ends by checking what was
    /// written to SERVER_MST and CONFIG_WRENCH_DRIVE.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>Tools on a fresh sample database whose server shares a new temp folder (returned in sShare).</summary>
        internal static Shared.Tools NewTools(out string sShare)
        {
            Shared.Tools oTools = TestDatabase.NewTools();
            // The GUID in the folder name gives each test its own share, so folders one test
            // creates never exist for another.
            sShare = Path.Combine(Path.GetTempPath(), "WrenchDriveShare" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sShare);
            // Every SERVER_MST row gets the new folder as its shared path. Tests then make a W:\
            // path "exist" by creating the matching folder under this share.
            TestDatabase.Execute(oTools, "UPDATE SERVER_MST SET WRENCH_DRIVE_SHARED_PATH = '" + sShare + "'");
            return oTools;
        }

        static frmWrenchDriveSettings Open(Shared.Tools oTools)
        {
            // The constructor takes the Tools by ref, but the ref points at this method's
            // parameter, so nothing it does to the reference can reach the caller's variable.
            frmWrenchDriveSettings oForm = new frmWrenchDriveSettings(ref oTools);
            // Show plus DoEvents lets the form's load code fill the controls before the test reads
            // them. Because the form is not modal, control returns to the test at once.
            oForm.Show();
            Application.DoEvents();
            return oForm;
        }

        /// <summary>
        /// Searching all children finds controls inside panels or group boxes. Single throws when a
        /// name is missing or used twice, so a renamed control fails the test at once.
        /// </summary>
        static T Find<T>(Form oForm, string sName) where T : Control => (T)oForm.Controls.Find(sName, true).Single();

        /// <summary>
        /// The flags come in a fixed order: drive letter box, root path box, Configure/Edit,
        /// Browse. Every expected array in Job1 uses this same order.
        /// </summary>
        static bool[] Enabled(Form oForm) =>
            new[] { "txtUnivDriveLetter", "txtRootPath", "btnConfigurePath", "btnBrowseRootPath" }.Select(s => Find<Control>(oForm, s).Enabled).ToArray();

        /// <summary>
        /// Rows[0] throws when no CONFIG_TYPE 21 row exists, so a test that deleted the
        /// configuration fails here unless the form wrote the row back.
        /// </summary>
        static string RootPath(Shared.Tools oTools) =>
            TestDatabase.Query(oTools, "SELECT ROOT_PATH FROM CONFIG_WRENCH_DRIVE WHERE CONFIG_TYPE = 21").Rows[0][0].ToString();

        [Fact]
        public void Job1_SettingsLoad_ShowsDriveLetterAndRootPath()
        {
            Shared.Tools oTools = NewTools(out _);
            using (frmWrenchDriveSettings oForm = Open(oTools))
            {
                // The sample database holds drive letter W and root W:\Documents for the admin
                // user. With both set, only Configure/Edit and Browse are enabled, giving false,
                // false, true, true.
                Assert.Equal("W", Find<TextBox>(oForm, "txtUnivDriveLetter").Text);
                Assert.Equal(@"W:\Documents", Find<TextBox>(oForm, "txtRootPath").Text);
                Assert.Equal(new[] { false, false, true, true }, Enabled(oForm));
            }
        }

        /// <summary>LoadDetails' enable states: text boxes, Configure/Edit, Browse.</summary>
        [Theory]
        [InlineData("UPDATE USER_MSTR SET IS_ADMIN = 0", false, false, false, false)]                     // not an administrator
        [InlineData(@"INSERT INTO FILE_INDEX VALUES (3, 1, 1, '{0}\Documents\PL1', 'A.pdf', 'C:\A')", false, false, true, false)] // documents filed under the root
        [InlineData("UPDATE SERVER_MST SET WRENCH_DRIVE_SHARED_PATH = '/nonexistent'", false, false, true, false)] // shared folder missing
        [InlineData(@"UPDATE CONFIG_WRENCH_DRIVE SET ROOT_PATH = 'W:\Doc_ments'; INSERT INTO FILE_INDEX VALUES (3, 1, 1, '{0}\Documents\PL1', 'A.pdf', 'C:\A')", false, false, true, true)] // none under the root, whose _ is no wildcard
        [InlineData("UPDATE CONFIG_WRENCH_DRIVE SET ROOT_PATH = ''", false, true, false, true)]              // no root path yet
        [InlineData("UPDATE SERVER_MST SET WRENCH_DRIVE_LETTER = ''", true, true, false, false)]             // no drive letter yet
        public void Job1_LoadDetails_EnablesControlsByRightsAndState(string sSQL, bool bDrive, bool bRoot, bool bConfigure, bool bBrowse)
        {
            // A {0} in a statement becomes the share folder, so a FILE_INDEX row can name a folder
            // under the shared Documents. Statements without braces pass through Format unchanged.
            // In the Doc_ments case the filed document still sits under Documents, so a match only
            // appears if '_' were read as a wildcard.
            Shared.Tools oTools = NewTools(out string sShare);
            TestDatabase.Execute(oTools, string.Format(sSQL, sShare));
            using (frmWrenchDriveSettings oForm = Open(oTools))
                Assert.Equal(new[] { bDrive, bRoot, bConfigure, bBrowse }, Enabled(oForm));
        }

        /// <summary>Closed as the start closes it, then saved with GetQueryForExecution: update, insert, and no root path typed.</summary>
        [Theory]
        [InlineData(null, @"X:\Docs", @"X:\Docs")]
        [InlineData("DELETE FROM CONFIG_WRENCH_DRIVE", @"X:\O'Neil", @"X:\O'Neil")]
        [InlineData(null, "", @"W:\Documents")]
        public void Job2_SettingsSave_StoresDriveLetterAndRootPath(string sSetup, string sRoot, string sStored)
        {
            Shared.Tools oTools = NewTools(out _);
            // A null setup keeps the sample configuration row, so saving updates it. The DELETE
            // case leaves no row, so the statements must insert one.
            if (sSetup != null) TestDatabase.Execute(oTools, sSetup);
            frmWrenchDriveSettings oForm = Open(oTools);
            Find<TextBox>(oForm, "txtUnivDriveLetter").Text = "X";
            Find<TextBox>(oForm, "txtRootPath").Text = sRoot;
            // The window is closed before its statements are asked for, which is the order
            // described in the summary above.
            oForm.Close();

            ArrayList oArLstSQL = new ArrayList();
            string[] saResults = null;
            string sErr = string.Empty;
            // GetQueryForExecution only fills the list and returns 1. Nothing reaches the database
            // until ExecuteSQL runs the whole list in one call.
            Assert.Equal(1, oForm.GetQueryForExecution(ref oArLstSQL, ref sErr));
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, (string[])oArLstSQL.ToArray(typeof(string)), ref saResults, ref sErr));

            Assert.Equal("X", TestDatabase.Query(oTools, "SELECT WRENCH_DRIVE_LETTER FROM SERVER_MST").Rows[0][0]);
            var oRow = TestDatabase.Query(oTools, "SELECT ORDER_ID, ROOT_PATH, PATH_CREATION_TYPE FROM CONFIG_WRENCH_DRIVE WHERE CONFIG_TYPE = 21").Rows.Cast<System.Data.DataRow>().Single();
            // The row must hold ORDER_ID -1, the stored path and PATH_CREATION_TYPE 0. An empty
            // typed root keeps W:\Documents, and O'Neil checks that the apostrophe survives in the
            // SQL.
            Assert.Equal(new object[] { -1, sStored, 0 }, oRow.ItemArray);
        }

        /// <summary>The "..." button: refused when FILE_INDEX holds documents from under the root (its brackets no wildcard); else it reaches the Shell browser (Windows only), whose error the caller shows.</summary>
        [Theory]
        [InlineData(@"UPDATE CONFIG_WRENCH_DRIVE SET ROOT_PATH = 'W:\Documents [A]'; INSERT INTO FILE_INDEX VALUES (3, 1, 1, '/elsewhere', 'A.pdf', 'W:\Documents [A]\Drafts')", "Data is saved in the given root path. You can not change the path.")]
        [InlineData(null, "Some unexpected error occured. Please redo the operation.")]
        public void Job3_BrowseRootPath_RefusesRootHoldingDocuments(string sSetup, string sMessage)
        {
            Shared.Tools oTools = NewTools(out _);
            if (sSetup != null) TestDatabase.Execute(oTools, sSetup);
            using (frmWrenchDriveSettings oForm = Open(oTools))
            {
                // The root is read before the click, so the test can show that a refused or failed
                // browse leaves the text box unchanged.
                string sRoot = Find<TextBox>(oForm, "txtRootPath").Text;
                // In the first case the filed document lies in a subfolder of a root with
                // brackets, so the refusal appears only if [A] is matched literally. With no
                // documents the click reaches the Shell browser, and the caller's generic error
                // text is expected.
                Assert.Equal(new[] { sMessage }, Ui.Run(() => Find<Button>(oForm, "btnBrowseRootPath").PerformClick()));
                Assert.Equal(sRoot, Find<TextBox>(oForm, "txtRootPath").Text);
            }
        }

        /// <summary>Configure/Edit: SaveRootPathAndProceed's branches, UpdateRootPath's update and insert, the wizard opened after a save.</summary>
        [Theory]
        [InlineData(true, @"W:\NewRoot", true, "Yes", "M_10004", true, @"W:\NewRoot")]      // changed, confirmed
        [InlineData(true, @"W:\NewRoot", true, "No", "M_10004,M_17005", false, @"W:\Documents")] // changed, declined
        [InlineData(true, @"W:\Documents", true, "Yes", "", true, @"W:\Documents")]          // unchanged
        [InlineData(false, @"{0}\NewRoot", true, "Yes", "M_10001", true, @"{0}\NewRoot")]   // old root missing, set the new one (checked as typed)
        [InlineData(false, @"W:\NewRoot", false, "Yes", "M_10003", false, @"W:\Documents")]  // neither exists
        [InlineData(true, @"{0}\Documents", true, "Insert", "M_10001", true, @"{0}\Documents")] // configuration gone: UpdateRootPath inserts it
        public void Job4_ConfigureEdit_SavesChangedRootPathAndOpensWizard(bool bOldExists, string sRoot, bool bNewExists, string sAnswer, string sMessages, bool bWizard, string sStored)
        {
            Shared.Tools oTools = NewTools(out string sShare);
            // Creating share/Documents makes the sample root W:\Documents exist once W: is read as
            // the share.
            if (bOldExists) Directory.CreateDirectory(Path.Combine(sShare, "Documents"));
            // A {0} root becomes a folder inside the share written out in full, so it exists as
            // typed without any W: mapping.
            sRoot = string.Format(sRoot, sShare);
            // W: is swapped for the share and backslashes for slashes so the folder is created on
            // the local file system. For a {0} root only the slash swap changes anything.
            if (bNewExists) Directory.CreateDirectory(sRoot.Replace("W:", sShare).Replace('\\', '/'));
            List<string> lstForms = new List<string>();
            using (frmWrenchDriveSettings oForm = Open(oTools))
            {
                Find<TextBox>(oForm, "txtRootPath").Text = sRoot;
                // The row is deleted after the form has loaded, so the form still shows the old
                // details, but UpdateRootPath finds no row and has to insert one.
                if (sAnswer == "Insert") TestDatabase.Execute(oTools, "DELETE FROM CONFIG_WRENCH_DRIVE");
                // Every other form the click opens is recorded by type name and closed at once.
                // Each message box is answered No in the declined case and Yes otherwise.
                List<string> lstMessages = Ui.Run(() => Find<Button>(oForm, "btnConfigurePath").PerformClick(),
                    f => { lstForms.Add(f.GetType().Name); f.Close(); }, s => sAnswer == "No" ? DialogResult.No : DialogResult.Yes);
                // Message IDs are turned into their texts, so the exact wording is compared. An
                // empty ID string splits into no entries, meaning no message at all.
                Assert.Equal(sMessages.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(WMsg.MsgManager.GetMessage), lstMessages);
            }
            // The wizard opens only after a save or an unchanged root: confirmed, unchanged, old
            // root missing and the insert case. The declined and neither-exists cases open
            // nothing.
            Assert.Equal(bWizard ? new[] { "frmWrenchDriveWizard" } : new string[0], lstForms);
            // In the declined and neither-exists cases, W:\Documents stays stored.
            Assert.Equal(string.Format(sStored, sShare), RootPath(oTools));
        }
    }
}
