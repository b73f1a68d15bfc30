// Job 8: Select LOV (frmSelectLOV) as the wizard's rpiBntLOV_Click opens it
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace WrenchDrive.Tests
{
    /// <summary>
    /// Test helper: what a user's mouse and keys send to a grid stand-in's inner DataGridView, as window messages
    /// through its WndProc (the pointer is moved there too, for handlers that read Control.MousePosition).
    /// </summary>
    static class GridInput
    {
        /// <summary>
        /// WndProc is protected, so reflection lets the helpers hand messages to a control as if
        /// Windows had sent them.
        /// </summary>
        static readonly MethodInfo oWndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// The named control holds the grid; its first child is the DataGridView that gets the
        /// input.
        /// </summary>
        public static DataGridView Find(Form oForm, string sGridControl) => (DataGridView)oForm.Controls.Find(sGridControl, true).Single().Controls[0];

        /// <summary>The header line, then one line per row: the cells as shown, joined by "|".</summary>
        public static string[] Lines(DataGridView g)
        {
            // Ordered by DisplayIndex, so the lines follow the columns as shown, not as stored.
            DataGridViewColumn[] oColumns = g.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).ToArray();
            return new[] { string.Join("|", oColumns.Select(c => c.HeaderText)) }
                .Concat(Enumerable.Range(0, g.RowCount).Select(r => string.Join("|", oColumns.Select(c => Convert.ToString(g[c.Index, r].Value))))).ToArray();
        }

        static void Send(Control c, int iMsg, int iWParam, Point p)
        {
            // lParam holds y in the high 16 bits and x in the low 16, masked so a negative x
            // cannot spill into y: the point (30, 10) gives 0x000A001E. DoEvents lets the handlers
            // the message triggers run before the next message.
            oWndProc.Invoke(c, new object[] { Message.Create(c.Handle, iMsg, (IntPtr)iWParam, (IntPtr)((p.Y << 16) | (p.X & 0xFFFF))) });
            Application.DoEvents();
        }

        /// <summary>The pointer moved to the centre of a cell (row -1: its column header).</summary>
        static Point PointAt(DataGridView g, int iCol, int iRow)
        {
            Rectangle r = g.GetCellDisplayRectangle(iCol, iRow, false);
            Point p = new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
            // Moves the real pointer, in screen coordinates, to the cell's centre.
            Cursor.Position = g.PointToScreen(p);
            return p;
        }

        public static void Click(DataGridView g, int iCol, int iRow)
        {
            Point p = PointAt(g, iCol, iRow);
            // wParam 1 says the left button is down during the press.
            Send(g, 0x201, 1, p);   // WM_LBUTTONDOWN
            Send(g, 0x202, 0, p);   // WM_LBUTTONUP
        }

        public static void DoubleClick(DataGridView g, int iCol, int iRow)
        {
            // A real double-click sends a full click first, then the double-click message and a
            // second button up.
            Click(g, iCol, iRow);
            Point p = PointAt(g, iCol, iRow);
            Send(g, 0x203, 1, p);   // WM_LBUTTONDBLCLK
            Send(g, 0x202, 0, p);
        }

        /// <summary>
        /// The delta goes in the high word of wParam; lParam takes the pointer's screen position,
        /// which is what WM_MOUSEWHEEL carries, unlike the client points of the button messages.
        /// </summary>
        public static void Wheel(DataGridView g, int iDelta) => Send(g, 0x20A, iDelta << 16, Cursor.Position); // WM_MOUSEWHEEL

        public static void Key(DataGridView g, Keys eKey)
        {
            // wParam carries the key code; key messages carry no point.
            Send(g, 0x100, (int)eKey, Point.Empty);   // WM_KEYDOWN
            Send(g, 0x101, (int)eKey, Point.Empty);   // WM_KEYUP
        }
    }

    /// <summary>
    /// Drives frmSelectLOV through clicks on its grid and toolbar, checking the ticks shown, the
    /// messages refused actions raise and the values LOVs returns.
    /// </summary>
    public class SelectLovTests
    {
        /// <summary>Select LOV for Material (CHAR_ID 1) of the genealogies 3, 4, 6, with the values already chosen.</summary>
        static frmSelectLOV Open(Shared.Tools oTools, string sChosen)
        {
            // SelectedLOV lists chosen values with commas; those rows open ticked, as the first
            // test shows for CS and SS.
            frmSelectLOV oForm = new frmSelectLOV(ref oTools) { StartPosition = FormStartPosition.CenterScreen, SelectedLOV = sChosen, Char_id = 1, SelectedGenoKeys = "3,4,6" };
            Assert.Empty(Ui.Run(() => { oForm.Show(); Application.DoEvents(); }));
            return oForm;
        }

        static void Press(Form oForm, string sButton) => ((ToolStrip)oForm.Controls.Find("toolStrip1", true).Single()).Items[sButton].PerformClick();

        /// <summary>The values returned, read as the wizard reads LOVs.</summary>
        static string[] Returned(frmSelectLOV oForm) =>
            oForm.LOVs.Tables.Count == 0 ? new string[0] : oForm.LOVs.Tables[0].AsEnumerable().Select(r => r.Field<string>("LOV_VALUE")).ToArray();

        [Fact]
        public void Job8_SelectLov_ChosenChecked_ClickTogglesRow_SelectReturnsChecked()
        {
            frmSelectLOV oForm = Open(TestDatabase.NewTools(), "CS,SS");
            DataGridView g = GridInput.Find(oForm, "grdLOVSelect");
            // Column 0 is the tick box with a blank header; the rows are CS, PVC and SS, at
            // indexes 0 to 2.
            Assert.Equal(new[] { " |LOV Value", "1|CS", "0|PVC", "1|SS" }, GridInput.Lines(g));
            Assert.Empty(Ui.Run(() =>
            {
                // Row 1 (PVC) goes from unticked to ticked, and row 2 (SS) from ticked to
                // unticked.
                GridInput.Click(g, 0, 1);
                GridInput.Click(g, 0, 2);
                Assert.Equal(new[] { "1|CS", "1|PVC", "0|SS" }, GridInput.Lines(g).Skip(1));
                Press(oForm, "tslSelect");
            }));
            Assert.True(oForm.IsDisposed);
            Assert.Equal(new[] { "CS", "PVC" }, Returned(oForm));
        }

        [Fact]
        public void Job8_SelectLov_HeaderTogglesAll_NoneCheckedIsRefused()
        {
            // The form stays open after the refused Select, so using disposes it.
            using (frmSelectLOV oForm = Open(TestDatabase.NewTools(), "SS"))
            {
                DataGridView g = GridInput.Find(oForm, "grdLOVSelect");
                Assert.Equal(new[] { "Please select atleast one LOV." }, Ui.Run(() =>
                {
                    // Row -1 is the header of the tick column: the first click ticks every row,
                    // although SS was ticked already, and the second unticks them all.
                    GridInput.Click(g, 0, -1);
                    Assert.Equal(new[] { "1|CS", "1|PVC", "1|SS" }, GridInput.Lines(g).Skip(1));
                    GridInput.Click(g, 0, -1);
                    Assert.Equal(new[] { "0|CS", "0|PVC", "0|SS" }, GridInput.Lines(g).Skip(1));
                    Press(oForm, "tslSelect");
                }));
                // Refused with nothing ticked, the form stays open and returns no values.
                Assert.True(oForm.Visible);
                Assert.Empty(Returned(oForm));
            }
        }

        [Fact]
        public void Job8_SelectLov_CloseReturnsNothing()
        {
            frmSelectLOV oForm = Open(TestDatabase.NewTools(), "SS");
            Assert.Empty(Ui.Run(() =>
            {
                // A tick changed before Close is not returned: LOVs holds no table.
                GridInput.Click(GridInput.Find(oForm, "grdLOVSelect"), 0, 1);
                Press(oForm, "tslClose");
            }));
            Assert.True(oForm.IsDisposed);
            Assert.Empty(oForm.LOVs.Tables);
        }

        [Fact]
        public void Job8_SelectLov_RefusesValueWithSpecialCharacters()
        {
            Shared.Tools oTools = TestDatabase.NewTools();
            // Adds a value holding a slash that the form lists for CHAR_ID 1; it sorts first, at
            // row 0.
            TestDatabase.Execute(oTools, "INSERT INTO CUSTOM_LOV_MSTR VALUES (9, 1, 1, 'A/B', 'Slashed')");
            using (frmSelectLOV oForm = Open(oTools, ""))
            {
                DataGridView g = GridInput.Find(oForm, "grdLOVSelect");
                // Ticking that value is refused with this message, and row 0 stays unticked.
                Assert.Equal(new[] { "This LOV value cannot be selected since it contains special characters." }, Ui.Run(() => GridInput.Click(g, 0, 0)));
                Assert.Equal(new[] { "0|A/B", "0|CS", "0|PVC", "0|SS" }, GridInput.Lines(g).Skip(1));
            }
        }
    }
}
