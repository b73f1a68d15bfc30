/*
 * Shows the folder paths created for one order and configuration type in a read-only grid, with an
 * Excel export. On load, LoadLOVMatrix asks CreateMatrixSql for a query, runs it, lets
 * AddGridColumns add captioned columns, then binds the result. CreateMatrixSql reads the static
 * path tables when static paths exist and falls back to the path log tables for dynamic ones,
 * pivoting each characteristic into its own column. It also fills oDsCP with display names that
 * AddGridColumns later reads, so the query must be built before columns are added. OrderId and
 * ConfigType must be set before the form loads, because the queries read them.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace WrenchDrive
{   
	public class frmViewPaths : System.Windows.Forms.Form
	{
		/// <summary>
		/// Designer container, released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Shared helper that supplies the application name, error logging and the data calls; only
        /// the ref constructor sets it.
        /// </summary>
        private Shared.Tools oTools = null;

        /// <summary>
        /// Result of the pivot query; its first table is the grid's data source.
        /// </summary>
        private DataSet oDsMatrix = new DataSet();

        /// <summary>
        /// Order whose paths are listed; stays -1 until the OrderId property is set.
        /// </summary>
        private int iOrderId = -1;

        /// <summary>
        /// Rows of FIELD_NAME and CHAR_NAME used as captions for the pivoted characteristic
        /// columns; left empty when no characteristic fields are found.
        /// </summary>
        private DataSet oDsCP = new DataSet();

        private DevExpress.XtraGrid.GridControl grdStaticPath;
        private DevExpress.XtraGrid.Views.Grid.GridView gvStaticPath;
        private System.Windows.Forms.ToolStrip tsStamp;
        private System.Windows.Forms.ToolStripButton tsbExportToExcel;
        private DevExpress.XtraGrid.Columns.GridColumn gcGenealogyString;

        /// <summary>
        /// Configuration type, cast to int inside every query's CONFIG_TYPE filter.
        /// </summary>
        private Shared.NucleusEnumerators.Nucleus_Objects oConfigType;
		public frmViewPaths()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		
		}

        /// <summary>
        /// Keeps the caller's tools instance for all later data access, messages and logging.
        /// </summary>
        public frmViewPaths(ref Shared.Tools roTools)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            oTools = roTools;
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit dispose, not from the finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        /// <summary>
        /// Builds and binds the grid when the form first loads. LoadLOVMatrix returns 1 on success,
        /// 0 for a message meant for the user, and a negative value for an unexpected failure; each
        /// failure code is turned into the matching exception type here.
        /// </summary>
        private void frmViewPaths_Load(object sender, System.EventArgs e)
        {
            int iRetVal = -1;
            string sErrMsg = string.Empty;

            try
            {
                iRetVal = LoadLOVMatrix(ref sErrMsg);
                if (iRetVal == 0)
                    throw new System.ApplicationException(sErrMsg);
                else if (iRetVal < 0)
                    throw new System.Exception(sErrMsg);

            }

            catch (System.ApplicationException errExp)
            {
                // Expected failures, such as a drive that is not configured, show their own text
                // and close the form, since it has nothing to show.
                System.Windows.Forms.MessageBox.Show(errExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.Close();
            }
            catch (System.Exception errGen)
            {
                // Unexpected failures show a generic message and are logged, but the form stays
                // open.
                System.Windows.Forms.MessageBox.Show("Some unexpected error occured. Please redo the operation.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // The empty catch keeps a failed log write from escaping the load handler.
                try
                {
                    oTools.ErrorLog(errGen.ToString(), errGen.Message, "", this.Name, "WrenchDrive");
                }
                catch { }
            }
        }

        /// <summary>
        /// Exports the rows as the grid view shows them to an .XLS file the user picks.
        /// </summary>
        private void tsbExportToExcel_Click(object sender, System.EventArgs e)
        {
            try
            {
                SaveFileDialog saveFileDlg = new SaveFileDialog();
                saveFileDlg.RestoreDirectory = true;
                saveFileDlg.OverwritePrompt = true;
                saveFileDlg.CheckFileExists = false;
                saveFileDlg.CheckPathExists = false;

                // The default name carries the current date and time, so repeated exports suggest
                // different names.
                saveFileDlg.FileName = "Static Paths  - " + System.DateTime.Now.ToString("dd-MMM-yyyy HHmmssnn") + ".XLS";

                if (saveFileDlg.ShowDialog() == DialogResult.OK)
                {
                    gvStaticPath.ExportToXls(saveFileDlg.FileName);
                }
            }
            catch (System.Exception errGen)
            {
                System.Windows.Forms.MessageBox.Show("Some unexpected error occured. Please redo the operation.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(errGen.ToString(), errGen.Message, "tsbExportToExcel_Click", this.Name, "WrenchDrive");
                }
                catch { }
            }
        }
        
        /// <summary>
        /// Runs the built query into oDsMatrix, adds captioned columns and binds the grid. It
        /// follows the same 1/0/-1 return convention as CreateMatrixSql, and sErr carries the
        /// message for non-success results.
        /// </summary>
        private int LoadLOVMatrix(ref string sErr)
        {
            int iRetVal = -1;

            // Only the first element is filled; the second stays null.
            string[] aszSql = new string[2];
            string sMatrixSql = string.Empty;

            try
            {
                iRetVal = CreateMatrixSql(ref sMatrixSql, ref sErr);
                if (iRetVal == 0)
                    throw new System.ApplicationException(sErr);
                else if (iRetVal < 0)
                    throw new System.Exception(sErr);

                // The built SELECT is passed as the first array element behind the " *," prefix,
                // the same shape CreateMatrixSql uses for its caption query.
                aszSql[0] = " *," + sMatrixSql;
                
                iRetVal = oTools.GetData(oTools.Native, aszSql, ref oDsMatrix, ref sErr);
                if (iRetVal < 0)
                    throw new System.Exception(sErr);

                // Columns are added before the data is bound.
                iRetVal = AddGridColumns(oDsMatrix, ref sErr);
                if (iRetVal == 0)
                    throw new System.ApplicationException(sErr);

                else if (iRetVal < 0)
                    throw new System.Exception(sErr);

                // Binding comes after the columns exist, and BestFitColumns then sizes them to the
                // loaded values.
                grdStaticPath.DataSource = oDsMatrix.Tables[0].DefaultView;

                gvStaticPath.BestFitColumns();
                iRetVal = 1;
            }

            catch (System.ApplicationException errExp)
            {
                iRetVal = 0;
                sErr = errExp.Message;
            }
            catch (System.Exception errGen)
            {
                iRetVal = -1;
                sErr = errGen.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Adds one grid column per result column that has a display name. The PATH column is added
        /// with a fixed caption. Any other column is added only when oDsCP has a row whose
        /// FIELD_NAME equals the column's caption, and that row's CHAR_NAME becomes the header.
        /// Result columns with no match, such as PATH_ID or GENO_KEY, get no column added here. A
        /// null or table-less data set adds nothing and still returns 1.
        /// </summary>
        private int AddGridColumns(DataSet oDsMatrix, ref string sErr)
        {
            int iRetVal = -1;
            string sCOLName = string.Empty;

            try
            {

                if (oDsMatrix != null && oDsMatrix.Tables.Count > 0)
                {
                    for (int i = 0; i < oDsMatrix.Tables[0].Columns.Count; i++)
                    {
                        if (oDsMatrix.Tables[0].Columns[i].Caption.Equals("PATH"))
                        {
                            // The name lookup and the Contains check keep PATH from being added
                            // twice if the method runs again.
                            if (!gvStaticPath.Columns.Contains(gvStaticPath.Columns["PATH"]))
                            {
                                gvStaticPath.Columns.AddVisible("PATH", "Path");
                                gvStaticPath.Columns["PATH"].Width = 150;
                                gvStaticPath.Columns["PATH"].OptionsColumn.AllowEdit = false;
                                // Using the column count as the index places Path after the other
                                // visible columns.
                                gvStaticPath.Columns["PATH"].VisibleIndex = oDsMatrix.Tables[0].Columns.Count;
                                gvStaticPath.Columns["PATH"].OptionsColumn.ShowInCustomizationForm = false;
                                // Path cannot be moved or hidden through the customization form.
                                gvStaticPath.Columns["PATH"].OptionsColumn.AllowMove = false;
                            }
                        }
                        else
                        {
                            if (oDsCP != null && oDsCP.Tables.Count > 0)
                            {
                                if (oDsCP.Tables[0].Select("FIELD_NAME = '" + oDsMatrix.Tables[0].Columns[i].Caption + "'").Length > 0)
                                {
                                    // The first matching caption row wins if FIELD_NAME repeats.
                                    sCOLName = oDsCP.Tables[0].Select("FIELD_NAME = '" + oDsMatrix.Tables[0].Columns[i].Caption + "'")[0]["CHAR_NAME"].ToString();

                                    if (!gvStaticPath.Columns.Contains(gvStaticPath.Columns[oDsMatrix.Tables[0].Columns[i].Caption]))
                                    {
                                        gvStaticPath.Columns.AddVisible(oDsMatrix.Tables[0].Columns[i].Caption, sCOLName);
                                        gvStaticPath.Columns[oDsMatrix.Tables[0].Columns[i].Caption].OptionsColumn.AllowEdit = false;
                                    }
                                }
                            }
                        }
                    }
                }
                iRetVal = 1;
            }
            catch (System.ApplicationException errExp)
            {
                iRetVal = 0;
                sErr = errExp.Message;
            }
            catch (System.Exception errGen)
            {
                iRetVal = -1;
                sErr = errGen.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Builds the SELECT that yields one row per path, with the characteristic values pivoted
        /// into columns, and returns it through sSql. Returns 1 on success, 0 with a user message
        /// (including "Drive not configured."), and -1 on failure.
        /// </summary>
        private int CreateMatrixSql(ref string sSql, ref string sErr)
        {
            int iRetVal = -1;
            StringBuilder sbSql = new StringBuilder();
            string sCharField = string.Empty;
            string[] aszSql = new string[1];

            int iStaticCount = -1;
            int iDynamicCount = -1;
            try
            {
                WrenchDrive oWrenchDrive = new WrenchDrive(ref oTools);
                // Reports how many static and dynamic path definitions exist for this order and
                // type; a negative result is a failure and 0 is a message for the user.
                iRetVal = oWrenchDrive.CheckWrenchDriveConfigured(iOrderId, oConfigType, out iDynamicCount, out iStaticCount, ref sErr);

                if (iRetVal < 0)
                    throw new System.Exception(sErr);

                if (iRetVal == 0)
                    throw new System.ApplicationException(sErr);

                // Static paths take precedence: if both counts are positive, only the static
                // tables are read.
                if (iStaticCount > 0)
                {
                    // STUFF over FOR XML PATH joins the distinct characteristic field names into
                    // one comma list and drops the leading comma, so ",A,B" becomes "A,B".
                    sbSql.Append(" SELECT STUFF((SELECT DISTINCT ',' + CHAR_FIELD ");
                    sbSql.Append(" FROM WRENCH_DRIVE_PATH_STATIC_DET WDPSD  ");
                    sbSql.Append(" INNER JOIN WRENCH_DRIVE_PATH_STATIC WDPS ON WDPSD.PATH_ID = WDPS.PATH_ID ");
                    sbSql.Append(" WHERE ORDER_ID= '" + iOrderId + "' AND CONFIG_TYPE = '" + ((int)oConfigType).ToString() + "' ");  
                    sbSql.Append(" FOR XML PATH('')),1,1,'') AS CHAR_FIELDS ");


                    // The comma list comes back as a single value in sCharField and is used both
                    // as the pivot's select list and as its IN list.
                    iRetVal = (int)oTools.GetFieldValue(sbSql.ToString(), ref sCharField, ref sErr);
                    if (iRetVal < 0)
                        throw new System.Exception(sErr);

                    // A fresh builder is needed because the list query text is still in sbSql.
                    sbSql = new StringBuilder();

                    // With no characteristic fields, a PIVOT with an empty IN list is not valid
                    // SQL, so the else branch selects the genealogy, key and path only.
                    if (sCharField.Trim().Length > 0)
                    {
                        // The inner query pivots each field's value into a column named after the
                        // field; MAX picks one value per path and field. The outer join adds the
                        // genealogy text for each path's GENO_KEY.
                        sbSql.Append(" SELECT DISTINCT CC.*,G.GENEALOGY_STRING FROM ( ");
                        sbSql.Append(" SELECT PATH_ID, ");
                        sbSql.Append(sCharField + " , GENO_KEY,  ");
                        sbSql.Append(" PATH  ");
                        sbSql.Append(" FROM   (SELECT WDPSD.PATH_ID,  ");
                        sbSql.Append(" WDPSD.CHAR_FIELD,  ");
                        sbSql.Append(" WDPSD.CHAR_VALUE,  ");
                        sbSql.Append(" WDPS.GENO_KEY,  ");
                        sbSql.Append(" WDPS.STATIC_PATH AS PATH ");
                        sbSql.Append(" FROM   WRENCH_DRIVE_PATH_STATIC_DET WDPSD  ");
                        sbSql.Append(" INNER JOIN WRENCH_DRIVE_PATH_STATIC WDPS  ");
                        sbSql.Append(" ON WDPSD.PATH_ID = WDPS.PATH_ID WHERE ORDER_ID = " + iOrderId + " AND CONFIG_TYPE = " + ((int)oConfigType).ToString() + ") UP  ");
                        sbSql.Append(" PIVOT (MAX(CHAR_VALUE)  ");
                        sbSql.Append(" FOR CHAR_FIELD IN (" + sCharField + ")) AS PVT ");
                        sbSql.Append(" ) AS CC INNER JOIN GENEALOGY G ON CC.GENO_KEY = G.GENO_KEY ");

                        // Turns the field list into a quoted IN list for the caption lookup; "A,B"
                        // becomes IN ('A','B').
                        aszSql[0] = " *, SELECT FIELD_NAME,CHAR_NAME FROM CUSTOM_CHAR_MSTR WHERE FIELD_NAME IN ('" + sCharField.Replace("'", "''").Replace(",", "','") + "')";
                        iRetVal = oTools.GetData(oTools.Native, aszSql, ref oDsCP, ref sErr);
                        if (iRetVal < 0)
                            throw new System.Exception(sErr);
                    }
                    else
                    {
                        // oDsCP stays empty on this branch, so AddGridColumns will add only the
                        // Path column.
                        sbSql.Append(" SELECT DISTINCT G.GENEALOGY_STRING,WDPS.GENO_KEY,STATIC_PATH AS PATH  ");
                        sbSql.Append(" FROM WRENCH_DRIVE_PATH_STATIC WDPS ");
                        sbSql.Append(" INNER JOIN GENEALOGY G ON WDPS.GENO_KEY = G.GENO_KEY  ");
                        sbSql.Append(" WHERE ORDER_ID = " + iOrderId + " AND CONFIG_TYPE =  " + ((int)oConfigType).ToString());
                    }
                }
                else if (iDynamicCount > 0)
                {
                    // The dynamic branch reads the path log and keeps only nodes of the
                    // characteristic type, so other folder nodes do not become columns.
                    sbSql.Append(" SELECT STUFF((SELECT DISTINCT ',' + PATH_NODE_FIELD_NAME ");
                    sbSql.Append(" FROM WRENCH_DRIVE_PATH_LOG_DET WDPLD  ");
                    sbSql.Append(" INNER JOIN WRENCH_DRIVE_PATH_LOG WDPL ON WDPLD.LOG_ID = WDPL.LOG_ID  ");
                    sbSql.Append(" WHERE ORDER_ID= '" + iOrderId + "' AND CONFIG_TYPE = '" + ((int)oConfigType).ToString() + "' ");
                    sbSql.Append(" AND PATH_NODE_TYPE = '" + (int)Shared.NucleusEnumerators.WrenchDriveFolderCreationLogic.CC_CHARACTERISTICS + "' ");
                    sbSql.Append(" FOR XML PATH('')),1,1,'') AS CHAR_FIELDS ");
                    
                    iRetVal = (int)oTools.GetFieldValue(sbSql.ToString(), ref sCharField, ref sErr);
                    if (iRetVal < 0)
                        throw new System.Exception(sErr);

                    sbSql = new StringBuilder();

                    if (sCharField.Trim().Length > 0)
                    {
                        sbSql.Append(" SELECT DISTINCT CC.*,G.GENEALOGY_STRING FROM (  ");
                        // LOG_ID takes the place PATH_ID has in the static query, and FOLDER_PATH
                        // is renamed PATH so AddGridColumns finds it the same way.
                        sbSql.Append(" SELECT LOG_ID, " + sCharField + " , GENO_KEY,   PATH  ");
                        sbSql.Append(" FROM (SELECT WDPLD.LOG_ID,   WDPLD.PATH_NODE_FIELD_NAME,   WDPLD.PATH_NODE_FIELD_VALUE,   WDPL.GENO_KEY,   WDPL.FOLDER_PATH AS PATH");
                        sbSql.Append(" FROM   WRENCH_DRIVE_PATH_LOG_DET WDPLD INNER JOIN WRENCH_DRIVE_PATH_LOG WDPL ON WDPLD.LOG_ID = WDPL.LOG_ID  ");
                        sbSql.Append(" WHERE ORDER_ID = " + iOrderId + " AND CONFIG_TYPE = " + ((int)oConfigType).ToString() +
                                    " AND PATH_NODE_TYPE = " + (int)Shared.NucleusEnumerators.WrenchDriveFolderCreationLogic.CC_CHARACTERISTICS + ") UP    ");
                        sbSql.Append(" PIVOT (MAX(PATH_NODE_FIELD_VALUE)   FOR PATH_NODE_FIELD_NAME IN (" + sCharField + ")) AS PVT  ) AS CC INNER JOIN GENEALOGY G ON CC.GENO_KEY = G.GENO_KEY  ");
                        
                        // Same caption lookup as the static branch, built from the log's field
                        // names.
                        aszSql[0] = " *, SELECT FIELD_NAME,CHAR_NAME FROM CUSTOM_CHAR_MSTR WHERE FIELD_NAME IN ('" + sCharField.Replace("'", "''").Replace(",", "','") + "')";
                        iRetVal = oTools.GetData(oTools.Native, aszSql, ref oDsCP, ref sErr);
                        if (iRetVal < 0)
                            throw new System.Exception(sErr);
                    }
                    else
                    {
                        // Without characteristic fields, only genealogy, key and folder path are
                        // selected, as in the static fallback.
                        sbSql.Append(" SELECT DISTINCT G.GENEALOGY_STRING,WDPL.GENO_KEY, FOLDER_PATH AS PATH  ");
                        sbSql.Append(" FROM WRENCH_DRIVE_PATH_LOG WDPL ");
                        sbSql.Append(" INNER JOIN GENEALOGY G ON WDPL.GENO_KEY = G.GENO_KEY  ");
                        sbSql.Append(" WHERE ORDER_ID = " + iOrderId + " AND CONFIG_TYPE =  " + ((int)oConfigType).ToString());
                    }
                }
                else
                    throw new System.ApplicationException("Drive not configured.");

                // sSql is assigned only on success; on failure the caller gets its original value
                // back.
                sSql = sbSql.ToString();
                iRetVal = 1;
            }
            catch (System.ApplicationException errExp)
            {
                iRetVal = 0;
                sErr = errExp.Message;
            }
            catch (System.Exception errGen)
            {
                iRetVal = -1;
                sErr = errGen.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Must be set before the form is shown; the load queries read it.
        /// </summary>
        public int OrderId
        {
            get { return iOrderId; }
            set { iOrderId = value; }
        }

        /// <summary>
        /// Must be set before the form is shown; its integer value filters CONFIG_TYPE in every
        /// query.
        /// </summary>
        public Shared.NucleusEnumerators.Nucleus_Objects ConfigType
        {
            get { return oConfigType; }
            set { oConfigType = value; }
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer-built layout: a toolbar with the export button above a docked grid whose only
		/// predefined column is Genealogy, first in order. It also wires the Load and export Click
		/// handlers.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmViewPaths));
            this.grdStaticPath = new DevExpress.XtraGrid.GridControl();
            this.gvStaticPath = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcGenealogyString = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tsStamp = new System.Windows.Forms.ToolStrip();
            this.tsbExportToExcel = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.grdStaticPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvStaticPath)).BeginInit();
            this.tsStamp.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdStaticPath
            // 
            this.grdStaticPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdStaticPath.Location = new System.Drawing.Point(0, 25);
            this.grdStaticPath.MainView = this.gvStaticPath;
            this.grdStaticPath.Name = "grdStaticPath";
            this.grdStaticPath.Size = new System.Drawing.Size(664, 460);
            this.grdStaticPath.TabIndex = 10;
            this.grdStaticPath.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvStaticPath});
            // 
            // gvStaticPath
            // 
            this.gvStaticPath.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcGenealogyString});
            this.gvStaticPath.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvStaticPath.GridControl = this.grdStaticPath;
            this.gvStaticPath.Name = "gvStaticPath";
            this.gvStaticPath.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvStaticPath.OptionsSelection.MultiSelect = true;
            this.gvStaticPath.OptionsView.ShowGroupPanel = false;
            // 
            // gcGenealogyString
            // 
            this.gcGenealogyString.Caption = "Genealogy";
            this.gcGenealogyString.FieldName = "GENEALOGY_STRING";
            this.gcGenealogyString.Name = "gcGenealogyString";
            this.gcGenealogyString.OptionsColumn.AllowEdit = false;
            this.gcGenealogyString.OptionsColumn.ReadOnly = true;
            this.gcGenealogyString.Visible = true;
            this.gcGenealogyString.VisibleIndex = 0;
            // 
            // tsStamp
            // 
            this.tsStamp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbExportToExcel});
            this.tsStamp.Location = new System.Drawing.Point(0, 0);
            this.tsStamp.Name = "tsStamp";
            this.tsStamp.Size = new System.Drawing.Size(664, 25);
            this.tsStamp.TabIndex = 25;
            // 
            // tsbExportToExcel
            // 
            this.tsbExportToExcel.Image = ((System.Drawing.Image)(resources.GetObject("tsbExportToExcel.Image")));
            this.tsbExportToExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExportToExcel.Name = "tsbExportToExcel";
            this.tsbExportToExcel.Size = new System.Drawing.Size(103, 22);
            this.tsbExportToExcel.Text = "Export to Excel";
            this.tsbExportToExcel.Click += new System.EventHandler(this.tsbExportToExcel_Click);
            // 
            // frmViewPaths
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(664, 485);
            this.Controls.Add(this.grdStaticPath);
            this.Controls.Add(this.tsStamp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "frmViewPaths";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Created Paths";
            this.Load += new System.EventHandler(this.frmViewPaths_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdStaticPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvStaticPath)).EndInit();
            this.tsStamp.ResumeLayout(false);
            this.tsStamp.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

	
	}
}
