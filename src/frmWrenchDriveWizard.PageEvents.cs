/*
 * Event handlers of the Wrench Drive wizard form. They move genealogies and custom properties
 * between paired "available" and "selected" grids, commit wizard pages into form fields, pick LOV
 * values and static paths, and reorder logic rows with the mouse wheel or arrow keys.
 * iFolderConfigMeth is stored when the folder configuration page commits. The custom property
 * handlers and WPSelectCP_PageCommit read it later, so that page has to be committed first. Every
 * handler follows one convention for helper codes: below zero throws an Exception that is only
 * written to ErrorLog, and zero throws an ApplicationException whose message is shown in a box.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using Shared;

namespace WrenchDrive
{
    public partial class frmWrenchDriveWizard : Form
    {
        #region Custom Properties Tab Buttons Handling
        /// <summary>
        /// Moves the chosen custom property from grdCP to grdSelCP. Under the by-logic folder
        /// method, the field is first checked with CheckCCLovForSpecialChars, and a field that
        /// fails the check does not move.
        /// </summary>
        private void btnSelectCustomProp_Click(object sender, EventArgs e)
        {
            string sMsg = string.Empty;
            int iRet = -1;
            string sFieldName = string.Empty;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // The check runs only when iFolderConfigMeth, as WPFolderConfiguration_PageCommit
                // stored it, is the by-logic method. Under any other value the move goes ahead
                // unchecked.
                if (iFolderConfigMeth == (int)Value.DefineByLogic)
                {
                    // Only the first selected row counts. With no selection sFieldName stays
                    // empty, and the else branch throws a plain Exception, which is logged and
                    // never shown to the user.
                    if (gvCP.GetSelectedRows().Length > 0)
                        sFieldName = (gvCP.GetDataRow(gvCP.GetSelectedRows()[0]))["FIELD_NAME"].ToString();
                    if (sFieldName.Trim().Length > 0)
                    {
                        iRet = CheckCCLovForSpecialChars(sFieldName, ref sMsg);

                        // Below zero is a failure that is logged. Zero is a refusal whose message
                        // is shown, and the move below does not happen.
                        if (iRet < 0) throw new Exception(sMsg);
                        else if (iRet == 0) throw new ApplicationException(sMsg);
                    }
                    else
                        throw new Exception("Field Name not available.");
                }

                // The move uses the same codes. Both failure codes throw before bValueChanged is
                // set, so the flag marks only moves that returned a positive code.
                iRet = MoveEntry(grdCP, grdSelCP, ref sMsg);
                if (iRet < 0) throw new Exception(sMsg);
                if (iRet == 0) throw new ApplicationException(sMsg);

                bValueChanged = true;
            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "btnSelectCustomProp_Click", this.Name, "WrenchDrive"); }
                catch { }
            }
            // The cursor is restored after either catch, because both catches swallow the
            // exception and control always reaches this line.
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Returns a property from grdSelCP to grdCP. Unlike selecting, no value check runs on this
        /// path under either folder method.
        /// </summary>
        private void btnDeselectCustomProp_Click(object sender, EventArgs e)
        {
            string sMsg = string.Empty;
            int iRet = -1;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                iRet = MoveEntry(grdSelCP, grdCP, ref sMsg);
                if (iRet < 0) throw new Exception(sMsg);
                if (iRet == 0) throw new ApplicationException(sMsg);

                bValueChanged = true;
            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "btnDeselectCustomProp_Click", this.Name, "WrenchDrive"); }
                catch { }
            }
            Cursor.Current = Cursors.Default;
        }
        #endregion

        #region Select Document Generations Page Buttons Handling
        /// <summary>
        /// Moves a genealogy back from grdSelGenealogy to grdGenealogy, resets the custom
        /// properties tab and recomputes whether the page may go on.
        /// </summary>
        private void btnRemoveGen_Click(object sender, EventArgs e)
        {
            string sMsg = string.Empty;
            int iRet = -1;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                iRet = MoveEntry(grdSelGenealogy, grdGenealogy, ref sMsg);
                if (iRet < 0) throw new Exception(sMsg);
                if (iRet == 0) throw new ApplicationException(sMsg);

                // ResetCustomPropertiesTab follows every change to the selected genealogies, from
                // both buttons and both double-clicks, and it is reached only when the move
                // succeeded.
                iRet = ResetCustomPropertiesTab(ref sMsg);
                if (iRet < 0) throw new Exception(sMsg);
                if (iRet == 0) throw new ApplicationException(sMsg);

                // Next is allowed only while the selected grid has rows. For example, removing the
                // last selected genealogy leaves RowCount 0 and disables Next.
                if (grdSelGenealogy.FocusedView.RowCount > 0)
                    WPSelectDocGen.AllowNext = true;
                else
                    WPSelectDocGen.AllowNext = false;

                bValueChanged = true;
            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "btnRemoveGen_Click", this.Name, "WrenchDrive"); }
                catch { }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Adds a genealogy to the selection. Its documents are first checked with
        /// CheckGenealogyDocsForSpecialCharacters, called with GENO_KEY as text, and a refused
        /// genealogy stays in grdGenealogy.
        /// </summary>
        private void btnSelectGen_Click(object sender, EventArgs e)
        {
            string sMsg = string.Empty;
            string sGenoKey = string.Empty;
            int iRet = -1;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (gvGenealogy.GetSelectedRows().Length > 0)
                    sGenoKey = (gvGenealogy.GetDataRow(gvGenealogy.GetSelectedRows()[0]))["GENO_KEY"].ToString();
                // A missing selection or an empty GENO_KEY throws a plain Exception, so it is
                // logged, not shown, and nothing moves.
                if (sGenoKey.Trim().Length > 0)
                {
                    iRet = CheckGenealogyDocsForSpecialCharacters(sGenoKey, ref sMsg);

                    if (iRet < 0) throw new Exception(sMsg);
                    else if (iRet == 0) throw new ApplicationException(sMsg);
                }
                else
                    throw new Exception("Geno Key not available.");

                // After the check passes, the move, the tab reset and the Next rule run in the
                // same order as when removing.
                iRet = MoveEntry(grdGenealogy, grdSelGenealogy, ref sMsg);
                if (iRet < 0) throw new Exception(sMsg);
                if (iRet == 0) throw new ApplicationException(sMsg);

                iRet = ResetCustomPropertiesTab(ref sMsg);
                if (iRet < 0) throw new Exception(sMsg);
                if (iRet == 0) throw new ApplicationException(sMsg);

                if (grdSelGenealogy.FocusedView.RowCount > 0)
                    WPSelectDocGen.AllowNext = true;
                else
                    WPSelectDocGen.AllowNext = false;

                bValueChanged = true;
            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "btnSelectGen_Click", this.Name, "WrenchDrive"); }
                catch { }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Next on the folder configuration page is allowed for the LOV and logic methods and
        /// refused for any other value. A null or non-integer SelectedValue makes the cast throw,
        /// which is logged and leaves AllowNext as it was.
        /// </summary>
        private void cbConfigMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if ((int)cbConfigMethod.SelectedValue == (int)Value.DefineByLOV)
                    WPFolderConfiguration.AllowNext = true;
                else if ((int)cbConfigMethod.SelectedValue == (int)Value.DefineByLogic)
                    WPFolderConfiguration.AllowNext = true;
                else
                    WPFolderConfiguration.AllowNext = false;
            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "cbConfigMethod_SelectedIndexChanged", this.Name, "WrenchDrive"); }
                catch { }
            }
        }

        /// <summary>
        /// Stores the chosen folder method and shows the pages that belong to it. By logic shows
        /// WPDefineLogic and hides the LOV and static path pages, and by LOV does the reverse.
        /// </summary>
        private void WPFolderConfiguration_PageCommit(object sender, EventArgs e)
        {
            int iRet = -1;
            string sMsg = string.Empty;

            try
            {
                // This is the shared state that the custom property select handlers and
                // WPSelectCP_PageCommit read on later pages.
                iFolderConfigMeth = (int)cbConfigMethod.SelectedValue;

                if (iFolderConfigMeth == (int)Value.DefineByLogic)
                {
                    WPLOVValues.Visible = false;
                    WPDefineStaticPath.Visible = false;
                    WPDefineLogic.Visible = true;
                }
                else if (iFolderConfigMeth == (int)Value.DefineByLOV)
                {
                    WPLOVValues.Visible = true;
                    WPDefineStaticPath.Visible = true;
                    WPDefineLogic.Visible = false;
                }

                // The page visibility is set before this call. A failure of UpdatePathCreationType
                // therefore leaves the new visibility in place and only reports the error.
                iRet = UpdatePathCreationType(Transaction.Start, ref sMsg);
                if (iRet < 0) throw new Exception(sMsg);
                if (iRet == 0) throw new ApplicationException(sMsg);
            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "WPFolderConfiguration_PageCommit", this.Name, "WrenchDrive"); }
                catch { }
            }
        }

        /// <summary>
        /// Snapshots both genealogy grids into oDsGenealogy and builds sSelGenealogy, the
        /// comma-separated GENO_KEY list of the selected rows.
        /// </summary>
        private void WPSelectDocGen_PageCommit(object sender, EventArgs e)
        {
            DataTable dtGenSource = new DataTable();
            DataTable dtGenDestination = new DataTable();

            // Cleared before the try, so a failure below leaves an empty list rather than the one
            // from an earlier commit.
            sSelGenealogy = string.Empty;

            try
            {
                // ToTable takes the rows the DataView exposes, with its sort and filter. Because
                // the DataSet holds copies, later edits in the grids do not change it.
                dtGenSource = (gvGenealogy.DataSource as DataView).ToTable().Copy();
                dtGenDestination = (gvSelGenealogy.DataSource as DataView).ToTable().Copy();

                // A new DataSet is built on each commit. Tables[0] holds the available genealogies
                // and Tables[1] the selected ones.
                oDsGenealogy = new DataSet();
                oDsGenealogy.Tables.Add(dtGenSource);
                oDsGenealogy.Tables.Add(dtGenDestination);

                // Field<Int32> needs GENO_KEY typed as int. Keys 12, 40 and 7 give "12,40,7", and
                // no selected rows give an empty string.
                sSelGenealogy = string.Join(",",
                                dtGenDestination.AsEnumerable()
                                .Select(Row => Row.Field<Int32>("GENO_KEY")).ToArray());
            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "WPSelectDocGen_PageCommit", this.Name, "WrenchDrive"); }
                catch { }
            }
        }

        /// <summary>
        /// Snapshots both custom property grids into oDsCP, builds sSelCP as a list of quoted SQL
        /// string literals, and decides whether the LOV page is shown.
        /// </summary>
        private void WPSelectCP_PageCommit(object sender, EventArgs e)
        {
            DataTable dtCPSource = new DataTable();
            DataTable dtCPDestination = new DataTable();
            try
            {
                dtCPSource = (gvCP.DataSource as DataView).ToTable().Copy();
                dtCPDestination = (gvSelCP.DataSource as DataView).ToTable().Copy();

                oDsCP = new DataSet();
                oDsCP.Tables.Add(dtCPSource);
                oDsCP.Tables.Add(dtCPDestination);

                // Fields A and B join to A','B, and the next line wraps that into 'A','B'. With no
                // selected rows the result is '' (two quotes).
                sSelCP = string.Join("','",
                            dtCPDestination.AsEnumerable()
                            .Select(Row => Row.Field<string>("FIELD_NAME")).ToArray());
                sSelCP = "'" + sSelCP + "'";

                // With no selected properties the LOV page is hidden. With some, it is shown only
                // under the LOV method, and under the logic method it keeps the visibility
                // WPFolderConfiguration_PageCommit gave it.
                if (dtCPDestination.Rows.Count == 0)
                    WPLOVValues.Visible = false;
                else if (iFolderConfigMeth == (int)Value.DefineByLOV)
                    WPLOVValues.Visible = true;
            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "WPSelectCP_PageCommit", this.Name, "WrenchDrive"); }
                catch { }
            }
        }
        #endregion

        private void WPLOVValues_PageCommit(object sender, EventArgs e)
        {
            try
            {

            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "WPLOVValues_PageCommit", this.Name, "WrenchDrive"); }
                catch { }
            }
        }
                
        private void WPDefineStaticPath_PageCommit(object sender, EventArgs e)
        {
            try
            {

            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "WPDefineStaticPath_PageCommit", this.Name, "WrenchDrive"); }
                catch { }
            }
        }

        private void WPDefineLogic_PageCommit(object sender, EventArgs e)
        {
            try
            {

            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "WPDefineLogic_PageCommit", this.Name, "WrenchDrive"); }
                catch { }
            }
        }

        #region CP Tab Buttons Click
        /// <summary>
        /// Opens frmSelectLOV for the selected custom property row with its CHAR_ID, current LOV
        /// and selected genealogy keys. If the chosen values clash with the documents of some
        /// genealogies, those genealogies are sent back to the available grid. Otherwise the values
        /// are written into the row and the LOV list is refreshed.
        /// </summary>
        private void rpiBtnLOV_Click(object sender, EventArgs e)
        {
            DataRow oSelRow = null;
            int iChar_Id = -1;
            int iRet = -1;
            string sLOV = string.Empty;
            frmSelectLOV frmLOV = null;
            string sMsg = string.Empty;
            string sSelectedGenoKeys = string.Empty;

            try
            {
                if (gvCPLOV.GetSelectedRows().Length > 0)
                {
                    oSelRow = gvCPLOV.GetDataRow(gvCPLOV.GetSelectedRows()[0]);
                    // sSelectedGenoKeys is passed by ref both here and to the later check, which
                    // can rewrite it.
                    GetCommaSeperatedGenoKeys(ref sSelectedGenoKeys, ref sMsg);
                    // When CHAR_ID is not a number, TryParse sets iChar_Id to 0 and the dialog
                    // opens with 0.
                    Int32.TryParse(oSelRow["CHAR_ID"].ToString().Trim(), out iChar_Id);
                    sLOV = oSelRow["LOV"].ToString().Trim();

                    frmLOV = new frmSelectLOV(ref oTools);
                    frmLOV.StartPosition = FormStartPosition.CenterScreen;
                    frmLOV.SelectedLOV = sLOV;
                    frmLOV.Char_id = iChar_Id;
                    frmLOV.SelectedGenoKeys = sSelectedGenoKeys;
                    frmLOV.ShowDialog();

                    // LOVs is read before Dispose. A null or table-less DataSet skips the whole
                    // update, leaving the row's LOV unchanged.
                    DataSet oDsLOV = frmLOV.LOVs;
                    frmLOV.Dispose();
                    if (oDsLOV != null && oDsLOV.Tables.Count > 0)
                    {
                        String sLOVValues = String.Empty;
                        // Empty values are dropped before joining. For example, "A", "" and "B"
                        // give "A,B".
                        sLOVValues = String.Join(",",
                            oDsLOV.Tables[0].AsEnumerable()
                            .Select(r => r.Field<String>("LOV_VALUE"))
                            .Where(r => r.Length > 0).ToArray());

                        // Below zero is logged. Zero means some selected genealogies conflict with
                        // the values, and the code then treats sSelectedGenoKeys as the
                        // comma-separated keys of those genealogies.
                        iRet = CheckGenealogyDocsForSpecialCharacters(ref sSelectedGenoKeys, sLOVValues, ref sMsg);
                        if (iRet < 0)
                            throw new Exception(sMsg);

                        if (iRet == 0)
                        {
                            string[] saGenoKeys = sSelectedGenoKeys.Split(',');
                            int iGenoRowHandle = -1;
                            // The wizard switches to the document generations page before the
                            // conflicting rows are moved.
                            wcWrenchDrive.SelectedPage = WPSelectDocGen;
                            for (int i = 0; i < saGenoKeys.Length; i++)
                            {
                                // A key that is not found in the selected grid returns
                                // int.MinValue and is skipped. Each found row is focused before
                                // MoveEntry moves it from the selected to the available grid.
                                iGenoRowHandle = gvSelGenealogy.LocateByValue(0, gcGenoKey, saGenoKeys[i]);
                                if (iGenoRowHandle != Int32.MinValue)                                
                                {
                                    gvSelGenealogy.FocusedRowHandle = iGenoRowHandle;                                                                                                    
                                    MoveEntry(grdSelGenealogy, grdGenealogy, ref sMsg);
                                }
                            }                                                                                  
                            // The message is shown after the removals. The LOV row is left as it
                            // was and bValueChanged is not set.
                            throw new ApplicationException(sMsg);
                        }

                            // Both the data row and the active editor's text are set, so the open
                            // cell shows the new list before the edit ends.
                            oSelRow["LOV"] = sLOVValues;
                            gvCPLOV.ActiveEditor.Text = sLOVValues;

                            // RefreshLovList receives the CHAR_ID and the dialog's DataSet. Zero
                            // is shown and below zero is logged.
                            iRet = RefreshLovList(iChar_Id, oDsLOV, ref sMsg);

                            if (iRet == 0)
                                throw new ApplicationException(sMsg);
                            if (iRet < 0)
                                throw new Exception(sMsg);

                        // Set only when the values were accepted and the list refresh succeeded.
                        bValueChanged = true;
                    }
                }
                // Runs also when no row was selected or the dialog returned nothing.
                gvCPLOV.RefreshData();
            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "rpiBtnLOV_Click", this.Name, "WrenchDrive"); }
                catch { }
            }
        }
        #endregion

        #region Define Static Path
        /// <summary>
        /// Lets the user browse for the folder of the selected static path row. The folder must
        /// exist, is converted by ReplaceSharedPathWithDriveLetter, must pass ValidateRootPath and
        /// must not already be used (CheckSamePathExists) before it is written to the row.
        /// </summary>
        private void rpiPath_Click(object sender, EventArgs e)
        {
            DataRow oSelRow = null;
            // Created before the try, so an exception from the WrenchDrive constructor is not
            // handled by this method's catches.
            WrenchDrive oWrench = new WrenchDrive(ref oTools);
            string sMsg = string.Empty;
            int iRet = -1;
            int iGenoKey = -1;
            string sPath = string.Empty;
            string sFolder = string.Empty;

            try
            {
                if (gvStaticPath.GetSelectedRows().Length > 0)
                {
                    oSelRow = gvStaticPath.GetDataRow(gvStaticPath.GetSelectedRows()[0]);

                    // A row whose EDITABLE is "0" is refused before any dialog opens.
                    if (oSelRow["EDITABLE"].ToString().Trim().Equals("0"))
                        throw new ApplicationException("This path cannot be edited as document has already been added to this path.");

                    if (oSelRow["PATH"].ToString().Trim().Length > 0)
                    {
                        // A row that already has a path starts browsing there. Zero from the
                        // dialog is shown and below zero is logged.
                        iRet = oWrench.ShowFolderBrowseDialouge(oSelRow["PATH"].ToString().Trim(), "Select Root Path", ref sFolder, ref sMsg);
                        if (iRet == 0)
                            throw new ApplicationException(sMsg);
                        if(iRet < 0)
                            throw new Exception(sMsg);
                    }
                    else
                    {
                            // An empty row starts at the root path for oConfigType and iOrderId.
                            // The sRootPath field is overwritten with that value each time.
                            sRootPath = oWrench.GetRootPath(oConfigType, iOrderId);
                            iRet = oWrench.ShowFolderBrowseDialouge(sRootPath, "Select Root Path", ref sFolder, ref sMsg);
                            if (iRet == 0)
                                throw new ApplicationException(sMsg);
                            if (iRet < 0)
                                throw new Exception(sMsg);
                    }

                    // Directory.Exists is false for an empty or missing folder, so both cases end
                    // with the "select a folder" message.
                    if (Directory.Exists(sFolder))
                    {
                        sPath = sFolder;
                        string sSharedPath = string.Empty;
                        string sDriveLetter = string.Empty;
                        
                        // sPath is rewritten in place. The value that is validated and stored is
                        // the converted form, not necessarily sFolder as the dialog returned it.
                        oWrench.ReplaceSharedPathWithDriveLetter(ref sPath, ref sDriveLetter, ref sSharedPath, ref sMsg);
                        // ValidateRootPath checks the path against iOrderId. Only a positive code
                        // lets the path go on, and zero or below is raised in the else branch.
                        iRet = oWrench.ValidateRootPath(sPath, iOrderId, ref sMsg);
                        if (iRet > 0)
                        {
                            // GENO_KEY of the row, or 0 when it does not parse, is used for the
                            // duplicate check.
                            Int32.TryParse(oSelRow["GENO_KEY"].ToString().Trim(), out iGenoKey);

                            // A positive code stores the path in both the data row and the open
                            // editor. Zero is shown as a refusal and below zero is logged.
                            iRet = CheckSamePathExists(sPath, iGenoKey, ref sMsg);
                            if (iRet > 0)
                            {
                                oSelRow["PATH"] = sPath;
                                gvStaticPath.ActiveEditor.Text = sPath;
                            }
                            else
                            {
                                if (iRet == 0) throw new ApplicationException(sMsg);
                                throw new Exception(sMsg);
                             }
                        }
                        else
                        {
                            if (iRet == 0) throw new ApplicationException(sMsg);
                            throw new Exception(sMsg);
                        }
                    }
                    else
                        throw new ApplicationException("Please select a folder in the given root path.");
                }
            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "rpiPath_Click", this.Name, "WrenchDrive"); }
                catch { }
            }
        }
        #endregion

        #region Gridview operations
        /// <summary>
        /// Double-clicking an available genealogy runs the same check, move, tab reset and Next
        /// rule as btnSelectGen_Click.
        /// </summary>
        private void gvGenealogy_DoubleClick(object sender, EventArgs e)
        {
            string sMsg = string.Empty;
            string sGenoKey = string.Empty;
            int iRet = -1;

            try
            {
                if (gvGenealogy.GetSelectedRows().Length > 0)
                    sGenoKey = (gvGenealogy.GetDataRow(gvGenealogy.GetSelectedRows()[0]))["GENO_KEY"].ToString();
                if (sGenoKey.Trim().Length > 0)
                {
                    iRet = CheckGenealogyDocsForSpecialCharacters(sGenoKey, ref sMsg);

                    if (iRet < 0) throw new Exception(sMsg);
                    else if (iRet == 0) throw new ApplicationException(sMsg);
                }
                else
                    throw new Exception("Geno Key not available.");

                iRet = MoveEntry(grdGenealogy, grdSelGenealogy, ref sMsg);
                if (iRet < 0) throw new Exception(sMsg);
                if (iRet == 0) throw new ApplicationException(sMsg);

                iRet = ResetCustomPropertiesTab(ref sMsg);
                if (iRet < 0) throw new Exception(sMsg);
                if (iRet == 0) throw new ApplicationException(sMsg);

                if (grdSelGenealogy.FocusedView.RowCount > 0)
                    WPSelectDocGen.AllowNext = true;
                else
                    WPSelectDocGen.AllowNext = false;
            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "gvGenealogy_DoubleClick", this.Name, "WrenchDrive"); }
                catch { }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Double-clicking a selected genealogy moves it back, resets the tab and recomputes Next,
        /// as btnRemoveGen_Click does.
        /// </summary>
        private void gvSelGenealogy_DoubleClick(object sender, EventArgs e)
        {
            string sMsg = string.Empty;
            int iRet = -1;
            try
            {
                iRet = MoveEntry(grdSelGenealogy, grdGenealogy, ref sMsg);
                if (iRet < 0) throw new Exception(sMsg);
                if (iRet == 0) throw new ApplicationException(sMsg);

                iRet = ResetCustomPropertiesTab(ref sMsg);
                if (iRet < 0) throw new Exception(sMsg);
                if (iRet == 0) throw new ApplicationException(sMsg);

                if (grdSelGenealogy.FocusedView.RowCount > 0)
                    WPSelectDocGen.AllowNext = true;
                else
                    WPSelectDocGen.AllowNext = false;
            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "gvSelGenealogy_DoubleClick", this.Name, "WrenchDrive"); }
                catch { }
            }
        }

        /// <summary>
        /// Double-clicking an available property runs the same by-logic check and move as
        /// btnSelectCustomProp_Click.
        /// </summary>
        private void gvCP_DoubleClick(object sender, EventArgs e)
        {
            string sMsg = string.Empty;
            int iRet = -1;
            string sFieldName = string.Empty;

            try
            {
                if (iFolderConfigMeth == (int)Value.DefineByLogic)
                {
                    if (gvCP.GetSelectedRows().Length > 0)
                        sFieldName = (gvCP.GetDataRow(gvCP.GetSelectedRows()[0]))["FIELD_NAME"].ToString();
                    if (sFieldName.Trim().Length > 0)
                    {
                        iRet = CheckCCLovForSpecialChars(sFieldName, ref sMsg);

                        if (iRet < 0) throw new Exception(sMsg);
                        else if (iRet == 0) throw new ApplicationException(sMsg);
                    }
                    else
                        throw new Exception("Field Name not available.");
                }

                iRet = MoveEntry(grdCP, grdSelCP, ref sMsg);
                if (iRet < 0) throw new Exception(sMsg);
                if (iRet == 0) throw new ApplicationException(sMsg);

                bValueChanged = true;
            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "gvCP_DoubleClick", this.Name, "WrenchDrive"); }
                catch { }
            }
        }

        /// <summary>
        /// Double-clicking a selected property returns it to grdCP without any check, as
        /// btnDeselectCustomProp_Click does.
        /// </summary>
        private void gvSelCP_DoubleClick(object sender, EventArgs e)
        {
            string sMsg = string.Empty;
            int iRet = -1;

            try
            {
                iRet = MoveEntry(grdSelCP, grdCP, ref sMsg);
                if (iRet < 0) throw new Exception(sMsg);
                if (iRet == 0) throw new ApplicationException(sMsg);

                bValueChanged = true;
            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "gvSelCP_DoubleClick", this.Name, "WrenchDrive"); }
                catch { }
            }
        }
        #endregion

        #region Logic Data Grid operations
        /// <summary>
        /// Paints rows whose SELECTED is "1" in BurlyWood. That colour is the only mark of the row
        /// that the wheel and arrow keys move.
        /// </summary>
        private void gvLogic_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            try
            {
                // The code treats handle int.MinValue as a row with no data row behind it, so it
                // is skipped before GetDataRow.
                if (e.RowHandle == int.MinValue)
                    return;

                if (gvLogic.GetDataRow(e.RowHandle)["SELECTED"].ToString().Trim().Equals("1"))
                    e.Appearance.BackColor = System.Drawing.Color.BurlyWood;
            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "gvLogic_RowStyle", this.Name, "WrenchDrive"); }
                catch { }
            }
        }

        /// <summary>
        /// Marks the first selected row with SELECTED = 1 and then unselects it in the grid, so the
        /// row shows the marking colour instead of the selection colour. Earlier marks are not
        /// cleared here.
        /// </summary>
        private void gvLogic_DoubleClick(object sender, EventArgs e)
        {
            DataRow oSelRow = null;

            try
            {
                if (gvLogic.GetSelectedRows().Length > 0)
                {
                    oSelRow = gvLogic.GetDataRow(gvLogic.GetSelectedRows()[0]);
                    oSelRow["SELECTED"] = 1;
                    gvLogic.UnselectRow(gvLogic.GetSelectedRows()[0]);
                }
            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "gvLogic_DoubleClick", this.Name, "WrenchDrive"); }
                catch { }
            }
        }

        /// <summary>
        /// Moves the marked logic row with the mouse wheel. A positive Delta moves it up, and any
        /// other Delta, zero included, moves it down.
        /// </summary>
        private void gvLogic_MouseWheel(object sender, MouseEventArgs e)
        {
            string sMsg = string.Empty;
            int iRow = -1;
            int iRet = -1;

            try
            {
                // The search starts at row handle 0 and finds the first row whose gcSelected value
                // is 1. With several marked rows, only that first one moves.
                iRow = gvLogic.LocateByValue(0, gcSelected, 1);

                if (iRow == int.MinValue)
                    return;

                // MoveRow follows the same codes: zero is shown and below zero is logged.
                if(e.Delta > 0)
                    iRet = MoveRow(iRow, MovementDirection.Up, ref sMsg);
                else
                    iRet = MoveRow(iRow, MovementDirection.Down, ref sMsg);
                if (iRet == 0)
                    throw new ApplicationException(sMsg);
                if (iRet < 0)
                    throw new Exception(sMsg);
            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "gvLogic_MouseWheel", this.Name, "WrenchDrive"); }
                catch { }
            }
        }

        private void gvLogic_KeyDown(object sender, KeyEventArgs e)
        {
                //Detach the event as moveup and movedown will raise the focus changed before the row position is changed.
                //Attach it back on key up from Up/Down keys.
                try
                {
                    // Only Up and Down detach the handler. Removing a handler that is not attached
                    // does nothing.
                    if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                        gvLogic.FocusedRowChanged -= gvLogic_FocusedRowChanged;
                }
                catch
                {
                }
        }

        /// <summary>
        /// Moves the marked row one step on Up or Down. iRet starts at 1, so any other key passes
        /// both checks without a move.
        /// </summary>
        private void gvLogic_KeyUp(object sender, KeyEventArgs e)
        {
            string sMsg = string.Empty;
            int iRow = -1;
            int iRet = 1;

            try
            {
                // When no row is marked the method returns early, but the finally block still
                // runs.
                iRow = gvLogic.LocateByValue(0, gcSelected, 1);

                if (iRow == int.MinValue)
                    return;

                if (e.KeyCode == Keys.Up)
                    iRet = MoveRow(iRow, MovementDirection.Up, ref sMsg);
                else if (e.KeyCode == Keys.Down)
                    iRet = MoveRow(iRow, MovementDirection.Down, ref sMsg);
                if (iRet == 0)
                    throw new ApplicationException(sMsg);
                if (iRet < 0)
                    throw new Exception(sMsg);
            }
            catch (ApplicationException appEx)
            {
                MessageBox.Show(appEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try { oTools.ErrorLog(exc.ToString(), exc.Message, "gvLogic_KeyDown", this.Name, "WrenchDrive"); }
                catch { }
            }
            finally
            {
                // Runs after success, after an error and after the early return, so the handler
                // detached in gvLogic_KeyDown is attached again on every Up or Down release.
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                    gvLogic.FocusedRowChanged += gvLogic_FocusedRowChanged;
            }
        }
        #endregion
    }
}
