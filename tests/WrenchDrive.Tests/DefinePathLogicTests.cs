using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;

namespace WrenchDrive.Tests
{
    public class DefinePathLogicTests
    {
        readonly ITestOutputHelper o;
        public DefinePathLogicTests(ITestOutputHelper o) { this.o = o; }

        static void Send(Control c, int iMsg, int wParam, Point p)
        {
            Message m = Message.Create(c.Handle, iMsg, (IntPtr)wParam, (IntPtr)((p.Y << 16) | (p.X & 0xFFFF)));
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { m });
        }
        static Point Cell(DataGridView g, int c, int r) { Rectangle rc = g.GetCellDisplayRectangle(c, r, false); return new Point(rc.X + rc.Width / 2, rc.Y + rc.Height / 2); }
        string Dump(DataGridView g, Form f) => string.Join("|", Enumerable.Range(0, g.RowCount).Select(r => g[0, r].Value + ":" + g[1, r].Value)) + " / " + f.Controls.Find("lblSample", true)[0].Text;

        [Fact]
        public void Exp()
        {
            Shared.Tools oTools = TestDatabase.NewTools();
            DataSet oDsCP = new DataSet();
            DataTable t = TestDatabase.Query(oTools, "SELECT CHAR_NAME, FIELD_NAME, CHAR_ID, '' AS LOV FROM CUSTOM_CHAR_MSTR WHERE CHAR_ID IN (1, 3)").Copy();
            t.TableName = "SEL_CP"; oDsCP.Tables.Add(t);
            o.WriteLine(t.Columns["CHAR_ID"].DataType.Name);
            frmDefinePathLogic f = new frmDefinePathLogic(ref oTools, Shared.NucleusEnumerators.Nucleus_Objects.WrenchDrive) { OrderId = -1, CustomProperty = oDsCP, Matrix = new DataSet(), SelectedGenoKeys = "3,4,6" };
            f.Show(); Application.DoEvents();
            DataGridView g = (DataGridView)f.Controls.Find("grdCtrlLogic", true)[0].Controls[0];
            o.WriteLine(Dump(g, f));
            Point p = Cell(g, 1, 4);
            Send(g, 0x201, 1, p); Send(g, 0x202, 0, p); Send(g, 0x203, 1, p); Send(g, 0x202, 0, p); Application.DoEvents();
            o.WriteLine(Dump(g, f));
            Send(g, 0x100, 0x26, p); Send(g, 0x101, 0x26, p); Application.DoEvents();
            o.WriteLine(Dump(g, f));
            Send(g, 0x20A, 120 << 16, g.PointToScreen(p)); Application.DoEvents();
            o.WriteLine(Dump(g, f));
            p = Cell(g, 1, 1);
            Send(g, 0x201, 1, p); Send(g, 0x202, 0, p); Application.DoEvents();
            ((Button)f.Controls.Find("btnMoveUp", true)[0]).PerformClick(); Application.DoEvents();
            o.WriteLine(Dump(g, f));
            ((Button)f.Controls.Find("btnCreate", true)[0]).PerformClick(); Application.DoEvents();
            o.WriteLine(f.TemplateString + " " + f.GenoDispStyle + " " + string.Join(",", f.WrenchDriveLevels.Tables[0].Select("", "PATH_ORDER").Select(r => r["FIELD_NAME"])));
        }
    }
}
