// The Nucleus framework's WSecurity.Tools (the user rights the module checks).
using System;

namespace WSecurity
{
    /// <summary>
    /// Security checks of the logged in user.
    /// </summary>
    public class Tools
    {
        private Shared.Tools oTools = null;

        /// <summary>
        /// Creates the security tools on the connection of roTools.
        /// </summary>
        public Tools(ref Shared.Tools roTools)
        {
            oTools = roTools;
        }

        #region GetAdminAccess
        /// <summary>
        /// Tells whether the user is an administrator (USER_MSTR.IS_ADMIN).
        /// </summary>
        /// <returns>1 - administrator, 0 - not an administrator (or unknown user), -1 - error with sErr</returns>
        public int GetAdminAccess(string sLoginName, ref string sErr)
        {
            int iRetVal = -1;
            string sIsAdmin = string.Empty;
            try
            {
                Shared.Enumerators.ReturnCodes eRetCode = oTools.GetFieldValue("SELECT IS_ADMIN FROM USER_MSTR WHERE LOGIN_NAME = '" + oTools.CompileSQL(sLoginName) + "'", ref sIsAdmin, ref sErr);
                if (eRetCode == Shared.Enumerators.ReturnCodes.GENERAL_ERROR)
                    throw new Exception(sErr);

                iRetVal = sIsAdmin.Trim() == "1" ? 1 : 0;
            }
            catch (Exception exp)
            {
                iRetVal = -1;
                sErr = exp.Message;
            }
            return iRetVal;
        }
        #endregion
    }
}
