/*
 * Mutable holder for one ByteSequence callback, with explicit get and set methods. A new instance
 * starts with null until SetCallback is called.
 */
namespace com.wibu.cps.Runtime
{
    public class CallbackHolder
    {
        #region Fields
        
        private ByteSequence callback;

        #endregion

        #region Constructors and Destructors
        
        public CallbackHolder()
        {
            SetCallback(null);
        }
        #endregion

        #region Properties
        public ByteSequence GetCallback()
        {
            return callback;
        }

        public void SetCallback(ByteSequence value)
        {
            callback = value;
        }
        #endregion
    }
}
