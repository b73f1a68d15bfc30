/*
 * Builds and stores the folder-path setup for the wizard's selected genealogy rows. LoadLevels
 * fills oDsLevels with candidate or saved path levels and binds it to the logic grid, and MoveRow
 * swaps PATH_ORDER between adjacent grid rows. LoadPath sends the checked rows of oDsMatrix, with
 * the levels of oDsWrenchDriveLevels, to a folder-creation utility and writes each returned PATH
 * back into its matrix row. FillBulkCopyDataset turns the current state into dynamic or static
 * tables, which SaveConfiguration writes with generated DELETE and INSERT statements. These
 * methods return 1 on success, 0 for a caught ApplicationException and -1 for any other exception,
 * with the message placed in sErr.
 */
#region USING DIRECTIVES
using System;
using System.Text;
using DevExpress.XtraGrid;
using Shared;
using System.Windows.Forms;
using System.Data;
using Nucleus_GateWay;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using System.Collections;
#endregion

namespace WrenchDrive
{
    public partial class frmWrenchDriveWizard : Form
    {
        #region METHODS
        /// <summary>
        /// For each checked row of oDsMatrix, adds one INPUT_MAIN row and one FOLDER_CREATION_LOGIC
        /// row per level, all tied together by PROCESS_ID, and passes them to
        /// CreateWrenchDriveFolder. It then reads each successful INPUT_MAIN row back and rebuilds
        /// a filter from GENO_KEY and the characteristic values. If that filter finds a checked,
        /// editable matrix row and the path passes both validations, the path goes into that row's
        /// PATH. If oDsWrenchDriveLevels has no rows, nothing runs and -1 is returned with sErr
        /// left as it was passed in.
        /// </summary>
        private int LoadPath(ref string sErr)
        {
            cUtilities cUtil = null;
            DataSet oDsXML = null;
            DataRow oXMLRow = null;
            DataTable oDtActive = null;

            // int.TryParse sets 0 when parsing fails, so a non-numeric IS_CC value is handled like
            // 0 and takes the genealogy-field branch.
            int iIsCC = -1;
            // Starts at 1 and is the only link between an INPUT_MAIN row and its
            // FOLDER_CREATION_LOGIC rows, both in the request and in the results read back later.
            int iProcessId = 1;
            int iRet = -1;
            try
            {
                // The cursor is reset only after the catch blocks, so both success and caught
                // failures restore it.
                Cursor.Current = Cursors.WaitCursor;
                cUtil = new cUtilities(ref oTools);
                oDsXML = new DataSet();

                if (oDsWrenchDriveLevels != null && oDsWrenchDriveLevels.Tables.Count > 0 && oDsWrenchDriveLevels.Tables[0].Rows.Count > 0)
                {
                    // The schema call is expected to fill oDsXML with the INPUT_MAIN and
                    // FOLDER_CREATION_LOGIC tables that are used by name below. If it fails, its
                    // sErr is rethrown as an ApplicationException, and the method returns 0.
                    if (cUtil.GetSchemaWrenchDriveCreateFolder(ref oDsXML, ref sErr) == NucleusEnumerators.ReturnCode_Nucleus.Success)
                    {
                        // Sorting and then copying with ToTable makes the inner loop emit levels
                        // in PATH_ORDER sequence. For example, levels stored with PATH_ORDER 2, 1,
                        // 3 are sent as 1, 2, 3.
                        oDsWrenchDriveLevels.Tables[0].DefaultView.Sort = "PATH_ORDER ASC";
                        oDtActive = oDsWrenchDriveLevels.Tables[0].DefaultView.ToTable();

                        // Load records in XML

                        for (int i = 0; i < oDsMatrix.Tables[0].Rows.Count; i++)
                        {
                            // Only matrix rows whose CHK reads exactly "1" after trimming get a
                            // folder request.
                            if (oDsMatrix.Tables[0].Rows[i]["CHK"].ToString().Trim().Equals("1"))
                            {
                                oXMLRow = oDsXML.Tables["INPUT_MAIN"].NewRow();
                                oXMLRow["PROCESS_ID"] = iProcessId;
                                oXMLRow["ORDER_ID"] = iOrderId;
                                oXMLRow["GENO_KEY"] = oDsMatrix.Tables[0].Rows[i]["GENO_KEY"];

                                // Any nonzero display style is sent as 1, so only 0 and 1 reach
                                // the utility.
                                if (iGenoDispStyle == 0)
                                {
                                    oXMLRow["GEN_DISP_STYLE"] = 0;
                                }
                                else
                                {
                                    oXMLRow["GEN_DISP_STYLE"] = 1;
                                }

                                oDsXML.Tables["INPUT_MAIN"].Rows.Add(oXMLRow);

                                for (int j = 0; j < oDtActive.Rows.Count; j++)
                                {
                                    int.TryParse(oDtActive.Rows[j]["IS_CC"].ToString(), out iIsCC);

                                    oXMLRow = oDsXML.Tables["FOLDER_CREATION_LOGIC"].NewRow();
                                    oXMLRow["PROCESS_ID"] = iProcessId;

                                    // A CC level sends this matrix row's value of the level's
                                    // FIELD_NAME column, and uses LEVEL_NAME rather than
                                    // FIELD_NAME as the node name. A genealogy level sends only
                                    // its field name. An IS_CC other than 0 or 1 adds a row that
                                    // carries only PROCESS_ID.
                                    if (iIsCC == 1)
                                    {
                                        oXMLRow["PATH_NODE_TYPE"] = (int)NucleusEnumerators.WrenchDriveFolderCreationLogic.CC_CHARACTERISTICS;
                                        oXMLRow["CUSTOM_CHAR_VALUE"] = oDsMatrix.Tables[0].Rows[i][oDtActive.Rows[j]["FIELD_NAME"].ToString()];
                                        oXMLRow["PATH_NODE_FIELD_NAME"] = oDtActive.Rows[j]["LEVEL_NAME"].ToString();
                                    }
                                    else if (iIsCC == 0)
                                    {
                                        oXMLRow["PATH_NODE_TYPE"] = (int)NucleusEnumerators.WrenchDriveFolderCreationLogic.FIELDS_IN_GENEALOGY;
                                        oXMLRow["PATH_NODE_FIELD_NAME"] = oDtActive.Rows[j]["FIELD_NAME"].ToString();
                                    }

                                    oDsXML.Tables["FOLDER_CREATION_LOGIC"].Rows.Add(oXMLRow);
                                }
                                // Counts only checked rows, so the nth checked row gets PROCESS_ID
                                // n. For example, if matrix rows 1 and 3 are checked, they get
                                // PROCESS_IDs 1 and 2.
                                iProcessId++;
                            }
                        }

                        // When the first table of oDsXML has no rows, folder creation is skipped
                        // and the method returns the initial -1 without an error message.
                        if (oDsXML != null && oDsXML.Tables.Count > 0 && oDsXML.Tables[0].Rows.Count > 0)
                        {
                            // oDsXML is passed by ref, and the loop below reads _PROCESS_STATUS_
                            // and PATH from INPUT_MAIN. The utility's results therefore come back
                            // on those same rows.
                            if (cUtil.CreateWrenchDriveFolder(ref oDsXML, ref sErr) == NucleusEnumerators.ReturnCode_Nucleus.Success)
                            {
                                string sPath = string.Empty;
                                string sFilter = string.Empty;
                                string sPathField = string.Empty;
                                string sField = string.Empty;
                                string sFValue = string.Empty;
                                int iGenoKey = -1;
                                int iProcessKey = -1;
                                WrenchDrive oWd = new WrenchDrive(ref oTools);

                                // Set value to output
                                for (int i = 0; i < oDsXML.Tables["INPUT_MAIN"].Rows.Count; i++)
                                {
                                    // Rows whose status is not "1" are skipped without error, so
                                    // their matrix rows keep their old PATH.
                                    if (oDsXML.Tables["INPUT_MAIN"].Rows[i]["_PROCESS_STATUS_"].ToString().Trim().Equals("1")) // Check RS status = Success
                                    {
                                        if (int.TryParse(oDsXML.Tables["INPUT_MAIN"].Rows[i]["PROCESS_ID"].ToString().Trim(), out iProcessKey) && int.TryParse(oDsXML.Tables["INPUT_MAIN"].Rows[i]["GENO_KEY"].ToString().Trim(), out iGenoKey))
                                        {

                                            sPath = oDsXML.Tables["INPUT_MAIN"].Rows[i]["PATH"].ToString().Trim();
                                            sFilter = string.Empty;
                                            sPathField = string.Empty;
                                            sField = string.Empty;
                                            sFValue = string.Empty;
                                            // The filter always starts with the GENO_KEY, and each
                                            // CC node adds one equality. For example, GENO_KEY 42
                                            // with a CC level whose field is CHAR_1 and value A'B
                                            // gives " GENO_KEY = 42 AND CHAR_1 = 'A''B'".
                                            sFilter = " GENO_KEY = " + iGenoKey;


                                            // Walks the FOLDER_CREATION_LOGIC rows that belong to
                                            // this PROCESS_ID.
                                            for (int j = 0; j < oDsXML.Tables["FOLDER_CREATION_LOGIC"].Select("PROCESS_ID = " + iProcessKey.ToString().Trim()).Length; j++)
                                            {
                                                // Only CC nodes narrow the filter. Genealogy-field
                                                // nodes are already identified by GENO_KEY.
                                                if (oDsXML.Tables["FOLDER_CREATION_LOGIC"].Select("PROCESS_ID = " + iProcessKey.ToString().Trim())[j]["PATH_NODE_TYPE"].ToString().Trim() == ((int)NucleusEnumerators.WrenchDriveFolderCreationLogic.CC_CHARACTERISTICS).ToString().Trim())
                                                {
                                                    if (oDsXML.Tables["FOLDER_CREATION_LOGIC"].Select("PROCESS_ID = " + iProcessKey.ToString().Trim()).Length > 0)
                                                        sPathField = oDsXML.Tables["FOLDER_CREATION_LOGIC"].Select("PROCESS_ID = " + iProcessKey.ToString().Trim())[j]["PATH_NODE_FIELD_NAME"].ToString().Trim();


                                                    // The request stored LEVEL_NAME as the node name for
                                                    // CC levels, so the matching level row is looked up
                                                    // to recover the matrix column name used in the
                                                    // filter.
                                                    if (oDsWrenchDriveLevels.Tables[0].Select("LEVEL_NAME = '" + sPathField.Trim() + "'").Length > 0)
                                                        sField = oDsWrenchDriveLevels.Tables[0].Select("LEVEL_NAME = '" + sPathField.Trim() + "'")[0]["FIELD_NAME"].ToString().Trim();

                                                    if (oDsXML.Tables["FOLDER_CREATION_LOGIC"].Select("PROCESS_ID = " + iProcessKey.ToString().Trim()).Length > 0)
                                                        sFValue = oDsXML.Tables["FOLDER_CREATION_LOGIC"].Select("PROCESS_ID = " + iProcessKey.ToString().Trim())[j]["CUSTOM_CHAR_VALUE"].ToString().Trim();



                                                    // Doubling single quotes keeps a value that contains
                                                    // an apostrophe valid inside the DataTable
                                                    // expression literal.
                                                    sFilter = sFilter + " AND " + sField + " = '" + sFValue.Replace("'", "''") + "'";
                                                }

                                            }

                                          
                                            // The path is applied only when a matching matrix row
                                            // exists, is still checked, and has an EDITABLE value
                                            // other than "0". An empty or null EDITABLE therefore
                                            // counts as editable.
                                            if (oDsMatrix.Tables[0].Select(sFilter).Length > 0 && oDsMatrix.Tables[0].Select(sFilter)[0]["CHK"].ToString().Trim().Equals("1") && !oDsMatrix.Tables[0].Select(sFilter)[0]["EDITABLE"].ToString().Trim().Equals("0"))
                                            {
                                                // Both this check and the duplicate check use the
                                                // 1/0/-1 convention: 0 becomes an
                                                // ApplicationException and a negative value becomes
                                                // an Exception. The first failing row stops the
                                                // loop, but matrix rows already updated keep their
                                                // new PATH.
                                                iRet = oWd.ValidateRootPath(sPath, iOrderId, ref sErr);

                                                if (iRet > 0)
                                                {
                                                    // Runs only after the root path passes, and gets the
                                                    // GENO_KEY of the row being set.
                                                    iRet = CheckSamePathExists(sPath, iGenoKey, ref sErr);
                                                    if (iRet > 0)
                                                        oDsMatrix.Tables[0].Select(sFilter)[0]["PATH"] = sPath;
                                                    else
                                                    {
                                                        if (iRet == 0)
                                                            throw new ApplicationException(sErr);
                                                        else
                                                            throw new Exception(sErr);
                                                    }
                                                }
                                                else
                                                {
                                                    if (iRet == 0)
                                                        throw new ApplicationException(sErr);
                                                    else
                                                        throw new Exception(sErr);
                                                }
                                            }
                                        }
                                    }
                                }

                                // Reached only after every successful INPUT_MAIN row has been
                                // processed without a validation failure.
                                iRet = 1;
                            }
                            else
                                throw new ApplicationException(sErr);
                        }

                    }
                    else
                        throw new ApplicationException(sErr);
                }

            }
            catch (ApplicationException ex)
            {
                iRet = 0;
                sErr = ex.Message;
            }
            catch (Exception ex)
            {
                iRet = -1;
                sErr = ex.Message;
            }
            Cursor.Current = Cursors.Default;
            return iRet;
        }

        /// <summary>
        ///  Move up/Down Rows.
        /// </summary>
        /// <param name="iRowHandle"> Handle of the row to be shifted.</param>
        /// <param name="oDir">Direction.</param>
        private int MoveRow(int iRowHandle, MovementDirection oDir, ref string sErr)
        {
            int iRet = -1;
            int iNextRow = -1;
            int iPrevRow = -1;
            int iSlNo = -1;
            DataRow drNext = null;
            DataRow drPrev = null;
            DataRow drCur = null;

            try
            {

                drCur = gvLogic.GetDataRow(iRowHandle);

                if (oDir == MovementDirection.Up)
                {
                    iPrevRow = gvLogic.GetPrevVisibleRow(iRowHandle);
                    drPrev = gvLogic.GetDataRow(iPrevRow);

                    if (drPrev != null)
                    {
                        // If the current PATH_ORDER does not parse, iSlNo becomes 0 and that 0 is
                        // written to the neighbouring row.
                        int.TryParse(drCur["PATH_ORDER"].ToString(), out iSlNo);

                        drCur["PATH_ORDER"] = drPrev["PATH_ORDER"];
                        drPrev["PATH_ORDER"] = iSlNo;
                    }

                }
                else if (oDir == MovementDirection.Down)
                {
                    iNextRow = gvLogic.GetNextVisibleRow(iRowHandle);
                    drNext = gvLogic.GetDataRow(iNextRow);

                    if (drNext != null)
                    {
                        int.TryParse(drCur["PATH_ORDER"].ToString(), out iSlNo);

                        drCur["PATH_ORDER"] = drNext["PATH_ORDER"];
                        drNext["PATH_ORDER"] = iSlNo;
                    }
                }

                // Makes the grid read the swapped values back through its sorted view.
                grdCtrlLogic.RefreshDataSource();

                // Rebuilds the sample path from the new order. A 0 result is raised as an
                // ApplicationException and a negative result as an Exception.
                iRet = ReloadSamplePath(ref sErr);
                if (iRet == 0)
                    throw new ApplicationException(sErr);
                if (iRet < 0)
                    throw new Exception(sErr);

                iRet = 1;
            }
            catch (ApplicationException ex)
            {
                iRet = 0;
                sErr = ex.Message;
            }
            catch (Exception ex)
            {
                iRet = -1;
                sErr = ex.Message;
            }

            return iRet;
        }

        /// <summary>
        /// Save configuration.
        /// </summary>
        /// <param name="oDsConfiguration"></param>
        /// <param name="sGenoKeys"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private int SaveConfiguration(DataSet oDsConfiguration, string sGenoKeys, ref string sErr)
        {
            // Every failure raised in this method is a plain Exception, so a failed save returns
            // -1.
            int iRet = 0;
            string[] sSQL = new string[4];
            string[] sOutput = new string[4];
            string[] sSQLArr = null;
            string[] sOutPutArr = null;
            ArrayList oSqlArr = new ArrayList();
            try
            {

                if (sGenoKeys.Trim().Length > 0)
                {
                    // Delete Existing configurations for the same GENO_KEY & ORDER_ID
                    sSQL[0] = " DELETE FROM WRENCH_DRIVE_PATH_DYNAMIC WHERE ORDER_ID = '" + iOrderId + "' AND CONFIG_TYPE = " + (int)oConfigType + "";
                    // The delete is keyed only on ORDER_ID and CONFIG_TYPE. This orphan cleanup
                    // must run after the header delete, because it removes the detail rows whose
                    // LOGIC_ID no longer has a header row.
                    sSQL[1] = " DELETE FROM WRENCH_DRIVE_PATH_DYNAMIC_DET WHERE LOGIC_ID NOT IN " +
                                    " (SELECT DISTINCT LOGIC_ID FROM WRENCH_DRIVE_PATH_DYNAMIC) ";

                    sSQL[2] = " DELETE FROM WRENCH_DRIVE_PATH_STATIC WHERE ORDER_ID = '" + iOrderId + "' AND CONFIG_TYPE = " + (int)oConfigType + "";
                    // Same as the dynamic cleanup: this has to run after the static header delete
                    // so that PATH_ID rows without a header are removed.
                    sSQL[3] = " DELETE FROM WRENCH_DRIVE_PATH_STATIC_DET WHERE PATH_ID NOT IN " +
                                    " (SELECT DISTINCT PATH_ID FROM WRENCH_DRIVE_PATH_STATIC) ";

                    if (oTools.ExecuteSQL(oTools.Native, sSQL, ref sOutput, ref sErr) != 1)
                        throw new Exception(sErr);

                    sSQL = new string[1];
                    sOutput = new string[1];
                }

                #region Load Insert Query
                string sInsertQuery = string.Empty;
                string sFields = string.Empty;
                string sValues = string.Empty;

                for (int i = 0; i < oDsConfiguration.Tables.Count; i++)
                {
                    sInsertQuery = string.Empty;

                    for (int j = 0; j < oDsConfiguration.Tables[i].Rows.Count; j++)
                    {
                        sFields = string.Empty;
                        sValues = string.Empty;

                        for (int k = 0; k < oDsConfiguration.Tables[i].Columns.Count; k++)
                        {
                            // The first column starts the list without a comma, and later columns
                            // are appended with one.
                            if (sFields.Trim().Length < 1)
                                sFields = oDsConfiguration.Tables[i].Columns[k].ColumnName;
                            else
                                sFields = sFields + "," + oDsConfiguration.Tables[i].Columns[k].ColumnName;

                            if (sValues.Trim().Length < 1)
                                sValues = oDsConfiguration.Tables[i].Rows[j][oDsConfiguration.Tables[i].Columns[k].ColumnName].ToString().Trim().Replace("'", "''");
                            else
                                sValues = sValues + "','" + oDsConfiguration.Tables[i].Rows[j][oDsConfiguration.Tables[i].Columns[k].ColumnName].ToString().Trim().Replace("'", "''");
                        }

                        // Every value is written as a quoted literal. For example, a dynamic row
                        // (5, 2, 7, 9) becomes INSERT INTO WRENCH_DRIVE_PATH_DYNAMIC (
                        // LOGIC_ID,CONFIG_TYPE,ORDER_ID,GENO_KEY ) VALUES ('5','2','7','9'). A
                        // DBNull value becomes '' because its ToString is empty.
                        sInsertQuery = " INSERT INTO " + oDsConfiguration.Tables[i].TableName.Trim() + " ( " + sFields + " ) VALUES " +
                                        "('" + sValues + "')";

                        oSqlArr.Add(sInsertQuery);
                    }
                }
                #endregion

                // The ArrayList is copied into a string array because ExecuteSQL takes string
                // arrays. An empty configuration produces zero-length arrays.
                sSQLArr = new string[oSqlArr.Count];
                sOutPutArr = new string[oSqlArr.Count];

                oSqlArr.CopyTo(sSQLArr);

                iRet = oTools.ExecuteSQL(oTools.Native, sSQLArr, ref sOutPutArr, ref sErr);
                if (iRet != 1)
                    throw new Exception(sErr);
            }
            catch (ApplicationException ex)
            {
                iRet = 0;
                sErr = ex.Message;
            }
            catch (Exception ex)
            {
                iRet = -1;
                sErr = ex.Message;
            }

            return iRet;
        }

        /// <summary>
        /// Prepare Data of Files to save.
        /// </summary>
        /// <param name="oDsConfiguration"></param>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private int FillBulkCopyDataset(ref DataSet oDsConfiguration, ref string sErr)
        {
            int iRet = -1;
            DataRow drDestination = null;
            DataRow drDetail = null;
            DataTable dtDynamic = null;
            string sMaxId = string.Empty;
            int iCounter = -1;

            oDsConfiguration = new DataSet();

            try
            {
                // Casting SelectedValue to int means a combo box without a selected value throws,
                // and the method returns -1.
                if (((int)cbConfigMethod.SelectedValue) == (int)NucleusEnumerators.WrenchDriveConfigurationStyle.ByDynamicLevel) // Dynamic
                {
                    // The new id is the current maximum plus 1. If sMaxId does not parse, for
                    // example when the query returns nothing, iCounter becomes 0 and the new id is
                    // 1.
                    oTools.GetFieldValue("SELECT MAX(LOGIC_ID) FROM WRENCH_DRIVE_PATH_DYNAMIC ", ref sMaxId, ref sErr);
                    int.TryParse(sMaxId, out iCounter);
                    iCounter++;

                    dtDynamic = new DataTable();
                    {
                        dtDynamic.TableName = "WRENCH_DRIVE_PATH_DYNAMIC";
                        dtDynamic.Columns.Add("LOGIC_ID", typeof(int));
                        dtDynamic.Columns.Add("CONFIG_TYPE", typeof(int));
                        dtDynamic.Columns.Add("ORDER_ID", typeof(int));
                        dtDynamic.Columns.Add("GENO_KEY", typeof(int));
                        dtDynamic.AcceptChanges();
                    }

                    // Every header row gets the same LOGIC_ID, which is how one set of level
                    // details is shared by all selected genealogy keys.
                    for (int i = 0; i < oDsGenealogy.Tables["SEL_GENEALOGY"].Rows.Count; i++)
                    {
                        drDestination = dtDynamic.NewRow();
                        drDestination["LOGIC_ID"] = iCounter;
                        drDestination["CONFIG_TYPE"] = (int)oConfigType;
                        drDestination["ORDER_ID"] = iOrderId;
                        drDestination["GENO_KEY"] = oDsGenealogy.Tables["SEL_GENEALOGY"].Rows[i]["GENO_KEY"];

                        dtDynamic.Rows.Add(drDestination);
                    }

                    DataTable dtDynamicDet = new DataTable();
                    {
                        dtDynamicDet.TableName = "WRENCH_DRIVE_PATH_DYNAMIC_DET";
                        dtDynamicDet.Columns.Add("LOGIC_ID", typeof(int));
                        dtDynamicDet.Columns.Add("PATH_NODE_TYPE", typeof(int));
                        dtDynamicDet.Columns.Add("PATH_NODE_FIELD_NAME", typeof(string));
                        dtDynamicDet.Columns.Add("SL_NO", typeof(int));
                        dtDynamicDet.AcceptChanges();
                    }

                    // oDsLevels' DefaultView is sorted by PATH_ORDER, so i follows the order shown
                    // in the grid. SL_NO is 0-based, and LoadLevels reads it back as PATH_ORDER.
                    for (int i = 0; i < oDsLevels.Tables[0].DefaultView.ToTable().Rows.Count; i++)
                    {
                        drDestination = dtDynamicDet.NewRow();
                        drDestination["LOGIC_ID"] = iCounter;

                        // Only an IS_CC of exactly "1" marks a CC node. Every other value is saved
                        // as a genealogy field.
                        if (oDsLevels.Tables[0].DefaultView.ToTable().Rows[i]["IS_CC"].ToString().Trim().Equals("1"))
                            drDestination["PATH_NODE_TYPE"] = (int)NucleusEnumerators.WrenchDriveFolderCreationLogic.CC_CHARACTERISTICS;
                        else
                            drDestination["PATH_NODE_TYPE"] = (int)NucleusEnumerators.WrenchDriveFolderCreationLogic.FIELDS_IN_GENEALOGY;


                        drDestination["PATH_NODE_FIELD_NAME"] = oDsLevels.Tables[0].DefaultView.ToTable().Rows[i]["FIELD_NAME"].ToString().Trim();
                        drDestination["SL_NO"] = i;
                        dtDynamicDet.Rows.Add(drDestination);
                    }

                    oDsConfiguration.Tables.Add(dtDynamic);
                    oDsConfiguration.Tables.Add(dtDynamicDet);

                }
                else if (((int)cbConfigMethod.SelectedValue) == (int)NucleusEnumerators.WrenchDriveConfigurationStyle.ByValueChange) // Static
                {
                    oTools.GetFieldValue("SELECT MAX(PATH_ID) FROM WRENCH_DRIVE_PATH_STATIC ", ref sMaxId, ref sErr);
                    int.TryParse(sMaxId, out iCounter);
                    iCounter++;

                    // Path Table
                    DataTable dtStatic = new DataTable();
                    {
                        dtStatic.TableName = "WRENCH_DRIVE_PATH_STATIC";
                        dtStatic.Columns.Add("PATH_ID", typeof(int));
                        dtStatic.Columns.Add("ORDER_ID", typeof(int));
                        dtStatic.Columns.Add("GENO_KEY", typeof(int));
                        dtStatic.Columns.Add("CONFIG_TYPE", typeof(int));
                        dtStatic.Columns.Add("STATIC_PATH", typeof(string));
                        dtStatic.AcceptChanges();
                    }

                    // Details Table
                    DataTable dtStaticDet = new DataTable();
                    {
                        dtStaticDet.TableName = "WRENCH_DRIVE_PATH_STATIC_DET";
                        dtStaticDet.Columns.Add("PATH_ID", typeof(int));
                        dtStaticDet.Columns.Add("CHAR_FIELD", typeof(string));
                        dtStaticDet.Columns.Add("CHAR_VALUE", typeof(string));
                        dtStaticDet.AcceptChanges();
                    }

                    // Fill Tables
                    for (int i = 0; i < oDsMatrix.Tables[0].Rows.Count; i++)
                    {
                        drDestination = dtStatic.NewRow();
                        // Ids run on from the maximum, one per matrix row, whether the row is
                        // checked or not. For example, a maximum PATH_ID of 10 gives rows 0, 1 and
                        // 2 the ids 11, 12 and 13.
                        drDestination["PATH_ID"] = iCounter + i;
                        drDestination["ORDER_ID"] = iOrderId;
                        drDestination["GENO_KEY"] = oDsMatrix.Tables[0].Rows[i]["GENO_KEY"];
                        drDestination["CONFIG_TYPE"] = (int)oConfigType;
                        drDestination["STATIC_PATH"] = oDsMatrix.Tables[0].Rows[i]["PATH"].ToString().Trim();
                        dtStatic.Rows.Add(drDestination);

                        for (int j = 0; j < oDsMatrix.Tables[0].Columns.Count; j++)
                        {
                            // Any column whose name contains CHAR_ and not DESCRIPTION is saved.
                            // For example, CHAR_1 is kept and CHAR_1_DESCRIPTION is skipped.
                            if (oDsMatrix.Tables[0].Columns[j].ColumnName.Contains("CHAR_") && !oDsMatrix.Tables[0].Columns[j].ColumnName.Contains("DESCRIPTION"))
                            {
                                drDetail = dtStaticDet.NewRow();
                                drDetail["PATH_ID"] = iCounter + i;

                                if (oDsMatrix.Tables[0].Columns[j].ColumnName.Trim().Length > 0)
                                    drDetail["CHAR_FIELD"] = oDsMatrix.Tables[0].Columns[j].ColumnName.Trim();
                                else
                                    continue;

                                // A blank value is stored as DBNull. SaveConfiguration later
                                // writes it as an empty string literal.
                                if (oDsMatrix.Tables[0].Rows[i][oDsMatrix.Tables[0].Columns[j].ColumnName.Trim()].ToString().Trim().Length > 0)
                                    drDetail["CHAR_VALUE"] = oDsMatrix.Tables[0].Rows[i][oDsMatrix.Tables[0].Columns[j].ColumnName.Trim()].ToString().Trim();
                                else
                                    drDetail["CHAR_VALUE"] = DBNull.Value;

                                dtStaticDet.Rows.Add(drDetail);
                            }
                        }

                    }

                    oDsConfiguration.Tables.Add(dtStatic);
                    oDsConfiguration.Tables.Add(dtStaticDet);
                }

                iRet = 1;
            }
            catch (ApplicationException ex)
            {
                iRet = 0;
                sErr = ex.Message;
            }
            catch (Exception ex)
            {
                iRet = -1;
                sErr = ex.Message;
            }

            return iRet;
        }

        /// <summary>
        /// Load WrenchDrive Levels.
        /// </summary>
        /// <param name="sErr"></param>
        /// <returns></returns>
        private int LoadLevels(ref string sErr)
        {
            int iRet = -1;
            string sCCIds = string.Empty;
            string sGenoKeys = string.Empty;
            string[] sSQL = new string[1];
            StringBuilder sbSQL = new StringBuilder();
            WrenchDrive oWd = new WrenchDrive(ref oTools);


            try
            {
                #region GET CC IDs
                // An empty CC id string is a valid result. It only removes the CC part from the
                // query.
                iRet = GetCommaSeperatedCCIds(ref sCCIds, ref sErr);
                if (iRet == 0)
                    throw new ApplicationException(sErr);
                else if (iRet < 0)
                    throw new Exception(sErr);
                #endregion GET CC IDs

                #region GET GENO KEYS
                iRet = GetCommaSeperatedGenoKeys(ref sGenoKeys, ref sErr);
                if (iRet == 0)
                    throw new ApplicationException(sErr);
                else if (iRet < 0)
                    throw new Exception(sErr);
                #endregion GET GENO KEYS

                #region GET QUERY
                if (bValueChanged) // IF FROM CC
                {
                    // ROW_NUMBER puts genealogy fields (IS_CC 0) before CC fields and orders each
                    // group by FIELD_NAME, giving PATH_ORDER 1 to n. For example, with fields B, A
                    // and CC field C, the order is A=1, B=2, C=3.
                    sbSQL.Append("*, SELECT ROW_NUMBER() OVER (ORDER BY IS_CC,FIELD_NAME ASC) AS PATH_ORDER,* FROM ");
                    sbSQL.Append(" (SELECT LEVEL_NAME,LEVEL_FIELD AS FIELD_NAME,0 AS IS_CC,0 AS SELECTED,'' AS SAMPLE_VALUE, LEVEL_FIELD + '_DESCRIPTION' AS FIELD_DESCRIPTION ");
                    sbSQL.Append(" FROM LEVEL_MASTER WHERE OBJECT = " + ((int)NucleusEnumerators.Nucleus_Objects.GENO_DATA).ToString() + " AND LEVEL_FIELD IS NOT NULL ");

                    // Without selected CC ids, the list holds only the LEVEL_MASTER fields.
                    if (sCCIds.Trim().Length > 0)
                    {
                        sbSQL.Append(" UNION ");

                        sbSQL.Append(" SELECT CCM.CHAR_NAME AS LEVEL_NAME, CCM.FIELD_NAME, 1 AS IS_CC,0 AS SELECTED,'' AS SAMPLE_VALUE, FIELD_NAME + '_DESCRIPTION' AS FIELD_DESCRIPTION ");
                        sbSQL.Append(" FROM CUSTOM_OBJ_TYPE_CLASS_LINK COCL  ");
                        sbSQL.Append(" INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON COCL.CLASS_ID = CCCM.CLASS_ID  ");
                        sbSQL.Append(" INNER JOIN CUSTOM_CHAR_MSTR CCM ON CCCM.CHAR_ID = CCM.CHAR_ID  ");
                        sbSQL.Append(" WHERE COCL.OBJ_TYPE = " + ((int)NucleusEnumerators.Nucleus_Objects.GENO_DATA).ToString() + " AND CCM.LOV_TYPE = 1 AND CCCM.MULTIPLE_LOV = 0 ");
                        sbSQL.Append(" AND CCM.CHAR_ID IN (" + sCCIds + ") ");
                    }

                    sbSQL.Append(" ) AS LEVEL ORDER BY IS_CC,FIELD_NAME ASC ");
                }
                else
                {
                    // The default list is returned only when no saved dynamic configuration exists
                    // for any of the given keys with this configuration type and order.
                    sbSQL.Append("*, IF NOT EXISTS(SELECT DISTINCT LOGIC_ID FROM WRENCH_DRIVE_PATH_DYNAMIC WHERE GENO_KEY IN (" + sGenoKeys + ") AND CONFIG_TYPE = '" + ((int)oConfigType).ToString().Trim() + "' AND ORDER_ID = '" + iOrderId.ToString().Trim() + "') ");
                    sbSQL.Append(" BEGIN ");
                    sbSQL.Append(" SELECT ROW_NUMBER() OVER (ORDER BY IS_CC,FIELD_NAME ASC) AS PATH_ORDER,* FROM ");
                    sbSQL.Append(" (SELECT LEVEL_NAME,LEVEL_FIELD AS FIELD_NAME,0 AS IS_CC,0 AS SELECTED,'' AS SAMPLE_VALUE, LEVEL_FIELD + '_DESCRIPTION' AS FIELD_DESCRIPTION ");
                    sbSQL.Append(" FROM LEVEL_MASTER WHERE OBJECT = " + ((int)NucleusEnumerators.Nucleus_Objects.GENO_DATA).ToString() + " AND LEVEL_FIELD IS NOT NULL ");

                    if (sCCIds.Trim().Length > 0)
                    {
                        sbSQL.Append(" UNION ");

                        sbSQL.Append(" SELECT CCM.CHAR_NAME AS LEVEL_NAME, CCM.FIELD_NAME, 1 AS IS_CC,0 AS SELECTED,'' AS SAMPLE_VALUE, FIELD_NAME + '_DESCRIPTION' AS FIELD_DESCRIPTION ");
                        sbSQL.Append(" FROM CUSTOM_OBJ_TYPE_CLASS_LINK COCL  ");
                        sbSQL.Append(" INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON COCL.CLASS_ID = CCCM.CLASS_ID  ");
                        sbSQL.Append(" INNER JOIN CUSTOM_CHAR_MSTR CCM ON CCCM.CHAR_ID = CCM.CHAR_ID  ");
                        sbSQL.Append(" WHERE COCL.OBJ_TYPE = " + ((int)NucleusEnumerators.Nucleus_Objects.GENO_DATA).ToString() + " AND CCM.LOV_TYPE = 1 AND CCCM.MULTIPLE_LOV = 0 ");
                        sbSQL.Append(" AND CCM.CHAR_ID IN (" + sCCIds + ") ");
                    }

                    sbSQL.Append(" ) AS LEVEL ORDER BY IS_CC,FIELD_NAME ASC ");
                    sbSQL.Append(" END ");
                    sbSQL.Append(" ELSE ");
                    sbSQL.Append(" BEGIN  ");
                    sbSQL.Append(" SELECT DISTINCT ");
                    // SL_NO was written 0-based by FillBulkCopyDataset, so saved levels come back
                    // with PATH_ORDER starting at 0.
                    sbSQL.Append(" WDPDD.SL_NO AS PATH_ORDER, ");
                    // Each LEFT JOIN is limited to one PATH_NODE_TYPE, so at most one of LM and
                    // CCM matches, and ISNULL takes the name from whichever did.
                    sbSQL.Append(" ISNULL(LM.LEVEL_NAME,CCM.CHAR_NAME) AS LEVEL_NAME, ");
                    sbSQL.Append(" PATH_NODE_FIELD_NAME AS FIELD_NAME, ");
                    sbSQL.Append(" CASE WHEN PATH_NODE_TYPE = " + ((int)NucleusEnumerators.WrenchDriveFolderCreationLogic.FIELDS_IN_GENEALOGY).ToString() + " THEN 0 ELSE 1 END AS IS_CC, ");
                    sbSQL.Append(" 0 AS SELECTED, ");
                    sbSQL.Append(" '' AS SAMPLE_VALUE, ");
                    sbSQL.Append(" ISNULL(LM.LEVEL_FIELD,CCM.FIELD_NAME) + '_DESCRIPTION' AS FIELD_DESCRIPTION ");
                    sbSQL.Append(" FROM  ");
                    sbSQL.Append(" WRENCH_DRIVE_PATH_DYNAMIC_DET WDPDD ");
                    sbSQL.Append(" INNER JOIN WRENCH_DRIVE_PATH_DYNAMIC WDPD ON WDPD.LOGIC_ID = WDPDD.LOGIC_ID ");
                    sbSQL.Append(" LEFT JOIN LEVEL_MASTER LM ON LM.LEVEL_FIELD = WDPDD.PATH_NODE_FIELD_NAME  ");
                    sbSQL.Append(" AND WDPDD.PATH_NODE_TYPE = " + ((int)NucleusEnumerators.WrenchDriveFolderCreationLogic.FIELDS_IN_GENEALOGY).ToString() + " AND LM.OBJECT = " + ((int)NucleusEnumerators.Nucleus_Objects.GENO_DATA).ToString());
                    sbSQL.Append(" LEFT JOIN CUSTOM_CHAR_MSTR CCM ON CCM.FIELD_NAME = WDPDD.PATH_NODE_FIELD_NAME ");
                    sbSQL.Append(" AND WDPDD.PATH_NODE_TYPE = " + ((int)NucleusEnumerators.WrenchDriveFolderCreationLogic.CC_CHARACTERISTICS).ToString());
                    // Several selected keys share one LOGIC_ID and the same detail rows, so
                    // DISTINCT collapses the repeated rows into a single list.
                    sbSQL.Append(" WHERE WDPD.GENO_KEY IN (" + sGenoKeys + ") ");
                    sbSQL.Append(" AND WDPD.CONFIG_TYPE = '" + ((int)oConfigType).ToString().Trim() + "' AND WDPD.ORDER_ID = '" + iOrderId.ToString().Trim() + "' ");
                    sbSQL.Append(" END ");
                }
                #endregion GET QUERY

                sSQL[0] = sbSQL.ToString();

                // A negative result is an error. An empty result is also treated as an error,
                // because the grid needs at least one level.
                iRet = oTools.GetData(oTools.Native, sSQL, ref oDsLevels, ref sErr);
                if (iRet < 0)
                    throw new Exception(sErr);
                else if (oDsLevels == null || oDsLevels.Tables.Count < 1 || oDsLevels.Tables[0].Rows.Count < 1)
                    throw new Exception("Error fetching levels.");

                // This sort decides the grid order, the swap behaviour in MoveRow, and the SL_NO
                // numbering in FillBulkCopyDataset.
                oDsLevels.Tables[0].DefaultView.Sort = "PATH_ORDER";

                grdCtrlLogic.DataSource = oDsLevels.Tables[0].DefaultView;

                #region DISPLAY STYLE
                string sValue = string.Empty;
                int iValue = -1;
                // If no configuration row exists, sValue does not parse and iValue becomes 0, so
                // the first display style is selected.
                oTools.GetFieldValue("SELECT GEN_DISP_STYLE FROM CONFIG_WRENCH_DRIVE WHERE CONFIG_TYPE = " + ((int)oConfigType).ToString() + " AND ORDER_ID = '" + iOrderId.ToString() + "'", ref sValue, ref sErr);
                int.TryParse(sValue, out iValue);
                if (iValue > -1)
                    cboCreateUsing.SelectedIndex = iValue;
                else
                    cboCreateUsing.SelectedIndex = 0;
                #endregion

                // Passes the chosen display style index along with oDsLevels by ref, so the level
                // rows are updated in place for that style.
                iRet = oWd.FillSampleValues(cboCreateUsing.SelectedIndex, ref oDsLevels, sGenoKeys, ref sErr);
                if (iRet == 0)
                    throw new ApplicationException(sErr);
                else if (iRet < 0)
                    throw new Exception(sErr);

                // Same convention as the other calls: a negative result becomes an Exception and 0
                // becomes an ApplicationException.
                iRet = ReloadSamplePath(ref sErr);
                if (iRet < 0)
                    throw new Exception(sErr);
                else if (iRet == 0)
                    throw new ApplicationException(sErr);

                iRet = 1;
            }
            catch (ApplicationException ex)
            {
                iRet = 0;
                sErr = ex.Message;
            }
            catch (Exception ex)
            {
                iRet = -1;
                sErr = ex.Message;
            }
            return iRet;
        }

        /// <summary>
        /// Get Comma separated CC Ids.
        /// </summary>
        /// <param name="sCCIds">Output.</param>
        /// <param name="sErr">Error Details if any.</param>
        /// <returns></returns>
        private int GetCommaSeperatedCCIds(ref string sCCIds, ref string sErr)
        {
            int iRet = -1;
            try
            {
                if (oDsCP != null && oDsCP.Tables.Contains("SEL_CP") && oDsCP.Tables["SEL_CP"].Rows.Count > 0)
                {
                    // get list of ints from datatable using linq
                    sCCIds = string.Join(",", oDsCP.Tables["SEL_CP"].AsEnumerable().Select(Row => Row.Field<int>("CHAR_ID")).ToArray());
                }

                iRet = 1;

            }
            catch (ApplicationException ex)
            {
                iRet = 0;
                sErr = ex.Message;
            }
            catch (Exception ex)
            {
                iRet = -1;
                sErr = ex.Message;
            }

            return iRet;
        }
        #endregion

    }
}
