using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Nucleus_GateWay;
using Shared;

namespace WrenchDrive
{
    public partial class frmDefinePathLogic : Form
    {
        /// <summary>
        /// Keeps the shared tools object and the configuration type. The remaining inputs come
        /// through properties, and they must be set before the form is shown, because the Load
        /// handler reads them.
        /// </summary>
        public frmDefinePathLogic(ref Shared.Tools roTools,Shared.NucleusEnumerators.Nucleus_Objects roConfigType)
        {
            InitializeComponent();
            oTools = roTools;
            oConfigType = roConfigType;
        }

        #region "Private Variable(s)"
        /// <summary>
        /// Shared tools object, used for every query, for the error log and for the caption of
        /// message boxes.
        /// </summary>
        private Tools oTools = null;
        /// <summary>
        /// Stays empty unless Create succeeds, and Cancel clears it again, so the caller can read
        /// an empty value as "no path defined".
        /// </summary>
        private String sTemplateString = string.Empty;
        /// <summary>
        /// Cached root path. Load and ReloadPath fetch it only while it is blank, so later changes
        /// to OrderId or ConfigType do not refresh it. It prefixes both the sample label and the
        /// template.
        /// </summary>
        private string sRootPath = string.Empty;
        /// <summary>
        /// Passed unchanged to FillSampleValues during Load; setting it after the form has loaded
        /// has no effect on the sample path.
        /// </summary>
        private string sGenoKey = string.Empty;
        /// <summary>
        /// Expected to hold a table named SEL_CP with an Int32 CHAR_ID column; its ids decide which
        /// custom characteristics join the level list.
        /// </summary>
        private DataSet oDsCP = new DataSet();
        /// <summary>
        /// Working copy of the levels bound to the grid, with the columns PATH_ORDER, LEVEL_NAME,
        /// FIELD_NAME, IS_CC, SELECTED, SAMPLE_VALUE and FIELD_DESCRIPTION produced by the
        /// LoadLevels query.
        /// </summary>
        private DataSet oDsLevels = new DataSet();
        /// <summary>
        /// Output of the form. Create replaces it with a copy of the levels, and Cancel leaves it
        /// as it was.
        /// </summary>
        private DataSet oDsWrenchDriveLevels = new DataSet();
        private DataSet oDsMatrix = new DataSet();
        /// <summary>
        /// Defaults to -1. It is used in the root path lookup and as ORDER_ID when the folder
        /// request is built.
        /// </summary>
        private Int32 iOrderId = -1;
        /// <summary>
        /// Stays at -1 until Create stores the combo index, 0 for "Code" or 1 for "Code -
        /// Description".
        /// </summary>
        private Int32 iGenoDispStyle = -1;
        private NucleusEnumerators.Nucleus_Objects oConfigType;
        #endregion

        #region "Public Properties"
        /// <summary>
        /// This property is used to set and get the Custom Properties Data Set.
        /// </summary>
        public DataSet CustomProperty
        {
            get
            {
                return oDsCP;
            }
            set
            {
                // Replaces the reference; LoadLevels reads it during Load, so it has to be
                // assigned before the form is shown.
                oDsCP = value;
            }
        }

        /// <summary>
        /// This property is used to set and get the Matrix Data Set.
        /// </summary>
        public DataSet Matrix
        {
            get
            {
                return oDsMatrix;
            }
            set
            {
                oDsMatrix = value;
            }
        }

        /// <summary>
        /// This property is used to set and get the Wrench Drive Levels Data Set.
        /// </summary>
        public DataSet WrenchDriveLevels
        {
            get
            {
                return oDsWrenchDriveLevels;
            }
            set
            {
                oDsWrenchDriveLevels = value;
            }
        }

        /// <summary>
        /// This property will return the current template string as per the path definition.
        /// </summary>
        public string TemplateString
        {
            get
            {
                // Read-only to callers; only ReloadPath writes it, and Cancel blanks it.
                return sTemplateString;
            }
        }

        /// <summary>
        /// This property is used to set the selected Geno Keys.
        /// </summary>
        public string SelectedGenoKeys
        {
            set
            {
                sGenoKey = value;
            }
        }

        /// <summary>
        /// This property is used to get and set the Order Id for Change Controlling.
        /// </summary>
        public int OrderId
        {
            get
            {
                return iOrderId;
            }
            set
            {
                // Takes part in the root path lookup, which happens once on Load, so it must be
                // set before the form is shown.
                iOrderId = value;
            }
        }

        /// <summary>
        /// This property is used to get and set the display style used for the folder names.
        /// </summary>
        public int GenoDispStyle
        {
            get
            {
                return iGenoDispStyle;
            }
            set
            {
                // Any value set by the caller is overwritten by Create with the combo index.
                iGenoDispStyle = value;
            }
        }

        /// <summary>
        /// This property is used to get or set the Configuration Type.
        /// </summary>
        public NucleusEnumerators.Nucleus_Objects ConfigType
        {
            get
            {
                return oConfigType;
            }
            set
            {
                // Changing this after Load does not refetch the root path, because sRootPath is
                // cached.
                oConfigType = value;
            }
        }
        #endregion

        #region "Form Event(s)"
        /// <summary>
        /// Event fired on form load.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmDefinePathLogic_Load(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            Int32 iRet = -1;
            WrenchDrive oWrenchDrive = new WrenchDrive(ref oTools);
            try
            {
                // Setting the index raises SelectedIndexChanged, which enables Create. It has to
                // come before LoadLevels, because FillSampleValues receives this index.
                cboCreateUsing.SelectedIndex = 0;
                // sRootPath starts empty, so the first Load always asks WrenchDrive for the root
                // path.
                if (sRootPath.Trim().Length < 1)
                    sRootPath = oWrenchDrive.GetRootPath(oConfigType, iOrderId);
                // A result of 0 becomes a message box below. A result of -1, for example when the
                // query returns no rows, is only logged, so the user sees an empty grid with no
                // message.
                iRet = LoadLevels(ref sErr);
                if (iRet == 0)
                    throw new ApplicationException(sErr);
                if (iRet < 0)
                    throw new Exception(sErr);
            }
            catch (ApplicationException AppEx)
            {
                MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception Ex)
            {
                try
                {
                    // If logging itself fails, the empty catch swallows that failure, so the
                    // handler never lets an exception escape.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "frmDefinePathLogic_Load", this.Name, "WrenchDrive");
                }
                catch { }
            }
        }
        #endregion

        #region "Button Event(s)"
        /// <summary>
        /// Event fired on Exiting current form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Blanking the template is how the caller tells a cancel apart from a Create;
                // WrenchDriveLevels keeps whatever it held before.
                sTemplateString = string.Empty;
                this.Close();
            }
            catch (ApplicationException AppEx)
            {
                MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "btnCancel_Click", this.Name, "WrenchDrive");
                }
                catch { }
            }
        }

        /// <summary>
        /// Event fired on creating path.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            Int32 iRet = -1;
            try
            {
                // Builds TemplateString from the current grid order and combo choice. On failure
                // the exception skips the Close below and the form stays open.
                iRet = ReloadPath(ref sErr);
                if (iRet == 0)
                    throw new ApplicationException(sErr);
                if (iRet < 0)
                    throw new Exception(sErr);
                oDsWrenchDriveLevels = new DataSet();
                // DataSet.Copy duplicates schema and data, so the caller gets a table that later
                // grid edits cannot change, with PATH_ORDER values that reflect the user's order.
                oDsWrenchDriveLevels = oDsLevels.Copy();

                // Index 0 means code only and index 1 means code followed by description, the same
                // meaning ReloadPath uses.
                iGenoDispStyle = cboCreateUsing.SelectedIndex;

                this.Close();
            }
            catch (ApplicationException AppEx)
            {
                MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "btnCreate_Click", this.Name, "WrenchDrive");
                }
                catch { }
            }
        }
        #endregion

        #region "DevExpress Event(s)"

        /// <summary>
        /// Event fired on Row Styling.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvLogic_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            try
            {
                // Int32.MinValue is the grid's invalid row handle, which has no data row to read.
                if (e.RowHandle == System.Int32.MinValue)
                    return;

                // ToString and Trim let the check work whether SELECTED holds the integer 1 or the
                // text "1". The marked row is painted BurlyWood so the user can see which row the
                // wheel and the arrow keys will move.
                if (gvLogic.GetDataRow(e.RowHandle)["SELECTED"].ToString().Trim().Equals("1"))
                {
                    e.Appearance.BackColor = System.Drawing.Color.BurlyWood;
                }
            }
            catch (ApplicationException AppEx)
            {
                MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "gvLogic_RowStyle", this.Name, "WrenchDrive");
                }
                catch { }
            }
        }

        /// <summary>
        /// Event fired on double click on a row.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvLogic_DoubleClick(object sender, EventArgs e)
        {
            DataRow oDr = null;
            try
            {
                // Only the first selected row is marked. The grid selection on it is then cleared,
                // so the SELECTED flag and its row colour are the only sign of the choice.
                if (gvLogic.GetSelectedRows().Length > 0)
                {
                    oDr = gvLogic.GetDataRow(gvLogic.GetSelectedRows()[0]);
                    oDr["SELECTED"] = 1;
                    gvLogic.UnselectRow(gvLogic.GetSelectedRows()[0]);
                }
            }
            catch (ApplicationException AppEx)
            {
                MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "gvLogic_DoubleClick", this.Name, "WrenchDrive");
                }
                catch { }
            }
        }

        /// <summary>
        /// Event fired on Mouse Wheeling.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvLogic_MouseWheel(object sender, MouseEventArgs e)
        {
            string sErr = string.Empty;
            int iSelectedRowHandle = -1;
            int iRet = -1;
            try
            {
                // LocateByValue searches from handle 0 for the first row whose SELECTED equals 1.
                // It returns the invalid handle when no row is marked, so the wheel does nothing
                // until a row has been double-clicked.
                iSelectedRowHandle = gvLogic.LocateByValue(0, gcSelected, 1);
                if (iSelectedRowHandle == System.Int32.MinValue)
                    return;

                // A positive Delta, such as 120 when the wheel turns away from the user, moves the
                // marked row up; a zero or negative Delta, such as -120, moves it down.
                if (e.Delta > 0)
                    iRet = MoveRow(iSelectedRowHandle, MovementDirection.Up, ref sErr);
                else
                    iRet = MoveRow(iSelectedRowHandle, MovementDirection.Down, ref sErr);
                if (iRet == 0)
                    throw new ApplicationException(sErr);
                if (iRet < 0)
                    throw new Exception(sErr);
            }
            catch (ApplicationException AppEx)
            {
                MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "gvLogic_MouseWheel", this.Name, "WrenchDrive");
                }
                catch { }
            }
        }

        /// <summary>
        /// Event fired on Key Down.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvLogic_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Detaches FocusedRowChanged while an arrow key is held, so the grid's own focus
                // move does not clear the SELECTED mark before KeyUp moves the row. Auto-repeat
                // may raise KeyDown several times, but removing a handler that is not attached
                // does nothing, so the single KeyUp re-adds exactly one subscription.
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                    gvLogic.FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gvLogic_FocusedRowChanged);
            }
            catch { }
        }

        /// <summary>
        /// Event fired on Key Up.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvLogic_KeyUp(object sender, KeyEventArgs e)
        {
            string sErr = string.Empty;
            int iSelectedRowHandle = -1;
            // Starts at 1 so that keys other than Up and Down pass the result checks without
            // raising an error.
            int iRet = 1;
            try
            {
                iSelectedRowHandle = gvLogic.LocateByValue(0, gcSelected, 1);
                if (iSelectedRowHandle == System.Int32.MinValue)
                    return;

                // The marked row moves one step per key release, even if the key was held and
                // repeated.
                if (e.KeyCode == Keys.Up)
                    iRet = MoveRow(iSelectedRowHandle, MovementDirection.Up, ref sErr);
                else if (e.KeyCode == Keys.Down)
                    iRet = MoveRow(iSelectedRowHandle, MovementDirection.Down, ref sErr);
                if (iRet == 0)
                    throw new ApplicationException(sErr);
                if (iRet < 0)
                    throw new Exception(sErr);
            }
            catch (ApplicationException AppEx)
            {
                MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "gvLogic_KeyDown", this.Name, "WrenchDrive");
                }
                catch { }
            }
            finally
            {
                // This runs in finally, so the handler is re-attached even when no row is marked
                // and the method returns early above.
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                    gvLogic.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gvLogic_FocusedRowChanged);
            }
        }

        /// <summary>
        /// Event fired on Focused Row Changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvLogic_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            DataRow oDr = null;
            int iSelectedRowHandle = -1;
            try
            {
                // When focus lands on a row that is not marked, the mark is taken off the
                // currently marked row, so clicking elsewhere ends the "move with wheel or keys"
                // mode.
                if (!gvLogic.GetDataRow(e.FocusedRowHandle)["SELECTED"].ToString().Trim().Equals("1"))
                {
                    iSelectedRowHandle = gvLogic.LocateByValue(0, gcSelected, 1);
                    oDr = gvLogic.GetDataRow(iSelectedRowHandle);
                    oDr["SELECTED"] = 0;
                }
            }
            catch (ApplicationException AppEx)
            {
                MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "gvLogic_FocusedRowChanged", this.Name, "WrenchDrive");
                }
                catch { }
            }
        }
        #endregion

        #region "ComboBox Methods(s)"
        /// <summary>
        /// Event fired when the selectd idex of the combobox changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboCreateUsing_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Only the two listed items, index 0 and 1, enable Create; no selection (-1)
                // disables it.
                if (cboCreateUsing.SelectedIndex == 0 || cboCreateUsing.SelectedIndex == 1)
                    btnCreate.Enabled = true;
                else
                    btnCreate.Enabled = false;
            }
            catch (ApplicationException AppEx)
            {
                MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "cboCreateUsing_SelectedIndexChanged", this.Name, "WrenchDrive");
                }
                catch { }
            }
        }
        #endregion

        #region "Button Event(s)"

        /// <summary>
        /// Event fired on Moving the Row Up.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            int iSelectedRowHandle = -1;
            int iRet = -1;
            try
            {
                // The buttons move the focused row, while the wheel and arrow keys move the row
                // marked SELECTED.
                iSelectedRowHandle = gvLogic.FocusedRowHandle;

                // An empty grid has no focused row and reports the invalid handle.
                if (iSelectedRowHandle == System.Int32.MinValue)
                    return;

                iRet = MoveRow(iSelectedRowHandle, MovementDirection.Up, ref sErr);
                if (iRet == 0)
                    throw new ApplicationException(sErr);
                if (iRet < 0)
                    throw new Exception(sErr);
            }
            catch (ApplicationException AppEx)
            {
                MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "btnMoveUp_Click", this.Name, "WrenchDrive");
                }
                catch { }
            }
        }

        /// <summary>
        /// Event fired on Moving the Row Down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            string sErr = string.Empty;
            int iSelectedRowHandle = -1;
            int iRet = -1;
            try
            {
                iSelectedRowHandle = gvLogic.FocusedRowHandle;

                if (iSelectedRowHandle == System.Int32.MinValue)
                    return;

                iRet = MoveRow(iSelectedRowHandle, MovementDirection.Down, ref sErr);
                if (iRet == 0)
                    throw new ApplicationException(sErr);
                if (iRet < 0)
                    throw new Exception(sErr);
            }
            catch (ApplicationException AppEx)
            {
                MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "btnMoveDown_Click", this.Name, "WrenchDrive");
                }
                catch { }
            }
        }
        #endregion

        #region "Methods"
        /// <summary>
        /// This method will create the WrenchDrive folder based on the path updation logic.
        /// </summary>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private Int32 CreatedWrenchDriveFolder(ref string sErr)
        {
            // Fills a schema dataset with one INPUT_MAIN row and one FOLDER_CREATION_LOGIC row per
            // level, then hands it to CreateWrenchDriveFolder. The method returns 1 only when that
            // call reports OK. In every other case it returns -1, because errors are shown or
            // logged here rather than passed back as 0.
            cUtilities oUtility = null;
            DataSet oDsSchema = null;
            DataRow oDr = null;
            int iIsCC = -1;
            int iChildGenoKey = -1;
            int iReturn = -1;
            try
            {
                if (oDsLevels != null && oDsLevels.Tables.Count > 0 && oDsLevels.Tables[0].Rows.Count > 0)
                {
                    oUtility = new cUtilities(ref oTools);
                    oDsSchema = new DataSet();
                    if (oUtility.GetSchemaWrenchDriveCreateFolder(ref oDsSchema, ref sErr) == NucleusEnumerators.ReturnCode_Nucleus.OK)
                    {
                        // Sorting the view makes the loop below emit levels in the user's
                        // PATH_ORDER sequence.
                        oDsLevels.Tables[0].DefaultView.Sort = "PATH_ORDER ASC";
                        // The key is read from the first row of the table, not the first row of
                        // the view. If the value does not parse, the key becomes 0.
                        Int32.TryParse(oDsLevels.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iChildGenoKey);
                        oDr = oDsSchema.Tables["INPUT_MAIN"].NewRow();
                        oDr["PROCESS_ID"] = 1;
                        oDr["ORDER_ID"] = iOrderId;
                        oDr["GENO_KEY"] = iChildGenoKey;
                        // Index 0 maps to display style 0; any other index, including 1, maps to
                        // 1.
                        if (cboCreateUsing.SelectedIndex == 0)
                        {
                            oDr["GEN_DISP_STYLE"] = 0;
                        }
                        else
                        {
                            oDr["GEN_DISP_STYLE"] = 1;
                        }
                        oDsSchema.Tables["INPUT_MAIN"].Rows.Add(oDr);

                        for (int i = 0; i < oDsLevels.Tables[0].DefaultView.Count; i++)
                        {
                            // IS_CC 0 adds a genealogy node that names its field; IS_CC 1 adds a
                            // custom characteristic node. Any other value adds a row that carries
                            // only PROCESS_ID.
                            Int32.TryParse(oDsLevels.Tables[0].DefaultView[i]["IS_CC"].ToString(), out iIsCC);
                            oDr = oDsSchema.Tables["FOLDER_CREATION_LOGIC"].NewRow();
                            oDr["PROCESS_ID"] = 1;
                            if (iIsCC == 0)
                            {
                                oDr["PATH_NODE_TYPE"] = (int)NucleusEnumerators.Nucleus_Objects.GENEALOGY;
                                oDr["PATH_NODE_FIELD_NAME"] = oDsLevels.Tables[0].DefaultView[i]["FIELD_NAME"].ToString();
                            }
                            else if (iIsCC == 1)
                            {
                                oDr["PATH_NODE_TYPE"] = (int)NucleusEnumerators.Nucleus_Objects.CUSTOM_CHARACTERSTICS;
                                oDr["CUSTOM_CHAR_FIELD"] = oDsLevels.Tables[0].DefaultView[i]["FIELD_NAME"].ToString();
                            }
                            oDsSchema.Tables["FOLDER_CREATION_LOGIC"].Rows.Add(oDr);
                        }
                    }
                    else
                        throw new Exception(sErr);
                    if (oUtility.CreateWrenchDriveFolder(ref oDsSchema, ref sErr) == NucleusEnumerators.ReturnCode_Nucleus.OK)
                    {
                        return 1;
                    }
                }
            }
            catch (ApplicationException AppEx)
            {
                MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "btnCreate_Click", this.Name, "WrenchDrive");
                }
                catch { }
            }
            return iReturn;
        }

        /// <summary>
        /// This method loads the levels that are selected through the common properties available.
        /// </summary>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private Int32 LoadLevels(ref string sErr)
        {
            Int32 iRet = -1;
            string sCCIds = string.Empty;
            string[] sSql = new string[1];
            StringBuilder sb = new StringBuilder();
            WrenchDrive oWrenchDrive = new WrenchDrive(ref oTools);

            try
            {
                // An empty id list means only genealogy levels are loaded.
                iRet = GetCommaSeperatedCCIds(ref sCCIds, ref sErr);
                if (iRet == 0)
                    throw new ApplicationException(sErr);
                if (iRet < 0)
                    throw new Exception(sErr);

                // ROW_NUMBER over IS_CC and then FIELD_NAME sets the starting order: genealogy
                // levels first, then custom characteristics, each alphabetical. For example,
                // LEVEL_0, LEVEL_1 and a characteristic field get 1, 2 and 3.
                sb.Append("*,SELECT ROW_NUMBER() OVER (ORDER BY IS_CC,FIELD_NAME ASC) AS PATH_ORDER,* FROM ");
                // Genealogy levels come from LEVEL_MASTER rows with OBJECT 0 and a non-null field.
                // SELECTED and SAMPLE_VALUE start as 0 and '', and the description field name is
                // the level field plus "_DESCRIPTION".
                sb.Append(" (SELECT LEVEL_NAME,LEVEL_FIELD AS FIELD_NAME,0 AS IS_CC,0 AS SELECTED,'' AS SAMPLE_VALUE, LEVEL_FIELD + '_DESCRIPTION' AS FIELD_DESCRIPTION ");
                sb.Append(" FROM LEVEL_MASTER WHERE OBJECT = 0 AND LEVEL_FIELD IS NOT NULL ");
                // The UNION branch is added only when there are characteristic ids; both branches
                // close the derived table LEVEL with the same ordering.
                if (sCCIds.Trim().Length > 0)
                {
                    sb.Append(" UNION ");
                    sb.Append(" SELECT CCM.CHAR_NAME AS LEVEL_NAME, CCM.FIELD_NAME, 1 AS IS_CC,0 AS SELECTED,'' AS SAMPLE_VALUE, FIELD_NAME + '_DESCRIPTION' AS FIELD_DESCRIPTION ");
                    sb.Append(" FROM CUSTOM_OBJ_TYPE_CLASS_LINK COCL  ");
                    sb.Append(" INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON COCL.CLASS_ID = CCCM.CLASS_ID  ");
                    sb.Append(" INNER JOIN CUSTOM_CHAR_MSTR CCM ON CCCM.CHAR_ID = CCM.CHAR_ID  ");
                    // Only characteristics that are linked to object type 0, have LOV_TYPE 1 and
                    // are not multiple-LOV qualify, in addition to being in the selected id list.
                    sb.Append(" WHERE COCL.OBJ_TYPE = 0 AND CCM.LOV_TYPE = 1 AND CCCM.MULTIPLE_LOV = 0 ");
                    // The id list is built from Int32 values joined by commas, such as "4,9,12",
                    // and is placed straight into the IN clause.
                    sb.Append(" AND CCM.CHAR_ID IN (" + sCCIds + ") ");
                    sb.Append(" ) AS LEVEL ORDER BY IS_CC,FIELD_NAME ASC ");
                }
                else
                {
                    sb.Append("  ) AS LEVEL ORDER BY IS_CC,FIELD_NAME ASC ");
                }
                sSql[0] = sb.ToString();
                iRet = oTools.GetData(oTools.Native, sSql, ref oDsLevels, ref sErr);
                if (iRet < 0)
                    throw new Exception(sErr);
                // An empty result counts as a plain exception, so the caller gets -1 and the
                // message "Error fetching levels.".
                if (oDsLevels == null || oDsLevels.Tables.Count < 1 || oDsLevels.Tables[0].Rows.Count < 1)
                    throw new Exception("Error fetching levels.");

                // The grid is bound to the sorted DefaultView; every later reorder works by
                // editing PATH_ORDER, and the view then re-sorts.
                oDsLevels.Tables[0].DefaultView.Sort = "PATH_ORDER";
                grdCtrlLogic.DataSource = oDsLevels.Tables[0].DefaultView;

                // Sample values are requested only here, with the combo index current at load
                // time. Changing the combo later only toggles the Create button and does not
                // refresh the sample label.
                iRet = oWrenchDrive.FillSampleValues(cboCreateUsing.SelectedIndex, ref oDsLevels, sGenoKey, ref sErr);
                if (iRet == 0)
                    throw new ApplicationException(sErr);
                if (iRet < 0)
                    throw new Exception(sErr);

                iRet = ReloadSamplePath(ref sErr);
                if (iRet < 0)
                    throw new Exception(sErr);
                if (iRet == 0)
                    throw new ApplicationException(sErr);
                iRet = 1;
            }
            catch (ApplicationException AppEx)
            {
                iRet = 0;
                sErr = AppEx.Message;
            }
            catch (Exception Ex)
            {
                iRet = -1;
                sErr = Ex.Message;
            }
            return iRet;
        }

        /// <summary>
        /// This method moves up or down the selected row.
        /// </summary>
        /// <param name="iRowHandle"></param>
        /// <param name="oDir"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private Int32 MoveRow(Int32 iRowHandle, MovementDirection oDir, ref string sErr)
        {
            Int32 iRet = -1;
            Int32 iNextRowHandle = -1;
            Int32 iPreviousRowHandle = -1;
            int iTempPathOrder = -1;
            DataRow oDrNext = null;
            DataRow oDrPrevious = null;
            DataRow oDrSelected = null;
            try
            {
                // Swaps PATH_ORDER with the neighbour in view order. Because the view is sorted by
                // PATH_ORDER, the swap changes the row's position. For example, a row with order 3
                // moving up next to a row with order 2 ends with 2, and its neighbour ends with 3.
                oDrSelected = gvLogic.GetDataRow(iRowHandle);
                if (oDir == MovementDirection.Up)
                {
                    // At the top row there is no previous row, GetDataRow returns null, and
                    // nothing is swapped, but the sample path below is still rebuilt.
                    iPreviousRowHandle = gvLogic.GetPrevVisibleRow(iRowHandle);
                    oDrPrevious = gvLogic.GetDataRow(iPreviousRowHandle);
                    if (oDrPrevious != null)
                    {
                        // TryParse leaves 0 if the value cannot be parsed, so the neighbour would
                        // then receive order 0.
                        Int32.TryParse(oDrSelected["PATH_ORDER"].ToString(), out iTempPathOrder);
                        oDrSelected["PATH_ORDER"] = oDrPrevious["PATH_ORDER"];
                        oDrPrevious["PATH_ORDER"] = iTempPathOrder;
                    }
                }
                else if (oDir == MovementDirection.Down)
                {
                    // At the last row GetDataRow returns null and the order is left unchanged, the
                    // same as at the top when moving up.
                    iNextRowHandle = gvLogic.GetNextVisibleRow(iRowHandle);
                    oDrNext = gvLogic.GetDataRow(iNextRowHandle);
                    if (oDrNext != null)
                    {
                        Int32.TryParse(oDrSelected["PATH_ORDER"].ToString(), out iTempPathOrder);
                        oDrSelected["PATH_ORDER"] = oDrNext["PATH_ORDER"];
                        oDrNext["PATH_ORDER"] = iTempPathOrder;
                    }
                }
                // Makes the grid pick up the re-sorted view, after which the sample label is
                // rebuilt in the new order.
                grdCtrlLogic.RefreshDataSource();
                iRet = ReloadSamplePath(ref sErr);
                if (iRet == 0)
                    throw new ApplicationException(sErr);
                if (iRet < 0)
                    throw new Exception(sErr);

                iRet = 1;
            }
            catch (ApplicationException AppEx)
            {
                iRet = 0;
                sErr = AppEx.Message;
            }
            catch (Exception Ex)
            {
                iRet = -1;
                sErr = Ex.Message;
            }
            return iRet;
        }

        /// <summary>
        /// This method returns a comma seperated chracteristic ids value.
        /// </summary>
        /// <param name="sCCIds"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private Int32 GetCommaSeperatedCCIds(ref string sCCIds, ref string sErr)
        {
            Int32 iRet = -1;
            try
            {
                #region Selected Common Properties
                if (oDsCP != null && oDsCP.Tables.Contains("SEL_CP") && oDsCP.Tables["SEL_CP"].Rows.Count > 0)
                {
                    // Each SEL_CP row contributes its CHAR_ID, for example rows 4, 9 and 12 give
                    // "4,9,12". A null or non-Int32 CHAR_ID makes Field throw, which returns -1.
                    sCCIds = string.Join(",",oDsCP.Tables["SEL_CP"].AsEnumerable().Select(Row => Row.Field<Int32>("CHAR_ID")).ToArray());
                }
                #endregion
                // When the table is missing or empty, sCCIds keeps the caller's value and the
                // method still returns 1.
                iRet = 1;
            }
            catch (ApplicationException AppEx)
            {
                iRet = 0;
                sErr = AppEx.Message;
            }
            catch (Exception Ex)
            {
                iRet = -1;
                sErr = Ex.Message;
            }
            return iRet;
        }

        /// <summary>
        /// This method loads the sample path that is created from a given fake Geno Key.
        /// </summary>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private int LoadSamplePath(ref string sErr)
        {
            int iRet = 0;
            String[] sSql = new string[1];
            StringBuilder oSb = new StringBuilder();
            DataSet oDsFakeGenoKeys = new DataSet();
            try
            {
                // Picks one GENEALOGY row in which all seven LEVEL_0 to LEVEL_6 columns are
                // neither null nor empty, so that every genealogy level has a sample value.
                oSb.Append("*,SELECT TOP 1 LEVEL_0,LEVEL_1,LEVEL_2,LEVEL_3,LEVEL_4,LEVEL_5,LEVEL_6 ");
                oSb.Append(" FROM GENEALOGY  ");
                oSb.Append(" WHERE ISNULL(LEVEL_0,'') <> '' ");
                oSb.Append(" AND ISNULL(LEVEL_1,'') <> '' ");
                oSb.Append(" AND ISNULL(LEVEL_2,'') <> '' ");
                oSb.Append(" AND ISNULL(LEVEL_3,'') <> '' ");
                oSb.Append(" AND ISNULL(LEVEL_4,'') <> '' ");
                oSb.Append(" AND ISNULL(LEVEL_5,'') <> '' ");
                oSb.Append(" AND ISNULL(LEVEL_6,'') <> '' ");
                sSql[0] = oSb.ToString();
                iRet = oTools.GetData(oTools.Native, sSql, ref oDsFakeGenoKeys, ref sErr);
                // A failed query or an empty result is not treated as an error. Instead a one-row
                // table of "Level n " placeholders is built, and those values are trimmed when
                // copied.
                if (iRet < 0 || oDsFakeGenoKeys == null || oDsFakeGenoKeys.Tables.Count < 1 || oDsFakeGenoKeys.Tables[0].Rows.Count < 1)
                {
                    oDsFakeGenoKeys = new DataSet();
                    oDsFakeGenoKeys.Tables.Add();
                    oDsFakeGenoKeys.Tables[0].Columns.Add("LEVEL_0");
                    oDsFakeGenoKeys.Tables[0].Columns.Add("LEVEL_1");
                    oDsFakeGenoKeys.Tables[0].Columns.Add("LEVEL_2");
                    oDsFakeGenoKeys.Tables[0].Columns.Add("LEVEL_3");
                    oDsFakeGenoKeys.Tables[0].Columns.Add("LEVEL_4");
                    oDsFakeGenoKeys.Tables[0].Columns.Add("LEVEL_5");
                    oDsFakeGenoKeys.Tables[0].Columns.Add("LEVEL_6");
                    DataRow oDr = null;
                    oDr = oDsFakeGenoKeys.Tables[0].NewRow();
                    oDr["LEVEL_0"] = "Level 0 ";
                    oDr["LEVEL_1"] = "Level 1 ";
                    oDr["LEVEL_2"] = "Level 2 ";
                    oDr["LEVEL_3"] = "Level 3 ";
                    oDr["LEVEL_4"] = "Level 4 ";
                    oDr["LEVEL_5"] = "Level 5 ";
                    oDr["LEVEL_6"] = "Level 6 ";
                    oDsFakeGenoKeys.Tables[0].Rows.Add(oDr);
                }
                for (int i = 0; i < oDsLevels.Tables[0].Rows.Count; i++)
                {
                    // Only levels whose FIELD_NAME contains "LEVEL_" get a sample; the name is
                    // used as a column of the sample row, so a name outside LEVEL_0 to LEVEL_6
                    // would throw and return -1.
                    if (oDsLevels.Tables[0].Rows[i]["FIELD_NAME"].ToString().Trim().Length > 0 && oDsLevels.Tables[0].Rows[i]["FIELD_NAME"].ToString().Trim().Contains("LEVEL_"))
                    {
                        oDsLevels.Tables[0].Rows[i]["SAMPLE_VALUE"] = oDsFakeGenoKeys.Tables[0].Rows[0][oDsLevels.Tables[0].Rows[i]["FIELD_NAME"].ToString().Trim()].ToString().Trim();
                    }
                }
                iRet = 1;
            }
            catch (ApplicationException AppEx)
            {
                iRet = 0;
                sErr = AppEx.Message;
            }
            catch (Exception Ex)
            {
                iRet = -1;
                sErr = Ex.Message;
            }
            return iRet;
        }

        /// <summary>
        /// This method will reload the template path based on the current logic that is to be applied for the folder creation.
        /// </summary>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private Int32 ReloadPath(ref string sErr)
        {
            Int32 iRet = 0;
            WrenchDrive oWrenchDrive = new WrenchDrive(ref oTools);
            try
            {
                // Same lazy fetch as in Load, so the template always starts with a root path, even
                // if it is blank.
                if (sRootPath.Trim().Length < 1)
                    sRootPath = oWrenchDrive.GetRootPath(oConfigType, iOrderId);
                sTemplateString = sRootPath;
                // Each ToTable call produces a table in the view's PATH_ORDER order, so the
                // template follows the grid. With index 0 and fields LEVEL_0 and LEVEL_1, the
                // result is root + "LEVEL_0\LEVEL_1\". Field names are used, not sample values.
                for (int i = 0; i < oDsLevels.Tables[0].DefaultView.ToTable().Rows.Count; i++)
                {
                    if (cboCreateUsing.SelectedIndex == 0)
                    {
                        sTemplateString = sTemplateString + oDsLevels.Tables[0].DefaultView.ToTable().Rows[i]["FIELD_NAME"].ToString().Trim() + "\\";
                    }
                    else if (cboCreateUsing.SelectedIndex == 1)
                    {
                        // For example, LEVEL_0 becomes "LEVEL_0-LEVEL_0_DESCRIPTION\". If the
                        // index is neither 0 nor 1, only the root path remains.
                        sTemplateString = sTemplateString + oDsLevels.Tables[0].DefaultView.ToTable().Rows[i]["FIELD_NAME"].ToString().Trim() + "-" + oDsLevels.Tables[0].DefaultView.ToTable().Rows[i]["FIELD_DESCRIPTION"].ToString().Trim() + "\\";
                    }
                }
                iRet = 1;
            }
            catch (ApplicationException AppEx)
            {
                iRet = 0;
                sErr = AppEx.Message;
            }
            catch (Exception Ex)
            {
                iRet = -1;
                sErr = Ex.Message;
            }
            return iRet;
        }

        /// <summary>
        /// This method is used to get and return the Root Path if any applicable.
        /// </summary>
        /// <returns></returns>
        private String GetRootPath()
        {
            // This local shadows the field, so the cached root path is not changed here. For
            // CHANGECONTROLLING_ME the lookup is by config type alone; otherwise it is by order id
            // and config type. Errors are swallowed and an empty string is returned.
            string sRootPath = string.Empty;
            string sErr = string.Empty;
            try
            {
                if (oConfigType == NucleusEnumerators.Nucleus_Objects.CHANGECONTROLLING_ME)
                    oTools.GetFieldValue(" SELECT ROOT_PATH FROM CONFIG_WRENCH_DRIVE WHERE CONFIG_TYPE = " + ((int)oConfigType).ToString().Trim(), ref sRootPath, ref sErr);
                else
                    oTools.GetFieldValue(" SELECT ROOT_PATH FROM CONFIG_WRENCH_DRIVE WHERE ORDER_ID = '" + iOrderId.ToString().Trim() + "' AND CONFIG_TYPE = " + ((int)oConfigType).ToString().Trim(), ref sRootPath, ref sErr);
            }
            catch { }
            return sRootPath;
        }

        /// <summary>
        /// This method will reload the sample path.
        /// </summary>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private Int32 ReloadSamplePath(ref string sErr)
        {
            Int32 iRet = -1;
            string sSamplePath = string.Empty;
            try
            {
                // An empty level list returns 0 with "Failed to load path.", which callers show in
                // a message box.
                if (oDsLevels == null || oDsLevels.Tables.Count < 1 || oDsLevels.Tables[0].Rows.Count < 1)
                    throw new ApplicationException("Failed to load path.");

                // Levels whose sample value is empty are left out. For example, root "R" with
                // samples "A", "" and "B" in PATH_ORDER order gives "Sample Path: R\A\B".
                sSamplePath = "Sample Path: " + sRootPath;
                for (int i = 0; i < oDsLevels.Tables[0].DefaultView.ToTable().Rows.Count; i++)
                {
                    if (oDsLevels.Tables[0].DefaultView.ToTable().Rows[i]["SAMPLE_VALUE"].ToString().Trim().Length > 0)
                        sSamplePath = sSamplePath + "\\" + oDsLevels.Tables[0].DefaultView.ToTable().Rows[i]["SAMPLE_VALUE"].ToString().Trim();
                }
                lblSample.Text = sSamplePath;

                iRet = 1;
            }
            catch (ApplicationException AppEx)
            {
                iRet = 0;
                sErr = AppEx.Message;
            }
            catch (Exception Ex)
            {
                iRet = -1;
                sErr = Ex.Message;
            }
            return iRet;
        }

        /// <summary>
        /// Enum to indicate the movement direction.
        /// </summary>
        enum MovementDirection
        {
            /// <summary>
            /// These values only serve the equality checks in MoveRow; a value that matches neither
            /// skips the swap but still rebuilds the sample path.
            /// </summary>
            Up=1,
            Down=2
        }
        
        #endregion
    }
}
