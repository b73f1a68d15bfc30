// The Nucleus framework's WMsg.MsgManager (the texts of the messages the module shows).
namespace WMsg
{
    /// <summary>
    /// Gives the text of a Nucleus message by its id.
    /// </summary>
    public class MsgManager
    {
        #region GetMessage
        /// <summary>
        /// Returns the text of the message sId; an unknown id gives the id itself.
        /// </summary>
        public static string GetMessage(string sId)
        {
            switch (sId)
            {
                case "M_10001": return "The Wrench Drive root path is not set yet. Do you want to set the given path as the root path?";
                case "M_10002": return "The root path was not saved.";
                case "M_10003": return "The given root path does not exist. Please select an existing folder.";
                case "M_10004": return "The Wrench Drive root path is already set. Do you want to change it to the given path?";
                case "M_10005": return "No Windows users are configured. Rights on the root path could not be assigned.";
                case "M_17005": return "No root path was selected. The path was not changed.";
                default: return sId;
            }
        }
        #endregion
    }
}
