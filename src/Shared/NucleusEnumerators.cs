// The Nucleus framework's Shared.NucleusEnumerators (object types, return codes and Wrench Drive settings).
namespace Shared
{
    /// <summary>
    /// Enumerations of the Nucleus objects and of the Wrench Drive configuration.
    /// </summary>
    public class NucleusEnumerators
    {
        #region Nucleus_Objects
        /// <summary>
        /// Nucleus object types (LEVEL_MASTER.OBJECT, CONFIG_WRENCH_DRIVE.CONFIG_TYPE, path node types).
        /// </summary>
        public enum Nucleus_Objects
        {
            GENO_DATA = 0,
            USER = 1,
            GENEALOGY = 3,
            CUSTOM_CHARACTERSTICS = 18,
            CHANGECONTROLLING_ME = 19,
            WRENCH_DRIVE_AFFECTIVITY = 20,
            WrenchDrive = 21
        }
        #endregion

        #region ReturnCode_Nucleus
        /// <summary>
        /// Result of a Nucleus_GateWay call.
        /// </summary>
        public enum ReturnCode_Nucleus
        {
            Success = 1,
            OK = Success,
            Pass = Success,
            UnExpectedError = -1
        }
        #endregion

        #region WrenchDriveConfigurationStyle
        /// <summary>
        /// Folder configuration method of the Wrench Drive wizard.
        /// </summary>
        public enum WrenchDriveConfigurationStyle
        {
            ByDynamicLevel = 0,
            ByValueChange = 1
        }
        #endregion

        #region WrenchDriveFolderCreationLogic
        /// <summary>
        /// Kind of a folder level (PATH_NODE_TYPE).
        /// </summary>
        public enum WrenchDriveFolderCreationLogic
        {
            FIELDS_IN_GENEALOGY = 3,
            CC_CHARACTERISTICS = 18
        }
        #endregion

        #region Nucleus_AuthenticationType
        /// <summary>
        /// Log-in authentication of the application (SYS_CONFIG.AUTHENTICATION_TYPE); any other value means Windows users.
        /// </summary>
        public enum Nucleus_AuthenticationType
        {
            Nucleus = 0
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Enumerations of the Nucleus_GateWay utilities.
        /// </summary>
        public class Utilities
        {
            /// <summary>
            /// Right granted to a Windows user on a directory (INPUT_USER_SECURITY.WINDOWS_RIGHT).
            /// </summary>
            public enum WindowsSecurity
            {
                Write = (int)System.Security.AccessControl.FileSystemRights.Write
            }

            /// <summary>
            /// How the right is applied (INPUT_USER_SECURITY.ACCESS_TYPE): New adds it to the rights the directory has.
            /// </summary>
            public enum DirectoryAccessType
            {
                New = 0
            }

            /// <summary>
            /// Operation of a Wrench Drive security request (WRENCH_DRIVE_AFFECTIVITY.OPERATION_ID); named by the host.
            /// </summary>
            public enum WrenchDriveSecurityOperation
            {
            }
        }
        #endregion
    }
}
