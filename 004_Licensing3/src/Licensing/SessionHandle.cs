namespace Licensing
{
    /// <summary>
    /// Wraps the raw integer the key driver returns for an opened session. A failed open is
    /// wrapped too; the driver's last error tells whether the handle is usable.
    /// </summary>
    internal struct SessionHandle
    {
        public int Handle;

        public SessionHandle(int handle)
        {
            this.Handle = handle;
        }
    }

    /// <summary>
    /// Wraps the raw integer the key driver returns for an accessed key resource. A failed access
    /// is wrapped too; the driver's last error tells whether the handle is usable.
    /// </summary>
    internal struct ResourceHandle
    {
        public int Handle;

        public ResourceHandle(int handle)
        {
            this.Handle = handle;
        }
    }
}
