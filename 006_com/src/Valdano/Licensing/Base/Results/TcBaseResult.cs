namespace Valdano.Licensing.Base.Results
{
    /// <summary>
    /// Common part of every result: whether the call succeeded, and if not, why.
    /// </summary>
    public class TcBaseResult
    {
        /// <summary>The default constructor</summary>
        public TcBaseResult()
        {
        }

        /// <summary>The constructor to build an error result</summary>
        /// <param name="status">If an error occurred, <c>false</c> otherwise true.</param>
        /// <param name="errorMessage">The error message that describes the error in detail.</param>
        /// <param name="errorCode">The error code that describes the error in a number.</param>
        public TcBaseResult(bool status, string errorMessage, uint errorCode)
        {
            Status = status;
            ErrorMessage = errorMessage;
            ErrorCode = errorCode;
        }

        /// <summary>False if an error occurred, true otherwise.</summary>
        public bool Status { get; internal set; }

        /// <summary>The error message that describes the error in detail.</summary>
        public string ErrorMessage { get; internal set; }

        /// <summary>The error code that describes the error in a number.</summary>
        public uint ErrorCode { get; internal set; }
    }
}
