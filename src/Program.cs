/*
 * Runs the Wrench Drive settings module on its own. It builds Shared.Tools from the app settings
 * and connects to the database file beside the program. It then shows frmWrenchDriveSettings
 * modally and, once the form closes, asks it for the SQL statements to save and runs them in one
 * ExecuteSQL transaction. The exit code is 0 when every step succeeds and 1 otherwise. A result of
 * 0 from the form is shown to the user as a message, while other failures go to standard error and
 * the error log.
 */
using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

namespace WrenchDrive
{
    /// <summary>
    /// The start: plays the host application's part. Reads the settings, connects Shared.Tools,
    /// shows the Wrench Drive settings page and, when it closes, saves it as the host's Save does.
    /// </summary>
    static class Program
    {
        #region Main
        /// <summary>
        /// Entry point of the Wrench Drive module.
        /// </summary>
        [STAThread]
        static int Main()
        {
            string sErr = string.Empty;
            string[] saResults = null;
            ArrayList oArLstSQL = new ArrayList();
            Shared.Tools oTools = null;
            int iRetVal = -1;

            try
            {
                Application.EnableVisualStyles();
                oTools = new Shared.Tools(ConfigurationManager.AppSettings["ApplicationName"],
                    int.Parse(ConfigurationManager.AppSettings["ServerID"]), ConfigurationManager.AppSettings["LoginName"]);
                // Connect returns 1 on success; the database file is resolved against the
                // program's folder, not the working directory.
                iRetVal = oTools.Connect(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["DatabaseFile"]), ref sErr);
                if (iRetVal != 1)
                    throw new Exception(sErr);

                frmWrenchDriveSettings oSettings = new frmWrenchDriveSettings(ref oTools);
                // Run blocks until the form closes, so the queries are collected only afterwards.
                Application.Run(oSettings);

                iRetVal = oSettings.GetQueryForExecution(ref oArLstSQL, ref sErr);
                if (iRetVal == 0)
                    throw new ApplicationException(sErr);
                else if (iRetVal < 0)
                    throw new Exception(sErr);

                // ExecuteSQL runs all statements in one transaction, so a failure rolls back and
                // nothing is saved.
                iRetVal = oTools.ExecuteSQL(oTools.Native, (string[])oArLstSQL.ToArray(typeof(string)), ref saResults, ref sErr);
                if (iRetVal != 1)
                    throw new Exception(sErr);
                return 0;
            }
            catch (ApplicationException appEx)
            {
                // This catch must come before the Exception one, because ApplicationException
                // derives from Exception.
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception exc)
            {
                Console.Error.WriteLine(exc.Message);
                // The empty catch keeps logging from ending Main, and it also covers oTools still
                // being null when the settings could not be read.
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "Main", "Program", "WrenchDrive"); }
                catch { }
            }
            return 1;
        }
        #endregion
    }
}
