// The Nucleus framework's Nucleus_GateWay.cUtilities (ids, Wrench Drive folders and directory rights).
using System;
using System.Data;
using System.IO;
using System.Security.AccessControl;
using Shared;

namespace Nucleus_GateWay
{
    /// <summary>
    /// Gateway utilities: next ids, creation of Wrench Drive folders and Windows rights on directories.
    /// </summary>
    public class cUtilities
    {
        /// <summary>
        /// The shared connection and session that every query here runs through; it is the caller's
        /// instance, since Tools is a class.
        /// </summary>
        private Shared.Tools oTools = null;

        /// <summary>
        /// Creates the utilities on the connection of roTools.
        /// </summary>
        public cUtilities(ref Shared.Tools roTools)
        {
            oTools = roTools;
        }

        #region GetNextId
        /// <summary>
        /// Gives the next id of an object type from NEXT_ID_MSTR, counting from 1.
        /// </summary>
        /// <returns>Success with iId, UnExpectedError with sErr</returns>
        public NucleusEnumerators.ReturnCode_Nucleus GetNextId(ref int iId, int iObjectType, ref string sErr)
        {
            // eRetVal starts at UnExpectedError, so any exception leaves that result with sErr
            // set.
            NucleusEnumerators.ReturnCode_Nucleus eRetVal = NucleusEnumerators.ReturnCode_Nucleus.UnExpectedError;
            string[] saSQL = new string[2];
            string[] saResults = new string[2];
            string sId = string.Empty;
            try
            {
                // Seeds a counter row with LAST_ID 0 only when the object type has none, so the
                // update below always finds a row; the first id of a new type is thus 1, then 2,
                // and so on.
                saSQL[0] = "INSERT INTO NEXT_ID_MSTR (OBJECT_TYPE, LAST_ID) SELECT " + iObjectType + ", 0 WHERE NOT EXISTS (SELECT OBJECT_TYPE FROM NEXT_ID_MSTR WHERE OBJECT_TYPE = " + iObjectType + ")";
                saSQL[1] = "UPDATE NEXT_ID_MSTR SET LAST_ID = LAST_ID + 1 WHERE OBJECT_TYPE = " + iObjectType;
                // Both statements go through ExecuteSQL, which runs them in one transaction, so
                // the seed and the increment either both land or neither does.
                if (oTools.ExecuteSQL(oTools.Native, saSQL, ref saResults, ref sErr) != 1)
                    throw new Exception(sErr);

                // The incremented value is read back after the commit; a missing row gives
                // NO_DATA_FOUND and is turned into an error here.
                if (oTools.GetFieldValue("SELECT LAST_ID FROM NEXT_ID_MSTR WHERE OBJECT_TYPE = " + iObjectType, ref sId, ref sErr) != Enumerators.ReturnCodes.SUCCESS)
                    throw new Exception("Not able to read the next id of object type " + iObjectType + ". " + sErr);

                // int.Parse throws on empty or non-numeric text, which the catch turns into
                // UnExpectedError.
                iId = int.Parse(sId);
                eRetVal = NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception exp)
            {
                sErr = exp.Message;
            }
            return eRetVal;
        }
        #endregion

        #region Wrench Drive folders
        /// <summary>
        /// Gives the empty input tables of CreateWrenchDriveFolder: INPUT_MAIN (one row per path) and FOLDER_CREATION_LOGIC (its levels, in order).
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaWrenchDriveCreateFolder(ref DataSet oDs, ref string sErr)
        {
            NucleusEnumerators.ReturnCode_Nucleus eRetVal = NucleusEnumerators.ReturnCode_Nucleus.UnExpectedError;
            try
            {
                // A new DataSet replaces whatever oDs held; callers fill these tables and pass
                // them to CreateWrenchDriveFolder, which reads them by these exact table and
                // column names.
                oDs = new DataSet();
                DataTable oDtMain = oDs.Tables.Add("INPUT_MAIN");
                oDtMain.Columns.Add("PROCESS_ID", typeof(int));
                oDtMain.Columns.Add("ORDER_ID", typeof(int));
                oDtMain.Columns.Add("GENO_KEY", typeof(int));
                oDtMain.Columns.Add("GEN_DISP_STYLE", typeof(int));
                oDtMain.Columns.Add("PATH", typeof(string));
                // Output column written per row by CreateWrenchDriveFolder: 1 when done, 0 when
                // the row failed.
                oDtMain.Columns.Add("_PROCESS_STATUS_", typeof(int));

                // Rows are matched to INPUT_MAIN rows by PROCESS_ID and applied in table order,
                // each adding at most one folder level.
                DataTable oDtLogic = oDs.Tables.Add("FOLDER_CREATION_LOGIC");
                oDtLogic.Columns.Add("PROCESS_ID", typeof(int));
                oDtLogic.Columns.Add("PATH_NODE_TYPE", typeof(int));
                oDtLogic.Columns.Add("PATH_NODE_FIELD_NAME", typeof(string));
                oDtLogic.Columns.Add("CUSTOM_CHAR_VALUE", typeof(string));
                oDtLogic.Columns.Add("CUSTOM_CHAR_FIELD", typeof(string));
                eRetVal = NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception exp)
            {
                sErr = exp.Message;
            }
            return eRetVal;
        }

        /// <summary>
        /// For each INPUT_MAIN row: PATH = the root path of its ORDER_ID followed by one folder per FOLDER_CREATION_LOGIC row of its PROCESS_ID
        /// (a genealogy field as code, or code-description when GEN_DISP_STYLE is 1; a custom property value; empty values add no folder),
        /// ending with \. The folder is created on the server's shared path; _PROCESS_STATUS_ is 1, or 0 when the row failed (sErr tells why).
        /// </summary>
        /// <returns>Success when it ran, UnExpectedError with sErr</returns>
        public NucleusEnumerators.ReturnCode_Nucleus CreateWrenchDriveFolder(ref DataSet oDs, ref string sErr)
        {
            NucleusEnumerators.ReturnCode_Nucleus eRetVal = NucleusEnumerators.ReturnCode_Nucleus.UnExpectedError;
            // One instance serves all rows of the loop.
            WrenchDrive.WrenchDrive oWrenchDrive = new WrenchDrive.WrenchDrive(ref oTools);
            // sDriveLetter and sSharedPath live outside the row loop and are passed by reference
            // to every ReplaceDriveLetterWithSharedPath call, so whatever one call leaves in them
            // reaches the next row.
            string sDriveLetter = string.Empty;
            string sSharedPath = string.Empty;
            try
            {
                foreach (DataRow oDrMain in oDs.Tables["INPUT_MAIN"].Rows)
                {
                    // Per-row try: a failing row is marked 0 and the loop goes on with the next
                    // one; the method still returns Success, and sErr holds only the message of
                    // the last failed row.
                    try
                    {
                        string sRowErr = string.Empty;
                        string sPath = string.Empty;
                        DataSet oDsLevels = null;

                        #region SQL_s1 Root path of the order
                        // No row, a query error or a blank ROOT_PATH all fail the row.
                        if (oTools.GetFieldValue("SELECT ROOT_PATH FROM CONFIG_WRENCH_DRIVE WHERE ORDER_ID = " + oDrMain["ORDER_ID"], ref sPath, ref sRowErr) != Enumerators.ReturnCodes.SUCCESS || sPath.Trim().Length < 1)
                            throw new ApplicationException("No root path is configured for order " + oDrMain["ORDER_ID"] + ". " + sRowErr);
                        // Normalises the root to exactly one trailing backslash: "D:\Wrench" and
                        // "D:\Wrench\\" both become "D:\Wrench\".
                        sPath = sPath.Trim().TrimEnd('\\') + "\\";
                        #endregion SQL_s1 Root path of the order

                        #region O_s2 One folder per level
                        foreach (DataRow oDrLogic in oDs.Tables["FOLDER_CREATION_LOGIC"].Rows)
                        {
                            // Equals on the boxed values matches only equal ints, so rows of other
                            // processes are skipped.
                            if (!oDrLogic["PROCESS_ID"].Equals(oDrMain["PROCESS_ID"]))
                                continue;

                            string sFolder = string.Empty;
                            int iNodeType = -1;
                            // A PATH_NODE_TYPE that does not parse leaves 0, which matches neither
                            // kind below, so that level adds no folder.
                            int.TryParse(oDrLogic["PATH_NODE_TYPE"].ToString(), out iNodeType);
                            if (iNodeType == (int)NucleusEnumerators.WrenchDriveFolderCreationLogic.FIELDS_IN_GENEALOGY)
                            {
                                // The genealogy levels are queried at most once per INPUT_MAIN
                                // row, on its first genealogy level, and reused by its later
                                // levels.
                                if (oDsLevels == null)
                                {
                                    oDsLevels = new DataSet();
                                    if (oTools.GetData(oTools.Native, new string[] { "*,SELECT * FROM GENEALOGY_LEVEL_DESCRIPTIONS(" + oDrMain["GENO_KEY"] + ")" }, ref oDsLevels, ref sRowErr) < 0)
                                        throw new Exception(sRowErr);
                                }
                                if (oDsLevels.Tables.Count > 0 && oDsLevels.Tables[0].Rows.Count > 0)
                                {
                                    string sField = oDrLogic["PATH_NODE_FIELD_NAME"].ToString().Trim();
                                    // Only the first result row is used; a field name that the
                                    // result lacks throws and fails the whole row.
                                    sFolder = oDsLevels.Tables[0].Rows[0][sField].ToString().Trim();
                                    // Example: field value "P100" with description "Pump" gives
                                    // "P100" for style 0 and "P100-Pump" for style 1; an empty
                                    // value skips the description.
                                    if (sFolder.Length > 0 && oDrMain["GEN_DISP_STYLE"].ToString().Trim() == "1")
                                        sFolder = sFolder + "-" + oDsLevels.Tables[0].Rows[0][sField + "_DESCRIPTION"].ToString().Trim();
                                }
                            }
                            else if (iNodeType == (int)NucleusEnumerators.WrenchDriveFolderCreationLogic.CC_CHARACTERISTICS)
                                sFolder = oDrLogic["CUSTOM_CHAR_VALUE"].ToString().Trim();

                            if (sFolder.Length > 0)
                                sPath = sPath + sFolder + "\\";
                        }
                        #endregion O_s2 One folder per level

                        #region O_s3 Create the folder on the shared path
                        // The copy gets the shared-path form used for creation, while sPath keeps
                        // the drive-letter form that is written back to PATH.
                        string sCreatePath = sPath;
                        if (oWrenchDrive.ReplaceDriveLetterWithSharedPath(ref sCreatePath, ref sDriveLetter, ref sSharedPath, ref sRowErr) != 1)
                            throw new Exception(sRowErr);
                        // CreateDirectory also makes missing parent folders and does nothing when
                        // the folder exists; the Replace turns backslashes into the platform's
                        // separator.
                        Directory.CreateDirectory(sCreatePath.Replace('\\', Path.DirectorySeparatorChar));
                        #endregion O_s3 Create the folder on the shared path

                        // PATH and status are set only after the folder exists, so a failed row
                        // keeps its earlier PATH.
                        oDrMain["PATH"] = sPath;
                        oDrMain["_PROCESS_STATUS_"] = 1;
                    }
                    catch (Exception expRow)
                    {
                        oDrMain["_PROCESS_STATUS_"] = 0;
                        sErr = expRow.Message;
                    }
                }
                // Reached even when every row failed; callers must check _PROCESS_STATUS_ row by
                // row.
                eRetVal = NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception exp)
            {
                sErr = exp.Message;
            }
            return eRetVal;
        }
        #endregion

        #region Windows security
        /// <summary>
        /// Gives the empty input tables of ApplyWindowsSecurityToDirectory: INPUT_DIRECTORY and INPUT_USER_SECURITY, joined by PROCESS_ID.
        /// </summary>
        public NucleusEnumerators.ReturnCode_Nucleus GetSchemaApplyWindowsSecurity(ref DataSet oDs, ref string sErr)
        {
            NucleusEnumerators.ReturnCode_Nucleus eRetVal = NucleusEnumerators.ReturnCode_Nucleus.UnExpectedError;
            try
            {
                // A new DataSet replaces whatever oDs held; ApplyWindowsSecurityToDirectory reads
                // these tables and columns by name.
                oDs = new DataSet();
                DataTable oDtDirectory = oDs.Tables.Add("INPUT_DIRECTORY");
                oDtDirectory.Columns.Add("PROCESS_ID", typeof(int));
                oDtDirectory.Columns.Add("DIRECTORY_PATH", typeof(string));

                DataTable oDtUser = oDs.Tables.Add("INPUT_USER_SECURITY");
                oDtUser.Columns.Add("PROCESS_ID", typeof(int));
                oDtUser.Columns.Add("WINDOWS_USER_NAME", typeof(string));
                // Cast directly to FileSystemRights, so it holds the flag value, such as Write.
                oDtUser.Columns.Add("WINDOWS_RIGHT", typeof(int));
                oDtUser.Columns.Add("ACCESS_TYPE", typeof(int));
                eRetVal = NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception exp)
            {
                sErr = exp.Message;
            }
            return eRetVal;
        }

        /// <summary>
        /// Grants each INPUT_USER_SECURITY user its right (inherited by subfolders and files) on the INPUT_DIRECTORY directory of its PROCESS_ID.
        /// Windows ACLs: elsewhere this returns the error the platform gives.
        /// </summary>
        /// <returns>Success, or UnExpectedError with sErr</returns>
        public NucleusEnumerators.ReturnCode_Nucleus ApplyWindowsSecurityToDirectory(ref DataSet oDs, ref string sErr)
        {
            NucleusEnumerators.ReturnCode_Nucleus eRetVal = NucleusEnumerators.ReturnCode_Nucleus.UnExpectedError;
            try
            {
                // There is no per-row catch here: the first failure ends the loop with
                // UnExpectedError, and directories handled before it keep their new rights.
                foreach (DataRow oDrDirectory in oDs.Tables["INPUT_DIRECTORY"].Rows)
                {
                    DirectoryInfo oDirectory = new DirectoryInfo(oDrDirectory["DIRECTORY_PATH"].ToString().Trim());
                    // Reads the current ACL so that the new rules are added to the existing ones
                    // rather than replacing them.
                    DirectorySecurity oSecurity = oDirectory.GetAccessControl();
                    // DataTable.Select picks the users whose PROCESS_ID equals this directory's; a
                    // directory with no users is written back unchanged.
                    foreach (DataRow oDrUser in oDs.Tables["INPUT_USER_SECURITY"].Select("PROCESS_ID = " + oDrDirectory["PROCESS_ID"]))
                    {
                        // ContainerInherit with ObjectInherit and PropagationFlags.None makes the
                        // allow rule apply to the directory, its subfolders and its files.
                        oSecurity.AddAccessRule(new FileSystemAccessRule(oDrUser["WINDOWS_USER_NAME"].ToString().Trim(), (FileSystemRights)Convert.ToInt32(oDrUser["WINDOWS_RIGHT"]),
                            InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
                    }
                    // The ACL is written once per directory, after all its rules are added.
                    oDirectory.SetAccessControl(oSecurity);
                }
                eRetVal = NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception exp)
            {
                sErr = exp.Message;
            }
            return eRetVal;
        }
        #endregion
    }
}
