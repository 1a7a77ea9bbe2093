namespace com.wibu.cps.Runtime
{
    /// <summary>
    /// Inline struct of 16 key bytes, stored inside its table rather than behind an offset.
    /// </summary>
    public struct FieldTag : IRecordHost
    {
        public const int Size = 16;

        private int position;

        private IBitReader reader;

        public void Initialize(int position, IBitReader reader)
        {
            this.position = position;
            this.reader = reader;
        }

        public FieldTag InitializeFrom(int position, IBitReader reader)
        {
            Initialize(position, reader);
            return this;
        }

        public IBitReader Stream()
        {
            return reader;
        }

        public KeyBuffer ToMessage()
        {
            KeyBuffer key = new KeyBuffer();
            key.SetKeyBytes(reader.ReadBytes(position, Size));
            return key;
        }

        /// <summary>
        /// A null key gives an empty result. The key must hold 16 bytes, and the struct has to be
        /// written inside the table that holds it, right before its AddStruct.
        /// </summary>
        public static ResultBox<FieldTag> Create(IBitWriter writer, KeyBuffer key)
        {
            if (key == null)
            {
                return default(ResultBox<FieldTag>);
            }
            writer.Prep(1, Size);
            for (int i = Size - 1; i >= 0; i--)
            {
                writer.PutByte(key.GetKeyBytes()[i]);
            }
            return new ResultBox<FieldTag>(writer.Offset());
        }
    }
}
