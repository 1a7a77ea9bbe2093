/*
 * Mutable holder for a single uint handle id, with explicit get and set methods. A new instance
 * starts at zero.
 */
namespace com.wibu.cps.Runtime
{
    public class HandleIdHolder
    {
        #region Fields
        
        private uint handleId;

        #endregion

        #region Constructors and Destructors
        
        public HandleIdHolder()
        {
            SetHandleId(default(uint));
        }
        #endregion

        #region Properties
        public uint GetHandleId()
        {
            return handleId;
        }

        public void SetHandleId(uint value)
        {
            handleId = value;
        }
        #endregion
    }
}    
