// The Nucleus framework's Shared.Tools (data access to the product's database; here it reaches it through the SQL Server stand-in).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace Shared
{
    /// <summary>
    /// Data access of the Nucleus framework: the open connection, the session's settings, queries and statements in T-SQL.
    /// </summary>
    public class Tools
    {
        #region Constructor
        /// <summary>
        /// Creates the tools with the session's settings; Connect opens the database.
        /// </summary>
        public Tools(string sApplicationName, int iServerID, string sLoginName)
        {
            ApplicationName = sApplicationName;
            ServerID = iServerID;
            LoginName = sLoginName;
        }
        #endregion

        #region Properties
        /// <summary>The open connection that callers pass back to GetData and ExecuteSQL.</summary>
        public IDbConnection Native { get; private set; }

        /// <summary>Name of the application, the caption of its messages.</summary>
        public string ApplicationName { get; private set; }

        /// <summary>SERVER_ID of the server this session runs on.</summary>
        public int ServerID { get; private set; }

        /// <summary>LOGIN_NAME of the logged in user.</summary>
        public string LoginName { get; private set; }
        #endregion

        #region Connect
        /// <summary>
        /// Opens the database file (the SQL Server stand-in creates it with its sample content when missing).
        /// </summary>
        /// <returns>1 - connected, -1 - failed with sErr</returns>
        public int Connect(string sDatabaseFile, ref string sErr)
        {
            int iRetVal = -1;
            try
            {
                Native = SqlServer.Server.Open(sDatabaseFile);
                iRetVal = 1;
            }
            catch (Exception exp)
            {
                iRetVal = -1;
                sErr = "Not able to open the database " + sDatabaseFile + ". " + exp.Message;
            }
            return iRetVal;
        }
        #endregion

        #region GetData
        /// <summary>
        /// Runs queries into a new DataSet. Each entry reads "TABLENAME,SQL" ("*" keeps the default names Table, Table1, ...);
        /// an entry may hold several statements, each SELECT giving a table; null or empty entries are skipped.
        /// </summary>
        /// <returns>1 - done, -1 - failed with sErr</returns>
        public int GetData(IDbConnection oConn, string[] saSQL, ref DataSet oDs, ref string sErr)
        {
            int iRetVal = -1;
            try
            {
                oDs = new DataSet();
                foreach (string sEntry in saSQL)
                {
                    if (string.IsNullOrWhiteSpace(sEntry))
                        continue;
                    int iComma = sEntry.IndexOf(',');
                    if (iComma < 0)
                        throw new ApplicationException("The query must read TABLENAME,SQL: " + sEntry);
                    string sName = sEntry.Substring(0, iComma).Trim();
                    if (sName == "*")
                        sName = "Table";

                    foreach (DataTable oDt in SqlServer.Batch.Run(oConn, null, sEntry.Substring(iComma + 1)))
                    {
                        oDt.TableName = sName;
                        for (int i = 1; oDs.Tables.Contains(oDt.TableName); i++)
                            oDt.TableName = sName + i;
                        oDs.Tables.Add(oDt);
                    }
                }
                iRetVal = 1;
            }
            catch (Exception exp)
            {
                iRetVal = -1;
                sErr = exp.Message;
            }
            return iRetVal;
        }
        #endregion

        #region ExecuteSQL
        /// <summary>
        /// Runs the statements in one transaction: all of them, or none when one fails.
        /// </summary>
        /// <param name="saResults">For each entry, empty when it ran, the error for the one that failed.</param>
        /// <returns>1 - all ran, -1 - rolled back with sErr</returns>
        public int ExecuteSQL(IDbConnection oConn, string[] saSQL, ref string[] saResults, ref string sErr)
        {
            int iRetVal = -1;
            int i = 0;
            IDbTransaction oTrans = null;
            saResults = new string[saSQL.Length];
            try
            {
                oTrans = oConn.BeginTransaction();
                for (i = 0; i < saSQL.Length; i++)
                {
                    if (!string.IsNullOrWhiteSpace(saSQL[i]))
                        SqlServer.Batch.Run(oConn, oTrans, saSQL[i]);
                    saResults[i] = string.Empty;
                }
                oTrans.Commit();
                iRetVal = 1;
            }
            catch (Exception exp)
            {
                iRetVal = -1;
                sErr = exp.Message;
                if (i < saResults.Length)
                    saResults[i] = exp.Message;
                try { oTrans?.Rollback(); }
                catch { }
            }
            return iRetVal;
        }
        #endregion

        #region GetFieldValue
        /// <summary>
        /// Reads the first column of the first row of a query ("" for NULL).
        /// </summary>
        /// <returns>SUCCESS with sValue, NO_DATA_FOUND when there is no row (sValue ""), GENERAL_ERROR with sErr</returns>
        public Enumerators.ReturnCodes GetFieldValue(string sSQL, ref string sValue, ref string sErr)
        {
            Enumerators.ReturnCodes eRetVal = Enumerators.ReturnCodes.GENERAL_ERROR;
            try
            {
                List<DataTable> oTables = SqlServer.Batch.Run(Native, null, sSQL);
                sValue = string.Empty;
                if (oTables.Count < 1 || oTables[0].Rows.Count < 1)
                    eRetVal = Enumerators.ReturnCodes.NO_DATA_FOUND;
                else
                {
                    sValue = oTables[0].Rows[0][0].ToString();
                    eRetVal = Enumerators.ReturnCodes.SUCCESS;
                }
            }
            catch (Exception exp)
            {
                eRetVal = Enumerators.ReturnCodes.GENERAL_ERROR;
                sErr = exp.Message;
            }
            return eRetVal;
        }
        #endregion

        #region GetDate
        /// <summary>
        /// Gives the database's current date and time as text to put into SQL (yyyy-MM-dd HH:mm:ss).
        /// </summary>
        /// <returns>1 - done, -1 - failed with sErr</returns>
        public int GetDate(ref string sDate, ref string sErr)
        {
            return GetFieldValue("SELECT CURRENT_TIMESTAMP", ref sDate, ref sErr) == Enumerators.ReturnCodes.SUCCESS ? 1 : -1;
        }
        #endregion

        #region CompileSQL
        /// <summary>
        /// Makes a value safe inside a quoted SQL string: single quotes doubled.
        /// </summary>
        public string CompileSQL(string sValue)
        {
            return sValue == null ? string.Empty : sValue.Replace("'", "''");
        }
        #endregion

        #region FindIllegalCharacters
        /// <summary>
        /// Checks a value for the characters that a folder name cannot hold: / \ : * ? &lt; &gt; |
        /// </summary>
        /// <returns>1 - none, 0 - found with sErr, -1 - failed with sErr</returns>
        public int FindIllegalCharacters(string sValue, ref string sErr)
        {
            int iRetVal = -1;
            try
            {
                if (sValue.IndexOfAny(new[] { '/', '\\', ':', '*', '?', '<', '>', '|' }) >= 0)
                    throw new ApplicationException("'" + sValue + "' has restricted special characters (/,\\,:,*,?,<,>,|).");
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
        #endregion

        #region ErrorLog
        /// <summary>
        /// Appends an error to ErrorLog.txt beside the program; never fails.
        /// </summary>
        public void ErrorLog(string sDetail, string sMessage, string sMethod, string sForm, string sModule)
        {
            try
            {
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ErrorLog.txt"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " | " + sModule + " | " + sForm + " | " + sMethod + " | " + sMessage
                    + Environment.NewLine + sDetail + Environment.NewLine);
            }
            catch
            {
                // logging must not fail its caller
            }
        }
        #endregion
    }
}
