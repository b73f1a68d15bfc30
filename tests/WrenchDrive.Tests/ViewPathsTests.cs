using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;

namespace WrenchDrive.Tests
{
    public class ViewPathsTests
    {
        readonly ITestOutputHelper o;
        public ViewPathsTests(ITestOutputHelper o) { this.o = o; }

        void DumpCtl(Control c, string ind) { o.WriteLine(ind + c.GetType().Name + " '" + c.Name + "' '" + c.Text + "'"); foreach (Control k in c.Controls) DumpCtl(k, ind + "  "); }

        [Fact]
        public void Exp()
        {
            Shared.Tools oTools = TestDatabase.NewTools();
            TestDatabase.Execute(oTools,
                @"INSERT INTO WRENCH_DRIVE_PATH_STATIC VALUES (1, -1, 3, 21, 'W:\Documents\PL1\ASM\PMP\SS\WIP'), (2, -1, 4, 21, 'W:\Documents\PL1\ASM\VLV\CS\REL')",
                "INSERT INTO WRENCH_DRIVE_PATH_STATIC_DET VALUES (1, 'CHAR_MATERIAL', 'SS'), (1, 'CHAR_STATUS', 'WIP'), (2, 'CHAR_MATERIAL', 'CS'), (2, 'CHAR_STATUS', 'REL')");
            string sFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xls");
            var msgs = Ui.Run(() =>
            {
                frmViewPaths f = new frmViewPaths(ref oTools) { ConfigType = Shared.NucleusEnumerators.Nucleus_Objects.WrenchDrive };
                f.Shown += (s, e) =>
                {
                    DataGridView g = (DataGridView)f.Controls.Find("grdStaticPath", true)[0].Controls[0];
                    o.WriteLine(string.Join(",", g.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText)));
                    for (int r = 0; r < g.RowCount; r++) o.WriteLine(string.Join(",", g.Columns.Cast<DataGridViewColumn>().Select(c => g[c.Index, r].Value)));
                };
                f.ShowDialog();
            }, frm =>
            {
                if (frm is frmViewPaths) { ((ToolStrip)frm.Controls.Find("tsStamp", true)[0]).Items[0].PerformClick(); frm.Close(); return; }
                DumpCtl(frm, "");
                frm.Close();
            });
            o.WriteLine(string.Join(";", msgs));
        }
    }
}
