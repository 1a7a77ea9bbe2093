using System;

namespace Valdano.Licensing.Base.Results
{
    /// <summary>
    /// Extension of TcChallengeResponseBaseResult due to calculations
    /// </summary>
    public class TcChallengeResponseBaseResult : TcBaseResult
    {
        /// <summary>
        /// response of challenge or activation code
        /// </summary>
        private Byte[] response;

        /// <inheritdoc cref="TcChallengeResponseBaseResult()"/>
        public TcChallengeResponseBaseResult() : base() { }

        /// <inheritdoc cref="TcBaseResult.TcBaseResult(bool,string,uint)"/>
        public TcChallengeResponseBaseResult(Boolean status, System.String errorMessage, UInt32 errorCode) : base(status, errorMessage, errorCode) { }

        /// <summary>
        /// response of challenge or activation code
        /// </summary>
        public Byte[] Response
        {
            get
            {
                return this.response;
            }

            // Only code in this assembly can set Response, and it is null until then. The array is
            // kept by reference, so later changes to it show through.
            internal set
            {
                this.response = value;
            }
        }
    }
}
