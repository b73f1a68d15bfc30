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
    public class SelectLovTests
    {
        readonly ITestOutputHelper o;
        public SelectLovTests(ITestOutputHelper o) { this.o = o; }

        static void Send(Control c, int iMsg, int wParam, Point p)
        {
            Message m = Message.Create(c.Handle, iMsg, (IntPtr)wParam, (IntPtr)((p.Y << 16) | (p.X & 0xFFFF)));
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { m });
        }

        [Fact]
        public void Exp()
        {
            Shared.Tools oTools = TestDatabase.NewTools();
            frmSelectLOV f = new frmSelectLOV(ref oTools) { SelectedLOV = "SS", Char_id = 1, SelectedGenoKeys = "3,4,6" };
            f.Show(); Application.DoEvents();
            DataGridView g = (DataGridView)f.Controls.Find("grdLOVSelect", true)[0].Controls[0];
            o.WriteLine(g.RowCount + " " + string.Join("|", Enumerable.Range(0, g.RowCount).Select(r => g[0, r].Value + ":" + g[1, r].Value)));
            Rectangle rc = g.GetCellDisplayRectangle(0, 1, false);
            Point p = new Point(rc.X + rc.Width / 2, rc.Y + rc.Height / 2);
            Send(g, 0x201, 1, p); Send(g, 0x202, 0, p); Application.DoEvents();
            o.WriteLine(g.RowCount + " " + string.Join("|", Enumerable.Range(0, g.RowCount).Select(r => g[0, r].Value + ":" + g[1, r].Value)));
            rc = g.GetCellDisplayRectangle(0, -1, false);
            p = new Point(rc.X + rc.Width / 2, rc.Y + rc.Height / 2);
            Cursor.Position = g.PointToScreen(p);
            o.WriteLine(Control.MousePosition + " " + g.PointToScreen(p));
            Send(g, 0x201, 1, p); Send(g, 0x202, 0, p); Application.DoEvents();
            o.WriteLine(g.RowCount + " " + string.Join("|", Enumerable.Range(0, g.RowCount).Select(r => g[0, r].Value + ":" + g[1, r].Value)));
            f.Close();
        }
    }
}
