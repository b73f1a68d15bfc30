/*
 * Event handlers for a DevExpress wizard form that configures paths for an order and configuration
 * type. Most handlers call helper methods that return an int status and fill a ref message string.
 * A positive status means success. Zero is raised as an ApplicationException and shown in a
 * message box. A negative status is raised as an Exception and only written to the error log.
 * Fields such as oTools, oDsLevels, oDsGenealogy, bQSelectAll, bValueChanged and
 * bConfigurationSaved carry state between handlers: Finish sets bConfigurationSaved, and closing
 * the form without it rolls the path creation type back.
 */
#region Imports

using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Data.OleDb;
using System.ComponentModel;
using DevExpress.XtraWizard;

using Shared;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils.Drawing;
using DevExpress.Utils;
using Nucleus_GateWay;
using System.Windows.Forms;

#endregion

namespace WrenchDrive
{
	public partial class frmWrenchDriveWizard : System.Windows.Forms.Form
	{
		
	#region GridControl Events

		/// <summary>
		/// When focus moves to a row whose SELECTED value is not 1, the first row holding 1 in the
		/// gcSelected column is cleared to 0. The newly focused row is not set to 1 here.
		/// </summary>
		private void gvLogic_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			
			DataRow oDr = null;
			int iSelectedRowHandle = -1;

			try
			{
				
				// The value is compared as trimmed text, so a stored 1 and a padded "1 " both
				// count as selected.
				if (!(gvLogic.GetDataRow(e.FocusedRowHandle)["SELECTED"].ToString().Trim() == "1"))
				{
					iSelectedRowHandle = gvLogic.LocateByValue(0, gcSelected, 1);
					oDr = gvLogic.GetDataRow(iSelectedRowHandle);
					oDr["SELECTED"] = 0;
				}


			}
			catch (ApplicationException AppEx)
			{
				MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "gvLogic_FocusedRowChanged", this.Name, "WrenchDrive");
				}
				catch{}
			}

		}

	#endregion
		
	#region ComboBox Events

		/// <summary>
		/// Runs three steps in a chain, and each step runs only if the one before returned a
		/// positive status. The steps are collecting the genealogy keys, filling sample values for
		/// the chosen index into oDsLevels, and reloading the sample path. The last status reached
		/// then decides which exception, if any, is raised.
		/// </summary>
		private void cboCreateUsing_SelectedIndexChanged(object sender, System.EventArgs e)
		{  
			int iReturn = -1;
			string sReturn = string.Empty;
			string sGenoKeys = string.Empty;

			try
			{
				// Nothing happens until oDsLevels exists and holds at least one table.
				if (oDsLevels == null || oDsLevels.Tables.Count < 1)
					return;
				iReturn = GetCommaSeperatedGenoKeys(ref sGenoKeys, ref sReturn);
				if (iReturn > 0)
					iReturn = new WrenchDrive(ref oTools).FillSampleValues(cboCreateUsing.SelectedIndex, ref oDsLevels, sGenoKeys, ref sReturn);
				if (iReturn > 0)
					iReturn = ReloadSamplePath(ref sReturn);

				// A positive status falls through with no message. Only zero or a negative value
				// reach the catch blocks.
				if (iReturn < 0)
					throw new Exception(sReturn);
				else if (iReturn == 0)
					throw new ApplicationException(sReturn);
			}
			catch (ApplicationException AppEx)
			{
				MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "cboCreateUsing_SelectedIndexChanged", this.Name, "WrenchDrive");
				}
				catch{}
			}

		}

	#endregion

	#region Button Events

		/// <summary>
		/// Moves the focused row up one place through MoveRow, and marks the form as changed only
		/// when the move succeeds.
		/// </summary>
		private void btnMoveUp_Click(object sender, System.EventArgs e)
		{

			string sReturn = string.Empty;
			int ipFocusedRowHandle;
			int iRetVal = -1;

			try
			{

				ipFocusedRowHandle = gvLogic.FocusedRowHandle;

				// int.MinValue is DevExpress's invalid row handle, so there is no focused row to
				// move.
				if (ipFocusedRowHandle == int.MinValue)
					return;

				iRetVal = MoveRow(ipFocusedRowHandle, MovementDirection.Up, ref sReturn);
				if (iRetVal == 0)
					throw new ApplicationException(sReturn);
				if (iRetVal < 0)
					throw new Exception(sReturn);

				// Reached only after both status checks pass.
				bValueChanged = true;

			}
			catch (ApplicationException AppEx)
			{
				MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "btnMoveUp_Click", this.Name, "WrenchDrive");
				}
				catch{}
			}

		}

		/// <summary>
		/// Same flow as btnMoveUp_Click, with MovementDirection.Down.
		/// </summary>
		private void btnMoveDown_Click(object sender, System.EventArgs e)
		{
			
			string sReturn = string.Empty;
			int ipFocusedRowHandle;
			int iRetVal = -1;
		
			try
			{
				
				ipFocusedRowHandle = gvLogic.FocusedRowHandle;

				if (ipFocusedRowHandle == int.MinValue)
					return;

				iRetVal = MoveRow(ipFocusedRowHandle, MovementDirection.Down, ref sReturn);
				if (iRetVal == 0)
					throw new ApplicationException(sReturn);
				if (iRetVal < 0)
					throw new Exception(sReturn);

				bValueChanged = true;

			}
			catch (ApplicationException AppEx)
			{
				MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "btnMoveDown_Click", this.Name, "WrenchDrive");
				}
				catch{}
			}

		}

	#endregion

	#region Wizard Events

		/// <summary>
		/// Saves the wizard in three ordered steps. It builds the bulk copy dataset, saves it with
		/// the selected genealogy keys, and then updates the display style and path creation type
		/// in CONFIG_WRENCH_DRIVE. Any failure sets e.Cancel so the wizard stays open and
		/// bConfigurationSaved stays false.
		/// </summary>
		private void wcWrenchDrive_FinishClick(object sender, System.ComponentModel.CancelEventArgs e)
		{
			
			int iReturn = -1;
			DataSet oDsConfiguration = new DataSet();
			string sReturn = string.Empty;
			string sGenoKeys = string.Empty;
			System.Text.StringBuilder sbSql = new System.Text.StringBuilder();
			string[] sSqlArray = new string[1];
			string[] sFailedObjects = new string[1];
			
			try
			{

				Cursor.Current = Cursors.WaitCursor;
				
				iReturn = FillBulkCopyDataset(ref oDsConfiguration, ref sReturn);
				
				if (iReturn == 0)
					throw new ApplicationException(sReturn);
				else if (iReturn < 0)
					throw new Exception(sReturn);
				
				// Joins every GENO_KEY of SEL_GENEALOGY into one string. For example, keys 3, 7
				// and 12 give "3,7,12". A null GENO_KEY makes Field<int> throw, which ends in the
				// logging catch.
				sGenoKeys = String.Join(",", oDsGenealogy.Tables["SEL_GENEALOGY"].AsEnumerable().Select(Row => Row.Field<int>("GENO_KEY")).ToArray());

				iReturn = SaveConfiguration(oDsConfiguration, sGenoKeys, ref sReturn);
				
				if (iReturn == 0)
					throw new ApplicationException(sReturn);
				else if (iReturn < 0)
					throw new Exception(sReturn);
				
				// The EXISTS test filters on CONFIG_TYPE alone, while the UPDATE also requires
				// ORDER_ID = iOrderId. If no row exists, nothing is written. With combo indexes 1
				// and 0 the SET clause reads "GEN_DISP_STYLE = 1,PATH_CREATION_TYPE = 0". With no
				// selection it would be -1.
				sbSql.Append(" IF EXISTS(SELECT ROOT_PATH FROM CONFIG_WRENCH_DRIVE WHERE CONFIG_TYPE = " + (int)oConfigType + ") ");
				sbSql.Append(" BEGIN UPDATE CONFIG_WRENCH_DRIVE SET ");
				sbSql.Append(" GEN_DISP_STYLE = " + cboCreateUsing.SelectedIndex.ToString().Trim() + ",");
				sbSql.Append("PATH_CREATION_TYPE = " + cbConfigMethod.SelectedIndex.ToString().Trim() + " ");
				sbSql.Append(" WHERE CONFIG_TYPE = " + (int)oConfigType + " AND ORDER_ID = " + iOrderId);
				sbSql.Append(" END  ");

				sSqlArray[0] = sbSql.ToString();
				
				// Any result below 1 is treated as an error, so it is logged rather than shown to
				// the user.
				if (oTools.ExecuteSQL(oTools.Native, sSqlArray, ref sFailedObjects, ref sReturn) < 1)
					throw new Exception(sReturn);

				bConfigurationSaved = true;

			}
			catch (ApplicationException AppEx)
			{
				e.Cancel = true;
				MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				e.Cancel = true;
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "wcWrenchDrive_FinishClick", this.Name, "WrenchDrive");
				}
				catch{}
			}

			// Placed after the catch blocks, so the wait cursor is reset whether the save
			// succeeded or failed.
			Cursor.Current = Cursors.Default;
			
		}

	#endregion 

	#region GridView Events

		/// <summary>
		/// Paints the gcChk header as a select-all check box that reflects bQSelectAll. Other
		/// columns keep default painting.
		/// </summary>
		private void gvStaticPath_CustomDrawColumnHeader(System.Object sender, DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs e)
		{

			try
			{
					
				if (e.Column == gcChk)
				{
						
					// Clearing the inner elements drops glyphs such as the sort arrow, leaving
					// only the background under the check box.
					e.Info.InnerElements.Clear();
						
					e.Painter.DrawObject(e.Info);

					DrawCheckBox(e, bQSelectAll, " ", DevExpress.Utils.HorzAlignment.Center); 

					// Handled stops the grid from painting the header again over the check box.
					// Any drawing exception is silently ignored.
					e.Handled = true;
				}


			}
			catch (Exception)
			{ }

		}

		/// <summary>
		/// A release over the gcChk header toggles bQSelectAll and applies it to the rows through
		/// ChkStateDocuments. btnCreatePath is then enabled only if at least one row is checked.
		/// </summary>
		private void gvStaticPath_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{

			string sMsg = string.Empty;	
			int iRetVal = -1;
				 
			try
			{					
					
				DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo;
				// Uses the current cursor position converted from screen to grid coordinates,
				// rather than the coordinates in e.
				Point pt = gvStaticPath.GridControl.PointToClient(Control.MousePosition);
				hitInfo = gvStaticPath.CalcHitInfo(pt);	
														
				if (hitInfo.InColumn && (hitInfo.Column == gcChk))
				{
					
					bQSelectAll = !bQSelectAll;
					ChkStateDocuments(bQSelectAll, ref sMsg);
					
					iRetVal = CreatePathCheckedCount(ref sMsg);
					// A negative count is an error and is logged, leaving the button state as it
					// was.
					if (iRetVal < 0)
						throw new Exception(sMsg);
					if (iRetVal > 0)
						btnCreatePath.Enabled = true;
					else
						btnCreatePath.Enabled = false;
						
				}


			}
			catch (Exception ex)
			{
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "gvStaticPath_MouseUp", this.Name, "WrenchDrive");
				}
				catch{}
			}

		}
	#endregion

	#region Wizard Events

		private void wcWrenchDrive_CancelClick(object sender, System.ComponentModel.CancelEventArgs e)
		{
			
			
			try
			{
				
			}
			catch (ApplicationException AppEx)
			{
				MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				MessageBox.Show("An Unexpected error occured. Please redo the operation.", oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "wcWrenchDrive_CancelClick", this.Name, "WrenchDrive");
				}
				catch{}
			}
			
		}

	#endregion

	#region Form Events
		/// <summary>
		/// Reads the root path and checks whether a configuration already exists. If either count
		/// is positive, the welcome page is hidden and the wizard jumps straight to WPSelectDocGen.
		/// </summary>
		private void frmWrenchDriveWizard_Load(object sender, System.EventArgs e)
		{

			WrenchDrive oWrenchDrive = new WrenchDrive(ref oTools);

			int iReturn = -1;
			int iStaticCount = -1;
			int iDynamicCount = -1;
			string sReturn = string.Empty;
						
			try
			{
				
				sRootPath = oWrenchDrive.GetRootPath(oConfigType, iOrderId);

				iReturn = oWrenchDrive.CheckWrenchDriveConfigured(iOrderId, oConfigType, out iDynamicCount, out iStaticCount, ref sReturn);

				 if (iStaticCount > 0 || iDynamicCount > 0)
				 {
					 
					 welcomeWPWrenchDrive.Visible = false;					 
					 // The folder page's commit handler is called directly so that its work is
					 // done before the wizard skips past that page.
					 WPFolderConfiguration_PageCommit(WPFolderConfiguration, EventArgs.Empty);
					 this.wcWrenchDrive.SelectedPage = this.WPSelectDocGen;

				 }

			}
			catch (ApplicationException AppEx)
			{
				MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				MessageBox.Show("An Unexpected error occured. Please redo the operation.", oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "frmWrenchDriveWizard_Load", this.Name, "WrenchDrive");
				}
				catch{}
			}
			
		}

		/// <summary>
		/// Rolls back the path creation type whenever the form closes without a successful Finish.
		/// Closing is never cancelled here, even if the rollback fails.
		/// </summary>
		private void frmWrenchDriveWizard_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			
			int iReturn = -1;
			string sReturn = string.Empty;
			
			try
			{
				
				if (!bConfigurationSaved)
				{
					 // A zero status is shown to the user and a negative one is logged, after
					 // which the form still closes.
					 iReturn = UpdatePathCreationType(Transaction.Rollback, ref sReturn);

					if (iReturn < 0)
					    throw new Exception(sReturn);
					else if (iReturn == 0)
					    throw new ApplicationException(sReturn);
				}

			}
			catch (ApplicationException AppEx)
			{
				MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "wcWrenchDrive_CancelClick", this.Name, "WrenchDrive");
				}
				catch{}
			}
		}
	#endregion

	#region Repository Check edit events

		/// <summary>
		/// Keeps btnCreatePath enabled only while at least one row in gvStaticPath is checked.
		/// </summary>
		private void rpiChkEdit_EditValueChanged(System.Object sender, System.EventArgs e)
		{
			
			string sMsg = string.Empty;
			
			try
			{
			
				// Posting the editor first writes the new check value to the data source, so the
				// count below sees the edited state rather than the previous one.
				gvStaticPath.PostEditor();

				
				// A negative error status falls into the else branch and disables the button,
				// unlike the mouse-up handler, which logs it.
				if (CreatePathCheckedCount(ref sMsg) > 0)
					btnCreatePath.Enabled = true;
				else
					btnCreatePath.Enabled = false;

			}
			catch (ApplicationException AppEx)
			{
				MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "rpiChkEdit_CheckStateChanged", this.Name, "WrenchDrive");
				}
				catch{}
			}
		
		}

		private void rpiChkEdit_EditValueChanging(System.Object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			
			try
			{

				int[] ipRows = gvStaticPath.GetSelectedRows();

				if (ipRows.Length > 0)
				{

				}


			}
			catch (ApplicationException AppEx)
			{
				MessageBox.Show(AppEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				try
				{
					oTools.ErrorLog(ex.ToString(), ex.Message, "rpiChkEdit_EditValueChanging", this.Name, "WrenchDrive");
				}
				catch{}
			}

		}

	#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's component container only during explicit disposal, then lets
			// the base form release its own resources.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
				
	}

}
