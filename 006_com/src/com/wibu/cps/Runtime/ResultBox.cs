namespace com.wibu.cps.Runtime
{
    /// <summary>
    /// Offset of a finished table of type T inside an IBitWriter. The default box holds 0, which
    /// the writer treats as "field absent".
    /// </summary>
    public struct ResultBox<T> where T : struct
    {
        public int Offset;

        public ResultBox(int offset)
        {
            Offset = offset;
        }

        public int XuoY8Vim5NT => Offset;
    }
}
