// The Nucleus framework's Shared.FunctionReturn (the result of a library call with its message).
namespace Shared
{
    /// <summary>
    /// Result of a library call and the message that goes with it.
    /// </summary>
    public class FunctionReturn
    {
        #region Result
        /// <summary>
        /// Outcome of the call: done, refused with a message for the user, or failed.
        /// </summary>
        public enum Result
        {
            Success = 1,
            Successful = Success,
            Pass = Success,
            ApplicationError = 0,
            Warning = ApplicationError,
            Failure = -1
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the result of a call.
        /// </summary>
        public FunctionReturn(Result oResult, string sMessage)
        {
            FunctionResult = oResult;
            Message = sMessage;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Outcome of the call.
        /// </summary>
        public Result FunctionResult { get; private set; }

        /// <summary>
        /// Message of the call; empty when it succeeded.
        /// </summary>
        public string Message { get; private set; }
        #endregion
    }
}
