namespace com.wibu.cps.Runtime
{
    public static class RuntimeConstants
    {
        /// <summary>
        /// Does nothing. The tables call it so that they only build against the runtime version
        /// that has it.
        /// </summary>
        public static void Touch()
        {
        }
    }
}
