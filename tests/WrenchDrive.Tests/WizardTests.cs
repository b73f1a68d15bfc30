// Jobs 5-7: the Wrench Drive wizard driven as a user drives it (dynamic and static methods, cancel), and the rules of its pages
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraWizard;
using Shared;
using Xunit;

namespace WrenchDrive.Tests
{
    /// <summary>
    /// Drives frmWrenchDriveWizard page by page. Start picks method 0 (dynamic) or 1 (static) and
    /// moves genealogies across, and Wizard clicks the wizard's buttons by caption. Move focuses a
    /// grid row and clicks a button, while ClickCell and ClickHeader raise grid mouse events. Every
    /// action runs inside Ui.Run, so its list holds the messages shown; asserts then read grid
    /// rows, the page shown and the rows Finish wrote.
    /// </summary>
    public class WizardTests
    {
        /// <summary>
        /// The caption includes the mnemonic '&amp;' and the spacing, because Wizard matches button
        /// text exactly.
        /// </summary>
        const string Next = "&Next >";
        /// <summary>
        /// Both refusal texts are compared word for word with what the message boxes show,
        /// punctuation included.
        /// </summary>
        const string DocsRefused = "The selected genealogy contains documents which have restricted special characters: /,\\,:,*,?,<,>,| in their document number or sheet number.";
        const string LovRefused = "Some custom properties assigned to this genealogy have some restricted special characters (/,\\,:,*,?,<,>,|,) in their LOVs. Please rename those LOVs and try again.";

        #region Helpers: the wizard as the settings window opens it, and a user's clicks
        static frmWrenchDriveWizard Open(Tools oTools)
        {
            // The wizard is shown without blocking. DoEvents lets its load code run, so a saved
            // configuration already decides the first page shown.
            frmWrenchDriveWizard oForm = new frmWrenchDriveWizard(ref oTools, NucleusEnumerators.Nucleus_Objects.WrenchDrive);
            oForm.Show();
            Application.DoEvents();
            return oForm;
        }

        /// <summary>Opens the wizard, goes to the genealogies with the method chosen and moves the genealogies to the selected ones.</summary>
        static frmWrenchDriveWizard Start(Tools oTools, int iMethod, params string[] saGenealogies)
        {
            frmWrenchDriveWizard oForm = Open(oTools);
            // The first Next leaves the welcome page. The method must be set before the second
            // Next, which leads to the genealogies.
            Assert.Empty(Wizard(oForm, Next));
            Find<ComboBox>(oForm, "cbConfigMethod").SelectedValue = iMethod;
            Assert.Empty(Wizard(oForm, Next));
            Assert.Equal("WPSelectDocGen", Page(oForm));
            foreach (string sGenealogy in saGenealogies)
                Assert.Empty(Move(oForm, "grdGenealogy", "GENEALOGY_STRING", sGenealogy, "btnSelectGen"));
            return oForm;
        }

        static T Find<T>(Control oParent, string sName) where T : Control => (T)oParent.Controls.Find(sName, true).Single();

        /// <summary>
        /// The name of the page now selected, compared with the names the tests expect.
        /// </summary>
        static string Page(Form oForm) => Find<WizardControl>(oForm, "wcWrenchDrive").SelectedPage.Name;

        /// <summary>
        /// The walk is depth-first over all nested children. The wizard's buttons sit inside the
        /// WizardControl's own children and are matched by text, not by name.
        /// </summary>
        static IEnumerable<Control> All(Control oParent) => oParent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>Clicks the wizard's button with this text (Next shows Finish on the last page); returns the messages shown.</summary>
        static List<string> Wizard(Form oForm, string sText) =>
            Ui.Run(() => All(Find<WizardControl>(oForm, "wcWrenchDrive")).OfType<Button>().Single(b => b.Text == sText).PerformClick());

        /// <summary>Focuses the row whose field shows the value and clicks the button; returns the messages shown.</summary>
        static List<string> Move(Form oForm, string sGrid, string sField, string sValue, string sButton)
        {
            GridView oView = (GridView)Find<GridControl>(oForm, sGrid).MainView;
            // Rows reads handles 0 to RowCount-1, so the index of the value in that list is the
            // handle to focus.
            oView.FocusedRowHandle = Array.IndexOf(Rows(oForm, sGrid, sField), sValue);
            return Ui.Run(() => Find<Button>(oForm, sButton).PerformClick());
        }

        /// <summary>The values of a field in the grid's rows, in the order shown.</summary>
        static string[] Rows(Control oForm, string sGrid, string sField)
        {
            GridView oView = (GridView)Find<GridControl>(oForm, sGrid).MainView;
            // GetDataRow takes i as a row handle. ToString turns DBNull into "", which is why
            // unset paths compare as empty strings.
            return Enumerable.Range(0, oView.RowCount).Select(i => oView.GetDataRow(i)[sField].ToString()).ToArray();
        }

        /// <summary>The DataGridView that shows the grid and the index of the field's column in it.</summary>
        static DataGridView Grid(Control oForm, string sGrid, string sField, out int iCol)
        {
            // The GridControl here holds a DataGridView. Each of its columns carries its
            // GridColumn in Tag, so the column is found by field name rather than by position.
            DataGridView oGrid = Find<GridControl>(oForm, sGrid).Controls.OfType<DataGridView>().Single();
            iCol = oGrid.Columns.Cast<DataGridViewColumn>().Single(c => ((GridColumn)c.Tag).FieldName == sField).Index;
            return oGrid;
        }

        /// <summary>
        /// Calls the protected On… method by reflection, matched by name and the exact argument
        /// type. The grid's own handlers then run as they would for a real click.
        /// </summary>
        static void Raise(Control oControl, string sMethod, EventArgs e) =>
            oControl.GetType().GetMethod(sMethod, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(oControl, new object[] { e });

        /// <summary>A left click on a cell.</summary>
        static void ClickCell(Control oForm, string sGrid, string sField, int iRow) =>
            Raise(Grid(oForm, sGrid, sField, out int iCol), "OnCellMouseClick", new DataGridViewCellMouseEventArgs(iCol, iRow, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));

        /// <summary>A left click on a column header: the mouse goes there and its button comes up.</summary>
        static void ClickHeader(Control oForm, string sGrid, string sField)
        {
            DataGridView oGrid = Grid(oForm, sGrid, sField, out int iCol);
            // Row -1 is the header row, so this gives the header cell's rectangle in grid
            // coordinates.
            Rectangle rHeader = oGrid.GetCellDisplayRectangle(iCol, -1, false);
            Point oPoint = new Point(rHeader.X + rHeader.Width / 2, rHeader.Y + rHeader.Height / 2);
            // The screen cursor is placed over the header as well as passed in the event, so any
            // handler reading either position finds the same column.
            Cursor.Position = oGrid.PointToScreen(oPoint);
            Raise(oGrid, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, oPoint.X, oPoint.Y, 0));
        }

        /// <summary>Rows of a query, their values joined by a space.</summary>
        static string[] Db(Tools oTools, string sSQL) =>
            TestDatabase.Query(oTools, sSQL).Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToArray();
        #endregion

        [Fact]
        public void Job5_Dynamic_FinishWritesTheLogicInTheChosenOrder_AndReopenShowsIt()
        {
            Tools oTools = SettingsTests.NewTools(out _);
            // Two genealogies, keys 3 and 6, go through the dynamic method.
            frmWrenchDriveWizard oForm = Start(oTools, 0, "PL1-ASM-PMP", "PL1-PCK-CNV");
            Assert.Empty(Wizard(oForm, Next));
            Assert.Empty(Move(oForm, "grdCP", "FIELD_NAME", "CHAR_MATERIAL", "btnSelectCustomProp"));
            Assert.Empty(Wizard(oForm, Next));

            Assert.Equal("WPDefineLogic", Page(oForm));
            // By default the levels come first, then each chosen property.
            Assert.Equal(new[] { "LEVEL_0", "LEVEL_1", "LEVEL_2", "CHAR_MATERIAL" }, Rows(oForm, "grdCtrlLogic", "FIELD_NAME"));
            // The sample value is one of the material's LOV values and is not fixed, so it is read
            // here and reused in the expected paths.
            string sMaterial = Rows(oForm, "grdCtrlLogic", "SAMPLE_VALUE")[3];
            Assert.Contains(sMaterial, new[] { "SS", "CS", "PVC" });
            Label lblSample = Find<Label>(oForm, "lblSample");
            // The sample path is root W:\Documents plus each row's sample value in grid order. The
            // levels take the first genealogy's codes: PL1, ASM, PMP, then the material.
            Assert.Equal(@"Sample Path: W:\Documents\PL1\ASM\PMP\" + sMaterial, lblSample.Text);

            // Moving CHAR_MATERIAL up swaps it with LEVEL_2, and the sample label is rebuilt at
            // once.
            Assert.Empty(Move(oForm, "grdCtrlLogic", "FIELD_NAME", "CHAR_MATERIAL", "btnMoveUp"));
            Assert.Equal(new[] { "LEVEL_0", "LEVEL_1", "CHAR_MATERIAL", "LEVEL_2" }, Rows(oForm, "grdCtrlLogic", "FIELD_NAME"));
            Assert.Equal(@"Sample Path: W:\Documents\PL1\ASM\" + sMaterial + @"\PMP", lblSample.Text);
            // Index 1 switches folder names to code-description form. The change runs inside
            // Ui.Run so any message box it raised would be caught.
            Assert.Empty(Ui.Run(() => Find<ComboBox>(oForm, "cboCreateUsing").SelectedIndex = 1));
            // FillSampleValues shows the descriptions, the folders are made code-description: either is taken
            Assert.Matches(@"^Sample Path: W:\\Documents\\(PL1-)?North Plant\\(ASM-)?Assembly Line\\" + sMaterial + @"\\(PMP-)?Pumps$", lblSample.Text);

            // an arrow key with no level marked: clicking another row still lets a marked level go, the wheel moves nothing
            DataGridView g = GridInput.Find(oForm, "grdCtrlLogic");
            // All four inputs run in one Ui.Run, so any message box from them would fail
            // Assert.Empty.
            Assert.Empty(Ui.Run(() => { GridInput.Key(g, Keys.Down); GridInput.DoubleClick(g, 1, 3); GridInput.Click(g, 1, 0); GridInput.Wheel(g, 120); }));
            Assert.Equal(new[] { "LEVEL_0", "LEVEL_1", "CHAR_MATERIAL", "LEVEL_2" }, Rows(oForm, "grdCtrlLogic", "FIELD_NAME"));

            Assert.Empty(Wizard(oForm, Next));
            // A successful Finish saves and closes the wizard without any message.
            Assert.Empty(Wizard(oForm, "&Finish"));
            Assert.True(oForm.IsDisposed);
            // One WRENCH_DRIVE_PATH_DYNAMIC row per selected genealogy, keys 3 and 6, both with
            // ORDER_ID -1.
            Assert.Equal(new[] { "3", "6" }, Db(oTools, "SELECT GENO_KEY FROM WRENCH_DRIVE_PATH_DYNAMIC WHERE CONFIG_TYPE = 21 AND ORDER_ID = -1 ORDER BY GENO_KEY"));
            // Read in SL_NO order, the details follow the grid's final order. Levels are stored
            // with node type 3 and the property with 18.
            Assert.Equal(new[] { "3 LEVEL_0", "3 LEVEL_1", "18 CHAR_MATERIAL", "3 LEVEL_2" },
                Db(oTools, "SELECT PATH_NODE_TYPE, PATH_NODE_FIELD_NAME FROM WRENCH_DRIVE_PATH_DYNAMIC_DET WHERE LOGIC_ID IN (SELECT LOGIC_ID FROM WRENCH_DRIVE_PATH_DYNAMIC) ORDER BY SL_NO"));
            // GEN_DISP_STYLE 1 matches cboCreateUsing index 1, and PATH_CREATION_TYPE 0 matches
            // method 0.
            Assert.Equal(new[] { "1 0" }, Db(oTools, "SELECT GEN_DISP_STYLE, PATH_CREATION_TYPE FROM CONFIG_WRENCH_DRIVE WHERE CONFIG_TYPE = 21"));

            // Reopening on a saved configuration skips the welcome and method pages and loads the
            // saved genealogies, property, order and display style.
            using (oForm = Open(oTools))
            {
                Assert.Equal("WPSelectDocGen", Page(oForm));
                Assert.Equal(new[] { "PL1-ASM-PMP", "PL1-PCK-CNV" }, Rows(oForm, "grdSelGenealogy", "GENEALOGY_STRING"));
                Assert.Empty(Wizard(oForm, Next));
                Assert.Equal(new[] { "CHAR_MATERIAL" }, Rows(oForm, "grdSelCP", "FIELD_NAME"));
                Assert.Empty(Wizard(oForm, Next));
                Assert.Equal("WPDefineLogic", Page(oForm));
                Assert.Equal(new[] { "LEVEL_0", "LEVEL_1", "CHAR_MATERIAL", "LEVEL_2" }, Rows(oForm, "grdCtrlLogic", "FIELD_NAME"));
                Assert.Equal(1, Find<ComboBox>(oForm, "cboCreateUsing").SelectedIndex);

                // a property added with a double-click joins the levels
                Assert.Empty(Wizard(oForm, "< &Back"));
                // Double-clicking CHAR_DOC_TYPE's row in grdCP selects it, just as
                // btnSelectCustomProp does.
                Assert.Empty(Ui.Run(() => GridInput.DoubleClick(GridInput.Find(oForm, "grdCP"), 0, Array.IndexOf(Rows(oForm, "grdCP", "FIELD_NAME"), "CHAR_DOC_TYPE"))));
                Assert.Empty(Wizard(oForm, Next));
                // Adding a property rebuilds the logic: the levels return to their own order,
                // CHAR_DOC_TYPE comes before CHAR_MATERIAL, and the earlier move is not kept.
                Assert.Equal(new[] { "LEVEL_0", "LEVEL_1", "LEVEL_2", "CHAR_DOC_TYPE", "CHAR_MATERIAL" }, Rows(oForm, "grdCtrlLogic", "FIELD_NAME"));
            }
        }

        /// <summary>A Finish whose save fails keeps the wizard open on its last page, with what was chosen.</summary>
        [Fact]
        public void Job5_FinishThatCannotSave_KeepsTheWizardOpen()
        {
            Tools oTools = SettingsTests.NewTools(out _);
            frmWrenchDriveWizard oForm = Start(oTools, 0, "PL1-ASM-PMP");
            // Three Nexts lead through custom properties and logic to the completion page.
            Assert.Empty(Wizard(oForm, Next));
            Assert.Empty(Wizard(oForm, Next));
            Assert.Empty(Wizard(oForm, Next));
            // Dropping the detail table makes Finish's save fail partway. The wizard must stay
            // open, and no message box is expected.
            TestDatabase.Execute(oTools, "DROP TABLE WRENCH_DRIVE_PATH_DYNAMIC_DET");
            Assert.Empty(Wizard(oForm, "&Finish"));
            Assert.False(oForm.IsDisposed);
            Assert.Equal("completionWPWrenchDrive", Page(oForm));
            // The wizard is not in a using block because the test needs it alive after Finish, so
            // it is disposed here.
            oForm.Dispose();
        }

        /// <summary>Values chosen in Select LOV, Create Path for the checked rows, Finish; also with a value holding an apostrophe.</summary>
        [Theory]
        [InlineData("SS")]
        [InlineData("S'S")]
        public void Job6_Static_CreatePathMakesTheCheckedRowsFolders_AndFinishWritesThem(string sValue)
        {
            Tools oTools = SettingsTests.NewTools(out string sShare);
            // LOV 1 is given the tested value, with an apostrophe doubled for the SQL literal.
            TestDatabase.Execute(oTools, "UPDATE CUSTOM_LOV_MSTR SET LOV_VALUE = '" + sValue.Replace("'", "''") + "' WHERE LOV_ID = 1");
            frmWrenchDriveWizard oForm = Start(oTools, 1, "PL1-ASM-PMP", "PL1-PCK-CNV");
            Assert.Empty(Wizard(oForm, Next));
            // With no property chosen there are no values to pick, so Next skips the LOV page.
            Assert.Empty(Wizard(oForm, Next));   // no property yet: no values to choose
            Assert.Equal("WPDefineStaticPath", Page(oForm));
            Assert.Empty(Wizard(oForm, "< &Back"));
            Assert.Empty(Move(oForm, "grdCP", "FIELD_NAME", "CHAR_MATERIAL", "btnSelectCustomProp"));
            Assert.Empty(Wizard(oForm, Next));

            Assert.Equal("WPLOVValues", Page(oForm));
            string[] saOffered = null;
            // Clicking the LOV cell opens the value picker. Inside the callback, the tested value
            // and CS are ticked and Select closes the picker.
            Assert.Empty(Ui.Run(() => ClickCell(oForm, "grdCPLOV", "LOV", 0), f =>
            {
                saOffered = Rows(f, "grdLOVSelect", "LOV_VALUE");
                ClickCell(f, "grdLOVSelect", "SELECTED", Array.IndexOf(saOffered, sValue));
                ClickCell(f, "grdLOVSelect", "SELECTED", Array.IndexOf(saOffered, "CS"));
                Find<ToolStrip>(f, "toolStrip1").Items["tslSelect"].PerformClick();
            }));
            Assert.Equal(new[] { "CS", "PVC", sValue }, saOffered);
            // The chosen values are joined by commas in the picker's row order, not click order:
            // the tested value was ticked first yet comes last.
            Assert.Equal(new[] { "CS," + sValue }, Rows(oForm, "grdCPLOV", "LOV"));
            Assert.Empty(Wizard(oForm, Next));

            Assert.Equal("WPDefineStaticPath", Page(oForm));
            // Each genealogy gets a row with an empty value plus one row per chosen value: 2
            // genealogies × 3 = 6 rows.
            Assert.Equal(new[] { "PL1-ASM-PMP ", "PL1-ASM-PMP CS", "PL1-ASM-PMP " + sValue, "PL1-PCK-CNV ", "PL1-PCK-CNV CS", "PL1-PCK-CNV " + sValue },
                Rows(oForm, "grdStaticPath", "GENEALOGY_STRING").Zip(Rows(oForm, "grdStaticPath", "CHAR_MATERIAL"), (g, v) => g + " " + v));
            Button btnCreatePath = Find<Button>(oForm, "btnCreatePath");
            // Create Path stays disabled until at least one row is checked.
            Assert.False(btnCreatePath.Enabled);
            // The header click checks every row, then clicking row 1 unchecks it, giving
            // 1,0,1,1,1,1.
            ClickHeader(oForm, "grdStaticPath", "CHK");
            ClickCell(oForm, "grdStaticPath", "CHK", 1);
            Assert.Equal(new[] { "1", "0", "1", "1", "1", "1" }, Rows(oForm, "grdStaticPath", "CHK"));
            Assert.True(btnCreatePath.Enabled);

            string sDialog = null;
            // The Create Path dialog's title is recorded, then the dialog is confirmed with
            // btnCreate.
            Assert.Empty(Ui.Run(() => btnCreatePath.PerformClick(), f => { sDialog = f.Text; Find<Button>(f, "btnCreate").PerformClick(); }));
            Assert.Equal("Create Path", sDialog);
            // Each checked row gets root, genealogy codes and its value as folders. An empty value
            // stops at the genealogy folder, and the unchecked row 1 gets no path.
            string[] saPaths = { @"W:\Documents\PL1\ASM\PMP\", "", @"W:\Documents\PL1\ASM\PMP\" + sValue + @"\", @"W:\Documents\PL1\PCK\CNV\", @"W:\Documents\PL1\PCK\CNV\CS\", @"W:\Documents\PL1\PCK\CNV\" + sValue + @"\" };
            Assert.Equal(saPaths, Rows(oForm, "grdStaticPath", "PATH"));
            // The folders really exist under the share, with W: mapped as in SettingsTests.
            Assert.All(saPaths.Where(s => s.Length > 0), s => Assert.True(Directory.Exists(s.Replace("W:", sShare).Replace('\\', '/')), s));
            // The unchecked CS row of PL1-ASM-PMP got no folder.
            Assert.False(Directory.Exists(Path.Combine(sShare, "Documents/PL1/ASM/PMP/CS")));

            Assert.Empty(Wizard(oForm, Next));
            Assert.Empty(Wizard(oForm, "&Finish"));
            Assert.True(oForm.IsDisposed);
            // The unchecked row is still saved, with its value but no path. Db joins fields with
            // spaces, so an empty value or path leaves a double or trailing space.
            Assert.Equal(new[] { "3 CHAR_MATERIAL  " + saPaths[0], "3 CHAR_MATERIAL CS ", "3 CHAR_MATERIAL " + sValue + " " + saPaths[2], "6 CHAR_MATERIAL  " + saPaths[3], "6 CHAR_MATERIAL CS " + saPaths[4], "6 CHAR_MATERIAL " + sValue + " " + saPaths[5] },
                Db(oTools, "SELECT S.GENO_KEY, D.CHAR_FIELD, D.CHAR_VALUE, S.STATIC_PATH FROM WRENCH_DRIVE_PATH_STATIC S INNER JOIN WRENCH_DRIVE_PATH_STATIC_DET D ON D.PATH_ID = S.PATH_ID WHERE S.CONFIG_TYPE = 21 AND S.ORDER_ID = -1 ORDER BY S.PATH_ID"));
            // Finish stores PATH_CREATION_TYPE 1 for the static method.
            Assert.Equal(new[] { "1" }, Db(oTools, "SELECT PATH_CREATION_TYPE FROM CONFIG_WRENCH_DRIVE WHERE CONFIG_TYPE = 21"));
        }

        /// <summary>Static paths of another order (its values) or of another configuration type (its path) are not this configuration's.</summary>
        [Theory]
        [InlineData(7, 21, "CHAR_MATERIAL")]
        [InlineData(-1, 5, null)]
        public void Job6_Static_PathsOfOtherConfigurationsAreLeftOut(int iOrderId, int iConfigType, string sProperty)
        {
            Tools oTools = SettingsTests.NewTools(out _);
            // Path 100 is for key 3 but belongs to order 7 in the first case and to config type 5
            // in the second. Neither may fill this wizard's grid.
            TestDatabase.Execute(oTools, "INSERT INTO WRENCH_DRIVE_PATH_STATIC VALUES (100, " + iOrderId + ", 3, " + iConfigType + ", 'W:\\Other\\')",
                "INSERT INTO WRENCH_DRIVE_PATH_STATIC_DET VALUES (100, 'CHAR_MATERIAL', 'PVC')");
            using (frmWrenchDriveWizard oForm = Start(oTools, 1, "PL1-ASM-PMP"))
            {
                Assert.Empty(Wizard(oForm, Next));
                // With a property chosen, the LOV page appears and is passed with no values
                // picked.
                if (sProperty != null)
                {
                    Assert.Empty(Move(oForm, "grdCP", "FIELD_NAME", sProperty, "btnSelectCustomProp"));
                    Assert.Empty(Wizard(oForm, Next));
                }
                Assert.Empty(Wizard(oForm, Next));
                Assert.Equal("WPDefineStaticPath", Page(oForm));
                // Only the empty-value row of PL1-ASM-PMP shows, without a path, so the foreign
                // PVC value and W:\Other\ path are both left out.
                Assert.Equal(new[] { "PL1-ASM-PMP " }, Rows(oForm, "grdStaticPath", "GENEALOGY_STRING").Zip(Rows(oForm, "grdStaticPath", "PATH"), (g, p) => g + " " + p));
            }
        }

        /// <summary>A value chosen for documents whose numbers have special characters sends the user back with only their genealogy taken out.</summary>
        [Fact]
        public void Job6_Static_ValueOfDocumentsWithSpecialCharacters_TakesOutOnlyTheirGenealogy()
        {
            Tools oTools = SettingsTests.NewTools(out _);
            // A static configuration is saved for keys 3 and 6, with CS rows and empty-value rows.
            // Key 3's documents get slashes in their numbers, one of them linked to a LOV value.
            TestDatabase.Execute(oTools, "UPDATE CONFIG_WRENCH_DRIVE SET PATH_CREATION_TYPE = 1",
                "INSERT INTO WRENCH_DRIVE_PATH_STATIC VALUES (1, -1, 3, 21, 'W:\\Documents\\A\\'), (2, -1, 6, 21, 'W:\\Documents\\B\\'), (3, -1, 3, 21, NULL), (4, -1, 6, 21, NULL)",
                "INSERT INTO WRENCH_DRIVE_PATH_STATIC_DET VALUES (1, 'CHAR_MATERIAL', 'CS'), (2, 'CHAR_MATERIAL', 'CS'), (3, 'CHAR_MATERIAL', ''), (4, 'CHAR_MATERIAL', '')",
                "UPDATE DOC_INFO SET DOC_NO = 'P/100' WHERE GENO_KEY = 3",
                "INSERT INTO FILE_INDEX VALUES (3, 1, 1, '/tmp/WrenchDrive/Vault', 'P-101.pdf', 'C:\\A')",
                "INSERT INTO DOC_INFO VALUES (3, 3, 3, 'P/101', '1')", "INSERT INTO CUSTOM_OBJECT_CHAR_LOV_VALUES VALUES (3, 0, 0, 1, 1)");
            // On a saved static configuration the wizard opens at the genealogies page with both
            // selected.
            using (frmWrenchDriveWizard oForm = Open(oTools))
            {
                Assert.Equal(new[] { "PL1-ASM-PMP", "PL1-PCK-CNV" }, Rows(oForm, "grdSelGenealogy", "GENEALOGY_STRING"));
                Assert.Empty(Wizard(oForm, Next));
                // Two Nexts pass the custom properties and reach the LOV page.
                Assert.Empty(Wizard(oForm, Next));
                Assert.Equal("WPLOVValues", Page(oForm));
                // Ticking SS and selecting shows the refusal exactly once, then the wizard returns
                // to the genealogies page.
                Assert.Equal(new[] { DocsRefused }, Ui.Run(() => ClickCell(oForm, "grdCPLOV", "LOV", 0), f =>
                {
                    ClickCell(f, "grdLOVSelect", "SELECTED", Array.IndexOf(Rows(f, "grdLOVSelect", "LOV_VALUE"), "SS"));
                    Find<ToolStrip>(f, "toolStrip1").Items["tslSelect"].PerformClick();
                }));
                // Only PL1-ASM-PMP is taken out; PL1-PCK-CNV stays selected.
                Assert.Equal("WPSelectDocGen", Page(oForm));
                Assert.Equal(new[] { "PL1-PCK-CNV" }, Rows(oForm, "grdSelGenealogy", "GENEALOGY_STRING"));
            }
        }

        /// <summary>Create Path refuses a folder that is already another genealogy's or another configuration's root, also where a folder name has square brackets.</summary>
        [Theory]
        [InlineData(null, "Path is already selected for another genealogy.")]
        [InlineData("INSERT INTO CONFIG_WRENCH_DRIVE VALUES (7, 21, 'W:\\Documents [A]\\PL1\\ASM\\PMP\\', 0, 1)", "Given Root Path already exists for another object.")]
        public void Job6_Static_CreatePath_RefusesTheFolderOfAnotherGenealogy(string sSetup, string sMessage)
        {
            Tools oTools = SettingsTests.NewTools(out _);
            // The root has brackets so the existing path matches only if [A] is read literally.
            // Key 6 already owns the folder key 3's row would get.
            TestDatabase.Execute(oTools, "UPDATE CONFIG_WRENCH_DRIVE SET PATH_CREATION_TYPE = 1, ROOT_PATH = 'W:\\Documents [A]'",
                "INSERT INTO WRENCH_DRIVE_PATH_STATIC VALUES (1, -1, 3, 21, NULL), (2, -1, 6, 21, 'W:\\Documents [A]\\PL1\\ASM\\PMP\\')",
                "INSERT INTO WRENCH_DRIVE_PATH_STATIC_DET VALUES (1, 'CHAR_MATERIAL', ''), (2, 'CHAR_MATERIAL', '')");
            // The second case adds a configuration for order 7 whose root is that same folder.
            if (sSetup != null) TestDatabase.Execute(oTools, sSetup);
            using (frmWrenchDriveWizard oForm = Open(oTools))
            {
                Assert.Empty(Wizard(oForm, Next));
                Assert.Empty(Wizard(oForm, Next));
                Assert.Empty(Wizard(oForm, Next));
                Assert.Equal("WPDefineStaticPath", Page(oForm));
                // Row 0, key 3 with no path yet, is checked alone.
                ClickCell(oForm, "grdStaticPath", "CHK", 0);
                Assert.Equal(new[] { sMessage },
                    Ui.Run(() => Find<Button>(oForm, "btnCreatePath").PerformClick(), f => Find<Button>(f, "btnCreate").PerformClick()));
                // The refused row keeps its empty path, and key 6's path is untouched.
                Assert.Equal(new[] { "", @"W:\Documents [A]\PL1\ASM\PMP\" }, Rows(oForm, "grdStaticPath", "PATH"));
            }
        }

        /// <summary>A path under which documents are filed (in the shared folder) is left out of Check all and Create Path; an _ in a path is no wildcard.</summary>
        [Fact]
        public void Job6_Static_PathHoldingDocuments_IsNotChanged()
        {
            Tools oTools = SettingsTests.NewTools(out string sShare);
            // A document is filed under share\Documents\CNV\, the folder of key 6's path. The
            // other lies in PMPX1, which matches PMP_1 only if '_' were a wildcard.
            TestDatabase.Execute(oTools, "UPDATE CONFIG_WRENCH_DRIVE SET PATH_CREATION_TYPE = 1",
                "INSERT INTO WRENCH_DRIVE_PATH_STATIC VALUES (1, -1, 3, 21, 'W:\\Documents\\PMP_1\\'), (2, -1, 6, 21, 'W:\\Documents\\CNV\\')",
                "INSERT INTO WRENCH_DRIVE_PATH_STATIC_DET VALUES (1, 'CHAR_MATERIAL', ''), (2, 'CHAR_MATERIAL', '')",
                "INSERT INTO FILE_INDEX VALUES (3, 1, 1, '" + sShare + "\\Documents\\CNV\\', 'A.pdf', 'C:\\A'), (4, 1, 1, '" + sShare + "\\Documents\\PMPX1\\', 'B.pdf', 'C:\\A')");
            using (frmWrenchDriveWizard oForm = Open(oTools))
            {
                Assert.Empty(Wizard(oForm, Next));
                Assert.Empty(Wizard(oForm, Next));
                Assert.Empty(Wizard(oForm, Next));
                Assert.Equal("WPDefineStaticPath", Page(oForm));
                ClickHeader(oForm, "grdStaticPath", "CHK");
                // Check all skips the CNV row because documents are filed under its path.
                Assert.Equal(new[] { "1", "0" }, Rows(oForm, "grdStaticPath", "CHK"));
                Assert.Empty(Ui.Run(() => Find<Button>(oForm, "btnCreatePath").PerformClick(), f => Find<Button>(f, "btnCreate").PerformClick()));
                // Row 0's PMP_1 path is replaced by the genealogy's own path, while the CNV row
                // keeps its path.
                Assert.Equal(new[] { @"W:\Documents\PL1\ASM\PMP\", @"W:\Documents\CNV\" }, Rows(oForm, "grdStaticPath", "PATH"));
            }
        }

        /// <summary>Cancel restores the method the wizard opened with, also after going back to the first page and choosing again.</summary>
        [Theory]
        [InlineData(1)]
        [InlineData(0)]
        public void Job7_CancelAfterSwitchingTheMethod_RestoresPathCreationType(int iMethodAgain)
        {
            Tools oTools = SettingsTests.NewTools(out _);
            // Choosing the static method writes PATH_CREATION_TYPE 1 at once, before any Finish.
            frmWrenchDriveWizard oForm = Start(oTools, 1);
            Assert.Equal(new[] { "1" }, Db(oTools, "SELECT PATH_CREATION_TYPE FROM CONFIG_WRENCH_DRIVE WHERE CONFIG_TYPE = 21"));
            // The first Back leads to the method page and the second to the welcome page; Next
            // returns to the method page.
            Assert.Empty(Wizard(oForm, "< &Back"));
            Assert.Empty(Wizard(oForm, "< &Back"));
            Assert.Empty(Wizard(oForm, Next));
            Find<ComboBox>(oForm, "cbConfigMethod").SelectedValue = iMethodAgain;
            Assert.Empty(Wizard(oForm, Next));
            Assert.Equal(new[] { iMethodAgain.ToString() }, Db(oTools, "SELECT PATH_CREATION_TYPE FROM CONFIG_WRENCH_DRIVE WHERE CONFIG_TYPE = 21"));
            // Cancel writes back 0, the value the sample database opened with, whichever method
            // was chosen last.
            Assert.Empty(Wizard(oForm, "Cancel"));
            Assert.True(oForm.IsDisposed);
            Assert.Equal(new[] { "0" }, Db(oTools, "SELECT PATH_CREATION_TYPE FROM CONFIG_WRENCH_DRIVE WHERE CONFIG_TYPE = 21"));
        }

        [Fact]
        public void Rule_GenealogyWithSpecialCharactersInItsDocuments_IsRefused()
        {
            Tools oTools = SettingsTests.NewTools(out _);
            // A slash in the document number of key 3 (PL1-ASM-PMP) is enough for the refusal.
            TestDatabase.Execute(oTools, "UPDATE DOC_INFO SET DOC_NO = 'P/100' WHERE GENO_KEY = 3");
            using (frmWrenchDriveWizard oForm = Start(oTools, 0))
            {
                Assert.Equal(new[] { DocsRefused }, Move(oForm, "grdGenealogy", "GENEALOGY_STRING", "PL1-ASM-PMP", "btnSelectGen"));
                Assert.Empty(Rows(oForm, "grdSelGenealogy", "GENEALOGY_STRING"));
                // The refused genealogy stays among the available ones in its place.
                Assert.Equal(new[] { "PL1-ASM-PMP", "PL1-ASM-VLV", "PL1-PCK-CNV" }, Rows(oForm, "grdGenealogy", "GENEALOGY_STRING"));
                // With nothing selected, the page does not allow Next.
                Assert.False(Find<WizardPage>(oForm, "WPSelectDocGen").AllowNext);
            }
        }

        /// <summary>Values with special characters cannot be folder names of the dynamic logic; the static method refuses them one by one in Select LOV.</summary>
        /// <remarks>Only the values of the property chosen count: Document Type, of the same class as Material, is taken.</remarks>
        [Theory]
        [InlineData(0, "CHAR_MATERIAL", true)]
        [InlineData(0, "CHAR_DOC_TYPE", false)]
        [InlineData(1, "CHAR_MATERIAL", false)]
        public void Rule_CustomPropertyWithSpecialCharactersInItsValues_IsRefusedInTheDynamicMethod(int iMethod, string sProperty, bool bRefused)
        {
            Tools oTools = SettingsTests.NewTools(out _);
            // A pipe character in LOV 1, a Material value.
            TestDatabase.Execute(oTools, "UPDATE CUSTOM_LOV_MSTR SET LOV_VALUE = 'S|S' WHERE LOV_ID = 1");
            using (frmWrenchDriveWizard oForm = Start(oTools, iMethod, "PL1-ASM-PMP"))
            {
                Assert.Empty(Wizard(oForm, Next));
                // Only the dynamic method with Material is refused. Document Type's values hold no
                // special character, and the static method lets the property through here.
                Assert.Equal(bRefused ? new[] { LovRefused } : new string[0], Move(oForm, "grdCP", "FIELD_NAME", sProperty, "btnSelectCustomProp"));
                Assert.Equal(bRefused ? new string[0] : new[] { sProperty }, Rows(oForm, "grdSelCP", "FIELD_NAME"));
            }
        }
    }
}
