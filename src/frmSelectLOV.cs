/*
 * Shows every list-of-values entry for one custom characteristic in a checkbox grid and lets the
 * user choose some of them. Before showing the form, the caller sets Char_id, SelectedLOV and
 * SelectedGenoKeys. On load, LoadLOVs queries the values, marks the ones already chosen with
 * SELECTED = 1, and binds them to the grid. A row checkbox changes one row, while clicking the
 * checkbox column header changes every row. Select copies the checked rows into LOVs and closes
 * the form. The private helpers return 1 for success, 0 for a message meant for the user, and -1
 * for an unexpected error.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using System.Drawing;

using Shared;

namespace WrenchDrive
{
    public partial class frmSelectLOV : Form
    {
        #region --- Private/Protected Members ---

        /// <summary>
        /// Set only by the ref constructor. Every handler uses it without a null check, so the form
        /// must be built with a Tools instance.
        /// </summary>
        private Tools oTools = null;
        /// <summary>
        /// -1 until the caller sets Char_id. It is placed directly into both WHERE clauses of the
        /// query.
        /// </summary>
        private int iCharId = -1;
        /// <summary>
        /// State of the header checkbox. It starts false no matter what LoadLOVs marked, so the
        /// first header click sets every row to 1.
        /// </summary>
        bool bQSelectAll = false;
        /// <summary>
        /// Holds the query result; table 0 is the grid's data source. Its SELECTED column holds 1
        /// or 0, matching the check editor's ValueChecked and ValueUnchecked.
        /// </summary>
        DataSet oDsLovsAll = new DataSet();
        /// <summary>
        /// Replaced by SelectLOVs each time it runs, so LOVs only reflects the most recent Select
        /// attempt.
        /// </summary>
        DataSet oDsLovSelected = new DataSet();
        /// <summary>
        /// Comma-separated values that should start out checked, for example "Red,Blue". The value
        /// is kept exactly as given; LoadLOVs does the SQL quoting.
        /// </summary>
        string sLovs = string.Empty;
        /// <summary>
        /// Inserted into the OBJ_TYPE_ID IN (...) clause exactly as written, so it must already be
        /// a valid comma-separated list.
        /// </summary>
        string sGenoKeys = string.Empty;

        #endregion --- Private/Protected Members ---

        #region --- Accessors ---

        public int Char_id
        {
            set
            {
                iCharId = value;
            }
            get
            {
                return iCharId;
            }
        }

        /// <summary>
        /// Empty until Select succeeds. It then holds a copy of the result schema that contains
        /// only the checked rows.
        /// </summary>
        public DataSet LOVs
        {
            get
            {
                return oDsLovSelected;
            }
        }

        public string SelectedLOV
        {
            get
            {
                return sLovs;
            }
            set
            {
                sLovs = value;
            }
        }

        public string SelectedGenoKeys
        {
            get
            {
                return sGenoKeys;
            }
            set
            {
                sGenoKeys = value;
            }
        }

        #endregion --- Accessors ---

        #region --- Constructor ---

        public frmSelectLOV()
        {
            InitializeComponent();
        }

        public frmSelectLOV(ref Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
        }

        #endregion --- Constructor

        #region --- Form Event ---

        /// <summary>
        /// Loads the data before the grid gets a data source. If LoadLOVs fails, the grid stays
        /// unbound and only a message is shown.
        /// </summary>
        private void frmSelectLOV_Load(object sender, EventArgs e)
        {
            int iRetVal = -1;
            string sErr = string.Empty;
            try
            {
                iRetVal = LoadLOVs(ref sErr);

                // A return of 0 means an expected situation, such as finding no LOVs. That message
                // is shown without logging.
                if (iRetVal == 0)
                    throw new ApplicationException(sErr);
                // A negative return means an unexpected failure. It is rethrown so the second
                // catch can both show it and log it.
                if (iRetVal < 0)
                    throw new Exception(sErr);

                // Binds to the DefaultView so that the view's auto filter row works on table 0.
                grdLOVSelect.DataSource = oDsLovsAll.Tables[0].DefaultView;

            }
            catch (ApplicationException exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Logging is best effort; a failure while logging is swallowed so the message box
                // remains the only visible result.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmSelectLOV_Load", this.Name, "WrenchDrive");
                }
                catch
                { }
            }


        }

        /// <summary>
        /// The form closes only when SelectLOVs returns 1. If nothing is checked, the user sees a
        /// message and the form stays open.
        /// </summary>
        private void tslSelect_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            string sErr = string.Empty;
            try
            {
                iRetVal = SelectLOVs(ref sErr);

                if (iRetVal == 0)
                    throw new ApplicationException(sErr);
                if (iRetVal < 0)
                    throw new Exception(sErr);

                this.Close();
            }
            catch (ApplicationException exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmSelectLOV_Load", this.Name, "WrenchDrive");
                }
                catch
                { }
            }
        }

        private void tslClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (ApplicationException exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmSelectLOV_Load", this.Name, "WrenchDrive");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Replaces the default header drawing for the checkbox column only. The header background
        /// is painted without its inner elements, such as caption and sort glyph, and a checkbox
        /// showing bQSelectAll is drawn on top.
        /// </summary>
        private void gvLOVSelect_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
            try
            {
                if (e.Column == gcCheckBox)
                {
                    e.Info.InnerElements.Clear();
                    e.Painter.DrawObject(e.Info);
                    DrawCheckBox(e, bQSelectAll, " ", DevExpress.Utils.HorzAlignment.Center);
                    // Marks the header as handled so the grid does not paint it a second time over
                    // the checkbox.
                    e.Handled = true;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// MouseUp fires for the whole view, so a hit test finds out whether the pointer was
        /// released over the checkbox column header.
        /// </summary>
        void gvLOVSelect_MouseUp(object sender, MouseEventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo;
                // Control.MousePosition is in screen coordinates and must be converted to grid
                // client coordinates before CalcHitInfo.
                System.Drawing.Point p = gvLOVSelect.GridControl.PointToClient(Control.MousePosition);
                hitInfo = gvLOVSelect.CalcHitInfo(p);
                if (hitInfo.InColumn && hitInfo.Column == gcCheckBox)
                {
                    // Flips the header state, then writes the new value to every row. The header
                    // repaints with the new bQSelectAll value.
                    bQSelectAll = !bQSelectAll;
                    ChkStateDocuments(bQSelectAll, ref sErr);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Toggles the focused row's SELECTED value in the data row directly, by comparing the
        /// string form of the stored int.
        /// </summary>
        private void rpiChkEdit_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            try
            {
                if (gvLOVSelect.FocusedRowHandle == DevExpress.XtraGrid.GridControl.InvalidRowHandle)
                    return;

                // Makes sure the focused handle is below the row count of table 0 before the row
                // is read.
                if (gvLOVSelect.FocusedRowHandle < oDsLovsAll.Tables[0].Rows.Count)
                {
                    DataRow drFocused = gvLOVSelect.GetDataRow(gvLOVSelect.FocusedRowHandle);
                    if (drFocused["SELECTED"].ToString() == "0")
                    {
                        // Checking is allowed only when the trimmed value is non-empty and
                        // FindIllegalCharacters returns more than 0. Otherwise the
                        // ApplicationException message is shown and the row stays unchecked.
                        // Unchecking has no conditions.
                        if (drFocused["LOV_VALUE"].ToString().Trim().Length > 0 && oTools.FindIllegalCharacters(drFocused["LOV_VALUE"].ToString().Trim(), ref sErr) > 0)
                            drFocused["SELECTED"] = 1;
                        else
                            throw new ApplicationException("This LOV value cannot be selected since it contains special characters.");
                    }
                    else if (drFocused["SELECTED"].ToString() == "1")
                        drFocused["SELECTED"] = 0;

                    // Commits the edit so the row's state stays Unchanged after each toggle.
                    oDsLovsAll.AcceptChanges();
                }
            }
            catch (ApplicationException exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "frmSelectLOV_Load", this.Name, "WrenchDrive");
                }
                catch
                { }
            }
        }

        #endregion --- Form Event ---

        #region --- Private Functions ---

        /// <summary>
        /// Builds a throwaway RepositoryItemCheckEdit on every header paint and uses its view info
        /// and painter to draw a checkbox inside the header bounds. The GraphicsCache is disposed
        /// after drawing. Any exception is swallowed so that header painting can never break the
        /// grid.
        /// </summary>
        void DrawCheckBox(ColumnHeaderCustomDrawEventArgs e, bool Checked, string sColumnName, DevExpress.Utils.HorzAlignment oHA)
        {
            try
            {
                edit = new RepositoryItemCheckEdit();
                edit.Caption = sColumnName;
                edit.GlyphAlignment = oHA;
                DevExpress.XtraEditors.ViewInfo.CheckEditViewInfo info = edit.CreateViewInfo() as DevExpress.XtraEditors.ViewInfo.CheckEditViewInfo;
                DevExpress.XtraEditors.Drawing.CheckEditPainter painter = edit.CreatePainter() as DevExpress.XtraEditors.Drawing.CheckEditPainter;

                info.EditValue = Checked;
                info.Bounds = e.Bounds;
                info.Appearance = e.Appearance;
                // The view info has to be calculated against the target Graphics after the bounds
                // and appearance are set, or the glyph position is not known.
                info.CalcViewInfo(e.Graphics);
                DevExpress.XtraEditors.Drawing.ControlGraphicsInfoArgs args = new DevExpress.XtraEditors.Drawing.ControlGraphicsInfoArgs(info, new DevExpress.Utils.Drawing.GraphicsCache(e.Graphics), e.Bounds);
                painter.Draw(args);
                args.Cache.Dispose();
            }

            catch { }
        }

        /// <summary>
        /// Writes 1 or 0 to SELECTED in every row of table 0. It returns 1 only when there was at
        /// least one row to update. A missing or empty table leaves -1 without setting an error
        /// message.
        /// </summary>
        int ChkStateDocuments(bool bSelect, ref string sErr)
        {
            int iRetVal = -1;
            try
            {
                int iFlag = 0;
                if (bSelect)
                    iFlag = 1;
                if (oDsLovsAll != null)
                {
                    if (oDsLovsAll.Tables.Count > 0)
                    {
                        if (oDsLovsAll.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < oDsLovsAll.Tables[0].Rows.Count; i++)
                            {
                                oDsLovsAll.Tables[0].Rows[i]["SELECTED"] = iFlag;
                            }
                            oDsLovsAll.AcceptChanges();
                            // Pushes any pending in-place editor value so the open editor agrees
                            // with the rows just written.
                            gvLOVSelect.PostEditor();
                            iRetVal = 1;
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                iRetVal = -1;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ChkStateDocuments ", this.Name, " Documents");
                }
                catch
                { }
            }
            finally
            {
            }
            return iRetVal;
        }

        /// <summary>
        /// Builds a single UNION query. The first half returns values that appear in sLovs with
        /// SELECTED = 1; the second half returns all other values with SELECTED = 0. Both halves
        /// use the same joins and filters, so each value falls in exactly one half, and the final
        /// ORDER BY sorts the combined list.
        /// </summary>
        int LoadLOVs(ref string sErr)
        {
            int iRetVal = -1;

            string[] sCmd = new String[1];
            StringBuilder strSQLCommand = new StringBuilder();

            try
            {
                strSQLCommand.Append("*,SELECT LOV_ID,CLM.CLASS_ID,CUSTOM_CHAR_MSTR.CHAR_ID, DATA_TYPE, ");
                strSQLCommand.Append(" FIELD_SIZE,DECIMAL_SIZE,LOV_VALUE, LOV_DESCRIPTION, ");

                strSQLCommand.Append(" 1 AS SELECTED,0 AS LOGIC  ");

                strSQLCommand.Append(" FROM CUSTOM_LOV_MSTR CLM ");
                strSQLCommand.Append(" INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID=CLM.CHAR_ID   ");
                strSQLCommand.Append(" INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CHAR_ID = CLM.CHAR_ID AND CCCM.CLASS_ID = CLM.CLASS_ID ");
                strSQLCommand.Append(" INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK COCL ON COCL.CLASS_ID = CCCM.CLASS_ID  ");
                strSQLCommand.Append(" INNER JOIN CUSTOM_CLASS_MSTR CCLM ON CCCM.CLASS_ID = CCLM.CLASS_ID AND CCLM.INHERIT_ON_REVISE = 1 ");
                strSQLCommand.Append(" WHERE CUSTOM_CHAR_MSTR.CHAR_ID = " + iCharId);

                // Turns the comma list into SQL literals. Single quotes are doubled first, then
                // each comma becomes a quote-comma-quote separator. For example, "Red,O'Neil"
                // becomes ('Red','O''Neil'). Spaces after a comma are kept, so "Red, Blue" matches
                // ' Blue' and not 'Blue'.
                strSQLCommand.Append(" AND LOV_VALUE IN ('" + sLovs.Trim().Replace("'", "''").Replace(",", "','") + "') ");
                strSQLCommand.Append(" AND OBJ_TYPE_ID IN (" + sGenoKeys + ") ");


                strSQLCommand.Append(" UNION ");

                strSQLCommand.Append(" SELECT LOV_ID,CLM.CLASS_ID,CUSTOM_CHAR_MSTR.CHAR_ID, DATA_TYPE, ");
                strSQLCommand.Append(" FIELD_SIZE,DECIMAL_SIZE,LOV_VALUE, LOV_DESCRIPTION, ");
                strSQLCommand.Append(" 0 AS SELECTED,0 AS LOGIC  ");

                strSQLCommand.Append(" FROM CUSTOM_LOV_MSTR  CLM");
                strSQLCommand.Append(" INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID=CLM.CHAR_ID   ");
                strSQLCommand.Append(" INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CHAR_ID = CLM.CHAR_ID AND CCCM.CLASS_ID = CLM.CLASS_ID ");
                strSQLCommand.Append(" INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK COCL ON COCL.CLASS_ID = CCCM.CLASS_ID  ");
                strSQLCommand.Append(" INNER JOIN CUSTOM_CLASS_MSTR CCLM ON CCCM.CLASS_ID = CCLM.CLASS_ID AND CCLM.INHERIT_ON_REVISE = 1 ");
                strSQLCommand.Append(" WHERE CUSTOM_CHAR_MSTR.CHAR_ID = " + iCharId);

                // Uses the same literal list as the first half, but negated, so that previously
                // chosen values are not listed twice.
                strSQLCommand.Append(" AND LOV_VALUE NOT IN ('" + sLovs.Trim().Replace("'", "''").Replace(",", "','") + "') ");
                strSQLCommand.Append(" AND OBJ_TYPE_ID IN (" + sGenoKeys + ") ");

                strSQLCommand.Append(" ORDER BY LOV_VALUE ASC");

                sCmd[0] = strSQLCommand.ToString().Trim();

                iRetVal = oTools.GetData(oTools.Native, sCmd, ref oDsLovsAll, ref sErr);

                if (iRetVal < 0)
                    throw new Exception(sErr);
                // An empty result is reported as an ApplicationException, so the caller shows an
                // informational message and does not log it.
                if (oDsLovsAll == null || oDsLovsAll.Tables.Count < 1 || oDsLovsAll.Tables[0].Rows.Count < 1)
                    throw new ApplicationException("There are no LOVs for the selected custom property.");

                iRetVal = 1;

            }
            catch (ApplicationException exp)
            {
                iRetVal = 0;
                sErr = exp.Message;
                return iRetVal;
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                sErr = ex.Message;
                return iRetVal;
            }

            return iRetVal;
        }

        /// <summary>
        /// Runs the SELECTED = '1' filter on table 0. If no rows match, it returns 0 with a
        /// message. Otherwise it clones the schema and imports each matching row. It also returns 1
        /// when oDsLovsAll has no table or no rows, and in that case LOVs stays an empty DataSet.
        /// </summary>
        int SelectLOVs(ref string sErr)
        {

            int iRetVal = -1;
            // Reset before anything else, so a failed or empty selection never leaves rows from an
            // earlier call in LOVs.
            oDsLovSelected = new DataSet();
            DataRow[] dr = null;
            try
            {
                if (oDsLovsAll != null)
                {
                    if (oDsLovsAll.Tables.Count > 0)
                    {
                        if (oDsLovsAll.Tables[0].Rows.Count > 0)
                        {
                            if (oDsLovsAll.Tables[0].Select("SELECTED = '1'").Length > 0)
                                dr = oDsLovsAll.Tables[0].Select("SELECTED = '1'");
                            else
                                throw new ApplicationException("Please select atleast one LOV.");

                            // Clone copies the table structure without any rows. ImportRow then
                            // adds each selected row, keeping its values and row state.
                            oDsLovSelected = oDsLovsAll.Clone();
                            for (int i = 0; i < dr.Length; i++)
                            {
                                oDsLovSelected.Tables[0].ImportRow(dr[i]);
                            }
                        }
                    }
                }
                iRetVal = 1;
            }
            catch (ApplicationException exp)
            {
                iRetVal = 0;
                sErr = exp.Message;
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                sErr = ex.Message;
            }
            finally
            {
            }
            return iRetVal;
        }

        #endregion --- Private Functions ---
    }


}
