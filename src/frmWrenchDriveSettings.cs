/*
 * A settings form where an administrator sets the universal drive letter and the root path for
 * non-project documents, then opens a wizard to define folders under that root. On load,
 * LoadDetails reads the stored letter and root path and enables or locks each control based on
 * those values, the user's admin access and whether documents already exist. The browse button
 * refuses to change the path if any indexed file already sits under it, then validates the folder
 * the user picks. The configure button first runs SaveRootPathAndProceed, which may write the path
 * and grant Windows write rights to each user before the wizard opens. Every helper returns 1 for
 * success, 0 for a failure whose message is shown to the user, or a negative value for an
 * unexpected failure that is logged.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Text;
using System.Data;
using WSecurity;
using Shared;
using WMsg;
using Nucleus_GateWay;

namespace WrenchDrive
{
	/// <summary>
	/// Summary description for frmWrenchDriveSettings.
	/// </summary>
	public class frmWrenchDriveSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnConfigurePath;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Holds one upper-case letter with no colon; the colon is appended where the value is
		/// compared with a path.
		/// </summary>
		private System.Windows.Forms.TextBox txtUnivDriveLetter;
		private System.Windows.Forms.Label lblUnivDriveLetter;
		private System.Windows.Forms.GroupBox gbWrenchDriveSettings;
        private System.Windows.Forms.Label lblRootPath;
        private System.Windows.Forms.TextBox txtRootPath;
        private System.Windows.Forms.Button btnBrowseRootPath;
        private LinkLabel lnkViewPaths;
        private ToolTip toolTip1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		#region InitializeComponent
		///<summary>
		///Support for InitializeComponent
		///</summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWrenchDriveSettings));
            this.btnConfigurePath = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtUnivDriveLetter = new System.Windows.Forms.TextBox();
            this.lblUnivDriveLetter = new System.Windows.Forms.Label();
            this.gbWrenchDriveSettings = new System.Windows.Forms.GroupBox();
            this.lnkViewPaths = new System.Windows.Forms.LinkLabel();
            this.btnBrowseRootPath = new System.Windows.Forms.Button();
            this.lblRootPath = new System.Windows.Forms.Label();
            this.txtRootPath = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gbWrenchDriveSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnConfigurePath
            // 
            this.btnConfigurePath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnConfigurePath.Location = new System.Drawing.Point(245, 74);
            this.btnConfigurePath.Name = "btnConfigurePath";
            this.btnConfigurePath.Size = new System.Drawing.Size(97, 23);
            this.btnConfigurePath.TabIndex = 60;
            this.btnConfigurePath.Text = "Configure/Edit";
            this.toolTip1.SetToolTip(this.btnConfigurePath, "Click to create folder structure defining a logic.");
            this.btnConfigurePath.UseVisualStyleBackColor = true;
            this.btnConfigurePath.Click += new System.EventHandler(this.btnConfigurePath_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(6, 79);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(223, 13);
            this.label2.TabIndex = 59;
            this.label2.Text = "Configure the path for non project documents:";
            // 
            // txtUnivDriveLetter
            // 
            this.txtUnivDriveLetter.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtUnivDriveLetter.Location = new System.Drawing.Point(245, 18);
            this.txtUnivDriveLetter.MaxLength = 1;
            this.txtUnivDriveLetter.Name = "txtUnivDriveLetter";
            this.txtUnivDriveLetter.Size = new System.Drawing.Size(40, 20);
            this.txtUnivDriveLetter.TabIndex = 58;
            // 
            // lblUnivDriveLetter
            // 
            this.lblUnivDriveLetter.AutoSize = true;
            this.lblUnivDriveLetter.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblUnivDriveLetter.Location = new System.Drawing.Point(6, 25);
            this.lblUnivDriveLetter.Name = "lblUnivDriveLetter";
            this.lblUnivDriveLetter.Size = new System.Drawing.Size(112, 13);
            this.lblUnivDriveLetter.TabIndex = 57;
            this.lblUnivDriveLetter.Text = "Universal Drive Letter:";
            // 
            // gbWrenchDriveSettings
            // 
            this.gbWrenchDriveSettings.Controls.Add(this.lnkViewPaths);
            this.gbWrenchDriveSettings.Controls.Add(this.btnBrowseRootPath);
            this.gbWrenchDriveSettings.Controls.Add(this.lblRootPath);
            this.gbWrenchDriveSettings.Controls.Add(this.txtRootPath);
            this.gbWrenchDriveSettings.Controls.Add(this.lblUnivDriveLetter);
            this.gbWrenchDriveSettings.Controls.Add(this.btnConfigurePath);
            this.gbWrenchDriveSettings.Controls.Add(this.txtUnivDriveLetter);
            this.gbWrenchDriveSettings.Controls.Add(this.label2);
            this.gbWrenchDriveSettings.Location = new System.Drawing.Point(12, 12);
            this.gbWrenchDriveSettings.Name = "gbWrenchDriveSettings";
            this.gbWrenchDriveSettings.Size = new System.Drawing.Size(530, 119);
            this.gbWrenchDriveSettings.TabIndex = 61;
            this.gbWrenchDriveSettings.TabStop = false;
            this.gbWrenchDriveSettings.Text = "Wrench Drive";
            // 
            // lnkViewPaths
            // 
            this.lnkViewPaths.AutoSize = true;
            this.lnkViewPaths.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lnkViewPaths.Location = new System.Drawing.Point(366, 79);
            this.lnkViewPaths.Name = "lnkViewPaths";
            this.lnkViewPaths.Size = new System.Drawing.Size(114, 13);
            this.lnkViewPaths.TabIndex = 64;
            this.lnkViewPaths.TabStop = true;
            this.lnkViewPaths.Text = "View Configured Paths";
            this.lnkViewPaths.Click += new System.EventHandler(this.lnkViewPaths_Click);
            // 
            // btnBrowseRootPath
            // 
            this.btnBrowseRootPath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnBrowseRootPath.Location = new System.Drawing.Point(476, 44);
            this.btnBrowseRootPath.Name = "btnBrowseRootPath";
            this.btnBrowseRootPath.Size = new System.Drawing.Size(26, 23);
            this.btnBrowseRootPath.TabIndex = 63;
            this.btnBrowseRootPath.Text = "...";
            this.btnBrowseRootPath.UseVisualStyleBackColor = true;
            this.btnBrowseRootPath.Click += new System.EventHandler(this.btnRootPath_Click);
            // 
            // lblRootPath
            // 
            this.lblRootPath.AutoSize = true;
            this.lblRootPath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRootPath.Location = new System.Drawing.Point(6, 52);
            this.lblRootPath.Name = "lblRootPath";
            this.lblRootPath.Size = new System.Drawing.Size(183, 13);
            this.lblRootPath.TabIndex = 61;
            this.lblRootPath.Text = "Root path for non-project documents:";
            // 
            // txtRootPath
            // 
            this.txtRootPath.Location = new System.Drawing.Point(245, 46);
            this.txtRootPath.MaxLength = 1000;
            this.txtRootPath.Name = "txtRootPath";
            this.txtRootPath.Size = new System.Drawing.Size(225, 20);
            this.txtRootPath.TabIndex = 62;
            // 
            // toolTip1
            // 
            this.toolTip1.ShowAlways = true;
            // 
            // frmWrenchDriveSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(554, 560);
            this.Controls.Add(this.gbWrenchDriveSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWrenchDriveSettings";
            this.ShowInTaskbar = false;
            this.Text = "Wrench Drive Settings";
            this.Load += new System.EventHandler(this.frmWrenchDriveSettings_Load);
            this.gbWrenchDriveSettings.ResumeLayout(false);
            this.gbWrenchDriveSettings.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
		/// <summary>
		/// Leaves oTools null, but every handler and helper here reads oTools, so callers rely on
		/// the overload that takes a Shared.Tools.
		/// </summary>
		public frmWrenchDriveSettings()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public frmWrenchDriveSettings(ref Shared.Tools roTools)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// This shared tools object is passed on to every WrenchDrive helper and to the child
			// forms this form opens.
			oTools = roTools;
		}
		#region Private member variables

		
		/// <summary>
		/// Owns toolTip1, which is built with this container, so Dispose releases it.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Shared.Tools oTools = null;
		#endregion

		#region Form events
		
		/// <summary>
		/// Turns the return code of LoadDetails into UI feedback: 0 shows the specific message, a
		/// negative value shows a generic message and is logged, and 1 shows nothing.
		/// </summary>
		private void frmWrenchDriveSettings_Load(object sender, System.EventArgs e)
		{
			try
			{
                string sErr=string.Empty;
                int iRetVal=LoadDetails(ref sErr);
                if (iRetVal == 0)
                    throw new ApplicationException(sErr);
                else if (iRetVal < 0)
                    throw new Exception(sErr);
			}
			catch (System.ApplicationException exp)
			{
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				
			}
			catch(System.Exception exp)
			{
                System.Windows.Forms.MessageBox.Show("Some unexpected error occured. Please redo the operation.", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				// Logging sits in its own try with an empty catch, so a failing logger cannot
				// raise an exception out of the event handler.
				try
				{
					oTools.ErrorLog(exp.ToString(),exp.Message,"frmWrenchDriveSettings_Load",this.Name,"WrenchDrive");
				}
				catch{}
			}
            
		}

		/// <summary>
		/// Opens the wizard only after the root path has been checked and, where needed, saved; a
		/// declined prompt or a missing folder shows its message, and the wizard does not open.
		/// </summary>
		private void btnConfigurePath_Click(object sender, System.EventArgs e)
		{
            string sErr = string.Empty;
            int iRetVal = -1;
			try
			{
                iRetVal = SaveRootPathAndProceed( ref sErr);
                if (iRetVal > 0)
                {
                    // The wizard is modal and is disposed by the using block once the user closes
                    // it.
                    using (frmWrenchDriveWizard oWizard = new frmWrenchDriveWizard(ref oTools, NucleusEnumerators.Nucleus_Objects.WrenchDrive))
                        oWizard.ShowDialog();
                }
                else if (iRetVal == 0)
                    throw (new ApplicationException(sErr));
                else
                    throw (new Exception(sErr));
				
			}
			catch (System.ApplicationException exp)
			{
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				
			}
			catch(System.Exception exp)
			{
                System.Windows.Forms.MessageBox.Show("Some unexpected error occured. Please redo the operation.", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(exp.ToString(),exp.Message,"btnRootPath_Click",this.Name,"WrenchDrive");
				}
				catch{}
			}
		}

		/// <summary>
		/// Lets the user pick a new root path, but only when no indexed file already lies under the
		/// current one and the picked folder is on the universal drive.
		/// </summary>
		private void btnRootPath_Click(object sender, System.EventArgs e)
		{
			string sUnivDriveLetter = string.Empty;
			string sMessage = string.Empty;
			string sSelectedFolder= string.Empty;
			int iRetVal = -1;
			string[] sSql=new string[1];
			DataSet Ds = new DataSet();
			string sErr = string.Empty;
            WrenchDrive oWrenchDrive = new WrenchDrive(ref oTools);
			string sBrowsedPath= string.Empty;
			string sDrivePath= string.Empty;
			
			try
			{
				sSelectedFolder = txtRootPath.Text.Trim();
				sUnivDriveLetter=txtUnivDriveLetter.Text.Trim();
				// Turns "E" into "E:" for the StartsWith check below. If the letter is empty,
				// StartsWith("") is true for any path, so no drive restriction applies.
				if (sUnivDriveLetter.Length > 0)
					sUnivDriveLetter = sUnivDriveLetter + ":";

				sSql[0] ="*,SELECT FILE_ID, VAULT_PATH, SERVER_ID,  ORIGINAL_F_NAME, SOURCE_LOCATION  FROM FILE_INDEX "; 
				iRetVal=oTools.GetData(oTools.Native,sSql,ref Ds,ref sErr);
				// The in-use check runs only when FILE_INDEX returned rows and the text box is not
				// empty; otherwise the dialog opens directly.
				if (Ds != null && Ds.Tables.Count > 0 && Ds.Tables[0].Rows.Count > 0)
				{
					if (sSelectedFolder.Trim().Length > 0)
					{
						// Each of [, ], * and % is wrapped in brackets so that DataTable LIKE
						// treats it literally, and single quotes are doubled. For example,
						// D:\Docs[1] becomes D:\Docs[[]1[]]. The trailing % turns the filter into
						// a prefix match on SOURCE_LOCATION.
						DataRow[] DrFound = Ds.Tables[0].Select("SOURCE_LOCATION like '" + System.Text.RegularExpressions.Regex.Replace(sSelectedFolder, @"[\[\]*%]", "[$0]").Replace("'", "''") + "%'");
						if (DrFound.Length > 0)
						{
							MessageBox.Show ("Data is saved in the given root path. You can not change the path.",oTools.ApplicationName,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
							// Returning here leaves the text box and the configure button
							// unchanged.
							return;
						}
					}
				}

				// The drive path is used as the starting folder of the browse dialog.
				iRetVal= oWrenchDrive.GetDrivePath(ref sDrivePath, ref sErr);
				if(iRetVal == 0)
					throw (new ApplicationException(sErr));
				else if (iRetVal < 0)
					throw (new Exception(sErr));

				iRetVal=oWrenchDrive.ShowFolderBrowseDialouge(sDrivePath,"Select Root Path",ref sBrowsedPath, ref sErr);
				if(iRetVal == 0)
					throw (new ApplicationException(sErr));
				else if (iRetVal < 0)
					throw (new Exception(sErr));

				// An empty result, for instance when no folder was chosen, leaves every control as
				// it was.
				if(sBrowsedPath.Trim().Length > 0)
				{	
					sDrivePath =sBrowsedPath;
					
					// Example: with letter "E:" and a chosen folder F:\Docs, the user sees "Root
					// Path should be in E:".
					if(!sDrivePath.StartsWith(sUnivDriveLetter))
					{
						sMessage="Root Path should be in " + sUnivDriveLetter;
						throw(new ApplicationException(sMessage));
					}

					// Drops one trailing backslash, so E:\Docs\ becomes E:\Docs and a bare drive
					// root E:\ becomes E:.
					if(sDrivePath[sDrivePath.Length - 1].ToString()=="\\")
						sDrivePath =sDrivePath.Substring(0,sDrivePath.Length - 1);

					WrenchDrive ObjWrenchDrive= new WrenchDrive(ref oTools);
					// The text box is filled and the configure button is enabled only when
					// validation returns a positive value.
					int iValidated= ObjWrenchDrive.ValidateRootPath(sDrivePath.Trim(),-1, ref sMessage);
					if(iValidated > 0)
					{
						txtRootPath.Text=sDrivePath.Trim();
						btnConfigurePath.Enabled=true;
					}
					else if (iValidated == 0)
						throw (new ApplicationException(sMessage));
					else
						throw (new Exception(sMessage));
				}
			}
			catch (System.ApplicationException exp)
			{
				System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				
			}
			catch(System.Exception exp)
			{
				System.Windows.Forms.MessageBox.Show("Some unexpected error occured. Please redo the operation.", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				try
				{
					oTools.ErrorLog(exp.ToString(),exp.Message,"btnRootPath_Click",this.Name,"WrenchDrive");
				}
				catch{}
			}
		}

        /// <summary>
        /// Opens the list of configured paths for the WrenchDrive configuration type as a modal
        /// dialog.
        /// </summary>
        private void lnkViewPaths_Click(object sender, EventArgs e)
        {
            try
            {
                using (frmViewPaths oViewPaths = new frmViewPaths(ref oTools) {ConfigType= NucleusEnumerators.Nucleus_Objects.WrenchDrive})
                    oViewPaths.ShowDialog();
                
            }
            catch (System.ApplicationException exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            catch (System.Exception exp)
            {
                System.Windows.Forms.MessageBox.Show("Some unexpected error occured. Please redo the operation.", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "WorkOrder");
                }
                catch { }
            }
        }
		#endregion

		#region public functions
		/// <summary>
		/// Adds SQL statements to the caller's list without running them, so the caller decides
		/// when and how they execute.
		/// </summary>
		public int GetQueryForExecution(ref System.Collections.ArrayList roArLstSQL, ref string rsErr)
		{
			int iRetVal=-1;
			string sSQL=string.Empty;

			try 
			{
				// The UPDATE has no WHERE clause, so every SERVER_MST row gets the same letter;
				// doubling single quotes keeps the literal intact.
				sSQL =" UPDATE SERVER_MST  Set  WRENCH_DRIVE_LETTER='" + txtUnivDriveLetter.Text.Trim().Replace("'", "''") + "'";
				roArLstSQL.Add(sSQL);

				// The root-path statement is added only when the text box holds a path, so an
				// empty box never clears a stored path.
				if ((txtRootPath.Text.Trim().Length > 0))
				{
					sSQL=string.Empty;
					if(txtRootPath.Text.Trim().Length > 0)
					{
                        // An upsert keyed on CONFIG_TYPE. A new row gets ORDER_ID -1 and
                        // PATH_CREATION_TYPE 0, while an existing row has only ROOT_PATH changed.
                        // For example, E:\O'Neil is written as 'E:\O''Neil'.
                        sSQL = " IF NOT EXISTS (SELECT ROOT_PATH FROM CONFIG_WRENCH_DRIVE WHERE CONFIG_TYPE = " +((int)(NucleusEnumerators.Nucleus_Objects.WrenchDrive)).ToString() + ") " 
										+ " BEGIN " 
										+ " INSERT INTO CONFIG_WRENCH_DRIVE (ORDER_ID,ROOT_PATH,CONFIG_TYPE,PATH_CREATION_TYPE) VALUES (-1,'" + txtRootPath.Text.Trim().Replace("'", "''") + "'," + (int)(NucleusEnumerators.Nucleus_Objects.WrenchDrive) + ",0) "
										+ " END "
										+ " ELSE "
										+ " BEGIN "
										+ " UPDATE CONFIG_WRENCH_DRIVE SET ROOT_PATH='" + txtRootPath.Text.Trim().Replace("'", "''") + "' "
                                        + " WHERE CONFIG_TYPE=" + (int)(NucleusEnumerators.Nucleus_Objects.WrenchDrive) + " END " ;

						roArLstSQL.Add(sSQL);
					}
				}
				// Reaching this point returns 1; the catch blocks apply only if building or adding
				// a statement throws.
				iRetVal=1;
			}
			catch(System.ApplicationException exp)
			{
				iRetVal=0;
				rsErr=exp.Message;
			}
			catch(System.Exception exp)
			{
				iRetVal=-1;
				rsErr=exp.Message;
			}

			return(iRetVal);
		}
		/// <summary>
		///Gets configured data and binds it to the form controls.
		/// </summary>
		/// <param name="sErr">Error Message,incase of failure</param>
		/// <returns>
		///1  - Success
		///0  - Logical Failure
		///-1 - Exception
		///</returns>
        public int LoadDetails(ref string sErr)
        {
            int iRetVal = -1;
            System.Text.StringBuilder oSBLoad = new System.Text.StringBuilder();
            string[] sSql = new string[2];
            DataSet oDs = new DataSet();
            string sUnivDriveLetter = string.Empty;
            string sRootPath = string.Empty;
            string sPath_Creation_Type = string.Empty;
            string sShared_Drive = string.Empty;
            WSecurity.Tools oWSTools = new WSecurity.Tools(ref oTools);
            try
            {
                // Two SELECT statements are concatenated into one batch in sSql[0]; only the first
                // of the two array slots is filled.
                oSBLoad.Append("*,SELECT ROOT_PATH,PATH_CREATION_TYPE FROM CONFIG_WRENCH_DRIVE WHERE CONFIG_TYPE=" + (int)(NucleusEnumerators.Nucleus_Objects.WrenchDrive));
                oSBLoad.Append("SELECT WRENCH_DRIVE_LETTER,ISNULL(WRENCH_DRIVE_SHARED_PATH,'') AS WRENCH_DRIVE_SHARED_PATH  FROM SERVER_MST ");
                sSql[0] = oSBLoad.ToString();
                iRetVal = oTools.GetData(oTools.Native, sSql, ref oDs, ref sErr);
                // Only a negative result counts as a failure here; a result of 0 moves on to the
                // dataset checks.
                if (iRetVal < 0)
                    throw new Exception(sErr);
                if (oDs != null)
                {
                    // The result tables are renamed by position, so the order of the two SELECTs
                    // must match these names.
                    if (oDs.Tables.Count > 0)
                        oDs.Tables[0].TableName = "CONFIG_WRENCH_DRIVE";
                    if (oDs.Tables.Count > 1)
                        oDs.Tables[1].TableName = "SERVER_MST";
                }
                else
                {
                    throw new Exception("Data is not Available");
                }

                // Only the first row of each table is read; if a table has no rows, its values
                // stay empty.
                if (oDs.Tables.Contains("CONFIG_WRENCH_DRIVE") && oDs.Tables["CONFIG_WRENCH_DRIVE"].Rows.Count > 0)
                {
                    sPath_Creation_Type = oDs.Tables["CONFIG_WRENCH_DRIVE"].Rows[0]["PATH_CREATION_TYPE"].ToString();
                    sRootPath = oDs.Tables["CONFIG_WRENCH_DRIVE"].Rows[0]["ROOT_PATH"].ToString();
                }
                if (oDs.Tables.Contains("SERVER_MST") && oDs.Tables["SERVER_MST"].Rows.Count > 0)
                {
                    sShared_Drive = oDs.Tables["SERVER_MST"].Rows[0]["WRENCH_DRIVE_SHARED_PATH"].ToString();
                    sUnivDriveLetter = oDs.Tables["SERVER_MST"].Rows[0]["WRENCH_DRIVE_LETTER"].ToString();
                }

                // A stored letter locks the letter box. Browsing is enabled when that drive or the
                // stored shared path exists, so an unmapped E: with a reachable shared path still
                // allows browsing.
                if (sUnivDriveLetter.Trim().Length > 0)
                {
                    txtUnivDriveLetter.Text = sUnivDriveLetter;
                    txtUnivDriveLetter.Enabled = false;
                    if (System.IO.Directory.Exists(sUnivDriveLetter + ":"))
                        btnBrowseRootPath.Enabled = true;
                    else if (System.IO.Directory.Exists(sShared_Drive))
                        btnBrowseRootPath.Enabled = true;
                    else
                        btnBrowseRootPath.Enabled = false;
                    // A stored root path locks the root box and enables configuring; without one,
                    // the user must browse for a path first.
                    if (sRootPath.Trim().Length > 0)
                    {
                        txtRootPath.Text = sRootPath;
                        txtRootPath.Enabled = false;
                        btnConfigurePath.Enabled = true;
                    }
                    else
                    {
                        txtRootPath.Enabled = true;
                        btnConfigurePath.Enabled = false;
                    }
                }
                else
                {
                    txtUnivDriveLetter.Enabled = true;
                    txtRootPath.Enabled = true;
                    btnConfigurePath.Enabled = false;
                    btnBrowseRootPath.Enabled = false;
                }

                // Runs after the enabling above so that it can override it: a result of 0 disables
                // both buttons, and any other value leaves them as they are.
                iRetVal = oWSTools.GetAdminAccess(oTools.LoginName, ref sErr);
                if (iRetVal == 0)
                {
                    btnConfigurePath.Enabled = false;
                    btnBrowseRootPath.Enabled = false;
                }

                // If any document has already been added, browsing is disabled, so an in-use root
                // path cannot be changed from this form.
                WrenchDrive oWrenchDrive = new WrenchDrive(ref oTools); 
                int iDocCount = -1;
                // This inner try handles its own failures: a logical failure is shown with an
                // information icon, and an unexpected one is only logged, so LoadDetails still
                // returns 1.
                try
                {

                    FunctionReturn oReturn = oWrenchDrive.DocumentAddedToWrenchDrive(-1, NucleusEnumerators.Nucleus_Objects.WrenchDrive, out iDocCount);
                    if (oReturn.FunctionResult == FunctionReturn.Result.Pass)
                    {
                        if (iDocCount > 0)
                        {
                            btnBrowseRootPath.Enabled = false;
                        }
                    }
                    else if (oReturn.FunctionResult == FunctionReturn.Result.Failure)
                        throw (new ApplicationException(oReturn.Message));
                    else
                        throw (new Exception(oReturn.Message));
                }
                catch (ApplicationException exp)
                {
                    System.Windows.Forms.MessageBox.Show(exp.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
                catch (Exception exp)
                {
                    try
                    {
                        oTools.ErrorLog(exp.ToString(), exp.Message, "tbWrenchDrive_Enter", this.Name, "WorkOrder");
                    }
                    catch { }
                }
                 
                iRetVal = 1;
            }
            catch (System.ApplicationException exp)
            {
                iRetVal = 0;
                sErr = exp.Message;
            }
            catch (System.Exception exp)
            {
                iRetVal = -1;
                sErr = exp.Message;
            }

            return (iRetVal);
        }
		#endregion

		#region private functions
		/// <summary>
		/// Saves the root path to the database after the user confirms the change.
		/// </summary>
		/// <param name="sErr">Error Message,incase of failure</param>
		/// <returns>
		///1  - Success
		///0  - Logical Failure
		///-1 - Exception
		///</returns>
		private int SaveRootPathAndProceed(ref string sErr)
		{
			int iRetVal=-1;
			WrenchDrive oWrenchDrive = new WrenchDrive(ref oTools);
			string sOldRootPath = string.Empty;
			string sOldDriveLetter = string.Empty;
			string sOldSharedPath = string.Empty;
			try
			{
				// The stored root path is converted to its shared-path form before the existence
				// check, so that check works where the drive letter is not mapped.
				oTools.GetFieldValue("SELECT ROOT_PATH FROM CONFIG_WRENCH_DRIVE WHERE CONFIG_TYPE = "  + ((int)NucleusEnumerators.Nucleus_Objects.WrenchDrive).ToString().Trim(),ref sOldRootPath, ref sErr);

				oWrenchDrive.ReplaceDriveLetterWithSharedPath(ref sOldRootPath, ref sOldDriveLetter, ref sOldSharedPath, ref sErr);
				// This branch handles a stored path that cannot be reached, including no stored
				// path, since Directory.Exists("") is false. It then requires the path in the text
				// box to exist, asks M_10001, and saves on Yes. Declining gives M_10002, and a
				// missing folder gives M_10003, both as logical failures.
				if (!System.IO.Directory.Exists(sOldRootPath.Trim()))
				{
					if (System.IO.Directory.Exists(this.txtRootPath.Text.Trim()))
					{
						if (MessageBox.Show(MsgManager.GetMessage("M_10001"), this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
						{
							if (txtRootPath.Text.Trim().Length > 0)
							{
								iRetVal=UpdateRootPath(ref sErr);
								// UpdateRootPath returns only 1 or -1, so this check covers all of
								// its failures.
								if(iRetVal < 0)
                                    throw (new Exception(sErr));
							}
						}
						else
							throw (new System.ApplicationException(MsgManager.GetMessage("M_10002")));
					}
					else
						throw (new System.ApplicationException(MsgManager.GetMessage("M_10003")));
				}
				else
				{
					// The new path is converted the same way, so both sides are compared in
					// shared-path form. For example, stored E:\Docs and typed E:\Docs match, and
					// no prompt appears.
					string sNewRootPath = this.txtRootPath.Text.Trim();
					string sNewDriveLetter = string.Empty;
					string sNewSharedPath = string.Empty;
					oWrenchDrive.ReplaceDriveLetterWithSharedPath(ref sNewRootPath,ref sNewDriveLetter,ref sNewSharedPath,ref sErr);
					// The comparison is exact and case-sensitive. When the paths differ and the
					// new folder exists, M_10004 asks to save, and declining gives M_17005. When
					// the new folder does not exist, nothing is written and 1 is still returned.
					if (!sOldRootPath.Trim().Equals(sNewRootPath.Trim()))
					{
						if (System.IO.Directory.Exists(sNewRootPath.Trim()))
						{
							if (MessageBox.Show(MsgManager.GetMessage("M_10004"), this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
							{
								if (txtRootPath.Text.Trim().Length > 0)
								{
									iRetVal=UpdateRootPath(ref sErr);
									if(iRetVal < 0)
										throw (new Exception(sErr));
								}
							}
							else
								throw (new System.ApplicationException(MsgManager.GetMessage("M_17005")));
						}
					}
				}
				// Reached from either branch when no exception was raised, including when the
				// paths matched.
				iRetVal=1;
			}
			catch(System.ApplicationException exp)
			{
				iRetVal=0;
				sErr=exp.Message;
			}
			catch(System.Exception exp)
			{
				iRetVal=-1;
				sErr=exp.Message;
			}
			return(iRetVal);
		}
		/// <summary>
		///Method to update Root Path in CONFIG_WRENCH_DRIVE Table and assign the path rights.
		/// </summary>
		/// <param name="sErr">Error Message,incase of failure</param>
		/// <returns>
		///1  - Success
		///-1 - Failure
		///</returns>
        private int UpdateRootPath(ref string sErr)
        {

            string[] sSQL = new string[1];
            string[] sUpdatedRow = new string[1];
            int iRetVal = -1;
            System.Text.StringBuilder sbQry = new System.Text.StringBuilder();

            try
            {
                // An upsert keyed on CONFIG_TYPE. The UPDATE uses the untrimmed text with quotes
                // doubled, while the INSERT passes the text through oTools.CompileSQL.
                sbQry.Append(" IF EXISTS(SELECT * FROM CONFIG_WRENCH_DRIVE WHERE CONFIG_TYPE = " + (int)(NucleusEnumerators.Nucleus_Objects.WrenchDrive) + ") ");
                sbQry.Append(" BEGIN ");
                sbQry.Append(" UPDATE CONFIG_WRENCH_DRIVE SET ROOT_PATH = '" + txtRootPath.Text.Replace("'", "''") + "' WHERE CONFIG_TYPE = " + (int)(NucleusEnumerators.Nucleus_Objects.WrenchDrive));
                sbQry.Append(" END ");
                sbQry.Append(" ELSE ");
                sbQry.Append(" BEGIN ");
                sbQry.Append(" INSERT INTO CONFIG_WRENCH_DRIVE  ");
                sbQry.Append(" (ORDER_ID,ROOT_PATH,GEN_DISP_STYLE,PATH_CREATION_TYPE,CONFIG_TYPE) ");
                sbQry.Append(" VALUES ");
                sbQry.Append(" ('-1','" + oTools.CompileSQL(txtRootPath.Text) + "','','','" + (int)(NucleusEnumerators.Nucleus_Objects.WrenchDrive) + "') ");
                sbQry.Append(" END ");
                sSQL[0] = sbQry.ToString();
                // A result below 1 from ExecuteSQL counts as failure, so the rights step below
                // runs only after the row has been written.
                if (oTools.ExecuteSQL(oTools.Native, sSQL, ref sUpdatedRow, ref sErr) < 1)
                    throw new Exception(sErr);

                // Both kinds of failure from the rights step land in the single catch and become
                // -1, so the caller treats them as unexpected.
                iRetVal=AssignWrenchDrivePathRight(ref sErr);
                if (iRetVal == 0)
                    throw (new System.ApplicationException(sErr));
                else if (iRetVal < 0)
                    throw (new System.Exception(sErr));

                iRetVal=1;
            }
            catch (System.Exception ex)
            {
                iRetVal=-1;
                sErr = ex.Message;
            }
            return (iRetVal);
        }
        /// <summary>
        /// Assigns windows directory rights on the selected path to the windows users.
        /// </summary>
        /// <param name="sErr">Error Message,incase of failure</param>
        /// <returns>
        ///1  - Success
        ///0  - Logical Failure
        ///-1 - Exception
        ///</returns>
        public int AssignWrenchDrivePathRight(ref string sErr)
        {
            // Fills the input tables of a schema dataset with one directory row and one
            // user-security row per Windows user, linked by PROCESS_ID, then passes the dataset to
            // the Windows security utility.
            Nucleus_GateWay.cUtilities oNUCUtilities = new Nucleus_GateWay.cUtilities(ref oTools);
            DataSet dsSchema = new DataSet();
            NucleusEnumerators.ReturnCode_Nucleus iReturn;
            DataTable dtWindowsDetails = new DataTable();

            DataRow Row = null;
            WrenchDrive oWrenchDrive = new WrenchDrive(ref oTools);
            int iRetVal = -1;
            string sReplacedFolder = string.Empty;
            string sDrivePath = string.Empty;
            string sArchiveSharedDrivePath = string.Empty;
            string sArchiveDriveLetter = string.Empty;

            try
            {
                iReturn = oNUCUtilities.GetSchemaApplyWindowsSecurity( ref dsSchema, ref sErr);
                // Pass continues, UnExpectedError becomes -1, and any other code becomes a logical
                // failure (0).
                if (iReturn != NucleusEnumerators.ReturnCode_Nucleus.Pass && iReturn != NucleusEnumerators.ReturnCode_Nucleus.UnExpectedError)
                    throw (new ApplicationException(sErr));
                else if (iReturn != NucleusEnumerators.ReturnCode_Nucleus.Pass)
                    throw (new Exception(sErr));

                // GetWindowsUsers returns 1 only with at least one row, so the loop below always
                // has users to process.
                iRetVal = GetWindowsUsers(ref dtWindowsDetails, ref sErr);
                if (iRetVal == 0)
                    throw (new System.ApplicationException(sErr));
                else if (iRetVal < 0)
                    throw (new System.Exception(sErr));


                if ((dtWindowsDetails != null) && dtWindowsDetails.Rows.Count > 0)
                {
                    // PROCESS_ID is the row index i, which pairs each INPUT_DIRECTORY row with the
                    // INPUT_USER_SECURITY row added in the same pass.
                    for (int i = 0; i < dtWindowsDetails.Rows.Count; i++)
                    {
                        ///////fill structure data
                        Row = null;
                        Row = dsSchema.Tables["INPUT_DIRECTORY"].NewRow();
                        Row["PROCESS_ID"] = i;

                        sDrivePath = txtRootPath.Text.Trim();
                        sReplacedFolder = sDrivePath;
                        // Swaps the drive letter for the shared path in the text-box value. For
                        // example, E:\Docs with letter E and shared path \\server\share becomes
                        // \\server\share\Docs. A result of 0 or below aborts the whole run.
                        iRetVal = oWrenchDrive.ReplaceDriveLetterWithSharedPath(ref sDrivePath, ref sArchiveDriveLetter, ref sArchiveSharedDrivePath, ref sErr);
                        if (iRetVal > 0)
                            sReplacedFolder = sReplacedFolder.Replace(sArchiveDriveLetter + ":", sArchiveSharedDrivePath);
                        else if (iRetVal == 0)
                            throw (new System.ApplicationException(sErr));
                        else
                            throw (new System.Exception(sErr));

                        Row["DIRECTORY_PATH"] = sReplacedFolder;
                        dsSchema.Tables["INPUT_DIRECTORY"].Rows.Add(Row);

                        Row = null;
                        Row = dsSchema.Tables["INPUT_USER_SECURITY"].NewRow();
                        Row["PROCESS_ID"] = i;

                        Row["WINDOWS_USER_NAME"] = dtWindowsDetails.Rows[i]["LOGIN_NAME"].ToString().Trim();
                        // Every listed user gets Write rights, with access type New.
                        Row["WINDOWS_RIGHT"] = NucleusEnumerators.Utilities.WindowsSecurity.Write;
                        Row["ACCESS_TYPE"] = NucleusEnumerators.Utilities.DirectoryAccessType.New;
                        dsSchema.Tables["INPUT_USER_SECURITY"].Rows.Add(Row);
                    }
                }

                iReturn = oNUCUtilities.ApplyWindowsSecurityToDirectory( ref dsSchema, ref sErr);

                iRetVal = 1;
            }
            catch (ApplicationException Appexp) { iRetVal = 0; sErr = Appexp.Message; }
            catch (Exception Exexp) { iRetVal = -1; sErr = Exexp.Message; }
            return iRetVal;
        }
        /// <summary>
        /// Gets the windows user details from the Nucleus application.
        /// </summary>
        /// <param name="oDtWindowsUsers">DataTable object which is return in which windows user details will be stored</param>
        /// <param name="sErr">Error description</param>
        private int GetWindowsUsers(ref DataTable oDtWindowsUsers, ref string sErr)
        {
            int iRetVal = -1;
            Shared.Enumerators.ReturnCodes oRt;
            string sAuthentication = string.Empty;
            string[] sSQL = new string[1];
            DataSet dsWindwosUsers = new DataSet();
            try
            {
                // Windows users are read only when the configured authentication type is not the
                // Nucleus type; otherwise the method returns 0 with M_10005.
                oRt = oTools.GetFieldValue("SELECT AUTHENTICATION_TYPE FROM SYS_CONFIG", ref sAuthentication, ref sErr);
                if (oRt == Shared.Enumerators.ReturnCodes.Pass)
                {
                    if (sAuthentication != ((int)NucleusEnumerators.Nucleus_AuthenticationType.Nucleus).ToString())
                    {
                        sSQL[0] = "*,SELECT DISTINCT * FROM USER_AUTHENTICATION_DETAILS ";
                        iRetVal = oTools.GetData(oTools.Native, sSQL, ref dsWindwosUsers, ref sErr);

                        // A failed query, a missing table or an empty result all become M_10005 as
                        // a logical failure.
                        if (iRetVal != 1 || dsWindwosUsers == null || dsWindwosUsers.Tables.Count < 1 || dsWindwosUsers.Tables[0].Rows.Count < 1)
                            throw (new ApplicationException(MsgManager.GetMessage("M_10005")));
                        // The table is copied out of the local dataset, and the copy is handed
                        // back through the ref parameter.
                        oDtWindowsUsers = dsWindwosUsers.Tables[0].Copy();
                    }
                    else
                        throw (new ApplicationException(MsgManager.GetMessage("M_10005")));
                }
                else if (oRt == Shared.Enumerators.ReturnCodes.UnExpectedError)
                    throw (new Exception(sErr));
                else
                    throw (new ApplicationException(MsgManager.GetMessage("M_10005")));
            }
            catch (ApplicationException Appexp) { iRetVal = 0; sErr = Appexp.Message; }
            catch (Exception Exexp) { iRetVal = -1; sErr = Exexp.Message; }
            return iRetVal;
        }
		#endregion
	}
}
