// The Nucleus framework's Shared.Enumerators (the return codes and states the module uses).
namespace Shared
{
    /// <summary>
    /// Enumerations shared by the Nucleus framework.
    /// </summary>
    public class Enumerators
    {
        #region ReturnCodes
        /// <summary>
        /// Result of a framework call such as Tools.GetFieldValue.
        /// </summary>
        public enum ReturnCodes
        {
            SUCCESS = 1,
            Pass = SUCCESS,
            NO_DATA_FOUND = 0,
            GENERAL_ERROR = -1,
            UnExpectedError = GENERAL_ERROR
        }
        #endregion

        #region WrenchDriveSecurityStatus
        /// <summary>
        /// State of a Wrench Drive security request (WRENCH_DRIVE_AFFECTIVITY.STATUS).
        /// </summary>
        public enum WrenchDriveSecurityStatus
        {
            NotStarted = 0
        }
        #endregion
    }
}
