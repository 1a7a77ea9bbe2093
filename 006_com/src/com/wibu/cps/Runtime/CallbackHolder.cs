using _8E7oSnxwYs1GqnDvw = com.wibu.cps.Runtime.ByteSequence;

namespace com.wibu.cps.Runtime
{
    /// <summary>
    /// Mutable holder for a single callback. It starts out null.
    /// </summary>
    public class CallbackHolder
    {
        #region Fields
        
        private _8E7oSnxwYs1GqnDvw callback;

        #endregion

        #region Constructors and Destructors
        
        public CallbackHolder()
        {
            // Starts with no callback, so callers must check for null before invoking it.
            SetCallback(null);
        }
        #endregion

        #region Properties
        public _8E7oSnxwYs1GqnDvw GetCallback()
        {
            return callback;
        }

        public void SetCallback(_8E7oSnxwYs1GqnDvw value)
        {
            callback = value;
        }
        #endregion
    }
}
