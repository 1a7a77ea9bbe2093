namespace com.wibu.cps.Runtime
{
    /// <summary>
    /// Inline struct of 64 option bytes, stored inside its table rather than behind an offset.
    /// </summary>
    public struct DetailsValue : IRecordHost
    {
        public const int Size = 64;

        private int position;

        private IBitReader reader;

        public void Initialize(int position, IBitReader reader)
        {
            this.position = position;
            this.reader = reader;
        }

        public DetailsValue InitializeFrom(int position, IBitReader reader)
        {
            Initialize(position, reader);
            return this;
        }

        public IBitReader Stream()
        {
            return reader;
        }

        public Options ToMessage()
        {
            Options options = new Options();
            options.SetOptionBytes(reader.ReadBytes(position, Size));
            return options;
        }

        /// <summary>
        /// Null options give an empty result. They must hold 64 bytes, and the struct has to be
        /// written inside the table that holds it, right before its AddStruct.
        /// </summary>
        public static ResultBox<DetailsValue> Create(IBitWriter writer, Options options)
        {
            if (options == null)
            {
                return default(ResultBox<DetailsValue>);
            }
            writer.Prep(1, Size);
            for (int i = Size - 1; i >= 0; i--)
            {
                writer.PutByte(options.GetOptionBytes()[i]);
            }
            return new ResultBox<DetailsValue>(writer.Offset());
        }
    }
}
