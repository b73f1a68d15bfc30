/*
 * Drives a multi-page wizard that stores a folder-path configuration for one order and config type
 * in CONFIG_WRENCH_DRIVE. Each page change in wcWrenchDrive_SelectedPageChanged loads and binds
 * the data that page needs into the DataSets held as fields, and later pages read what earlier
 * pages left there. The helper methods share one return convention: 1 means success, 0 means a
 * validation problem whose text goes in sErr for a message box, and -1 means an unexpected error
 * whose text callers log. Database access goes through the shared oTools instance, and duplicate
 * or overlapping paths are checked against the in-memory matrix in oDsMatrix.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Sql;

using System.Windows.Forms;

using Shared;

using DevExpress.XtraWizard;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using RepositoryItemCheckEdit = DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit;

namespace WrenchDrive
{
    public partial class frmWrenchDriveWizard : System.Windows.Forms.Form
    {
        #region "Private Variables"
        /// <summary>
        /// Shared helper passed in by the caller; every query, error log and message-box title in
        /// this form goes through it.
        /// </summary>
        private Tools	    oTools	            =	null;
        /// <summary>
        /// Currently chosen path creation method. It stays -1 until the folder configuration page
        /// reads the stored value, and after that it decides which queries and pages apply.
        /// </summary>
        private int         iFolderConfigMeth   =   -1;
        /// <summary>
        /// Value read the first time the folder configuration page opens from the welcome page.
        /// UpdatePathCreationType writes it back on Rollback.
        /// </summary>
        private int         iFolderConfigMethOld=   -1;
        /// <summary>
        /// Display style returned by the path logic dialog in btnCreatePath_Click.
        /// </summary>
        private int         iGenoDispStyle      =   -1;
        private int         iOrderId            =   -1;
        DataSet             oDsGenealogy        =   null;
        DataSet             oDsCP               =   null;
        DataSet             oDsFCM              =   null;
        DataSet             oDsCP_LOV           =   null;
        /// <summary>
        /// The path matrix. Table 0 holds one row per combination, with PATH, GENO_KEY, CHK and
        /// EDITABLE columns, and the checks below read it directly.
        /// </summary>
        DataSet oDsMatrix   =   new DataSet();
        DataSet oDsLevels   =   new DataSet();
        DataSet oDsWrenchDriveLevels = new DataSet();
        /// <summary>
        /// Template string returned by the path logic dialog. An empty value means the dialog
        /// produced no path, so no path is loaded.
        /// </summary>
        string  sSelGenealogy   =   string.Empty;
        string  sSelCP          =   string.Empty;
        string  sPathTemplateString =   string.Empty;
        string  sRootPath           =   string.Empty;
        bool bValueChanged          =   false;
        bool bConfigurationSaved    =   false;
        bool bQSelectAll = false;
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region "Public Methods"
        #region "Constructor"
        /// <summary>
        /// Only the reference to roTools is copied, so this form and the caller share one helper.
        /// It is assigned before InitializeComponent so that the helper is already set if anything
        /// during initialization uses it.
        /// </summary>
        public frmWrenchDriveWizard(ref Tools  roTools, Shared.NucleusEnumerators.Nucleus_Objects roConfigType)
        {
            oTools = roTools;
            InitializeComponent();
            oConfigType = roConfigType;
        }
        #endregion

        #region "Private Methods"
        /// <summary>
        /// Joins the GENO_KEY values of the selected-genealogy grid into a comma list, for example
        /// rows 4, 9, 12 give "4,9,12". The grid's DataSource must be a DataView; anything else
        /// fails the cast and returns -1. With no rows, sGenoKeys keeps whatever the caller passed
        /// in, and the method still returns 1.
        /// </summary>
        private int GetCommaSeperatedGenoKeys( ref string sGenoKeys ,ref string sErr)
        {
            int iRetVal = -1;
            DataTable dtGenoKeys = new DataTable();
            try
            {
                if (grdSelGenealogy != null && grdSelGenealogy.DataSource != null)
                    dtGenoKeys = ((DataView)(grdSelGenealogy.DataSource)).ToTable();
                if (dtGenoKeys != null && dtGenoKeys.Rows.Count > 0)
                {
                    // Field<int> requires GENO_KEY to be an int column; this list is inserted
                    // unquoted into SQL IN clauses by the callers.
                    sGenoKeys = string.Join(",",(dtGenoKeys.AsEnumerable().Select(Row => Row.Field<int>("GENO_KEY"))).ToArray());
                }
                iRetVal = 1;
            }
            catch (ApplicationException exc)
            {
                iRetVal = 0;
                sErr = exc.Message;
            }
            catch (Exception exc)
            {
                iRetVal = -1;
                sErr = exc.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Rejects sPath if another genealogy already uses it, a path beneath it, or any of its
        /// parent folders. The first check is a prefix match and the loop then walks up one level
        /// at a time. For example, "C:\A\B\" is tested, then "C:\A\", then "C:\", and the loop ends
        /// at an empty string. A conflict returns 0 with a message.
        /// </summary>
        private int CheckSamePathExists(string sPath, int iGenoKey, ref string sErr)
        {
            int iRetVal = -1;
            try
            {
                DataTable oDT = oDsMatrix.Tables[0];
                // DataTable.Select LIKE treats *, % and brackets specially, so each of those
                // characters is wrapped in brackets to match it literally. Quotes are doubled, and
                // the trailing % turns the test into a starts-with match.
                DataRow[] oDR = oDT.Select("PATH LIKE '" + System.Text.RegularExpressions.Regex.Replace(sPath.Trim(), @"[\[\]*%]", "[$0]").Replace("'", "''") + "%'  AND GENO_KEY <> '" + iGenoKey.ToString() + "'");
                if (oDR.Length > 0)
                    throw new ApplicationException("Path is already selected for another genealogy.");
                else
                {
                    do
                    {
                        // Searching from Length - 2 skips a trailing backslash, so the cut removes
                        // the last folder name and keeps the slash before it. When no earlier
                        // backslash exists, LastIndexOf returns -1 and the substring becomes
                        // empty, which ends the loop.
                        sPath = sPath.Substring(0, sPath.LastIndexOf("\\", sPath.Length - 2) + 1);
                        if (sPath.Trim().Length > 0)
                        {
                            oDR = oDsMatrix.Tables[0].Select("PATH = '" + sPath.Replace("'", "''") + "'  AND GENO_KEY <> '" + iGenoKey.ToString() + "'");
                            if (oDR.Length > 0)
                                throw new ApplicationException("Path is already selected for another genealogy.");
                        }
                    }
                    while (sPath.Length > 0);
                }
                iRetVal = 1;
            }
            catch (ApplicationException exc)
            {
                iRetVal = 0;
                sErr = exc.Message;
            }
            catch (Exception exc)
            {
                iRetVal = -1;
                sErr = exc.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Writes the path creation method for this order and config type. Start stores the current
        /// choice. Rollback restores iFolderConfigMethOld, and only when the choice has changed.
        /// Any other Transaction value builds no query and returns 1 without touching the database.
        /// </summary>
        private int UpdatePathCreationType(Transaction oTrans, ref string sErr)
        {
            int iRetVal = -1;
            string[] arrQuery = new string[1];
            string[] arrResults = new string[1];
            try
            {
                if (oTrans == Transaction.Start)
                {
                    arrQuery[0] = "UPDATE CONFIG_WRENCH_DRIVE SET PATH_CREATION_TYPE = " + 
                                    iFolderConfigMeth.ToString() + " WHERE ORDER_ID = " + 
                                        iOrderId.ToString() + " AND CONFIG_TYPE = '" + ((int)oConfigType).ToString().Trim() + "'";
                }
                else if (oTrans == Transaction.Rollback)
                {
                    if (iFolderConfigMeth != iFolderConfigMethOld)
                        arrQuery[0] = "UPDATE CONFIG_WRENCH_DRIVE SET PATH_CREATION_TYPE = " + 
                                        iFolderConfigMethOld.ToString() + " WHERE ORDER_ID = " + 
                                            iOrderId.ToString() + " AND CONFIG_TYPE = '" + ((int)oConfigType).ToString().Trim() + "'";
                }
                if (arrQuery[0] != null && arrQuery[0].Trim().Length > 0)
                {
                    // ExecuteSQL results below 1 are treated as failures and reported as
                    // unexpected errors (-1), not as validation messages.
                    if ((oTools.ExecuteSQL(oTools.Native, arrQuery, ref arrResults, ref sErr)) < 1)
                        throw new Exception(sErr);
                }
                iRetVal = 1;
            }
            catch (ApplicationException exc)
            {
                iRetVal = 0;
                sErr = exc.Message;
            }
            catch (Exception exc)
            {
                iRetVal = -1;
                sErr = exc.Message;
            }
            return iRetVal;
        }

        
        /// <summary>
        /// Builds the sample label from sRootPath plus each non-empty SAMPLE_VALUE in oDsLevels, in
        /// the order of the table's DefaultView, so the view's sort and filter decide the order.
        /// For example, root "D:\Root" with values "Plant", "" and "Line" gives "Sample Path:
        /// D:\Root\Plant\Line". An empty or missing levels table returns 0.
        /// </summary>
        private int ReloadSamplePath(ref string sErr)
        {
            int iRetVal = -1;
            string sPath = string.Empty;
            try
            {
                if (oDsLevels == null || oDsLevels.Tables.Count < 1 || oDsLevels.Tables[0].Rows.Count < 1)
                    throw new ApplicationException("Failed to load path.");
                sPath="Sample Path: "+sRootPath;
                // DefaultView.ToTable() builds a fresh table on each call. The loop bound and both
                // reads use it, so all of them see the same view order.
                for (int i = 0; i < oDsLevels.Tables[0].DefaultView.ToTable().Rows.Count; i++)
                {
                    if (oDsLevels.Tables[0].DefaultView.ToTable().Rows[i]["SAMPLE_VALUE"].ToString().Trim().Length >0)
		                sPath=sPath+"\\" + oDsLevels.Tables[0].DefaultView.ToTable().Rows[i]["SAMPLE_VALUE"].ToString().Trim();
                }
                lblSample.Text = sPath;
                iRetVal = 1;
            }
            catch (ApplicationException exc)
            {
                iRetVal = 0;
                sErr = exc.Message;
            }
            catch (Exception exc)
            {
                iRetVal = -1;
                sErr = exc.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Checks every LOV value of sCharField that belongs to the selected genealogies, through
        /// the custom class and characteristic tables, and returns 0 at the first value
        /// FindIllegalCharacters rejects. Having no selected genealogy also returns 0. Having no
        /// LOV rows counts as success.
        /// </summary>
        private int CheckCCLovForSpecialChars(string sCharField,ref string sErr)
        {
            int iRetVal = -1;
            StringBuilder sbSQL = new StringBuilder();
            string[] arrQuery = new string[1];
            DataSet oDSResult = new DataSet();
            string sGenoKeys = string.Empty;
            string sLovValue = string.Empty;
            try
            {
                // The return code from the key lookup is passed straight through: -1 and 0 become
                // the matching exception types, so the caller sees the same classification.
                iRetVal = GetCommaSeperatedGenoKeys(ref sGenoKeys,ref sErr);
                if (iRetVal < 0) throw new Exception(sErr);
                if (iRetVal == 0) throw new ApplicationException(sErr);
                if (sGenoKeys.Trim().Length < 1) throw new ApplicationException("None of the genealogies are selected.");
                sbSQL.Append(" *,SELECT DISTINCT * ");
                sbSQL.Append(" FROM  CUSTOM_LOV_MSTR CLM   "); 
                sbSQL.Append(" INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK COCL ON CLM.CLASS_ID = COCL.CLASS_ID   ");
                sbSQL.Append(" INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON COCL.CLASS_ID = CCCM.CLASS_ID AND CCCM.CHAR_ID = CLM.CHAR_ID   ");
                sbSQL.Append(" INNER JOIN CUSTOM_CHAR_MSTR CCM ON CCCM.CHAR_ID = CCM.CHAR_ID   ");
                sbSQL.Append(" WHERE  COCL.OBJ_TYPE = 0  ");
                sbSQL.Append(" AND CCM.LOV_TYPE = 1  ");
                sbSQL.Append(" AND CCCM.MULTIPLE_LOV = 0 ");
                sbSQL.Append(" AND OBJ_TYPE_ID IN (" + sGenoKeys + ") ");
                // Quotes in the field name are doubled before it goes into the SQL literal.
                sbSQL.Append(" AND FIELD_NAME = '" + (sCharField == null ? sCharField : sCharField.Replace("'", "''")) + "'");
                arrQuery[0] = sbSQL.ToString();
                iRetVal = oTools.GetData(oTools.Native, arrQuery, ref oDSResult, ref sErr);
                if (iRetVal < 0) throw new Exception(sErr);
                if (oDSResult != null && oDSResult.Tables.Count > 0 && oDSResult.Tables[0].Rows.Count > 0)
                {
                    for (int iIndex = 0; iIndex < oDSResult.Tables[0].Rows.Count; iIndex++)
                    {
                        sLovValue =  oDSResult.Tables[0].Rows[iIndex]["LOV_VALUE"].ToString().Trim();
                        // FindIllegalCharacters results below 1 are all treated as a rejection,
                        // whether they signal a bad value or an error.
                        iRetVal = oTools.FindIllegalCharacters(sLovValue, ref sErr);
                        if (iRetVal < 1)
                            throw new ApplicationException("Some custom properties assigned to this genealogy have some restricted special characters (/,\\,:,*,?,<,>,|,) in their LOVs. Please rename those LOVs and try again.");
                    }
                }
                iRetVal = 1;
            }
            catch (ApplicationException exc)
            {
                iRetVal = 0;
                sErr = exc.Message;
            }
            catch (Exception exc)
            {
                iRetVal = -1;
                sErr = exc.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Looks for documents of one genealogy, of doc types 1 or 2, whose document number or
        /// sheet number contains any of / \ : * ? &lt; &gt; |. A single hit returns 0 with a
        /// message, and no rows returns 1.
        /// </summary>
        private int CheckGenealogyDocsForSpecialCharacters(string sGeno_key,ref string sErr)
        {
            int iRetVal = -1;
            string[] arrQuery = new string[1];
            StringBuilder sbSQL = new StringBuilder();
            DataSet oDSResult = new DataSet();
            try
            {
                sbSQL.Append("*, SELECT DOC_NO,SHEET_NO FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON DI.FILE_ID = FI.FILE_ID AND (FI.DOC_TYPE = 2 OR FI.DOC_TYPE = 1 ) WHERE ");
                        sbSQL.Append(" (DOC_NO LIKE '%/%'OR DOC_NO LIKE '%\\%' ");
                        sbSQL.Append(" OR DOC_NO LIKE '%:%' OR DOC_NO LIKE '%*%' ");
                        sbSQL.Append(" OR DOC_NO LIKE '%?%' OR DOC_NO LIKE '%<%' ");
                        sbSQL.Append(" OR DOC_NO LIKE '%>%' OR DOC_NO LIKE '%|%' ");
                        sbSQL.Append(" OR SHEET_NO LIKE '%/%'OR SHEET_NO LIKE '%\\%' ");
                        sbSQL.Append(" OR SHEET_NO LIKE '%:%' OR SHEET_NO LIKE '%*%' ");
                        sbSQL.Append(" OR SHEET_NO LIKE '%?%' OR SHEET_NO LIKE '%<%' ");
                        sbSQL.Append(" OR SHEET_NO LIKE '%>%' OR SHEET_NO LIKE '%|%') AND GENO_KEY = '" + (sGeno_key == null ? sGeno_key : sGeno_key.Replace("'", "''")) + "' ");
                    arrQuery[0] = sbSQL.ToString();
                    iRetVal = oTools.GetData(oTools.Native, arrQuery, ref oDSResult, ref sErr);
                    if (iRetVal < 0) throw new Exception(sErr);
                    if (oDSResult != null && oDSResult.Tables.Count > 0 && oDSResult.Tables[0].Rows.Count > 0)
                    {
                        throw new ApplicationException("The selected genealogy contains documents which have restricted special characters: /,\\,:,*,?,<,>,| in their document number or sheet number.");
                    }
                    iRetVal = 1;
            }
           catch (ApplicationException exc)
            {
                iRetVal = 0;
                sErr = exc.Message;
            }
            catch (Exception exc)
            {
                iRetVal = -1;
                sErr = exc.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Same character check as the single-key overload, chosen by the folder configuration
        /// method. DefineByLogic tests the one quoted key in sGeno_key. DefineByLOV treats
        /// sGeno_key as an unquoted comma list of keys. It limits documents to those whose
        /// latest-revision LOV value is in sLovValues. On a hit, sGeno_key is overwritten with the
        /// keys of the offending rows so the caller can point at them.
        /// </summary>
        private int CheckGenealogyDocsForSpecialCharacters(ref string sGeno_key,string sLovValues,ref string sErr)
        {
            int iRetVal = -1;
            string[] arrQuery = new string[1];
            StringBuilder sbSQL = new StringBuilder();
            DataSet oDSResult = new DataSet();
            try
            {

                if (iFolderConfigMeth == (int)Value.DefineByLogic)
                {
                    sbSQL.Append("*, SELECT DOC_NO,SHEET_NO,CONVERT(VARCHAR,GENO_KEY) AS GENO_KEY FROM DOC_INFO DI INNER JOIN FILE_INDEX FI ON DI.FILE_ID = FI.FILE_ID AND (FI.DOC_TYPE = 2 OR FI.DOC_TYPE = 1 ) WHERE ");
                        sbSQL.Append(" (DOC_NO LIKE '%/%'OR DOC_NO LIKE '%\\%' ");
                        sbSQL.Append(" OR DOC_NO LIKE '%:%' OR DOC_NO LIKE '%*%' ");
                        sbSQL.Append(" OR DOC_NO LIKE '%?%' OR DOC_NO LIKE '%<%' ");
                        sbSQL.Append(" OR DOC_NO LIKE '%>%' OR DOC_NO LIKE '%|%' ");
                        sbSQL.Append(" OR SHEET_NO LIKE '%/%'OR SHEET_NO LIKE '%\\%' ");
                        sbSQL.Append(" OR SHEET_NO LIKE '%:%' OR SHEET_NO LIKE '%*%' ");
                        sbSQL.Append(" OR SHEET_NO LIKE '%?%' OR SHEET_NO LIKE '%<%' ");
                        sbSQL.Append(" OR SHEET_NO LIKE '%>%' OR SHEET_NO LIKE '%|%') AND GENO_KEY = '" + (sGeno_key == null ? sGeno_key : sGeno_key.Replace("'", "''")) + "' ");
                }
                else if (iFolderConfigMeth == (int)Value.DefineByLOV)
                {
                    sbSQL.Append("*, SELECT DOC_NO,SHEET_NO,CONVERT(VARCHAR,GENO_KEY) AS GENO_KEY ");
                    sbSQL.Append(" FROM CUSTOM_OBJECT_CHAR_LOV_VALUES COCLV ");
                    sbSQL.Append(" INNER JOIN DOC_INFO DI ON COCLV.OBJECT_ID = DI.IDOC_ID ");
                    sbSQL.Append(" INNER JOIN CUSTOM_LOV_MSTR CLM ON CLM.LOV_ID = COCLV.LOV_ID AND CLM.CHAR_ID = COCLV.CHAR_ID ");
                    sbSQL.Append(" INNER JOIN FILE_INDEX FI ON DI.FILE_ID = FI.FILE_ID AND (FI.DOC_TYPE = 2 OR FI.DOC_TYPE = 1 )  ");
                    sbSQL.Append(" WHERE DI.GENO_KEY IN (" + sGeno_key + ") AND OBJECT_TYPE = 0 ");
                    // Only the highest OBJECT_REV_NO of each document's LOV assignments is
                    // considered, so older revisions with other values don't match.
                    sbSQL.Append(" AND OBJECT_REV_NO = (SELECT MAX(OBJECT_REV_NO) FROM CUSTOM_OBJECT_CHAR_LOV_VALUES  WHERE OBJECT_ID = DI.IDOC_ID) ");
                    // Turns the comma list into a quoted SQL list. For example, "A,B" becomes
                    // 'A','B' after any single quotes are doubled. A value that itself contains a
                    // comma is split in two.
                    sbSQL.Append(" AND CLM.LOV_VALUE in ('" + sLovValues.Replace("'", "''").Replace(",","','") + "') ");
                    sbSQL.Append(" AND (DOC_NO LIKE '%/%'OR DOC_NO LIKE '%\\%' ");
                    sbSQL.Append(" OR DOC_NO LIKE '%:%' OR DOC_NO LIKE '%*%' ");
                    sbSQL.Append(" OR DOC_NO LIKE '%?%' OR DOC_NO LIKE '%<%' ");
                    sbSQL.Append(" OR DOC_NO LIKE '%>%' OR DOC_NO LIKE '%|%' ");
                    sbSQL.Append(" OR SHEET_NO LIKE '%/%'OR SHEET_NO LIKE '%\\%' ");
                    sbSQL.Append(" OR SHEET_NO LIKE '%:%' OR SHEET_NO LIKE '%*%' ");
                    sbSQL.Append(" OR SHEET_NO LIKE '%?%' OR SHEET_NO LIKE '%<%' ");
                    sbSQL.Append(" OR SHEET_NO LIKE '%>%' OR SHEET_NO LIKE '%|%') ");

                }
                arrQuery[0] = sbSQL.ToString();
                iRetVal = oTools.GetData(oTools.Native, arrQuery, ref oDSResult, ref sErr);
                if (iRetVal < 0) throw new Exception(sErr);
                if (oDSResult != null && oDSResult.Tables.Count > 0 && oDSResult.Tables[0].Rows.Count > 0)
                {
                    // GENO_KEY is converted to VARCHAR in the query so that Field<string> can read
                    // it. The join is not de-duplicated, so a genealogy with several bad documents
                    // appears more than once.
                    sGeno_key = string.Join(",", (oDSResult.Tables[0].AsEnumerable().Select(r => r.Field<string>("GENO_KEY")).Where(r => r.Length > 0)));
                    throw new ApplicationException("The selected genealogy contains documents which have restricted special characters: /,\\,:,*,?,<,>,| in their document number or sheet number.");
                }
                iRetVal = 1;
            }
           catch (ApplicationException exc)
            {
                iRetVal = 0;
                sErr = exc.Message;
            }
            catch (Exception exc)
            {
                iRetVal = -1;
                sErr = exc.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Counts matrix rows whose CHK is non-zero, after AcceptChanges commits pending edits. An
        /// empty matrix returns 0 with a message. A matrix with no checked rows also returns 0, but
        /// leaves sErr unchanged, so callers can tell the two cases apart only by sErr.
        /// </summary>
        private int CreatePathCheckedCount(ref string sErr)
        {
            int iRetVal = -1;
            try
            {
                oDsMatrix.AcceptChanges();
                if (oDsMatrix != null && oDsMatrix.Tables.Count > 0 && oDsMatrix.Tables[0].Rows.Count > 0)
                    iRetVal = oDsMatrix.Tables[0].Select("CHK <>0").Length;
                else
                    throw new ApplicationException("None of the combinations are checked.");
            }
            catch (ApplicationException exc)
            {
                iRetVal = 0;
                sErr = exc.Message;
            }
            catch (Exception exc)
            {
                iRetVal = -1;
                sErr = exc.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Sets CHK to 1 (bSelect true) or 0 on every matrix row, except rows whose EDITABLE is
        /// "0", which keep their state. An empty matrix returns -1 without logging. Errors are
        /// logged here, not passed back in sErr.
        /// </summary>
        private int ChkStateDocuments(bool bSelect,ref string sErr)
        {
            int iRetVal = -1;
            try
            {
                if (oDsMatrix != null && oDsMatrix.Tables.Count > 0 && oDsMatrix.Tables[0].Rows.Count > 0)
                {
                    int iVal=0;
                    if (bSelect) 
                        iVal = 1;
                    for (int iIndex = 0; iIndex < oDsMatrix.Tables[0].Rows.Count; iIndex++)
                    {
                        if (!oDsMatrix.Tables[0].Rows[iIndex]["EDITABLE"].ToString().Trim().Equals("0"))
                            oDsMatrix.Tables[0].Rows[iIndex]["CHK"] = iVal;
                    }
                    // Changes are committed before the grid editor is posted, so the grid shows
                    // the new values as unmodified data.
                    oDsMatrix.AcceptChanges();
                    gvStaticPath.PostEditor();
                    iRetVal = 1;
                }
                
            }

            catch (Exception exc)
            {
                iRetVal = -1;
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ChkStateDocuments ", this.Name," Documents");
                }
                catch { }
            }
            finally
            {
            }
            return iRetVal;
        }
        #endregion

        #region "Controls Events"

        /// <summary>
        /// Opens the path logic dialog modally with the order, oDsCP, the matrix and the selected
        /// genealogy keys. After it closes, the template, levels and display style are read back
        /// and the dialog is disposed. A non-empty template reloads the path grid and marks the
        /// configuration as changed.
        /// </summary>
        private void btnCreatePath_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            string sErr = string.Empty;
            string sGenoKeys = string.Empty;
            try
            {
                // The return code is not checked here. On failure sGenoKeys stays empty and the
                // dialog receives no keys.
                iRetVal = GetCommaSeperatedGenoKeys(ref sGenoKeys, ref sErr);
                frmDefinePathLogic oDefinePathLogic = new frmDefinePathLogic(ref oTools, oConfigType);
                oDefinePathLogic.OrderId = iOrderId;
                oDefinePathLogic.CustomProperty = oDsCP;
                oDefinePathLogic.Matrix = oDsMatrix;
                oDefinePathLogic.SelectedGenoKeys = sGenoKeys;
                oDefinePathLogic.ShowDialog();
                // These properties are read after ShowDialog returns and before Dispose, since the
                // dialog's values are no longer read after disposal.
                sPathTemplateString = oDefinePathLogic.TemplateString;
                oDsWrenchDriveLevels = oDefinePathLogic.WrenchDriveLevels;
                iGenoDispStyle=oDefinePathLogic.GenoDispStyle;
                oDefinePathLogic.Dispose();
                if (!sPathTemplateString.Trim().Equals(string.Empty))
                {
                    Cursor.Current = Cursors.WaitCursor;
                    iRetVal = LoadPath(ref sErr);
                    if (iRetVal == 0) throw new ApplicationException(sErr);
                    if (iRetVal < 0) throw new Exception(sErr);
                    bValueChanged = true;
                    // BestFitColumns sizes all columns from content, so the check column is reset
                    // to 50 afterwards.
                    gvStaticPath.BestFitColumns();
                    gcChk.Width = 50;
                }
               
            }
            catch (ApplicationException exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "btnCreatePath_Click", this.Name, "WrenchDrive");
                }
                catch { }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Loads and binds the data for whichever wizard page has just become current. Validation
        /// failures are shown in a message box and other errors are logged. The page still opens in
        /// either case, possibly with partial data.
        /// </summary>
        private void wcWrenchDrive_SelectedPageChanged(object sender, WizardPageChangedEventArgs e)
        {
            int iRetVal = -1;
            string sErr = string.Empty;
            WrenchDrive oWrenchDrive = new WrenchDrive(ref oTools);
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (e.Page == WPFolderConfiguration)
                {
                    iRetVal = LoadFolderConfigMethodCB(ref sErr);
                    if (iRetVal < 0) throw new Exception(sErr);
                    if (iRetVal == 0) throw new ApplicationException(sErr);

                    cbConfigMethod.DataSource = oDsFCM.Tables[0].DefaultView;
                    cbConfigMethod.ValueMember = "VALUE";
                    cbConfigMethod.DisplayMember = "DISPLAY";
                    
                    string sPathCreationType = string.Empty;
                    // The lookup's result code is ignored. If the value is missing or not numeric,
                    // TryParse sets iFolderConfigMeth to 0, which enables neither method.
                    oTools.GetFieldValue("SELECT PATH_CREATION_TYPE FROM CONFIG_WRENCH_DRIVE WHERE CONFIG_TYPE = " + ((int)oConfigType).ToString() + " AND ORDER_ID = '" + iOrderId.ToString().Trim() + "'", ref sPathCreationType, ref sErr);
                    int.TryParse(sPathCreationType, out iFolderConfigMeth);
                    // The original value is captured only on the first arrival from the welcome
                    // page. Coming back to this page later keeps the earlier value, so Rollback
                    // restores the value from before the wizard's changes.
                    if (e.PrevPage == welcomeWPWrenchDrive && iFolderConfigMethOld == -1)
                        iFolderConfigMethOld = iFolderConfigMeth;
                    cbConfigMethod.SelectedValue = iFolderConfigMeth;
                    // Next is enabled only for the two supported methods. Any other value,
                    // including 0 from a failed parse, blocks the wizard here.
                    if (iFolderConfigMeth == (int)Value.DefineByLogic || iFolderConfigMeth == (int)Value.DefineByLOV)
                    WPFolderConfiguration.AllowNext = true;  
                    else
                    WPFolderConfiguration.AllowNext = false;    
                }
                else if (e.Page == WPSelectDocGen)
                {
                    iRetVal = LoadGenealogies(ref sErr);
                    if (iRetVal < 0) throw new Exception(sErr);
                    if (iRetVal == 0) throw new ApplicationException(sErr);
                       
                    if (oDsGenealogy.Tables.Contains("ALL_GENEALOGY"))
                    {
                        grdGenealogy.DataSource = oDsGenealogy.Tables["ALL_GENEALOGY"].DefaultView;
                        grdGenealogy.RefreshDataSource();
                    }
                    // Next is allowed only once at least one genealogy is in the selected table.
                    // Custom properties are reset below on every visit, since they depend on the
                    // genealogy selection.
                    if (oDsGenealogy.Tables.Contains("SEL_GENEALOGY"))
                    {
                        grdSelGenealogy.DataSource = oDsGenealogy.Tables["SEL_GENEALOGY"].DefaultView;
                        grdSelGenealogy.RefreshDataSource();
                        if (oDsGenealogy.Tables["SEL_GENEALOGY"].Rows.Count > 0)
                            WPSelectDocGen.AllowNext = true;
                        else
                            WPSelectDocGen.AllowNext = false;
                    }
                    iRetVal = ResetCustomPropertiesTab(ref sErr);
                    if (iRetVal < 0) throw new Exception(sErr);
                    if (iRetVal == 0) throw new ApplicationException(sErr);
                }
                else if (e.Page == WPSelectCP)
                {
                    iRetVal = LoadCPs(ref sErr);
                    if (iRetVal < 0) throw new Exception(sErr);
                    if (iRetVal == 0) throw new ApplicationException(sErr);
                    if (oDsCP.Tables.Contains("ALL_CP"))
                    {
                        grdCP.DataSource = oDsCP.Tables["ALL_CP"].DefaultView;
                        grdCP.RefreshDataSource();
                    }
                    if (oDsCP.Tables.Contains("SEL_CP"))
                    {
                        grdSelCP.DataSource = oDsCP.Tables["SEL_CP"].DefaultView;
                        grdSelCP.RefreshDataSource();
                    }
                }
                else if (e.Page == WPLOVValues)
                {
                    if (oDsCP.Tables.Contains("SEL_CP"))
                    {
                        // The LOV column is added once so that the grid has an editable cell for
                        // each selected property. Later visits reuse it and keep the values
                        // already entered.
                        if (!oDsCP.Tables["SEL_CP"].Columns.Contains("LOV"))
                            oDsCP.Tables["SEL_CP"].Columns.Add("LOV", typeof(string));
                        
                        grdCPLOV.DataSource = oDsCP.Tables["SEL_CP"].DefaultView;
                        grdCPLOV.RefreshDataSource();
                        // LoadLOV's return value is not checked, so a failure here shows no
                        // message.
                        LoadLOV(ref sErr);
                    }
                }
                else if (e.Page == WPDefineStaticPath)
                {
                    iRetVal = LoadLOVMatrix(ref sErr);
                    if (iRetVal < 0) throw new Exception(sErr);
                    if (iRetVal == 0) throw new ApplicationException(sErr);                    
                }
                else if (e.Page == WPDefineLogic)
                {
                    iRetVal=LoadLevels(ref sErr);
                    if (iRetVal < 0) throw new Exception(sErr);
                    if (iRetVal == 0) throw new ApplicationException(sErr);
                    int iDocCount = -1;
                    // If documents have already been added under this order and config type, the
                    // create-using choice is locked. A Warning result is shown to the user, and
                    // any other non-success result is logged.
                    FunctionReturn oReturn = oWrenchDrive.DocumentAddedToWrenchDrive(iOrderId, oConfigType, out iDocCount);
                    if (oReturn.FunctionResult == FunctionReturn.Result.Successful)
                    {
                        if (iDocCount > 0)
                            cboCreateUsing.Enabled = false;
                        else
                            cboCreateUsing.Enabled = true;
                    }
                    else if (oReturn.FunctionResult == FunctionReturn.Result.Warning)
                        throw new ApplicationException(oReturn.Message);
                    else
                        throw new Exception(oReturn.Message);
                }
            }
            catch (ApplicationException exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "wcWrenchDrive_SelectedPageChanged", this.Name, "WrenchDrive");
                }
                catch { }
            }
            Cursor.Current = Cursors.Default;
        }
        #endregion
        #endregion
        /// <summary>
        /// Paints a check box with a caption into a column header cell, using the header's bounds
        /// and appearance. Each call creates a new RepositoryItemCheckEdit and assigns it to the
        /// edit field. The GraphicsCache is disposed once drawing is done. Any exception is
        /// swallowed, so a failed paint leaves the header blank and does not interrupt painting.
        /// </summary>
        private void DrawCheckBox(DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs e, bool Checked, string sColumnName, DevExpress.Utils.HorzAlignment oHA)
        {
            try
            {
                edit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
                edit.Caption = sColumnName;
                edit.GlyphAlignment = oHA;
                DevExpress.XtraEditors.ViewInfo.CheckEditViewInfo info = edit.CreateViewInfo() as DevExpress.XtraEditors.ViewInfo.CheckEditViewInfo;
                DevExpress.XtraEditors.Drawing.CheckEditPainter painter = edit.CreatePainter() as DevExpress.XtraEditors.Drawing.CheckEditPainter;
                info.EditValue = Checked;
                info.Bounds = e.Bounds;
                info.Appearance = e.Appearance;
                // View info must be calculated against the target Graphics before the painter
                // draws, or the glyph and caption have no layout.
                info.CalcViewInfo(e.Graphics);
                DevExpress.XtraEditors.Drawing.ControlGraphicsInfoArgs args =
                    new DevExpress.XtraEditors.Drawing.ControlGraphicsInfoArgs(info, new DevExpress.Utils.Drawing.GraphicsCache(e.Graphics),
                    e.Bounds);
                painter.Draw(args);
                args.Cache.Dispose();
            }
            catch
            {

            }
        }
    }
}
