using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WrenchDrive.Tests
{
    /// <summary>
    /// Test helper: answers what a job opens while it runs, as a user would. Every message box is
    /// recorded and answered by fnAnswer (Yes / OK when none); every other form shown meanwhile is handed to onForm.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Reads a message box's text through a nonpublic nested type and field; if either is
        /// absent, this initializer throws and every Run fails.
        /// </summary>
        static readonly FieldInfo oMessageField = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)
            .GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);

        public static List<string> Run(Action action, Action<Form> onForm = null, Func<string, DialogResult> fnAnswer = null)
        {
            List<string> lstMessages = new List<string>();
            HashSet<Form> oSeen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            // Ticks on the UI thread, only while the action pumps messages, as a modal loop or
            // DoEvents does.
            Timer oTimer = new Timer { Interval = 100 };
            oTimer.Tick += (s, e) =>
            {
                foreach (Form oForm in Application.OpenForms.Cast<Form>().ToList())
                {
                    // A form not yet visible is skipped before Add, so it stays unseen and a later
                    // tick takes it once shown.
                    if (!oForm.Visible || !oSeen.Add(oForm)) continue;
                    if (oForm.GetType() == oMessageField.DeclaringType)
                    {
                        string sText = (string)oMessageField.GetValue(oForm);
                        lstMessages.Add(sText);
                        oForm.DialogResult = fnAnswer == null ? DialogResult.Yes : fnAnswer(sText);
                    }
                    else if (onForm != null)
                        onForm(oForm);
                }
            };
            oTimer.Start();
            try { action(); }
            finally { oTimer.Stop(); oTimer.Dispose(); }
            return lstMessages;
        }
    }
}
