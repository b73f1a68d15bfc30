/*
 * Data-access helpers for the wrench drive feature, all run through the Shared.Tools instance
 * passed to the constructor. They read and validate root paths in CONFIG_WRENCH_DRIVE, and convert
 * between drive-letter paths and the shared path that SERVER_MST holds for oTools.ServerID. They
 * also check whether a key or order is enabled or has paths, fill level sample values, open a
 * shell folder picker and queue security rows for every server. Most integer methods return 1 on
 * success, 0 when an ApplicationException marks a rule failure and -1 on other errors, with the
 * message in the ref error string. FunctionReturn methods make the same split.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Principal;
using System.Security.Cryptography;
using WMsg;
using Shared;

namespace WrenchDrive
{
    /// <summary>
    /// Holds no state besides oTools, so its methods can be called in any order.
    /// ReplaceDriveLetterWithSharedPath is the shared step that the path-returning methods build
    /// on.
    /// </summary>
    public class WrenchDrive
    {
        private Shared.Tools oTools;
        /// <summary>
        /// Keeps the caller's Tools object; every query, server id and SQL escape below goes
        /// through it.
        /// </summary>
        public WrenchDrive(ref Shared.Tools roTools)
        {
            oTools = roTools;
        }
        /// <summary>
        /// Description        : Method to validate root path           
        /// Return type        : integer 
        /// Creattion date     : 2015-04-27 16:00:00
        /// Modification log   : 2015-04-27 17:00:00     
        /// Argument           : 1. string : sRootPath
        /// Argument           : 2. int : iOrder_id                
        /// Argument           : 3. ref string : rsErr 
        /// Modification log   : Desc......Date.....Author
        /// Return             : 1    - Success
        ///                      0    - Validation Failed
        ///                      -1   - Failure
        /// </summary>
        public int ValidateRootPath(string sRootPath, int iOrder_id, ref string rsErr)
        {
            int iRetVal = -1;
            String[] saSQLs = new String[1];
            DataSet oDs = new DataSet();
            string rsTmpErr = string.Empty;
            try
            {

                #region SQL_s1 Who has used Given Root path
                //Description: To check whether Given root path is already used
                saSQLs[0] = @"*,SELECT ORDER_ID, ROOT_PATH, GEN_DISP_STYLE, PATH_CREATION_TYPE, CONFIG_TYPE " +
                            " FROM CONFIG_WRENCH_DRIVE WHERE ORDER_ID <> '" + iOrder_id.ToString().Trim() + "'";

                // Loads every configured root path except the one for iOrder_id, so an order's own
                // path does not conflict with itself when checked again.
                iRetVal = oTools.GetData(oTools.Native, saSQLs, ref oDs, ref rsTmpErr);
                // A negative GetData result is a database error and ends as -1 through the general
                // catch.
                if (iRetVal < 0) throw new Exception(rsTmpErr);

                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    // First rule: no other order may own the given path or anything below it. The
                    // regex wraps [, ], * and % in brackets so DataTable LIKE treats them
                    // literally, and quotes are doubled. With the trailing %, the pattern matches
                    // any ROOT_PATH that starts with sRootPath, e.g. D:\Data\ matches both
                    // D:\Data\ and D:\Data\Proj\.
                    DataRow[] oDrFound = oDs.Tables[0].Select("ROOT_PATH like '" + System.Text.RegularExpressions.Regex.Replace(sRootPath, @"[\[\]*%]", "[$0]").Replace("'", "''") + "%'");
                    if (oDrFound.Length > 0)
                        throw new ApplicationException("Given Root Path already exists for another object.");


                    #region SQL_s2 Get parent directory Path
                    // Second rule: no other order may own an ancestor of the given path. Each pass
                    // trims the last segment and checks the remaining prefix for an exact match,
                    // until nothing is left.
                    do
                    {
                        // Searching from Length-2 skips a trailing backslash. Trace for
                        // D:\Data\Proj\ (13 chars): a search from index 11 finds the backslash at
                        // 7, giving D:\Data\. A search from 6 then finds index 2, giving D:\. A
                        // search from 1 finds none, so -1+1 gives an empty string and the loop
                        // ends.
                        sRootPath = sRootPath.Substring(0, sRootPath.LastIndexOf(@"\", sRootPath.Length - 2) + 1);
                        if (sRootPath.Trim().Length > 0)
                        {
                            // Exact comparison here, unlike the prefix LIKE above, because an
                            // ancestor conflicts only when it is itself a stored root path.
                            DataRow[] oDrParent = oDs.Tables[0].Select("ROOT_PATH = '" + sRootPath.Replace("'", "''") + "'");
                            if (oDrParent.Length > 0) 
                                throw new ApplicationException("Given Root Path already exists for another object.");

                        }
                    } while (sRootPath.Length > 0);
                    #endregion SQL_s2 Get parent directory Path


                }

                #endregion SQL_s1 Who has used Given Root path
                iRetVal = 1;//Sucess
            }
            catch (ApplicationException AExp)
            {
                // Rule breaks come back as 0 with their message; database and other failures give
                // -1 instead.
                iRetVal = 0;
                rsErr = AExp.Message;
            }
            catch (Exception exp)
            {
                iRetVal = -1;
                rsErr = exp.Message;
            }
            return iRetVal;
        }
        /// <summary>
        /// Description        : Method to get root path        
        /// Return type        : string 
        /// Creattion date     : 2015-04-28 16:00:00
        /// Modification log   : 2015-04-28 17:00:00     
        /// Argument           : 1. Nucleus_Objects : oConfigType
        /// Argument           : 2. int : iOrderId
        /// Modification log   : Desc......Date.....Author
        /// Return             : return root path for order
        /// </summary>
        public string GetRootPath(Shared.NucleusEnumerators.Nucleus_Objects oConfigType, int iOrderId)
        {
            string rsRootPath = string.Empty;
            string sErr = string.Empty;

            try
            {
                // For USER configuration the lookup is by type alone and iOrderId is ignored;
                // other types are selected by both order and type.
                if (oConfigType == Shared.NucleusEnumerators.Nucleus_Objects.USER)
                    oTools.GetFieldValue(" SELECT ROOT_PATH FROM CONFIG_WRENCH_DRIVE WHERE CONFIG_TYPE = " + ((int)oConfigType).ToString().Trim(), ref rsRootPath, ref sErr);
                else
                    oTools.GetFieldValue(" SELECT ROOT_PATH FROM CONFIG_WRENCH_DRIVE WHERE ORDER_ID = '" + iOrderId.ToString().Trim() + @"' AND CONFIG_TYPE = " + ((int)oConfigType).ToString().Trim(), ref rsRootPath, ref sErr);

            }
            catch
            {
                // no action
            }
            // Neither the GetFieldValue return code nor any exception reaches the caller, so an
            // empty result can mean a missing path or a failed lookup.
            return rsRootPath;
        }

        /// <summary>
        /// Description        : Method to replace drive letter with actual shared path such as from D:\Abs to \\10.0.0.4\d$\Abs         
        /// Return type        : integer 
        /// Creattion date     : 2015-05-06 16:00:00
        /// Modification log   : 2015-05-06 17:00:00     
        /// Argument           : 1. ref string : sPath     
        /// Argument           : 2. ref string : sDriveLetter
        /// Argument           : 3. ref string : sSharedPath
        /// Argument           : 4. ref string : sErr
        /// Modification log   : Desc......Date.....Author
        /// Return             : 1    - Success
        ///                      0    - Failed
        ///                      -1   - Failure
        /// </summary>
        public int ReplaceDriveLetterWithSharedPath(ref string sPath, ref string sDriveLetter, ref string sSharedPath, ref string sErr)
        {
            int iRetVal = -1;
            try
            {
                #region SQL_s1 Select drive letter and shared path
                // The ref values work as a cache: each is looked up only when the caller passes it
                // blank, and the value found is written back so later calls can skip the query.
                // Only GENERAL_ERROR aborts; other codes fall through to the blank check below.
                if (sDriveLetter.Trim().Length < 1 && oTools.GetFieldValue(@"SELECT WRENCH_DRIVE_LETTER FROM SERVER_MST WHERE SERVER_ID = '" + oTools.ServerID + "'", ref sDriveLetter, ref sErr) == Enumerators.ReturnCodes.GENERAL_ERROR)
                    throw new Exception(sErr);
                #endregion SQL_s1. Select drive letter

                #region SQL_s2 Select shared path
                if (sSharedPath.Trim().Length < 1 && oTools.GetFieldValue(@"SELECT WRENCH_DRIVE_SHARED_PATH FROM SERVER_MST WHERE SERVER_ID = '" + oTools.ServerID + "'", ref sSharedPath, ref sErr) == Enumerators.ReturnCodes.GENERAL_ERROR)
                    throw new Exception(sErr);
                #endregion SQL_s2 Select shared path

                // Both values must be non-blank after lookup; otherwise the method returns 0 with
                // Drive not configured.
                if (sDriveLetter.Trim().Length < 1 || sSharedPath.Trim().Length < 1)
                    throw new ApplicationException("Drive not configured.");

                // Replaces every occurrence, case-sensitively: with letter S and shared path
                // \\host\d$, S:\Abs becomes \\host\d$\Abs, while s:\Abs is left unchanged.
                sPath = sPath.Replace(sDriveLetter + ":", sSharedPath);
                iRetVal = 1;
            }
            catch (ApplicationException AExp)
            {
                iRetVal = 0;
                sErr = AExp.Message;
            }
            catch (Exception exp)
            {
                iRetVal = -1;
                sErr = exp.Message;
            }
            return iRetVal;
        }
        /// <summary>
        /// Description        : Method to replace shared path with drive letter such as from  \\10.0.0.4\d$\Abs to S:\Abs
        /// Return type        : integer 
        /// Creattion date     : 2015-05-06 16:00:00
        /// Modification log   : 2015-05-06 17:00:00     
        /// Argument           : 1. ref string : sPath     
        /// Argument           : 2. ref string : sDriveLetter
        /// Argument           : 3. ref string : sSharedPath
        /// Argument           : 4. ref string : sErr
        /// Modification log   : Desc......Date.....Author
        /// Return             : 1    - Success
        ///                      0    - Failed
        ///                      -1   - Failure
        /// </summary>
        public int ReplaceSharedPathWithDriveLetter(ref string sPath, ref string sDriveLetter, ref string sSharedPath, ref string sErr)
        {
            int iRetVal = -1;
            try
            {
                #region SQL_s1 Select drive letter
                // This is the same cached lookup as in ReplaceDriveLetterWithSharedPath, so a
                // letter and path filled by one call can be passed to the other.
                if (sDriveLetter.Trim().Length < 1 && oTools.GetFieldValue(@"SELECT WRENCH_DRIVE_LETTER FROM SERVER_MST WHERE SERVER_ID = '" + oTools.ServerID + "'", ref sDriveLetter, ref sErr) == Enumerators.ReturnCodes.GENERAL_ERROR)
                    throw new Exception(sErr);
                #endregion SQL_s1. Select drive letter

                #region SQL_s2 Select shared path
                if (sSharedPath.Trim().Length < 1 && oTools.GetFieldValue(@"SELECT WRENCH_DRIVE_SHARED_PATH FROM SERVER_MST WHERE SERVER_ID = '" + oTools.ServerID + "'", ref sSharedPath, ref sErr) == Enumerators.ReturnCodes.GENERAL_ERROR)
                    throw new Exception(sErr);
                #endregion SQL_s2 Select shared path

                if (sDriveLetter.Trim().Length < 1 || sSharedPath.Trim().Length < 1)
                    throw new ApplicationException("Drive not configured.");

                // Reverses the forward replacement, so \\host\d$\Abs becomes S:\Abs. The match is
                // case-sensitive, so a path whose host or share name is cased differently is
                // returned unchanged.
                sPath = sPath.Replace(sSharedPath, sDriveLetter + ":");
                iRetVal = 1;
            }
            catch (ApplicationException AExp)
            {
                iRetVal = 0;
                sErr = AExp.Message;
            }
            catch (Exception exp)
            {
                iRetVal = -1;
                sErr = exp.Message;
            }
            return iRetVal;
        }
        /// <summary>
        /// Description        : Method to replace the drive letter of a path with the shared folder path         
        /// Argument           : string - Path         
        /// Return type        : integer:  0 = Completed
        ///                                -1 = Failure
        /// Creattion date     : -
        /// Modification log   : 2015-05-06 17:00:00     
        /// Modification date  : Desc......Date.....Author
        /// </summary
        public int CheckFileExists(ref string sPath, ref string sErr)
        {
            // Unlike the other integer methods, this one returns 0 on success. sDriveLetter and
            // sSharedPath start blank, so both are always read from SERVER_MST.
            int iRetVal = 0;
            string sDriveLetter = string.Empty; //example : \\10.0.0.4\d$\ so its D
            string sSharedPath = string.Empty;

            try
            {
                // Only rewrites sPath into its shared form; no file system check is made. Any
                // result other than 1, including Drive not configured, is rethrown as a general
                // exception and so returns -1.
                if (ReplaceDriveLetterWithSharedPath(ref sPath, ref sDriveLetter, ref sSharedPath, ref sErr) != 1)
                    throw new Exception(sErr);
            }
            catch (ApplicationException AExp)
            {
                iRetVal = 0;
                sErr = AExp.Message;
            }
            catch (Exception exp)
            {
                iRetVal = -1;
                sErr = exp.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Description        : Method to calculate sample values for file generation         
        /// Argument           : int - IFCL            
        /// Argument           : ref DataSet - oDsLevels   
        /// Argument           : string - geno keys         
        /// Argument           : ref string - sErr       
        /// Return type        : int: 1 = Success
        ///                          -1 = Not Success
        /// Creattion date     : 2015-05-14
        /// Modification log   : 
        /// Modification date  : Desc......Date.....Author
        /// </summary
        public int FillSampleValues(int iFCL, ref DataSet oDsLevels, string sGenoKeys, ref string sErr)
        {
            int iRetVal = -1;
            DataRow[] orowCCfields = null;
            string[] saSQLCmds = new string[2];
            StringBuilder osbSQLQuery = new StringBuilder();
            DataSet oDsSample = new DataSet();
            bool blSampleRow = false;
            try
            {
                #region SQL_s0 Validation
                // oDsLevels must have a first table with at least one row; otherwise the method
                // returns 0.
                if (oDsLevels == null || oDsLevels.Tables.Count < 1 || oDsLevels.Tables[0].Rows.Count < 1)
                    throw new ApplicationException("Invalid Exception.");

                #endregion SQL_s0 Validation

                #region SQL_s1 Get level sample values
                osbSQLQuery.Append("*,SELECT ");
                // With iFCL 0 the raw level columns are read. Otherwise the description columns
                // are aliased to the same LEVEL_n names, so the filling loop looks them up the
                // same way.
                if (iFCL == 0)
                    osbSQLQuery.Append(" LEVEL_0, LEVEL_1, LEVEL_2, LEVEL_3, LEVEL_4, LEVEL_5, LEVEL_6, LEVEL_7 ");
                else
                {
                    osbSQLQuery.Append(" LEVEL_0_DESCRIPTION AS LEVEL_0, LEVEL_1_DESCRIPTION AS LEVEL_1, LEVEL_2_DESCRIPTION AS LEVEL_2, LEVEL_3_DESCRIPTION AS LEVEL_3,  ");
                    osbSQLQuery.Append(" LEVEL_4_DESCRIPTION AS LEVEL_4, LEVEL_5_DESCRIPTION AS LEVEL_5, LEVEL_6_DESCRIPTION AS LEVEL_6, LEVEL_7_DESCRIPTION AS LEVEL_7 ");
                }
                osbSQLQuery.Append(" FROM GENEALOGY_LEVEL_DESCRIPTIONS(CONVERT(INT,");
                // Picks one GENO_KEY at the deepest level number, either among the keys in
                // sGenoKeys or across the whole GENEALOGY table when sGenoKeys is blank.
                osbSQLQuery.Append("(SELECT TOP 1 GENO_KEY FROM GENEALOGY WHERE LEVEL_NUMBER = ");

                // sGenoKeys is a comma-separated list. Quotes are doubled and each comma becomes
                // ',', so 12,15 gives IN ('12','15').
                if (sGenoKeys.Trim().Length > 0)
                    osbSQLQuery.Append(" (SELECT MAX(LEVEL_NUMBER) FROM GENEALOGY WHERE GENO_KEY IN ('" + sGenoKeys.Replace("'", "''").Replace(",", "','") + "')) ");
                else
                    osbSQLQuery.Append(" (SELECT MAX(LEVEL_NUMBER) FROM GENEALOGY) ");

                osbSQLQuery.Append("))) ");
                saSQLCmds[0] = osbSQLQuery.ToString();
                #endregion SQL_s1 Get level sample values

                #region SQL_s2 Get list of CC fields with LOV Values
                osbSQLQuery = new StringBuilder();
                // Fields flagged IS_CC = 1 get their sample from a list-of-values lookup instead
                // of the level columns. One TOP 1 query per field is joined by UNION into the
                // second command.
                orowCCfields = oDsLevels.Tables[0].Select("IS_CC = 1");

                for (int iCCRows = 0; iCCRows < orowCCfields.Length; iCCRows++)
                {
                    if (osbSQLQuery.Length < 1)
                    {
                        osbSQLQuery.Append("*,SELECT TOP 1 CCM.FIELD_NAME,LOV_VALUE FROM CUSTOM_LOV_MSTR CLM ");
                        osbSQLQuery.Append(" INNER JOIN CUSTOM_CHAR_MSTR CCM ON CLM.CHAR_ID= CCM.CHAR_ID  ");
                        osbSQLQuery.Append(" WHERE CCM.FIELD_NAME = '" + orowCCfields[iCCRows]["FIELD_NAME"].ToString().Trim().Replace("'", "''") + "' ");
                    }
                    else
                    {
                        osbSQLQuery.Append(" UNION ");
                        osbSQLQuery.Append(" SELECT TOP 1 CCM.FIELD_NAME,LOV_VALUE FROM CUSTOM_LOV_MSTR CLM ");
                        osbSQLQuery.Append(" INNER JOIN CUSTOM_CHAR_MSTR CCM ON CLM.CHAR_ID= CCM.CHAR_ID  ");
                        osbSQLQuery.Append(" WHERE CCM.FIELD_NAME = '" + orowCCfields[iCCRows]["FIELD_NAME"].ToString().Trim().Replace("'", "''") + "' ");

                    }
                }

                // Stays empty when no row has IS_CC = 1.
                saSQLCmds[1] = osbSQLQuery.ToString().Trim();
                #endregion SQL_s2 Get list of CC fields with LOV Values

                #region SQL_s3 Execute SQLS Get data from GENEALOGY_LEVELDESCRIPTION and LOV values
                // Both commands run in one call; the code below reads the level row from table 0
                // and the list-of-values rows from table 1.
                iRetVal = oTools.GetData(oTools.Native, saSQLCmds, ref oDsSample, ref sErr);
                if (iRetVal < 0)
                    throw new Exception(sErr);
                #endregion SQL_s3 Execute SQLS

                #region O_s3 Set sample data for all the rows
                // Without a level row every SAMPLE_VALUE is set empty, list-of-values fields
                // included.
                if (oDsSample == null || oDsSample.Tables.Count < 1 || oDsSample.Tables[0].Rows.Count < 1)
                    blSampleRow = false;
                    
                else
                {
                    blSampleRow = true;
                }

                // Adds the output column only when it is missing, so the method can run again on
                // the same data set.
                if (!oDsLevels.Tables[0].Columns.Contains("SAMPLE_VALUE"))
                    oDsLevels.Tables[0].Columns.Add("SAMPLE_VALUE",typeof(string));

                for (int iRows = 0; iRows < oDsLevels.Tables[0].Rows.Count; iRows++)
                {
                    if (blSampleRow)
                    {
                        // A row with IS_CC 0 takes the value of the level column named by its
                        // FIELD_NAME. For example, FIELD_NAME LEVEL_2 takes LEVEL_2 from the first
                        // level row, and a name with no such column gets an empty string. Any
                        // other IS_CC value is handled as a list-of-values field.
                        if (oDsLevels.Tables[0].Rows[iRows]["IS_CC"].ToString().Trim().Equals("0"))
                        {
                            if (oDsSample.Tables[0].Columns.Contains(oDsLevels.Tables[0].Rows[iRows]["FIELD_NAME"].ToString().Trim()))
                                oDsLevels.Tables[0].Rows[iRows]["SAMPLE_VALUE"] = oDsSample.Tables[0].Rows[0][oDsLevels.Tables[0].Rows[iRows]["FIELD_NAME"].ToString().Trim()];
                            else
                                oDsLevels.Tables[0].Rows[iRows]["SAMPLE_VALUE"] = string.Empty;
                        }
                        else
                        {
                            // Takes the LOV_VALUE from the first row whose FIELD_NAME matches; a
                            // field with no list value gets an empty string.
                            if (oDsSample.Tables.Count > 1 && oDsSample.Tables[1].Select("FIELD_NAME = '" + oDsLevels.Tables[0].Rows[iRows]["FIELD_NAME"].ToString().Trim() + "'").Length > 0)
                                oDsLevels.Tables[0].Rows[iRows]["SAMPLE_VALUE"] = oDsSample.Tables[1].Select("FIELD_NAME = '" + oDsLevels.Tables[0].Rows[iRows]["FIELD_NAME"].ToString().Trim() + "'")[0]["LOV_VALUE"].ToString().Trim();
                            else
                                oDsLevels.Tables[0].Rows[iRows]["SAMPLE_VALUE"] = string.Empty;
                        }
                    }
                    else
                    {
                        oDsLevels.Tables[0].Rows[iRows]["SAMPLE_VALUE"] = string.Empty;
                    }
                }
                #endregion O_s3 Set sample data for all the rows


                iRetVal = 1;
            }
            catch (ApplicationException AExp)
            {
                iRetVal = 0;
                sErr = AExp.Message;
            }
            catch (Exception exp)
            {
                iRetVal = -1;
                sErr = exp.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Returns 1 when DP_LEVEL_DOC holds a non-blank ENABLE_WRENCH_DRIVE other than 0 for
        /// iGenoKey. It returns 0 with Wrench Drive Not Enabled when the value is 0 or blank, and
        /// -1 when the lookup returns anything but SUCCESS, a missing row included.
        /// </summary>
        public int CheckWrenchDriveEnabled(int iGenoKey, ref string sErr)
        {
            int iRetVal = -1;
            string sTmp = string.Empty;
            try
            {
                if (oTools.GetFieldValue("SELECT ENABLE_WRENCH_DRIVE FROM DP_LEVEL_DOC WHERE GENO_KEY = " + iGenoKey.ToString(), ref sTmp, ref sErr) == Enumerators.ReturnCodes.SUCCESS)
                {
                    if (sTmp.Trim().Equals("0") || sTmp.Trim().Equals(string.Empty))
                        throw new ApplicationException("Wrench Drive Not Enabled");
                }
                else
                    throw new Exception(sErr);
                iRetVal = 1;
            }
            catch (ApplicationException AExp)
            {
                iRetVal = 0;
                sErr = AExp.Message;
            }
            catch (Exception exp)
            {
                iRetVal = -1;
                sErr = exp.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Counts dynamic and static path rows for a genealogy key. Returns 1 when either count is
        /// positive, 0 when neither is (sErr is left untouched then), and -1 on a database or other
        /// error.
        /// </summary>
        public int CheckWrenchDriveConfigured(int iGenoKey, out int iDynamicCount, out int iStaticCount, ref string sErr)
        {
            int iRetVal = -1;
            string[] saSQLCmds = new string[2];
            DataSet oDs = new DataSet();
            // A count stays -1 when its result table or row is missing. A value that fails to
            // parse becomes 0, because TryParse sets its output to 0 on failure.
            iDynamicCount = -1;
            iStaticCount = -1;

            try
            {
                #region SQL_s1 Check If any dynamic document added
                saSQLCmds[0] = @"*,SELECT COUNT(GENO_KEY) AS DYNAMIC_GEN_COUNT FROM WRENCH_DRIVE_PATH_DYNAMIC WHERE GENO_KEY = '" + iGenoKey.ToString().Trim() + "'";
                #endregion SQL_s1  Check If any dynamic document added


                #region SQL_s2 Check If any static document added
                saSQLCmds[1] = @"*,SELECT COUNT(GENO_KEY) AS STATIC_GEN_COUNT FROM WRENCH_DRIVE_PATH_STATIC WHERE GENO_KEY = '" + iGenoKey.ToString().Trim() + "'";
                #endregion SQL_s2  Check If any static document added


                iRetVal = oTools.GetData(oTools.Native, saSQLCmds, ref oDs, ref sErr);
                if (iRetVal < 0)
                    throw new Exception(sErr);

                if (oDs != null)
                {
                    if (oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(oDs.Tables[0].Rows[0]["DYNAMIC_GEN_COUNT"].ToString().Trim(), out iDynamicCount);
                    }
                    if (oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 0)
                    {
                        int.TryParse(oDs.Tables[1].Rows[0]["STATIC_GEN_COUNT"].ToString().Trim(), out iStaticCount);
                    }
                }
                if (iDynamicCount > 0 || iStaticCount > 0)
                    iRetVal = 1;//Success
                else
                    iRetVal = 0;
            }
            catch (ApplicationException AExp)
            {
                iRetVal = 0;
                sErr = AExp.Message;
            }
            catch (Exception exp)
            {
                iRetVal = -1;
                sErr = exp.Message;
            }
            return iRetVal;
        }

        /// <summary>
        /// Counts the same rows as the key-based overload, filtered by configuration type and order
        /// id. Here having no paths is reported as 0 with the message No paths configured.
        /// </summary>
        public int CheckWrenchDriveConfigured(int iOrderId, Shared.NucleusEnumerators.Nucleus_Objects oConfigType,out int iDynamicCount, out int iStaticCount, ref string sErr)
        {
            int iRetVal = -1;
            string[] saSQLCmds = new string[2];
            DataSet oDs = new DataSet();
            iDynamicCount = -1;
            iStaticCount = -1;

            try
            {
                #region SQL_s1 Check If any dynamic document added
                saSQLCmds[0] = @"*,SELECT COUNT(GENO_KEY) AS DYNAMIC_GEN_COUNT FROM WRENCH_DRIVE_PATH_DYNAMIC WHERE CONFIG_TYPE = '" + ((int)oConfigType).ToString() + "' AND ORDER_ID = '" + iOrderId.ToString().Trim() +  "'";
                #endregion SQL_s1  Check If any dynamic document added


                #region SQL_s2 Check If any static document added
                saSQLCmds[1] = @"*,SELECT COUNT(GENO_KEY) AS STATIC_GEN_COUNT FROM WRENCH_DRIVE_PATH_STATIC WHERE CONFIG_TYPE = '" + ((int)oConfigType).ToString() + "' AND ORDER_ID = '" + iOrderId.ToString().Trim() + "'";
                #endregion SQL_s2  Check If any static document added


                iRetVal = oTools.GetData(oTools.Native, saSQLCmds, ref oDs, ref sErr);
                if (iRetVal < 0)
                    throw new Exception(sErr);

                if (oDs != null)
                {
                    if (oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(oDs.Tables[0].Rows[0]["DYNAMIC_GEN_COUNT"].ToString().Trim(), out iDynamicCount);
                    }
                    if (oDs.Tables.Count > 1 && oDs.Tables[1].Rows.Count > 0)
                    {
                        int.TryParse(oDs.Tables[1].Rows[0]["STATIC_GEN_COUNT"].ToString().Trim(), out iStaticCount);
                    }
                }
                if (iDynamicCount > 0 || iStaticCount > 0)
                    iRetVal = 1;//Success
                else
                    throw new ApplicationException("No paths configured.");
            }
            catch (ApplicationException AExp)
            {
                iRetVal = 0;
                sErr = AExp.Message;
            }
            catch (Exception exp)
            {
                iRetVal = -1;
                sErr = exp.Message;
            }
            return iRetVal;
        }

        #region ShowFolderBrowseDialouge
        /// <summary>
        /// Description        : Method to show folder browse dialouge 
        /// Return value       : 1    - Success
        ///                      0    - Failed
        ///                      -1   - Failure
        /// Created on         : 2015-05-15 16.45
        /// Modification log   :
        /// Arguments          : 1. string : sRootFolder Parent folder browsing started from this
        ///                      2. string : sTitle Title of the dialouge box
        ///                      3. ref string : sSelectedPath selected path by user
        ///                      4. ref string : sErr if not success comes
        /// Modifications      : Date    	Author      Description
        /// </summary>
        public int ShowFolderBrowseDialouge(string sRootFolder,string sTitle,ref string sSelectedPath, ref string sErr)
        {
            int iRetVal = -1;
            try
            {
                // Late-bound COM call to the Windows shell. If the ProgID is not registered,
                // GetTypeFromProgID returns null and CreateInstance throws, giving -1.
                Type shell = Type.GetTypeFromProgID("Shell.Application");
                object shellObj = Activator.CreateInstance(shell);

                /* Parent window = 0
                   Title of the dialog = sTitle
                   Options = 0
                   Root folder = sRootFolder*/

                object shellFolder = shell.InvokeMember("BrowseForFolder", System.Reflection.BindingFlags.InvokeMethod, null, shellObj, new object[] { 0, sTitle, 0, sRootFolder });

                // BrowseForFolder returns null when the user cancels. The method then clears
                // sSelectedPath and returns 0 with message M_17005 from the message manager.
                if (shellFolder == null)
                {
                    sSelectedPath = "";
                    throw new ApplicationException(WMsg.MsgManager.GetMessage("M_17005"));
                }

                // The path is read from the chosen Folder's Self item, through its Path property.
                object shellFolderItem = shellFolder.GetType().InvokeMember("Self", System.Reflection.BindingFlags.GetProperty, null, shellFolder, null);
                object folderItemPath = shellFolderItem.GetType().InvokeMember("Path",System.Reflection.BindingFlags.GetProperty,null,shellFolderItem,null);
                sSelectedPath =  folderItemPath.ToString();
                iRetVal = 1;

            }
            catch (ApplicationException AExp)
            {
                iRetVal = 0;
                sErr = AExp.Message;
            }
            catch (Exception exp)
            {
                iRetVal = -1;
                sErr = exp.Message;
            }
            return iRetVal;
        }
        #endregion ShowFolderBrowseDialouge


        #region GetDrivePath
        /// <summary>
        /// Description        : Method to get drive path 
        /// Return value       : 1    - Success
        ///                      0    - Failed
        ///                      -1   - Failure
        /// Created on         : 2015-05-15 16.45
        /// Modification log   :
        /// Arguments          : 1. ref string : sPath Drive letter : e.g. "S:\"
        ///                      2. ref string : sErr if not success comes
        /// Modifications      : Date    	Author      Description
        /// </summary>
        public int GetDrivePath(ref string sPath,ref string sErr)
        {
            int iRetVal = -1;
            string rsDriveLetter = string.Empty;
            try
            {
                #region SQL_s1 Get Drive Letter
                // Always queries SERVER_MST for the current server; unlike the replace methods, it
                // takes no cached letter.
                if (oTools.GetFieldValue(@"SELECT WRENCH_DRIVE_LETTER FROM SERVER_MST WHERE SERVER_ID = '" + oTools.ServerID + "'", ref rsDriveLetter, ref sErr) == Enumerators.ReturnCodes.GENERAL_ERROR)
                    throw new Exception(sErr);
                if (rsDriveLetter.Trim().Length < 1)
                    throw new ApplicationException("Drive not configured.");
                #endregion Get drive letter

                // A stored letter S gives S:\.
                sPath = rsDriveLetter + @":\";
                iRetVal = 1;
            }
            catch (ApplicationException AExp)
            {
                iRetVal = 0;
                sErr = AExp.Message;
            }
            catch (Exception exp)
            {
                iRetVal = -1;
                sErr = exp.Message;
            }
            return iRetVal;
        }
        #endregion GetDrivePath

        /// <summary>
        /// Queues a security operation: one WRENCH_DRIVE_AFFECTIVITY row under a new id and one
        /// WRENCH_DRIVE_AFFECTIVITY_STATUS row per server, all with status NotStarted. Every insert
        /// is collected first and sent in one ExecuteSQL call at the end, so a failure in an
        /// earlier step runs none of them.
        /// </summary>
        public Shared.FunctionReturn CreateWrenchDriveSecurityFlag(int iObjectId, Shared.NucleusEnumerators.Nucleus_Objects oObjectType, int iOrder_id, Shared.NucleusEnumerators.Utilities.WrenchDriveSecurityOperation oOperation, string sLoginName, string sRemark)
        {
            Shared.FunctionReturn oRtnValue = null;
            int iRetCode = -1;
            string[] saSQLCmds = null;
            String[] saConfirmSQLCmds = null;
            string sDbDate = string.Empty;
            string sErr = string.Empty;
            int iWsId = -1;

            StringBuilder sCmd = new StringBuilder();
            DataSet oDataSet = new DataSet();

            List<string> oSQLCmdsList = new List<string>();
            Shared.Enumerators.ReturnCodes eRetCode = 0;

            try
            {
                #region SQL_s1 : Get max id of the wrench drive affectivity
                Nucleus_GateWay.cUtilities oUtil = new Nucleus_GateWay.cUtilities(ref oTools);

                // The id is taken before any row is built and becomes the WS_ID of the header row
                // and of every status row, which links them.
                NucleusEnumerators.ReturnCode_Nucleus eRetCode1 = oUtil.GetNextId(ref iWsId, (int)NucleusEnumerators.Nucleus_Objects.WRENCH_DRIVE_AFFECTIVITY, ref sErr);

                if (eRetCode1 != NucleusEnumerators.ReturnCode_Nucleus.Success)
                    throw new Exception("Not able to get max id of WRENCH_DRIVE_AFFECTIVITY.");
                
                #endregion SQL_s1 : Get max id of the wrench drive affectivity


                #region SQL_s1 : Get gain  user id
                string sLoginId = string.Empty;
                int iUserId = -1;
                eRetCode = oTools.GetFieldValue(@"SELECT LOGIN_ID FROM USER_MSTR WHERE LOGIN_NAME = '" + oTools.CompileSQL(sLoginName) + "' ", ref sLoginId, ref sErr);
                // Any result other than GENERAL_ERROR must still yield a numeric LOGIN_ID; a value
                // that does not parse, a blank one included, also ends as a Failure.
                if (eRetCode != Shared.Enumerators.ReturnCodes.GENERAL_ERROR)
                {
                    if (!int.TryParse(sLoginId, out iUserId))
                        throw new Exception("Not able to get LOGIN_ID of the logged in user.");
                }
                else if (eRetCode == Shared.Enumerators.ReturnCodes.GENERAL_ERROR)
                    throw new Exception("Not able to get LOGIN_ID of the logged in user. " + sErr);
                #endregion SQL_s1 : Get gain  user id

                
                // -1 stands for the logged-in user, so that user's LOGIN_ID is stored as the
                // object id.
                if (iObjectId == -1)
                    iObjectId = iUserId;
               
                 
                #region SQL_s2 : Create Security Flag
                if (oTools.GetDate(ref sDbDate, ref sErr) != 1)
                    throw new Exception(sErr);

                saSQLCmds = new string[1];
                // All server ids are read because each server gets its own status row; an empty
                // result fails before any command runs.
                saSQLCmds[0] = @"*,SELECT SERVER_ID FROM SERVER_MST ";


                iRetCode = oTools.GetData(oTools.Native, saSQLCmds, ref oDataSet, ref sErr);

                if (iRetCode < 0)
                    throw new Exception(sErr);

                if (oDataSet == null || oDataSet.Tables.Count < 1 || oDataSet.Tables[0].Rows.Count < 1)
                    throw new Exception("Failed to get server details.");

                sCmd = new StringBuilder();
                sCmd.Append(" INSERT INTO WRENCH_DRIVE_AFFECTIVITY ");
                sCmd.Append(" (WS_ID, OBJECT_ID, OBJECT_TYPE,  ORDER_ID, SERVER_ID, LOGIN_ID, OPERATION_ID, STATUS,MODIFIED_DATE, REMARKS) ");
                sCmd.Append(" VALUES ");
                // The header row records the current server from oTools.ServerID, while the status
                // rows below cover every server in SERVER_MST. The login name and remark go
                // through CompileSQL, and the remark is trimmed here but not in the status rows.
                sCmd.Append(" (" + iWsId.ToString().Trim() + "," + iObjectId.ToString().Trim() + "," + ((int)oObjectType).ToString().Trim() + "," + iOrder_id.ToString().Trim() + "," + oTools.ServerID.ToString().Trim() + "," + iUserId.ToString() + "," + ((int)oOperation).ToString() + "," + ((int)Enumerators.WrenchDriveSecurityStatus.NotStarted).ToString() + ",'" + sDbDate + "','" + oTools.CompileSQL(sRemark.Trim()) + "') ");

                oSQLCmdsList.Add(sCmd.ToString());

                int iServerID = -1;
                #endregion SQL_s2 : Create Security Flag


                #region SQL_s3 : Add secuirty Status for each Wrench Drive
                for (int i = 0; i < oDataSet.Tables[0].Rows.Count; i++)
                {
                    sCmd = new StringBuilder();
                    // An id that does not parse is written as 0, since TryParse resets its output
                    // on failure.
                    int.TryParse(oDataSet.Tables[0].Rows[i]["SERVER_ID"].ToString().Trim(), out iServerID);

                    sCmd.Append(" INSERT INTO WRENCH_DRIVE_AFFECTIVITY_STATUS ");
                    sCmd.Append(" (WS_ID,SERVER_ID,STATUS,ATTEMPTS,REMARKS) ");
                    sCmd.Append(" VALUES ");
                    sCmd.Append(" (" + iWsId.ToString() + "," + iServerID.ToString() + "," + ((int)Enumerators.WrenchDriveSecurityStatus.NotStarted).ToString() + ",0,'" + oTools.CompileSQL(sRemark) + "') ");

                    oSQLCmdsList.Add(sCmd.ToString());
                }
                #endregion SQL_s3 : Add secuirty Status for each Wrench Drive


                #region SQL_s3 Execute SQLs
                // With three servers the list holds four commands, in this order: the header
                // insert, then one status insert per server.
                saSQLCmds = new string[oSQLCmdsList.Count];
                saConfirmSQLCmds = new string[oSQLCmdsList.Count];

                oSQLCmdsList.CopyTo(saSQLCmds);


                // All commands go in one ExecuteSQL call; any result other than 1 becomes a
                // Failure.
                if (oTools.ExecuteSQL(oTools.Native, saSQLCmds, ref saConfirmSQLCmds, ref sErr) != 1)
                    throw new Exception(sErr);
                #endregion SQL_s3 Execute SQLs

                oRtnValue = new Shared.FunctionReturn(Shared.FunctionReturn.Result.Success, string.Empty);

            }
            catch (ApplicationException AExp)
            {
                oRtnValue = new Shared.FunctionReturn(Shared.FunctionReturn.Result.ApplicationError, AExp.Message);
            }
            catch (Exception exp)
            {
                oRtnValue = new Shared.FunctionReturn(Shared.FunctionReturn.Result.Failure, exp.Message);
            }

            return oRtnValue;
        }

        /// <summary>
        /// Counts files in FILE_INDEX whose vault path lies under the root configured for the order
        /// and type, once that root is converted to its shared form. After a rule failure such as
        /// an unconfigured drive, iDocumentAdded is 0; after any other failure it is -1.
        /// </summary>
        public Shared.FunctionReturn DocumentAddedToWrenchDrive(int iOrderId, Shared.NucleusEnumerators.Nucleus_Objects oConfigType, out int iDocumentAdded)
        {
            Shared.FunctionReturn oRtnValue = null;
            iDocumentAdded = 0;

            string sTmp = string.Empty;
            Shared.Enumerators.ReturnCodes eRetCode = 0;
            int iRetCode = -1;
            string sDriveLetter = string.Empty;
            string sSharedPath = string.Empty;
            string sVaultPath = string.Empty;
            string sTmpErr = string.Empty;

            try
            {
                #region SQL_s1 Get Root Path for the users
                eRetCode = oTools.GetFieldValue(@"SELECT ROOT_PATH FROM CONFIG_WRENCH_DRIVE WHERE CONFIG_TYPE = '" + ((int)oConfigType).ToString() + "' AND ORDER_ID = '" + iOrderId.ToString() + "'", ref sVaultPath, ref sTmpErr);
                // Only GENERAL_ERROR with a message aborts here. A missing row leaves sVaultPath
                // blank, which later yields a count of 0.
                if (eRetCode == Enumerators.ReturnCodes.GENERAL_ERROR && sTmpErr.Trim().Length > 0)
                    throw new Exception("Failed to fetch root path");

                #endregion SQL_s1 Get Root Path for the users

                #region SQL_s2 Replace drive letter with shared path
                // Rewrites sVaultPath into shared form through its ref argument and fills the
                // letter and shared path from SERVER_MST, since both start blank. A result of 0 is
                // rethrown as a rule failure and -1 as a general one.
                iRetCode = ReplaceDriveLetterWithSharedPath(ref sVaultPath, ref sDriveLetter, ref sSharedPath, ref sTmpErr);
                if (iRetCode > 0)
                    sVaultPath = sVaultPath.Replace(sDriveLetter + ":", sSharedPath);
                else
                {
                    if (iRetCode == 0)
                        throw new ApplicationException(sTmpErr);
                    else
                        throw new Exception(sTmpErr);
                }
                #endregion SQL_s2 Replace drive letter with shared path

                #region SQL_s3 Check whether any file added
                if (sVaultPath.Trim().Length > 0)
                {
                    // Prefix match on the shared path. The declared escape character | is put
                    // before [, % and _ so they match literally, and quotes are doubled. For
                    // example, \\host\d$\Proj_1 becomes \\host\d$\Proj|_1%, which matches every
                    // vault path starting with it.
                    eRetCode = oTools.GetFieldValue(@"SELECT COUNT(FILE_ID) FROM FILE_INDEX WHERE VAULT_PATH LIKE '" + System.Text.RegularExpressions.Regex.Replace(sVaultPath, @"[\[%_]", "|$0").Replace("'", "''") + "%' ESCAPE '|'", ref sTmp, ref sTmpErr);
                    // No data counts as zero; a count that does not parse also gives 0, because of
                    // TryParse.
                    if (eRetCode == Enumerators.ReturnCodes.NO_DATA_FOUND)
                        iDocumentAdded = 0;
                    else if (eRetCode == Enumerators.ReturnCodes.GENERAL_ERROR)
                        throw new Exception(sTmpErr);
                    else
                        int.TryParse(sTmp, out iDocumentAdded);
                }
                else
                    iDocumentAdded = 0;

                #endregion SQL_s3 Check whether any file added


                oRtnValue = new Shared.FunctionReturn(Shared.FunctionReturn.Result.Success, string.Empty);
            }
            catch (ApplicationException AExp)
            {
                iDocumentAdded = 0;
                oRtnValue = new Shared.FunctionReturn(Shared.FunctionReturn.Result.ApplicationError, AExp.Message);
            }
            catch (Exception exp)
            {
                iDocumentAdded = -1;
                oRtnValue = new Shared.FunctionReturn(Shared.FunctionReturn.Result.Failure, exp.Message);
            }
            return oRtnValue;
        }

        /// <summary>
        /// Puts the configured root for the order and type into sRootPath, converted to shared
        /// form, e.g. S:\Docs becomes \\host\d$\Docs. sRootPath is cleared on any failure. A
        /// missing row with a configured drive gives an empty path with Success.
        /// </summary>
        public Shared.FunctionReturn GetSharedRootPath(int iOrderId, Shared.NucleusEnumerators.Nucleus_Objects oConfigType, out string sRootPath)
        {
            Shared.FunctionReturn oRtnValue = null;

            sRootPath = string.Empty;
            Shared.Enumerators.ReturnCodes eRetCode = 0;
            int iRetCode = -1;
            string sDriveLetter = string.Empty;
            string sSharedPath = string.Empty;
            string sTmpErr = string.Empty;
            try
            {
                eRetCode = oTools.GetFieldValue(@"SELECT ROOT_PATH FROM CONFIG_WRENCH_DRIVE WHERE CONFIG_TYPE = '" + ((int)oConfigType).ToString() + "' AND ORDER_ID = '" + iOrderId.ToString() + "'", ref sRootPath, ref sTmpErr);
                if (eRetCode == Enumerators.ReturnCodes.GENERAL_ERROR && sTmpErr.Trim().Length > 0)
                    throw new Exception("Failed to fetch root path");

                #region SQL_s2 Replace drive letter with shared path
                iRetCode = ReplaceDriveLetterWithSharedPath(ref sRootPath, ref sDriveLetter, ref sSharedPath, ref sTmpErr);
                if (iRetCode > 0)
                    sRootPath = sRootPath.Replace(sDriveLetter + ":", sSharedPath);
                else
                {
                    if (iRetCode == 0)
                        throw new ApplicationException(sTmpErr);
                    else
                        throw new Exception(sTmpErr);
                }
                #endregion SQL_s2 Replace drive letter with shared path

                oRtnValue = new Shared.FunctionReturn(Shared.FunctionReturn.Result.Success, string.Empty);
            }
            catch (ApplicationException AExp)
            {
                sRootPath = string.Empty;
                oRtnValue = new Shared.FunctionReturn(Shared.FunctionReturn.Result.ApplicationError, AExp.Message);
            }
            catch (Exception exp)
            {
                sRootPath = string.Empty;
                oRtnValue = new Shared.FunctionReturn(Shared.FunctionReturn.Result.Failure, exp.Message);
            }
            return oRtnValue;
        }

    }
}
