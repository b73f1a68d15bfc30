// Job 10: View Configured Paths (frmViewPaths) as the settings window's lnkViewPaths_Click opens it
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace WrenchDrive.Tests
{
    /// <summary>
    /// Each test opens View Configured Paths modally inside Ui.Run. The callback reads the grid
    /// and, when a file is given, exports it and answers the Save As dialog, then closes the view.
    /// The exported sheet is read back with NPOI and compared line by line with the grid.
    /// </summary>
    public class ViewPathsTests
    {
        /// <summary>
        /// Opens View Configured Paths modally as the settings window does and reads its grid (header line, then rows);
        /// with sXls, clicks Export to Excel and saves to that file in the Save As dialog (which proposes "Static Paths  - date.XLS"); then closes it.
        /// </summary>
        static List<string> View(Shared.Tools oTools, out string[] saGrid, string sXls = null)
        {
            // These are filled from the callback because ShowDialog blocks until the view closes.
            string[] saShown = null;
            string sProposed = null;
            List<string> lstMessages = Ui.Run(
                () => new frmViewPaths(ref oTools) { ConfigType = Shared.NucleusEnumerators.Nucleus_Objects.WrenchDrive }.ShowDialog(),
                oForm =>
                {
                    if (oForm is frmViewPaths)
                    {
                        saShown = GridInput.Lines(GridInput.Find(oForm, "grdStaticPath"));
                        // BeginInvoke runs the export and the close after the current tick handler
                        // returns. The Save As dialog the export opens is then picked up by a
                        // later tick rather than inside this one.
                        oForm.BeginInvoke((Action)(() =>
                        {
                            if (sXls != null)
                                ((ToolStrip)oForm.Controls.Find("tsStamp", true).Single()).Items["tsbExportToExcel"].PerformClick();
                            oForm.Close();
                        }));
                    }
                    else if (oForm.Text == "Save As")
                    {
                        // The file name box is the combo box whose proposed name ends in .XLS. If
                        // none is found, Cancel is clicked instead of Save and sProposed stays
                        // null, so the StartsWith check below fails.
                        ComboBox oFileName = oForm.Controls.OfType<ComboBox>().FirstOrDefault(c => c.Text.EndsWith(".XLS"));
                        sProposed = oFileName?.Text;
                        if (oFileName != null)
                            oFileName.Text = sXls;
                        oForm.Controls.OfType<Button>().First(b => b.Text == (oFileName == null ? "Cancel" : "Save")).PerformClick();
                    }
                    else
                        oForm.Close();
                });
            saGrid = saShown;
            // The proposed name has two spaces before the dash. Only this prefix is checked
            // because the rest of the name holds the date.
            if (sXls != null)
                Assert.StartsWith("Static Paths  - ", sProposed);
            return lstMessages;
        }

        /// <summary>
        /// Every row from 0 to LastRowNum is joined with '|' into the same form as the grid lines,
        /// header row included, so the two arrays compare one to one.
        /// </summary>
        static string[] XlsLines(string sFile)
        {
            using (FileStream oFile = File.OpenRead(sFile))
            {
                ISheet oSheet = new HSSFWorkbook(oFile).GetSheetAt(0);
                return Enumerable.Range(0, oSheet.LastRowNum + 1)
                    .Select(r => string.Join("|", oSheet.GetRow(r).Cells.Select(c => c.ToString()))).ToArray();
            }
        }

        [Fact]
        public void Job10_ViewPaths_StaticConfiguration_ListsValuesAndPaths_ExportsXls()
        {
            // A plain sample database is enough because the view reads only the path tables filled
            // next.
            Shared.Tools oTools = TestDatabase.NewTools();
            // as the wizard's Finish writes them (FillBulkCopyDataset / SaveConfiguration): a path per genealogy x values, a detail per CHAR_ field
            TestDatabase.Execute(oTools,
                @"INSERT INTO WRENCH_DRIVE_PATH_STATIC (PATH_ID, ORDER_ID, GENO_KEY, CONFIG_TYPE, STATIC_PATH) VALUES ('1', '-1', '3', '21', 'W:\Documents\PL1\ASM\PMP\SS\WIP\')",
                @"INSERT INTO WRENCH_DRIVE_PATH_STATIC (PATH_ID, ORDER_ID, GENO_KEY, CONFIG_TYPE, STATIC_PATH) VALUES ('2', '-1', '4', '21', 'W:\Documents\PL1\ASM\VLV\CS\REL\')",
                "INSERT INTO WRENCH_DRIVE_PATH_STATIC_DET (PATH_ID, CHAR_FIELD, CHAR_VALUE) VALUES ('1', 'CHAR_MATERIAL', 'SS'), ('1', 'CHAR_STATUS', 'WIP')",
                "INSERT INTO WRENCH_DRIVE_PATH_STATIC_DET (PATH_ID, CHAR_FIELD, CHAR_VALUE) VALUES ('2', 'CHAR_MATERIAL', 'CS'), ('2', 'CHAR_STATUS', 'REL')");
            // The GUID keeps each run's export file apart.
            string sXls = Path.Combine(Path.GetTempPath(), "WrenchDrivePaths" + Guid.NewGuid().ToString("N") + ".xls");

            // A successful view and export must show no message box at all.
            Assert.Empty(View(oTools, out string[] saGrid, sXls));

            // Genealogy key 3 shows as PL1-ASM-PMP and key 4 as PL1-ASM-VLV. Material and Status
            // come from the CHAR_ details of each path, and the stored path ends the line.
            Assert.Equal(new[] { "Genealogy|Material|Status|Path",
                @"PL1-ASM-PMP|SS|WIP|W:\Documents\PL1\ASM\PMP\SS\WIP\",
                @"PL1-ASM-VLV|CS|REL|W:\Documents\PL1\ASM\VLV\CS\REL\" }, saGrid);
            // The exported sheet must hold exactly the grid's lines, header first.
            Assert.Equal(saGrid, XlsLines(sXls));

            // a file that cannot be written is not taken for exported
            Assert.Equal(new[] { "Some unexpected error occured. Please redo the operation." }, View(oTools, out saGrid, Path.Combine(sXls + ".missing", "Paths.xls")));
        }

        [Fact]
        public void Job10_ViewPaths_DynamicConfiguration_ListsLoggedFolders()
        {
            Shared.Tools oTools = TestDatabase.NewTools();
            // One logic is saved for keys 3 and 6, using levels LEVEL_0 and LEVEL_2 and the
            // CHAR_DOC_TYPE property. The grid must list the logged folders, not the logic.
            TestDatabase.Execute(oTools,
                "INSERT INTO WRENCH_DRIVE_PATH_DYNAMIC VALUES (1, 21, -1, 3), (1, 21, -1, 6)",
                "INSERT INTO WRENCH_DRIVE_PATH_DYNAMIC_DET VALUES (1, 3, 'LEVEL_0', 0), (1, 3, 'LEVEL_2', 1), (1, 18, 'CHAR_DOC_TYPE', 2)",
                // as the host logs the folders it creates when it files documents
                @"INSERT INTO WRENCH_DRIVE_PATH_LOG VALUES (1, -1, 21, 3, 'W:\Documents\PL1\PMP\DWG\'), (2, -1, 21, 6, 'W:\Documents\PL1\CNV\DS\')",
                "INSERT INTO WRENCH_DRIVE_PATH_LOG_DET VALUES (1, 3, 'LEVEL_0', 'PL1'), (1, 3, 'LEVEL_2', 'PMP'), (1, 18, 'CHAR_DOC_TYPE', 'DWG')",
                "INSERT INTO WRENCH_DRIVE_PATH_LOG_DET VALUES (2, 3, 'LEVEL_0', 'PL1'), (2, 3, 'LEVEL_2', 'CNV'), (2, 18, 'CHAR_DOC_TYPE', 'DS')");

            Assert.Empty(View(oTools, out string[] saGrid));

            // The genealogy column shows the full string, such as PL1-ASM-PMP, even though the
            // logged path skips the middle level. Document Type comes from the CHAR_DOC_TYPE log
            // detail.
            Assert.Equal(new[] { "Genealogy|Document Type|Path",
                @"PL1-ASM-PMP|DWG|W:\Documents\PL1\PMP\DWG\",
                @"PL1-PCK-CNV|DS|W:\Documents\PL1\CNV\DS\" }, saGrid);
        }

        [Fact]
        public void Job10_ViewPaths_NoConfiguration_SaysSoAndCloses()
        {
            Shared.Tools oTools = TestDatabase.NewTools();
            // With no paths saved, the form shows its message while loading. Show blocks on that
            // box until Ui.Run's timer answers it.
            frmViewPaths oForm = new frmViewPaths(ref oTools) { ConfigType = Shared.NucleusEnumerators.Nucleus_Objects.WrenchDrive };
            Assert.Equal(new[] { "No paths configured." }, Ui.Run(() => { oForm.Show(); Application.DoEvents(); }));
            // Being disposed proves the form closed itself after the message.
            Assert.True(oForm.IsDisposed);
        }
    }
}
