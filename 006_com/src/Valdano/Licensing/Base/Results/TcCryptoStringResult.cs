/*
 * Result that adds a string, DataString, to the inherited challenge-response result; DataString
 * can only be set from inside this class.
 */
using System;

namespace Valdano.Licensing.Base.Results
{
    public class TcCryptoStringResult : TcChallengeResponseBaseResult
    {
        private String dataString;

        public string DataString
        {
            get
            {
                return this.dataString;
            }

            private set
            {
                this.dataString = value;
            }
        }
    }
}
