/*
 * Builds the wrench drive matrix grid: one row per combination of a selected genealogy's levels
 * and its allowed characteristic values, alongside any static path already saved for that
 * combination. LoadLOVMatrix drives the flow: CreateMatrixSql composes the SQL, oTools.GetData
 * fills oDsMatrix, SetRowEditable flags rows whose path already has documents, AddGridColumns
 * rebuilds the grid columns, and the table is bound to grdStaticPath. The methods share the form
 * fields oDsGenealogy, oDsCP, oDsCP_LOV, oDsMatrix, iOrderId and oConfigType. RefreshLovList fills
 * oDsCP_LOV, which CreateMatrixSql reads, so it has to run before a load to narrow the values
 * offered. Each method returns 1 on success, 0 for an expected problem and -1 for an unexpected
 * one, with the message in sErr.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Shared;
using Nucleus_GateWay;


using DevExpress.XtraGrid;
using DevExpress.XtraEditors;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;


namespace WrenchDrive
{
    public partial class frmWrenchDriveWizard : Form
    {
        /// <summary>
        ///  Method to load the matrix
        /// </summary>
        private int LoadLOVMatrix(ref string sErr)
        {
            // Each step's result is turned back into an exception of the matching kind, so a 0
            // from any step comes out of this method as 0 and a -1 as -1, carrying that step's
            // message.
            int iRetVal = -1;
            string[] sSQLs = new string[2];
            string sCharacteristics = string.Empty;

            try
            {
                // sCharacteristics receives the complete matrix statement, not just a column list,
                // despite its name.
                iRetVal = CreateMatrixSql(ref sCharacteristics, ref sErr);
                if (iRetVal == 0)
                    throw new ApplicationException(sErr);
                else if (iRetVal < 0)
                    throw new Exception(sErr);

                // Only the first slot of the array is filled; the second stays null. GetData
                // writes its result into the oDsMatrix field through the ref argument.
                sSQLs[0] = " *," + sCharacteristics;
                iRetVal = oTools.GetData(oTools.Native, sSQLs, ref oDsMatrix, ref sErr);

                if (iRetVal < 0)
                    throw new Exception(sErr);

                // An empty result is an expected case, so it is reported as 0 with a readable
                // message rather than as an error.
                if (oDsMatrix == null || oDsMatrix.Tables.Count < 1 || oDsMatrix.Tables[0].Rows.Count < 1)
                    throw new ApplicationException("None of the genealogies have wrench drive enabled.");

                // SetRowEditable adds the EDITABLE column before the grid columns are built, so
                // the flag is present in the bound table.
                iRetVal = SetRowEditable(ref oDsMatrix, ref sErr);
                if (iRetVal == 0)
                    throw new ApplicationException(sErr);
                else if (iRetVal < 0)
                    throw new Exception(sErr);

                // The grid columns are rebuilt on every load because the set of characteristic
                // columns depends on the current SEL_CP selection.
                iRetVal = AddGridColumns(oDsMatrix, ref sErr);
                if (iRetVal == 0)
                    throw new ApplicationException(sErr);
                else if (iRetVal < 0)
                    throw new Exception(sErr);

                // Binding the DefaultView rather than the table lets the grid sort and filter
                // without touching the DataTable's row order.
                grdStaticPath.DataSource = oDsMatrix.Tables[0].DefaultView;
                gvStaticPath.BestFitColumns();
                // Set after BestFitColumns so that the fixed width is not overwritten by the
                // automatic fit.
                gcChk.Width = 50;

                iRetVal = 1;
            }
            catch (ApplicationException oAc)
            {
                // ApplicationException marks expected conditions (no data, nothing selected) and
                // maps to 0; anything else maps to -1.
                iRetVal = 0;
                sErr = oAc.Message;
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                sErr = ex.Message;
            }
            return iRetVal;
        }



        /// <summary>
        /// Method to set Editable column
        /// </summary>
        private int SetRowEditable(ref DataSet oDsMatrix, ref string sErr)
        {
            // Adds an EDITABLE int column and sets it per row: 1 when the row's PATH is blank or
            // no document is stored under it, 0 when documents already exist there.
            int iRetVal = -1;
            sErr = string.Empty;
            string sPath = string.Empty;
            int iCount = -1;

            try
            {
                if (oDsMatrix != null && oDsMatrix.Tables.Count > 0 && oDsMatrix.Tables[0].Rows.Count > 0)
                {
                    // The column is added only if absent, so calling this again on the same
                    // DataSet just recomputes the flags.
                    if (!oDsMatrix.Tables[0].Columns.Contains("EDITABLE"))
                        oDsMatrix.Tables[0].Columns.Add("EDITABLE", typeof(int));
                    for (int i = 0; i < oDsMatrix.Tables[0].Rows.Count; i++)
                    {
                        // Reset for each row so that a blank path never inherits the previous
                        // row's result.
                        iCount = -1;
                        // PATH comes from the STATIC_PATH alias in the matrix SQL and is empty
                        // text when no static path is saved for the combination.
                        sPath = oDsMatrix.Tables[0].Rows[i]["PATH"].ToString().Trim();
                        if (sPath.Length > 0)
                        {
                            // iCount holds CheckIfDocumentExists's return code, not a document
                            // count: 1 means documents were found, 0 none, -1 failure.
                            iCount = CheckIfDocumentExists(sPath, ref sErr);
                            if (iCount < 0)
                                throw new Exception(sErr);
                        }
                        // Blank path (-1) and no documents (0) both give 1, so only a path that
                        // already holds documents is locked. Example: a row with path "P:\Jobs\A"
                        // and three matching FILE_INDEX rows gets EDITABLE = 0. When a path has no
                        // documents, sErr keeps "No documents added" even though this method still
                        // returns 1.
                        if (iCount < 1)
                            oDsMatrix.Tables[0].Rows[i]["EDITABLE"] = 1;
                        else
                            oDsMatrix.Tables[0].Rows[i]["EDITABLE"] = 0;
                    }
                    // Commits the computed flags so that they are not reported as pending row
                    // modifications by later change tracking on this DataSet.
                    oDsMatrix.AcceptChanges();
                }

                iRetVal = 1;
            }
            catch (ApplicationException oAc)
            {
                iRetVal = 0;
                sErr = oAc.Message;
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                sErr = ex.Message;
            }
            return iRetVal;
        }


        /// <summary>
        /// Method to check if document exists for the path 
        /// </summary>
        private int CheckIfDocumentExists(string sPath, ref string sErr)
        {
            // Returns 1 when at least one FILE_INDEX row has a VAULT_PATH starting with the given
            // path, 0 when none do, and -1 on a lookup failure.
            int iRetVal = -1;
            string sRetVal = string.Empty;
            int iCount = -1;
            string sDriveLetter = string.Empty;
            string sSharedPath = string.Empty;
            // The WrenchDrive helper is built on the form's shared oTools instance.
            WrenchDrive oWrench = new WrenchDrive(ref oTools);

            try
            {
                // Rewrites the local copy of sPath from a drive letter form to its shared path
                // form so it matches how VAULT_PATH is stored; the caller's string is not changed.
                if (oWrench.ReplaceDriveLetterWithSharedPath(ref sPath, ref sDriveLetter, ref sSharedPath, ref sErr) < 0)
                    throw new Exception(sErr);
                // LIKE with a trailing % is a prefix match. The regex puts "|" before each [, %
                // and _ so that ESCAPE '|' makes them literal, and single quotes are doubled.
                // Example: "\\srv\Job_1" becomes "\\srv\Job|_1" and matches only paths under that
                // folder, not "\\srv\JobX1".
                Enumerators.ReturnCodes iReturnCode =
                    oTools.GetFieldValue("SELECT COUNT(FILE_ID) AS COUNT_DOC FROM FILE_INDEX WHERE VAULT_PATH LIKE '" + System.Text.RegularExpressions.Regex.Replace(sPath, @"[\[%_]", "|$0").Replace("'", "''") + "%' ESCAPE '|'", ref sRetVal, ref sErr);
                // Only GENERAL_ERROR is treated as a failure; any other return code goes on to
                // parse the count.
                if (iReturnCode == Enumerators.ReturnCodes.GENERAL_ERROR)
                    throw new Exception(sErr);

                // If the value cannot be parsed, iCount becomes 0 and the path is treated as
                // having no documents.
                int.TryParse(sRetVal, out iCount);
                if (iCount < 1)
                    throw new ApplicationException("No documents added");

                iRetVal = 1;
            }
            catch (ApplicationException oAe)
            {
                sErr = oAe.Message;
                iRetVal = 0;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                iRetVal = -1;
            }
            return iRetVal;
        }

        /// <summary>
        /// Add grid columns
        /// </summary>
        private int AddGridColumns(DataSet oDsMatrix, ref string sErr)
        {
            // Rebuilds gvStaticPath's columns from oDsMatrix: genealogy string, check box, path,
            // and one read-only column per characteristic listed in SEL_CP. GENO_KEY, the LEVEL
            // columns, the _DESCRIPTION columns and EDITABLE get no grid column.
            int iRetVal = -1;
            string sColHeader = string.Empty;

            try
            {
                if (oDsMatrix != null && oDsMatrix.Tables.Count > 0 && oDsMatrix.Tables[0].Rows.Count > 0)
                {
                    if (gvStaticPath != null && gvStaticPath.Columns.Count > 0)
                    {
                        // k advances only when a column is kept, because Remove shifts the
                        // following columns down into index k. GENEALOGY_STRING and CHK survive,
                        // so their settings carry over between loads.
                        int k = 0;
                        while (k < gvStaticPath.Columns.Count)
                        {
                            if (gvStaticPath.Columns[k].FieldName != "GENEALOGY_STRING" && gvStaticPath.Columns[k].FieldName != "CHK")
                            {
                                gvStaticPath.Columns.Remove(gvStaticPath.Columns[k]);
                            }
                            else
                            {
                                k++;
                            }
                        }
                    }

                    // Caption defaults to the column name when no caption was set, so these
                    // comparisons match the SQL aliases.
                    for (int i = 0; i < oDsMatrix.Tables[0].Columns.Count; i++)
                    {
                        if (oDsMatrix.Tables[0].Columns[i].Caption.Equals("GENEALOGY_STRING"))
                        {
                            // The lookup by field name finds nothing for a missing column, so
                            // Contains is false and the column is added at most once.
                            if (!gvStaticPath.Columns.Contains(gvStaticPath.Columns["GENEALOGY_STRING"]))
                            { 
                                gvStaticPath.Columns.AddVisible("GENEALOGY_STRING", "Genealogy");
                                gvStaticPath.Columns["GENEALOGY_STRING"].OptionsColumn.AllowEdit = false;
                            }
                        }
                        else if (oDsMatrix.Tables[0].Columns[i].Caption.Equals("PATH"))
                        {
                            // PATH is the only editable text column; it uses the rpiPath editor
                            // and its visible index is set past the table's column count so that
                            // it is shown last.
                            if (!gvStaticPath.Columns.Contains(gvStaticPath.Columns["PATH"]))
                            { 
                                gvStaticPath.Columns.AddVisible("PATH", "Path");
                                gvStaticPath.Columns["PATH"].Width = 150;
                                gvStaticPath.Columns["PATH"].OptionsColumn.AllowEdit = true;
                                gvStaticPath.Columns["PATH"].ColumnEdit = rpiPath;
                                gvStaticPath.Columns["PATH"].VisibleIndex = oDsMatrix.Tables[0].Columns.Count;
                            }
                        }
                        else if (oDsMatrix.Tables[0].Columns[i].Caption.Equals("CHK"))
                        {
                            // The check box column uses rpiChkEdit and is editable so that rows
                            // can be ticked.
                            if (!gvStaticPath.Columns.Contains(gvStaticPath.Columns["CHK"]))
                            { 
                                gvStaticPath.Columns.AddVisible("CHK", " ");
                                gvStaticPath.Columns["CHK"].Width = 70;
                                gvStaticPath.Columns["CHK"].OptionsColumn.AllowEdit = true;
                                gvStaticPath.Columns["CHK"].ColumnEdit = rpiChkEdit;
                            }
                        }
                        else
                        {
                            // Any other data column is shown only if its caption matches a
                            // FIELD_NAME in SEL_CP, with that row's CHAR_NAME as the header; if
                            // several rows match, the first is used.
                            if (oDsCP != null && oDsCP.Tables.Contains("SEL_CP"))
                            {
                                DataTable dt = oDsCP.Tables["SEL_CP"];
                                if (dt.Select("FIELD_NAME = '" + oDsMatrix.Tables[0].Columns[i].Caption + "'").Length > 0)
                                {
                                    DataTable dtCP = oDsCP.Tables["SEL_CP"];
                                    sColHeader = dtCP.Select("FIELD_NAME = '" + oDsMatrix.Tables[0].Columns[i].Caption + "'")[0]["CHAR_NAME"].ToString();

                                    if (!gvStaticPath.Columns.Contains(gvStaticPath.Columns[oDsMatrix.Tables[0].Columns[i].Caption] ))
                                    {
                                        gvStaticPath.Columns.AddVisible(oDsMatrix.Tables[0].Columns[i].Caption, sColHeader);
                                        gvStaticPath.Columns[oDsMatrix.Tables[0].Columns[i].Caption].OptionsColumn.AllowEdit = false;

                                    }
                                }
                            }
                        }
                    }
                }
                iRetVal = 1;
            }
            catch (ApplicationException oAc)
            {
                iRetVal = 0;
                sErr = oAc.Message;

            }
            catch (Exception ex)
            {
                iRetVal = -1;
                sErr = ex.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Method to create Sql of the Matrix
        /// </summary>
        private int CreateMatrixSql(ref string sSql, ref string sErr)
        {
            // Builds one SELECT per selected genealogy and joins them with UNION. Each SELECT
            // cross joins, per characteristic, a list of allowed values plus a NULL row with that
            // genealogy's level rows. The union becomes A and is left joined to the saved static
            // paths B for iOrderId and oConfigType. The finished statement goes into sSql.
            int iRetVal = -1;


            string sSelect = string.Empty;
            string sSelectInner = string.Empty;
            string sSelectCaption = string.Empty;
            string sSelectDetail = string.Empty;
            string sOnClause = string.Empty;
            string sOrderBy = string.Empty;
            string sFrom = string.Empty;
            int iChar_Id = -1;
            string sCharField = string.Empty;
            string sGenoKey = string.Empty;
            string sValue = string.Empty;
            StringBuilder osSqlGenealogy = new StringBuilder();
            StringBuilder osSqlStatic = new StringBuilder();
            

            try
            {
                // With no selected genealogy, sSql is left as passed in, yet the method still
                // returns 1.
                if (oDsGenealogy != null && oDsGenealogy.Tables.Contains("SEL_GENEALOGY") && oDsGenealogy.Tables["SEL_GENEALOGY"].Rows.Count > 0)
                {
                    for (int i = 0; i < oDsGenealogy.Tables["SEL_GENEALOGY"].Rows.Count; i++)
                    {
                        // GENO_KEY is placed in the SQL unquoted, both as OBJ_TYPE_ID and as the
                        // argument of GENEALOGY_LEVEL_DESCRIPTIONS.
                        sGenoKey = oDsGenealogy.Tables["SEL_GENEALOGY"].Rows[i]["GENO_KEY"].ToString().Trim();
                        // The per-genealogy pieces are cleared here. They are rebuilt the same way
                        // each time, since they depend only on SEL_CP, so after the loop they
                        // still describe every characteristic.
                        sOrderBy = string.Empty;
                        sSelect = string.Empty;
                        sFrom = string.Empty;
                        sSelectInner = string.Empty;
                        sSelectCaption = string.Empty;
                        sSelectDetail = string.Empty;
                        sOnClause = string.Empty;

                        if (oDsCP != null && oDsCP.Tables.Contains("SEL_CP") && oDsCP.Tables["SEL_CP"].Rows.Count > 0)
                        {
                            for (int j = 0; j < oDsCP.Tables["SEL_CP"].Rows.Count; j++)
                            {
                                int.TryParse(oDsCP.Tables["SEL_CP"].Rows[j]["CHAR_ID"].ToString().Trim(), out iChar_Id);
                                sCharField = oDsCP.Tables["SEL_CP"].Rows[j]["FIELD_NAME"].ToString().Trim();

                                if(oDsCP_LOV != null && oDsCP_LOV.Tables.Count > 0)
                                {
                                    // Collects the values cached in oDsCP_LOV for this
                                    // characteristic, doubles their quotes and joins them with
                                    // "','". Wrapped in IN ('...'), this restricts the derived
                                    // table to those values. Example: A and B become IN ( 'A','B'
                                    // ); with no cached values it becomes IN ( '' ).
                                    sValue = string.Join("','", (from Row in oDsCP_LOV.Tables[0].AsEnumerable()
                                                                 where Row["CHAR_ID"].ToString().Trim() == iChar_Id.ToString() && Row.Field<string>("LOV_VALUE") != null
                                                                 select Row.Field<string>("LOV_VALUE").Replace("'", "''")).ToArray<string>());
                                }
                                

                                // The first characteristic starts each list and later ones append
                                // with a comma, or AND for the join clause. The alias CLMj uses
                                // the loop index, so each characteristic's derived table has its
                                // own name within one SELECT.
                                if (sSelect.Trim().Length < 1)
                                {
                                    sSelect = " ISNULL(CLM" + j.ToString().Trim() + ".LOV_VALUE,'') AS " + sCharField.Trim() + ", " +
                                              "CLM" + j.ToString().Trim() + ".LOV_DESCRIPTION AS " + sCharField.Trim() + "_DESCRIPTION";

                                    sSelectInner = "A." + sCharField + ", A."+sCharField.Trim() + "_DESCRIPTION" ;
                                    sSelectCaption = sCharField;
                                    // ISNULL(...,'') on both sides of the later join turns the
                                    // NULL option into an empty string, so a combination left
                                    // blank can match a saved row that has no value for that
                                    // field.
                                    sSelectDetail = "ISNULL(" + sCharField + ",'') AS " + sCharField;
                                    sOrderBy = " A." + sCharField.Trim();
                                    sOnClause = " A." + sCharField + " = B." + sCharField;
                                }
                                else if (sSelect.Trim().Length > 0) 
                                {
                                    sSelect = sSelect + ",ISNULL(CLM" + j.ToString().Trim() + ".LOV_VALUE,'') AS " + sCharField.Trim() + ", " +
                                              "CLM" + j.ToString().Trim() + ".LOV_DESCRIPTION AS " + sCharField.Trim() + "_DESCRIPTION ";

                                    sSelectInner = sSelectInner + ", A." + sCharField + ", A." + sCharField.Trim() + "_DESCRIPTION";
                                    sSelectCaption = sSelectCaption + ", " + sCharField;
                                    sSelectDetail = sSelectDetail + ", " + " ISNULL(" + sCharField + ",'') AS " + sCharField;
                                    sOrderBy = sOrderBy + " ,A." + sCharField.Trim();
                                    sOnClause = sOnClause + " AND A." + sCharField + " = B." + sCharField;
                                }

                                
                                // Each derived table is a NULL row plus the distinct allowed
                                // values, so "no value" is one of the choices. Cross joining them
                                // gives every combination. Example: two characteristics with two
                                // values each give 3 × 3 = 9 rows for each level row of the
                                // genealogy.
                                if (sFrom.Trim().Length < 1)
                                {
                                    sFrom = "( SELECT NULL AS LOV_VALUE, NULL AS LOV_DESCRIPTION UNION All " +
                                             " SELECT DISTINCT LOV_VALUE, LOV_DESCRIPTION FROM CUSTOM_LOV_MSTR CLM "+
                                             " INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CHAR_ID = CLM.CHAR_ID AND CCCM.CLASS_ID = CLM.CLASS_ID "+
                                             " INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK COCL ON COCL.CLASS_ID = CCCM.CLASS_ID "+
                                             " WHERE  CLM.CHAR_ID = " + iChar_Id.ToString() + " AND OBJ_TYPE_ID = " + sGenoKey + " AND LOV_VALUE IN ( '" + sValue.Trim() + "' )" + 
                                             ") CLM" + j.ToString().Trim();
                                }
                                else if (sFrom.Trim().Length > 0)
                                {
                                    sFrom = sFrom + " CROSS JOIN ("+
                                             " SELECT NULL AS LOV_VALUE,NULL AS LOV_DESCRIPTION UNION All "+
                                             " SELECT DISTINCT LOV_VALUE, LOV_DESCRIPTION FROM CUSTOM_LOV_MSTR CLM " +
                                             " INNER JOIN CUSTOM_CLASS_CHAR_MSTR CCCM ON CCCM.CHAR_ID = CLM.CHAR_ID AND CCCM.CLASS_ID = CLM.CLASS_ID " +
                                             " INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK COCL ON COCL.CLASS_ID = CCCM.CLASS_ID " +
                                             " WHERE  CLM.CHAR_ID = " + iChar_Id.ToString() + " AND OBJ_TYPE_ID = " + sGenoKey + " AND LOV_VALUE IN ( '" + sValue.Trim() + "' )" +
                                             ") CLM" + j.ToString().Trim();
                                }
                            }
                        }

                        // The genealogy level columns always follow the characteristic columns,
                        // whether or not any characteristics are selected.
                        if (sSelect.Trim().Length > 0)
                        {
                            sSelect = sSelect + "," +
                                        " G.GENEALOGY_STRING,G.GENO_KEY, " +
                                        " G.LEVEL_0, G.LEVEL_0_DESCRIPTION," +
                                        " G.LEVEL_1, G.LEVEL_1_DESCRIPTION," +
                                        " G.LEVEL_2, G.LEVEL_2_DESCRIPTION," + 
                                        " G.LEVEL_3, G.LEVEL_3_DESCRIPTION," +
                                        " G.LEVEL_4, G.LEVEL_4_DESCRIPTION," + 
                                        " G.LEVEL_5, G.LEVEL_5_DESCRIPTION," + 
                                        " G.LEVEL_6, G.LEVEL_6_DESCRIPTION," + 
                                        " G.LEVEL_7, G.LEVEL_7_DESCRIPTION " ;
                        }
                        else
                        {
                            sSelect = " G.GENEALOGY_STRING, G.GENO_KEY, " +
                                        " G.LEVEL_0, G.LEVEL_0_DESCRIPTION," +
                                        " G.LEVEL_1, G.LEVEL_1_DESCRIPTION," +
                                        " G.LEVEL_2, G.LEVEL_2_DESCRIPTION," +
                                        " G.LEVEL_3, G.LEVEL_3_DESCRIPTION," +
                                        " G.LEVEL_4, G.LEVEL_4_DESCRIPTION," +
                                        " G.LEVEL_5, G.LEVEL_5_DESCRIPTION," +
                                        " G.LEVEL_6, G.LEVEL_6_DESCRIPTION," +
                                        " G.LEVEL_7, G.LEVEL_7_DESCRIPTION ";
                        }

                        // The outer list reads the same columns from the derived table A, in the
                        // same order.
                        if (sSelectInner.Trim().Length > 0)
                        {
                            sSelectInner = sSelectInner + "," +
                                            " A.GENEALOGY_STRING,A.GENO_KEY, " +
                                            " LEVEL_0, LEVEL_0_DESCRIPTION," +
                                            " LEVEL_1, LEVEL_1_DESCRIPTION," +
                                            " LEVEL_2, LEVEL_2_DESCRIPTION," +
                                            " LEVEL_3, LEVEL_3_DESCRIPTION," +
                                            " LEVEL_4, LEVEL_4_DESCRIPTION," +
                                            " LEVEL_5, LEVEL_5_DESCRIPTION," +
                                            " LEVEL_6, LEVEL_6_DESCRIPTION," +
                                            " LEVEL_7, LEVEL_7_DESCRIPTION ";
                        }
                        else
                        {
                            sSelectInner = " A.GENEALOGY_STRING,A.GENO_KEY, " +
                                            " LEVEL_0, LEVEL_0_DESCRIPTION," +
                                            " LEVEL_1, LEVEL_1_DESCRIPTION," +
                                            " LEVEL_2, LEVEL_2_DESCRIPTION," +
                                            " LEVEL_3, LEVEL_3_DESCRIPTION," +
                                            " LEVEL_4, LEVEL_4_DESCRIPTION," +
                                            " LEVEL_5, LEVEL_5_DESCRIPTION," +
                                            " LEVEL_6, LEVEL_6_DESCRIPTION," +
                                            " LEVEL_7, LEVEL_7_DESCRIPTION ";
                        }


                        // With characteristics, the level rows are cross joined onto the
                        // combinations; without them, the level function is the only source.
                        if (sFrom.Trim().Length > 0)
                        {
                            sFrom = sFrom + " CROSS JOIN (select * from GENEALOGY_LEVEL_DESCRIPTIONS(" + sGenoKey + ") ) G ";
                        }
                        else
                        {
                            sFrom = sFrom + " GENEALOGY_LEVEL_DESCRIPTIONS(" + sGenoKey + ")" + " G ";
                        }

                        // Rows are sorted by genealogy key and levels 0 to 7 first, then by each
                        // characteristic in SEL_CP order.
                        if (sOrderBy.Trim().Length > 0)
                            sOrderBy = " A.GENO_KEY,LEVEL_0,LEVEL_1,LEVEL_2,LEVEL_3,LEVEL_4,LEVEL_5,LEVEL_6,LEVEL_7," + sOrderBy;
                        else
                            sOrderBy = " A.GENO_KEY,LEVEL_0,LEVEL_1,LEVEL_2,LEVEL_3,LEVEL_4,LEVEL_5,LEVEL_6,LEVEL_7 ";



                        // UNION rather than UNION ALL also removes duplicate rows across
                        // genealogies.
                        if (osSqlGenealogy.ToString().Trim().Length == 0)
                        {
                            osSqlGenealogy.Append(" SELECT " + sSelect + " FROM " + sFrom);
                        }
                        else if (osSqlGenealogy.ToString().Trim().Length > 0)
                        {
                            osSqlGenealogy.Append(" UNION SELECT " + sSelect + " FROM " + sFrom);
                        }
                        
                    }
                    // The join to saved paths depends on whether characteristics are selected.
                    // With them, B must first be flattened into one row per path.
                    if (oDsCP != null && oDsCP.Tables.Contains("SEL_CP") && oDsCP.Tables["SEL_CP"].Rows.Count > 0)
                    {
                        // sSelectDetail wraps each pivoted field in ISNULL(...,'') to line up with
                        // the same treatment in A.
                        osSqlStatic.Append(" LEFT JOIN ( SELECT PATH_ID, " +  sSelectDetail + ",GENO_KEY,STATIC_PATH ");
                        osSqlStatic.Append(" FROM (SELECT WDPSD.PATH_ID, WDPSD.CHAR_FIELD,WDPSD.CHAR_VALUE,WDPS.GENO_KEY,WDPS.STATIC_PATH " );
                        osSqlStatic.Append(" FROM WRENCH_DRIVE_PATH_STATIC WDPS " );
                        osSqlStatic.Append(" LEFT JOIN WRENCH_DRIVE_PATH_STATIC_DET WDPSD ON WDPSD.PATH_ID = WDPS.PATH_ID " );
                        // PIVOT turns the detail rows of each PATH_ID (CHAR_FIELD, CHAR_VALUE)
                        // into one column per characteristic. A path with no detail rows still
                        // appears because of the LEFT JOIN, with those columns empty.
                        osSqlStatic.Append(" WHERE ORDER_ID = " +iOrderId.ToString() +" AND CONFIG_TYPE = " 
                                          + ((int)oConfigType).ToString()+  ") UP PIVOT (MAX(CHAR_VALUE) FOR CHAR_FIELD IN (" + sSelectCaption+ ")) AS PVT) AS B " );
                        // A saved path matches only if every characteristic value and the
                        // genealogy key agree. A combination with no saved path keeps a NULL PATH.
                        osSqlStatic.Append(" ON "+ sOnClause);
                        osSqlStatic.Append(" AND A.GENO_KEY = B.GENO_KEY " );


                        // CHK starts at 0 for every row, so all check boxes are cleared on load.
                        sSql = " SELECT 0 AS CHK, "+ sSelectInner + ", STATIC_PATH AS PATH FROM (" + osSqlGenealogy.ToString().Trim() + ") AS A " + osSqlStatic.ToString() +" ORDER BY " + sOrderBy;

                    }
                    else
                    {
                        // Without characteristics, the saved path matches on genealogy key, order
                        // and configuration type only.
                        osSqlStatic.Append(" LEFT JOIN WRENCH_DRIVE_PATH_STATIC B ON A.GENO_KEY = B.GENO_KEY  and B.order_id = " + iOrderId.ToString() + " and B.config_type = " + ((int)oConfigType).ToString()); 

                        // The order and configuration type filters sit in the ON clause rather
                        // than a WHERE, so genealogy rows without a saved path are kept.
                        sSql = " SELECT 0 AS CHK, " + sSelectInner + ", B.STATIC_PATH  AS PATH FROM (" + osSqlGenealogy.ToString().Trim() + ") AS A " + osSqlStatic.ToString() + " ORDER BY " + sOrderBy;
                    }
                }

                iRetVal = 1;
            }
            catch (ApplicationException oAe)
            {
                iRetVal = 0;
                sErr = oAe.Message;
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                sErr = ex.Message;            
            }

            return iRetVal;
        }




        /// <summary>
        /// Method to refresh the custom param LOV list to only show vallid LOVs for the selected genealogy
        /// </summary>
        private int RefreshLovList(int iCharId, DataSet oDsFrom, ref string sErr)
        {
            // Replaces the cached LOV rows of one characteristic in oDsCP_LOV with the rows of
            // oDsFrom's first table. CreateMatrixSql reads this cache to limit the values each
            // characteristic offers.
            int iRetVal = -1;
            int iTotalRows = -1;

            try
            {
                // If the cache is missing or empty, it is recreated with oDsFrom's table schema so
                // that the imported rows fit.
                if (oDsCP_LOV == null || oDsCP_LOV.Tables.Count < 1 || oDsCP_LOV.Tables[0].Rows.Count < 1)
                {
                    oDsCP_LOV = new DataSet();
                    oDsCP_LOV.Tables.Add(oDsFrom.Tables[0].Clone());
                }

                // The removal count is taken first. Each pass then reselects and removes the
                // current first match, since removing a row changes what a fresh Select returns.
                iTotalRows = oDsCP_LOV.Tables[0].Select("char_id = '" + iCharId.ToString().Trim() + "'").Length;
                for (int i = 0; i < iTotalRows; i++)
                {
                    oDsCP_LOV.Tables[0].Rows.Remove(oDsCP_LOV.Tables[0].Select("char_id = '" + iCharId.ToString().Trim() + "'")[0]);
                }

                // Every row of oDsFrom is imported, whatever its char_id. ImportRow copies values
                // into this table, so later changes to oDsFrom do not reach the cache.
                for (int i = 0; i < oDsFrom.Tables[0].Rows.Count; i++)
                {
                    oDsCP_LOV.Tables[0].ImportRow(oDsFrom.Tables[0].Rows[i]);
                }
                iRetVal = 1;
            }
            catch (ApplicationException oAe)
            {
                iRetVal = 0;
                sErr = oAe.Message;

            }
            catch (Exception ex)
            {
                iRetVal = -1;
                sErr = ex.Message;
            }
            return iRetVal;
        }
    }
}
