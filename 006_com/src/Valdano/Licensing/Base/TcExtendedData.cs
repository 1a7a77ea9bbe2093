namespace Valdano.Licensing.Base
{
    /// <summary>
    /// Extended protected data of a licence item.
    /// </summary>
    public class TcExtendedData
    {
    }
}
