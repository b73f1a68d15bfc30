// Job 9: Create Path (frmDefinePathLogic) as the wizard's btnCreatePath_Click opens it
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WrenchDrive.Tests
{
    /// <summary>
    /// Drives frmDefinePathLogic through mouse and key messages on its level grid. It checks the
    /// order of levels, the sample path, and what Create or Cancel leaves in TemplateString,
    /// WrenchDriveLevels and GenoDispStyle.
    /// </summary>
    public class DefinePathLogicTests
    {
        /// <summary>Create Path for the genealogies 3, 4, 6 with the custom properties Material and Status chosen (the wizard's SEL_CP).</summary>
        static frmDefinePathLogic Open()
        {
            Shared.Tools oTools = TestDatabase.NewTools();
            // Copy gives a table that no DataSet holds, because DataSet.Tables.Add refuses a table
            // another DataSet already holds; LOV is left empty, so no value is chosen yet.
            DataTable oSelCP = TestDatabase.Query(oTools, "SELECT CHAR_NAME, FIELD_NAME, CHAR_ID, '' AS LOV FROM CUSTOM_CHAR_MSTR WHERE CHAR_ID IN (1, 3)").Copy();
            oSelCP.TableName = "SEL_CP";
            DataSet oDsCP = new DataSet();
            oDsCP.Tables.Add(oSelCP);
            frmDefinePathLogic oForm = new frmDefinePathLogic(ref oTools, Shared.NucleusEnumerators.Nucleus_Objects.WrenchDrive)
                { OrderId = -1, CustomProperty = oDsCP, Matrix = new DataSet(), SelectedGenoKeys = "3,4,6" };
            Assert.Empty(Ui.Run(() => { oForm.Show(); Application.DoEvents(); }));
            return oForm;
        }

        /// <summary>
        /// Searches nested controls too; Single throws unless exactly one control has the name.
        /// </summary>
        static T Find<T>(Form oForm, string sName) where T : Control => (T)oForm.Controls.Find(sName, true).Single();

        /// <summary>
        /// The grid rows without the header line, then the sample path label, so one assert covers
        /// order and path together.
        /// </summary>
        static string[] Shown(Form oForm, DataGridView g) => GridInput.Lines(g).Skip(1).Concat(new[] { Find<Label>(oForm, "lblSample").Text }).ToArray();

        /// <summary>Each way to move a level: click + up/down button, double-click + mouse wheel, double-click + arrow key; all move Status above Material.</summary>
        [Theory]
        [InlineData("Button", 4, Keys.Up, 0)]
        [InlineData("Button", 3, Keys.Down, 0)]
        [InlineData("Wheel", 4, Keys.Up, 1)]
        [InlineData("Wheel", 3, Keys.Down, 0)]
        [InlineData("Key", 4, Keys.Up, 0)]
        [InlineData("Key", 3, Keys.Down, 1)]
        public void Job9_CreatePath_ReorderChangesSamplePath_CreateReturnsLevelsAndTemplate(string sHow, int iRow, Keys eDir, int iCreateUsing)
        {
            // Rows are zero-based: row 3 is Material and row 4 is Status, so moving Status up or
            // Material down gives the same order; column 1 is the one clicked in every case.
            frmDefinePathLogic oForm = Open();
            DataGridView g = GridInput.Find(oForm, "grdCtrlLogic");
            // The last two folders of the sample path, CS and REL, follow Material and Status and
            // swap when those levels swap.
            Assert.Equal(new[] { "1|Plant", "2|Line", "3|Equipment", "4|Material", "5|Status", @"Sample Path: W:\Documents\PL1\ASM\PMP\CS\REL" }, Shown(oForm, g));

            Assert.Empty(Ui.Run(() =>
            {
                if (sHow == "Button")
                {
                    GridInput.Click(g, 1, iRow);
                    Find<Button>(oForm, eDir == Keys.Up ? "btnMoveUp" : "btnMoveDown").PerformClick();
                }
                else
                {
                    // A double-click marks the level, and the wheel or arrow key then moves it; a
                    // wheel delta of 120 is one notch up, -120 one notch down.
                    GridInput.DoubleClick(g, 1, iRow);
                    if (sHow == "Wheel")
                        GridInput.Wheel(g, eDir == Keys.Up ? 120 : -120);
                    else
                        GridInput.Key(g, eDir);
                }
                // Checked inside the same run, before Create closes and disposes the form.
                Assert.Equal(new[] { "1|Plant", "2|Line", "3|Equipment", "4|Status", "5|Material", @"Sample Path: W:\Documents\PL1\ASM\PMP\REL\CS" }, Shown(oForm, g));

                Find<ComboBox>(oForm, "cboCreateUsing").SelectedIndex = iCreateUsing;
                Find<Button>(oForm, "btnCreate").PerformClick();
            }));

            string[] saFields = { "LEVEL_0", "LEVEL_1", "LEVEL_2", "CHAR_STATUS", "CHAR_MATERIAL" };
            Assert.True(oForm.IsDisposed);
            // Each field gives one folder. With create-using 0, LEVEL_0 becomes LEVEL_0\; with 1
            // it becomes LEVEL_0-LEVEL_0_DESCRIPTION\, so the template for 1 starts
            // W:\Documents\LEVEL_0-LEVEL_0_DESCRIPTION\.
            Assert.Equal(@"W:\Documents" + string.Concat(saFields.Select(s => iCreateUsing == 0 ? s + @"\" : s + "-" + s + @"_DESCRIPTION\")), oForm.TemplateString);
            // Sorting the level rows by PATH_ORDER must give the fields in the new order, Status
            // before Material.
            Assert.Equal(saFields, oForm.WrenchDriveLevels.Tables[0].Select("", "PATH_ORDER").Select(r => r["FIELD_NAME"]));
            Assert.Equal(iCreateUsing, oForm.GenoDispStyle);
        }

        /// <summary>An arrow key with no level marked: clicking another row still lets a marked level go, so the wheel moves nothing.</summary>
        [Fact]
        public void Job9_CreatePath_ArrowKeyWithNoLevelMarked_KeepsFocusHandling()
        {
            // No button closes the form in this test, so using disposes it.
            using (frmDefinePathLogic oForm = Open())
            {
                DataGridView g = GridInput.Find(oForm, "grdCtrlLogic");
                // The arrow key comes with no level marked, the double-click marks Status, and the
                // click on row 1 lets it go, so the wheel must move nothing.
                Assert.Empty(Ui.Run(() => { GridInput.Key(g, Keys.Down); GridInput.DoubleClick(g, 1, 4); GridInput.Click(g, 1, 1); GridInput.Wheel(g, 120); }));
                Assert.Equal(new[] { "1|Plant", "2|Line", "3|Equipment", "4|Material", "5|Status", @"Sample Path: W:\Documents\PL1\ASM\PMP\CS\REL" }, Shown(oForm, g));
            }
        }

        [Fact]
        public void Job9_CreatePath_CancelReturnsEmptyTemplate()
        {
            frmDefinePathLogic oForm = Open();
            Assert.Empty(Ui.Run(() =>
            {
                GridInput.Click(GridInput.Find(oForm, "grdCtrlLogic"), 1, 1);
                Find<Button>(oForm, "btnMoveUp").PerformClick();
                Find<Button>(oForm, "btnCancel").PerformClick();
            }));
            // Cancel discards the move: empty template, no level tables and display style -1.
            Assert.True(oForm.IsDisposed);
            Assert.Equal(string.Empty, oForm.TemplateString);
            Assert.Empty(oForm.WrenchDriveLevels.Tables);
            Assert.Equal(-1, oForm.GenoDispStyle);
        }
    }
}
