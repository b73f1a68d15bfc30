/*
 * Loads the data behind the wizard's selection pages and moves rows between pairs of grids.
 * LoadGenealogies and LoadCPs each send two queries through oTools.GetData. One lists items still
 * available and one lists items already stored for the current OrderId and ConfigType, read from
 * the dynamic path tables when iFolderConfigMeth is DefineByLogic and from the static ones when it
 * is DefineByLOV. ResetCustomPropertiesTab decides whether the custom-property and LOV pages
 * appear, and clears the cached oDsCP and oDsCP_LOV when no characteristic applies, which makes
 * LoadLOV query again on its next call. MoveEntry shifts selected rows from one grid to another by
 * rebuilding both data sources. Each method returns 1 on success, 0 after an ApplicationException
 * and -1 after any other exception, with the message in sErr.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Shared;
using WMsg;
using Nucleus_GateWay;
using WSecurity;

namespace WrenchDrive
{
    public partial class frmWrenchDriveWizard : Form
    {
        /// <summary>
        /// PI/FOLDER
        /// </summary>
        NucleusEnumerators.Nucleus_Objects oConfigType;

        private RepositoryItemCheckEdit edit = new RepositoryItemCheckEdit();

        /// <summary>
        /// Instance of WrencDrive Projection Wizard
        /// </summary>
        DevExpress.XtraWizard.WizardControl wcWrenchDrive;
        DevExpress.XtraWizard.WelcomeWizardPage welcomeWPWrenchDrive;
        DevExpress.XtraWizard.WizardPage WPFolderConfiguration;
        DevExpress.XtraWizard.CompletionWizardPage completionWPWrenchDrive;

        private Label lblWD1;
        private ComboBox cbConfigMethod;
        private Label lblWD2;
        private Label lblWD6;
        private Label lblWD5;
        private Label lblWD4;
        private Label lblWD3;
        /// <summary>
        /// ResetCustomPropertiesTab shows or hides WPSelectCP and WPLOVValues, and MoveEntry
        /// compares the selected page with WPSelectDocGen and WPSelectCP to choose which key column
        /// identifies moved rows.
        /// </summary>
        private DevExpress.XtraWizard.WizardPage WPSelectDocGen;
        private DevExpress.XtraWizard.WizardPage WPSelectCP;
        private DevExpress.XtraWizard.WizardPage WPDefineStaticPath;
        private DevExpress.XtraWizard.WizardPage WPDefineLogic;
        private Button btnRemoveGen;
        private Button btnSelectGen;
        private DevExpress.XtraGrid.GridControl grdSelGenealogy;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSelGenealogy;
        private DevExpress.XtraGrid.Columns.GridColumn gcSelGen;
        private DevExpress.XtraGrid.GridControl grdGenealogy;
        private DevExpress.XtraGrid.Views.Grid.GridView gvGenealogy;
        private DevExpress.XtraGrid.Columns.GridColumn gcGenealogy;
        private Button btnDeselectCustomProp;
        private Button btnSelectCustomProp;
        private DevExpress.XtraGrid.GridControl grdSelCP;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSelCP;
        private DevExpress.XtraGrid.Columns.GridColumn gcSelCustomProp;
        private DevExpress.XtraGrid.GridControl grdCP;
        private DevExpress.XtraGrid.Views.Grid.GridView gvCP;
        private DevExpress.XtraGrid.Columns.GridColumn gcCustomProp;
        private Button btnCreatePath;
        private DevExpress.XtraGrid.GridControl grdStaticPath;
        private DevExpress.XtraGrid.Views.Grid.GridView gvStaticPath;
        private DevExpress.XtraWizard.WizardPage WPLOVValues;
        private DevExpress.XtraGrid.GridControl grdCPLOV;
        private DevExpress.XtraGrid.Views.Grid.GridView gvCPLOV;
        private DevExpress.XtraGrid.Columns.GridColumn gcCustomProperty;
        private DevExpress.XtraGrid.Columns.GridColumn gcLOV;
        private RepositoryItemButtonEdit rpiBtnLOV;
        private RepositoryItemButtonEdit rpiPath;
        private GroupBox gbDefinePath;
        private Button btnMoveUp;
        private Panel pnlOperations;
        private ComboBox cboCreateUsing;
        private Label lblSample;
        private Label lblUsing;
        private DevExpress.XtraGrid.GridControl grdCtrlLogic;
        private DevExpress.XtraGrid.Views.Grid.GridView gvLogic;
        private DevExpress.XtraGrid.Columns.GridColumn gcLevelNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gcLevelName;
        private DevExpress.XtraGrid.Columns.GridColumn gcSelected;
        private Button btnMoveDown;
        private RepositoryItemCheckEdit rpiChkEdit;
        private DevExpress.XtraGrid.Columns.GridColumn gcChk;
        private DevExpress.XtraGrid.Columns.GridColumn gcGenealogyString;
        private DevExpress.XtraGrid.Columns.GridColumn gcGenoKey;
        private DevExpress.XtraGrid.Columns.GridColumn gcGenoKeyAll;

        #region Properties

        /// <summary>
        /// Object ID
        /// </summary>
        public int OrderId
        {
            // Backed by iOrderId, which every loader concatenates into its ORDER_ID filters when
            // it builds its SQL, so a new value only affects loads made after it is set.
            get { return this.iOrderId; }
            set { this.iOrderId = value; }
        }

        /// <summary>
        /// Property
        /// </summary>
        public Shared.NucleusEnumerators.Nucleus_Objects ConfigType
        {
            // The integer value of this enum becomes the CONFIG_TYPE filter in every query built
            // below, so changing it only takes effect on the next load.
            get { return this.oConfigType; }
            set { this.oConfigType = value; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// This method selecting all Genealogy type from DMS tables
        /// </summary>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private int LoadGenealogies(ref string sErr)
        {
            int iRetVal = -1;
            string[] sSQLs = new string[2];
            StringBuilder sbSQL = new StringBuilder();
            StringBuilder sbSelGenSQL = new StringBuilder();
            // oDsGenealogy is replaced on every call, so results from an earlier call are not kept
            // or merged.
            oDsGenealogy = new DataSet();
            try
            {
                // Available query: genealogies flagged ENABLE_WRENCH_DRIVE = 1 that have a
                // DP_LEVEL_DOC row; the method branch below narrows it further.
                sbSQL.Append("*,SELECT G.GENO_KEY,G.GENEALOGY_STRING ");
                sbSQL.Append(" FROM DP_LEVEL_DOC DLD ");
                sbSQL.Append(" INNER JOIN GENEALOGY G ON G.GENO_KEY = DLD.GENO_KEY ");
                sbSQL.Append(" WHERE ENABLE_WRENCH_DRIVE = 1 ");

                // Dynamic method: drops keys already stored in WRENCH_DRIVE_PATH_DYNAMIC for this
                // order and config type, and keeps only GENO_DATA genealogies that have no child
                // genealogy of the same object type.
                if (iFolderConfigMeth == (int)Value.DefineByLogic)
                {
                    sbSQL.Append(" AND G.GENO_KEY NOT IN (SELECT DISTINCT GENO_KEY FROM WRENCH_DRIVE_PATH_DYNAMIC WHERE CONFIG_TYPE = " + ((int)oConfigType).ToString().Trim() + " AND ORDER_ID = " + iOrderId.ToString() + ") ");
                    sbSQL.Append(" AND  G.GENO_KEY IN (SELECT GC.GENO_KEY FROM GENEALOGY GC WHERE OBJECT=" + ((int)NucleusEnumerators.Nucleus_Objects.GENO_DATA).ToString() + " AND ");
                    sbSQL.Append(" NOT EXISTS (SELECT GC1.GENO_KEY FROM GENEALOGY GC1 WHERE GC1.PARENT_GENO_KEY =GC.GENO_KEY AND GC1.OBJECT=" + ((int)NucleusEnumerators.Nucleus_Objects.GENO_DATA).ToString() + ")) ");

                    // Selected query: keys already stored for this order and config type,
                    // restricted by the same no-child test so both lists are drawn from the same
                    // set of genealogies.
                    sbSelGenSQL.Append("*,SELECT DISTINCT WDPF.GENO_KEY,G.GENEALOGY_STRING ");
                    sbSelGenSQL.Append(" FROM WRENCH_DRIVE_PATH_DYNAMIC WDPF ");
                    sbSelGenSQL.Append(" INNER JOIN GENEALOGY G ON WDPF.GENO_KEY = G.GENO_KEY AND WDPF.ORDER_ID = " + iOrderId.ToString() + " AND WDPF.CONFIG_TYPE = " + ((int)oConfigType).ToString().Trim());

                    sbSelGenSQL.Append(" AND  G.GENO_KEY IN (SELECT GC.GENO_KEY FROM GENEALOGY GC WHERE OBJECT=" + ((int)NucleusEnumerators.Nucleus_Objects.GENO_DATA).ToString() + " AND ");
                    sbSelGenSQL.Append(" NOT EXISTS (SELECT GC1.GENO_KEY FROM GENEALOGY GC1 WHERE GC1.PARENT_GENO_KEY =GC.GENO_KEY AND GC1.OBJECT=" + ((int)NucleusEnumerators.Nucleus_Objects.GENO_DATA).ToString() + ")) ");
                }
                else if (iFolderConfigMeth == (int)Value.DefineByLOV)
                {
                    // Static method: the same pair of queries as the dynamic branch, read from
                    // WRENCH_DRIVE_PATH_STATIC instead.
                    sbSQL.Append(" AND G.GENO_KEY NOT IN (SELECT DISTINCT GENO_KEY FROM WRENCH_DRIVE_PATH_STATIC WHERE CONFIG_TYPE = " + ((int)oConfigType).ToString().Trim() + " AND ORDER_ID = " + iOrderId.ToString() + ") ");
                    sbSQL.Append(" AND  G.GENO_KEY IN (SELECT GC.GENO_KEY FROM GENEALOGY GC WHERE OBJECT=" + ((int)NucleusEnumerators.Nucleus_Objects.GENO_DATA).ToString() + " AND ");
                    sbSQL.Append(" NOT EXISTS (SELECT GC1.GENO_KEY FROM GENEALOGY GC1 WHERE GC1.PARENT_GENO_KEY =GC.GENO_KEY AND GC1.OBJECT=" + ((int)NucleusEnumerators.Nucleus_Objects.GENO_DATA).ToString() + ")) ");

                    sbSelGenSQL.Append("*,SELECT DISTINCT WDPF.GENO_KEY,G.GENEALOGY_STRING ");
                    sbSelGenSQL.Append(" FROM WRENCH_DRIVE_PATH_STATIC WDPF ");
                    sbSelGenSQL.Append(" INNER JOIN GENEALOGY G ON WDPF.GENO_KEY = G.GENO_KEY AND WDPF.ORDER_ID = " + iOrderId.ToString() + " AND WDPF.CONFIG_TYPE = " + ((int)oConfigType).ToString().Trim());
                    sbSelGenSQL.Append(" AND  G.GENO_KEY IN (SELECT GC.GENO_KEY FROM GENEALOGY GC WHERE OBJECT=" + ((int)NucleusEnumerators.Nucleus_Objects.GENO_DATA).ToString() + " AND ");
                    sbSelGenSQL.Append(" NOT EXISTS (SELECT GC1.GENO_KEY FROM GENEALOGY GC1 WHERE GC1.PARENT_GENO_KEY =GC.GENO_KEY AND GC1.OBJECT=" + ((int)NucleusEnumerators.Nucleus_Objects.GENO_DATA).ToString() + ")) ");
                }

                // If iFolderConfigMeth matches neither method, the first query has no exclusion or
                // no-child filter and the second query is an empty string.
                sSQLs[0] = sbSQL.ToString();

                sSQLs[1] = sbSelGenSQL.ToString();

                // A negative result is rethrown as a plain Exception so it ends in the -1 path; a
                // zero result is not treated as a failure here.
                iRetVal = oTools.GetData(oTools.Native, sSQLs, ref oDsGenealogy, ref sErr);

                if (iRetVal < 0)
                    throw new Exception(sErr);
                
                // Tables are named by position, Tables[0] as the available list and Tables[1] as
                // the selected list; the count checks keep a short result from throwing and simply
                // leave missing tables unnamed.
                if (oDsGenealogy.Tables.Count > 0)
                    oDsGenealogy.Tables[0].TableName = "ALL_GENEALOGY";

                if (oDsGenealogy.Tables.Count > 1)
                    oDsGenealogy.Tables[1].TableName = "SEL_GENEALOGY";

                iRetVal = 1;

            }
            catch (ApplicationException AppEx)
            {
                iRetVal = 0;
                sErr = AppEx.Message;
            }
            catch (Exception Ex)
            {
                iRetVal = -1;
                sErr = Ex.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Builds available and selected custom-property lists for the genealogy keys in
        /// sSelGenealogy, which is pasted straight into IN (...) lists and so needs at least one
        /// comma-separated key for valid SQL. Only single-value LOV characteristics (LOV_TYPE = 1,
        /// MULTIPLE_LOV = 0) linked to GENO_DATA objects are considered, and oDsCP is replaced on
        /// each call.
        /// </summary>
        private int LoadCPs(ref string sErr)
        {
            int iRetVal = -1;

            string[] sSQLs = new string[3];

            StringBuilder sbSQL = new StringBuilder();

            StringBuilder sbSelSQL = new StringBuilder();
            oDsCP = new DataSet();
            try
            {

                // The empty LOV column gives the available and selected queries the same four
                // columns, so rows imported from one table into the other keep every value.
                sbSQL.Append("*,SELECT DISTINCT CCM.CHAR_NAME, CCM.FIELD_NAME,CCM.CHAR_ID,'' AS LOV ");
                sbSQL.Append(" FROM CUSTOM_OBJ_TYPE_CLASS_LINK COCL ");
                sbSQL.Append(" INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON COCL.CLASS_ID = CCCM.CLASS_ID ");
                sbSQL.Append(" INNER JOIN CUSTOM_CHAR_MSTR CCM ON CCCM.CHAR_ID = CCM.CHAR_ID ");
                sbSQL.Append(" INNER JOIN CUSTOM_CLASS_MSTR CCLM ON CCCM.CLASS_ID = CCLM.CLASS_ID ");


                sbSQL.Append(" WHERE COCL.OBJ_TYPE = " + ((int)NucleusEnumerators.Nucleus_Objects.GENO_DATA).ToString());
                sbSQL.Append("  AND CCM.LOV_TYPE = 1 AND CCCM.MULTIPLE_LOV = 0 AND OBJ_TYPE_ID IN (" + sSelGenealogy + ")");

                // Dynamic method: hides characteristics already used as CC_CHARACTERISTICS path
                // nodes for this order and config type; the matching selected query returns
                // exactly those nodes with an empty LOV.
                if (iFolderConfigMeth == (int)Value.DefineByLogic)
                {
                    sbSQL.Append(" AND CCM.FIELD_NAME NOT IN (SELECT DISTINCT PATH_NODE_FIELD_NAME ");
                    sbSQL.Append(" FROM WRENCH_DRIVE_PATH_DYNAMIC WDPD INNER JOIN WRENCH_DRIVE_PATH_DYNAMIC_DET WDPDD ");
                    sbSQL.Append(" ON WDPD.LOGIC_ID = WDPDD.LOGIC_ID WHERE PATH_NODE_TYPE = " + ((int)NucleusEnumerators.WrenchDriveFolderCreationLogic.CC_CHARACTERISTICS).ToString() + " AND ORDER_ID = '" + iOrderId.ToString() + "' AND CONFIG_TYPE = "+ ((int)oConfigType).ToString() +" ) ");

                    sbSelSQL.Append("*,SELECT DISTINCT CCM.CHAR_NAME,WD.PATH_NODE_FIELD_NAME AS FIELD_NAME,CCCM.CHAR_ID, ");
                    sbSelSQL.Append(" '' AS LOV FROM ");
                    sbSelSQL.Append(" WRENCH_DRIVE_PATH_DYNAMIC WDPD INNER JOIN ");
                    sbSelSQL.Append(" WRENCH_DRIVE_PATH_DYNAMIC_DET WD ON WDPD.LOGIC_ID = WD.LOGIC_ID ");
                    sbSelSQL.Append(" INNER JOIN CUSTOM_CHAR_MSTR CCM ON CCM.FIELD_NAME = WD.PATH_NODE_FIELD_NAME ");
                    sbSelSQL.Append(" INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CHAR_ID = CCM.CHAR_ID");
                    sbSelSQL.Append(" WHERE CONFIG_TYPE = " + ((int)oConfigType).ToString() + " AND ORDER_ID = " + iOrderId.ToString().Trim());
                }
                else if (iFolderConfigMeth == (int)Value.DefineByLOV)
                {
                    // Static method: hides characteristics already on a static path of the chosen
                    // genealogies, and in this branch only also requires INHERIT_ON_REVISE = 1 on
                    // the class.
                    sbSQL.Append(" AND CCM.FIELD_NAME NOT IN (SELECT DISTINCT CHAR_FIELD FROM WRENCH_DRIVE_PATH_STATIC WDPS ");
                    sbSQL.Append(" INNER JOIN WRENCH_DRIVE_PATH_STATIC_DET WDPSD ON WDPS.PATH_ID = WDPSD.PATH_ID ");
                    sbSQL.Append(" WHERE GENO_KEY IN ("+ sSelGenealogy + ") AND ORDER_ID = '" + iOrderId.ToString() + "' AND CONFIG_TYPE = " + ((int)oConfigType).ToString() + ") AND CCLM.INHERIT_ON_REVISE = 1 " );

                    // For each stored characteristic, the correlated subquery gathers its distinct
                    // CHAR_VALUE entries across this order's static paths into one comma-joined
                    // string using FOR XML PATH and STUFF, and that string becomes the LOV column.
                    sbSelSQL.Append("*,SELECT DISTINCT CCM.CHAR_NAME,WD.CHAR_FIELD AS FIELD_NAME,CCCM.CHAR_ID, ");
                    sbSelSQL.Append(" SUBSTRING(STUFF((SELECT DISTINCT ',' + WDPSD.CHAR_VALUE ");
                    sbSelSQL.Append(" FROM WRENCH_DRIVE_PATH_STATIC_DET WDPSD ");
                    sbSelSQL.Append(" INNER JOIN WRENCH_DRIVE_PATH_STATIC WDPSI ON WDPSD.PATH_ID = WDPSI.PATH_ID ");
                    sbSelSQL.Append(" WHERE  WDPSD.CHAR_FIELD = WD.CHAR_FIELD AND ");
                    sbSelSQL.Append(" WDPSI.CONFIG_TYPE = " + ((int)oConfigType).ToString() + " AND WDPSI.ORDER_ID = " + iOrderId.ToString().Trim() + " ");
                    sbSelSQL.Append(" FOR XML PATH('')),1,1,''),2, ");
                    sbSelSQL.Append(" 99999999) AS LOV  FROM ");
                    sbSelSQL.Append(" WRENCH_DRIVE_PATH_STATIC_DET WD ");
                    sbSelSQL.Append(" INNER JOIN WRENCH_DRIVE_PATH_STATIC WDPS ON WD.PATH_ID = WDPS.PATH_ID ");
                    sbSelSQL.Append(" INNER JOIN CUSTOM_CHAR_MSTR CCM ON CCM.FIELD_NAME = WD.CHAR_FIELD ");
                    sbSelSQL.Append(" INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CHAR_ID = CCM.CHAR_ID ");             
                    sbSelSQL.Append(" WHERE CONFIG_TYPE = " + ((int)oConfigType).ToString() + " AND ORDER_ID = " + iOrderId.ToString().Trim() + " AND GENO_KEY IN ("+ sSelGenealogy +")");
                }
                sSQLs[0] = sbSQL.ToString();
                sSQLs[1] = sbSelSQL.ToString();

                // Handled like LoadGenealogies: a negative result becomes -1, then the tables are
                // named ALL_CP and SEL_CP by position.
                iRetVal = oTools.GetData(oTools.Native, sSQLs, ref oDsCP, ref sErr);


                if (iRetVal < 0)
                    throw new Exception(sErr);

                if (oDsCP.Tables.Count > 0)
                    oDsCP.Tables[0].TableName = "ALL_CP";

                if (oDsCP.Tables.Count > 1)
                    oDsCP.Tables[1].TableName = "SEL_CP";

                iRetVal = 1;

            }
            catch (ApplicationException AppEx)
            {
                iRetVal = 0;
                sErr = AppEx.Message;
            }
            catch (Exception Ex)
            {
                iRetVal = -1;
                sErr = Ex.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// This method selecting all CP of defiend logic
        /// </summary>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private int ResetCustomPropertiesTab(ref string sErr)
        {

            int iRetVal = -1;
            StringBuilder sSQL = new StringBuilder();
            string[] sSQLs = new string[1];
            DataSet oDsTempData = new DataSet();
            int iCPCount = -1;
            string sGenoKeys = string.Empty;
            try
            {
                // GetCommaSeperatedGenoKeys uses the same 1/0/-1 convention, so its 0 is rethrown
                // as ApplicationException to make this method return 0, and its negative result
                // leads to -1.
                iRetVal = GetCommaSeperatedGenoKeys(ref sGenoKeys, ref sErr);
                
                if (iRetVal == 0)
                    throw new ApplicationException(sErr);
                
                if (iRetVal < 0 )
                    throw new Exception(sErr);

                // Counts characteristics with the same single-value LOV and INHERIT_ON_REVISE = 1
                // filters used for the static custom-property list, over the keys just fetched.
                sSQL.Append("*,SELECT COUNT(CCM.CHAR_ID) AS CP_COUNT ");
                sSQL.Append(" FROM   CUSTOM_OBJ_TYPE_CLASS_LINK COCL  ");
                sSQL.Append(" INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM  ");
                sSQL.Append(" ON COCL.CLASS_ID = CCCM.CLASS_ID  ");
                sSQL.Append(" INNER JOIN CUSTOM_CHAR_MSTR CCM  ");
                sSQL.Append(" ON CCCM.CHAR_ID = CCM.CHAR_ID  ");
                sSQL.Append(" INNER JOIN CUSTOM_CLASS_MSTR CCLM  ");
                sSQL.Append(" ON CCCM.CLASS_ID = CCLM.CLASS_ID  ");

                sSQL.Append(" WHERE  COCL.OBJ_TYPE = 0  ");
                sSQL.Append(" AND CCM.LOV_TYPE = 1  ");
                sSQL.Append(" AND CCCM.MULTIPLE_LOV = 0  ");

                sSQL.Append(" AND OBJ_TYPE_ID IN ( " + sGenoKeys + " )  ");
                sSQL.Append(" AND CCLM.INHERIT_ON_REVISE = 1 ");

                sSQLs[0] = sSQL.ToString();
                iRetVal = oTools.GetData(oTools.Native, sSQLs, ref oDsTempData, ref sErr);

                if (iRetVal < 0)
                    throw new Exception(sErr);

                // iCPCount stays -1 when no row comes back or CP_COUNT does not parse, so those
                // cases take the hide branch exactly like a count of zero.
                if (oDsTempData != null && oDsTempData.Tables.Count > 0 && oDsTempData.Tables[0].Rows.Count > 0)
                    Int32.TryParse(oDsTempData.Tables[0].Rows[0]["CP_COUNT"].ToString().Trim(), out iCPCount);
                
                // Pages.Contains guards against pages not in the wizard's collection; the LOV page
                // is shown only for the static method, but the else branch hides it whatever the
                // method.
                if (iCPCount > 0)
                {
                    if (this.wcWrenchDrive.Pages.Contains(this.WPSelectCP) && !this.WPSelectCP.Visible)
                        this.WPSelectCP.Visible = true;
                    if (this.wcWrenchDrive.Pages.Contains(this.WPLOVValues) && !this.WPLOVValues.Visible && iFolderConfigMeth == (int)Value.DefineByLOV)
                        this.WPLOVValues.Visible = true;
                }
                else
                {
                    if (this.wcWrenchDrive.Pages.Contains(this.WPSelectCP)) 
                        this.WPSelectCP.Visible = false;
                    if (this.wcWrenchDrive.Pages.Contains(this.WPLOVValues)) 
                        this.WPLOVValues.Visible = false;

                    // Clearing both caches makes LoadLOV rebuild oDsCP_LOV on its next call
                    // instead of reusing values loaded for an earlier genealogy choice.
                    oDsCP = null;
                    oDsCP_LOV = null;
                }
                iRetVal = 1;
            }
            catch (ApplicationException AppEx)
            {
                iRetVal = 0;
                sErr = AppEx.Message;
            }
            catch (Exception Ex)
            {
                iRetVal = -1;
                sErr = Ex.Message;
            }
            return iRetVal;
        }

        private int LoadLOV(ref string sErr)
        {

            int iRetVal = -1;
            string[] sSQLs = new string[1];
            StringBuilder sSQL = new StringBuilder();
            string sGenoKeys = string.Empty;

            try
            {
                // The query runs only when oDsCP_LOV is null or its first table is empty; a filled
                // cache is reused across calls until something clears it, such as
                // ResetCustomPropertiesTab.
                if (oDsCP_LOV == null || oDsCP_LOV.Tables.Count < 1 || oDsCP_LOV.Tables[0].Rows.Count < 1)
                {
                    iRetVal = GetCommaSeperatedGenoKeys(ref sGenoKeys , ref sErr);

                    if (iRetVal == 0)
                        throw new ApplicationException(sErr);

                    if (iRetVal < 0)
                        throw new Exception(sErr);
                    
                    // Returns only LOV values already stored as CHAR_VALUE on static paths of the
                    // current genealogies, order and config type; SELECTED and LOGIC start at 0 in
                    // every row.
                    sSQL.Append("*,SELECT ");
                    sSQL.Append(" DISTINCT LOV_ID,CLASS_ID,CCM.CHAR_ID, DATA_TYPE,FIELD_SIZE,DECIMAL_SIZE, ");
                    sSQL.Append(" LOV_VALUE, LOV_DESCRIPTION,  0 AS SELECTED,0 AS LOGIC ");
                    sSQL.Append(" FROM CUSTOM_LOV_MSTR   ");
                    sSQL.Append(" INNER JOIN CUSTOM_CHAR_MSTR CCM ON CCM.CHAR_ID=CUSTOM_LOV_MSTR.CHAR_ID     ");
                    sSQL.Append(" INNER JOIN WRENCH_DRIVE_PATH_STATIC_DET WDPSD ON WDPSD.CHAR_FIELD = CCM.FIELD_NAME  AND WDPSD.CHAR_VALUE = LOV_VALUE ");
                    sSQL.Append(" INNER JOIN WRENCH_DRIVE_PATH_STATIC WDPS ON WDPS.PATH_ID = WDPSD.PATH_ID ");
                    sSQL.Append(" WHERE WDPS.GENO_KEY IN (" + sGenoKeys + ") ");
                    sSQL.Append(" AND WDPS.ORDER_ID = " + iOrderId.ToString() + " AND WDPS.CONFIG_TYPE = " + ((int)oConfigType).ToString());
                    sSQLs[0] = sSQL.ToString();

                    // Unlike the other loaders, no table is renamed after this query, so callers
                    // reach the result by index.
                    iRetVal = oTools.GetData(oTools.Native, sSQLs, ref oDsCP_LOV, ref sErr);

                    if (iRetVal < 0)
                        throw new Exception(sErr);
                }


                // When the cache was already filled, no query runs and the method still returns 1.
                iRetVal = 1;
            }
            catch (ApplicationException AppEx)
            {
                iRetVal = 0;
                sErr = AppEx.Message;
            }
            catch (Exception Ex)
            {
                iRetVal = -1;
                sErr = Ex.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// This method used to load folder configratuion methods combo
        /// </summary>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private int LoadFolderConfigMethodCB(ref string sErr)
        {
            int iRetVal = -1;
            DataRow oRow = null;

            // The choices are built in memory, not read from the database: one row per folder
            // configuration method, with VALUE holding the same integers that iFolderConfigMeth is
            // compared with in the loaders.
            oDsFCM = new DataSet();

            try
            {

                oDsFCM.Tables.Add("FOLDER_CONFIG_METHODS");
                oDsFCM.Tables["FOLDER_CONFIG_METHODS"].Columns.Add("VALUE", typeof(int));
                oDsFCM.Tables["FOLDER_CONFIG_METHODS"].Columns.Add("DISPLAY", typeof(string));


                oRow = oDsFCM.Tables["FOLDER_CONFIG_METHODS"].NewRow();
                oRow["VALUE"] = (int)Value.DefineByLogic;
                oRow["DISPLAY"] = "Dynamic [By defining logic]";
                oDsFCM.Tables["FOLDER_CONFIG_METHODS"].Rows.Add(oRow);

                oRow = oDsFCM.Tables["FOLDER_CONFIG_METHODS"].NewRow();
             
                oRow["VALUE"] = (int)Value.DefineByLOV;
                oRow["DISPLAY"] = "Static [By defining path]";
                oDsFCM.Tables["FOLDER_CONFIG_METHODS"].Rows.Add(oRow);

                // AcceptChanges marks both new rows unchanged, so the table starts with no pending
                // edits.
                oDsFCM.AcceptChanges();

                iRetVal = 1;
            }
            catch (ApplicationException AppEx)
            {
                iRetVal = 0;
                sErr = AppEx.Message;
            }
            catch (Exception Ex)
            {
                iRetVal = -1;
                sErr = Ex.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Copies each grid's DataView into a new table, imports every selected row into the
        /// destination copy and removes its match from the source copy, then binds both grids to
        /// the new tables. For example, with rows GENO_KEY 5 and 7 selected on WPSelectDocGen, both
        /// rows are appended to the destination and the first source row with each key is removed.
        /// </summary>
        private int MoveEntry(DevExpress.XtraGrid.GridControl oGrdFrom, DevExpress.XtraGrid.GridControl oGrdTo, ref string sErr)
        {
            int iRetVal = -1;
            int[] iRowhandles;
            DataTable oDt;
            DataTable oDtInsert;

            DataRow oRow = null;

            DevExpress.XtraGrid.Views.Grid.GridView oGrdViewFrom = null;
            DevExpress.XtraGrid.Views.Grid.GridView oGrdViewTo = null;

            try
            {
                oDt = new DataTable();
                oDtInsert = new DataTable();

                if (oGrdFrom.FocusedView != null)
                    oGrdViewFrom = (DevExpress.XtraGrid.Views.Grid.GridView) oGrdFrom.FocusedView;

                if (oGrdTo.FocusedView != null)
                    oGrdViewTo = (DevExpress.XtraGrid.Views.Grid.GridView)oGrdTo.FocusedView;

                // Both grids' data sources are cast to DataView below, so each must be bound that
                // way when it is not null.
                iRowhandles = oGrdViewFrom.GetSelectedRows();

                if (oGrdFrom != null && oGrdFrom.DataSource != null)
                    oDt = ((DataView)oGrdFrom.DataSource).ToTable();

                if (oGrdTo != null && oGrdTo.DataSource != null)
                    oDtInsert = ((DataView)oGrdTo.DataSource).ToTable();
                else
                    oDtInsert = oDt.Clone();

                if (iRowhandles != null && iRowhandles.Length > 0)
                {
                    for (int i = 0; i < iRowhandles.Length; i++)
                    {
                        // GetDataRow returns a row of the table behind the grid, while removal
                        // happens on the copy oDt, so the match is made by key value rather than
                        // by row reference.
                        oRow = oGrdViewFrom.GetDataRow(iRowhandles[i]);
                        oDtInsert.ImportRow(oRow);


                        // Only these two pages remove moved rows from the source, by GENO_KEY or
                        // FIELD_NAME; on any other page rows are copied and remain in both grids.
                        if (wcWrenchDrive.SelectedPage == this.WPSelectDocGen)
                        {
                            if (oDt.Select("GENO_KEY = '" + oRow["GENO_KEY"].ToString().Trim() + "'").Length > 0)
                                oDt.Rows.Remove(oDt.Select("GENO_KEY = '" + oRow["GENO_KEY"].ToString().Trim() + "'")[0]);

                        }
                        else if (wcWrenchDrive.SelectedPage == this.WPSelectCP)
                        {
                            if (oDt.Select("FIELD_NAME = '" + oRow["FIELD_NAME"].ToString().Trim() + "'").Length > 0)
                                oDt.Rows.Remove(oDt.Select("FIELD_NAME = '" + oRow["FIELD_NAME"].ToString().Trim() + "'")[0]);
                        }

                  
                    }

                    // Rebinding both grids is what shows the move; with no selected rows neither
                    // grid is touched and the method still returns 1.
                    oGrdTo.DataSource = oDtInsert.DefaultView;
                    oGrdFrom.DataSource = oDt.DefaultView;

                }
                iRetVal = 1;

            }
            catch (ApplicationException AppEx)
            {
                iRetVal = 0;
                sErr = AppEx.Message;
            }
            catch (Exception Ex)
            {
                iRetVal = -1;
                sErr = Ex.Message;
            }
            return iRetVal;
        }

        

        #endregion

    }
}
