/*
 * Access to one record-valued field, a WireBlock, inside a record in an IBitReader buffer.
 * RecordValue returns null when the field is absent. FillRecord turns the block into a byte
 * sequence for a CallbackHolder. Writing goes the opposite way: WrapRecordOptional first builds a
 * WireBlock from the holder's callback, then WrapOptional opens a one-field record, stores the
 * block's XuoY8Vim5NT in slot 0 and closes the record.
 */
namespace com.wibu.cps.Runtime
{
    public struct ChallengeFieldAccessor : IRecordHost
    {
        private FieldBuffer fieldBuffer;

        public static ChallengeFieldAccessor FromBuffer(IBitReader _bb)
        {
            return ReadInto(_bb, new ChallengeFieldAccessor());
        }

        public CallbackHolder qd() => CreateRecord();

        public CallbackHolder ToMessage() => CreateRecord();

        public CallbackHolder CreateRecord()
        {
            CallbackHolder obj = new CallbackHolder();
            this.FillRecord(obj);
            return obj;
        }

        public void FillRecord(CallbackHolder obj)
        {
            // RecordValue is evaluated twice here, and each call re-reads the buffer. An absent
            // field hands null to SetCallback.
            obj.SetCallback(this.RecordValue().HasValue ? this.RecordValue().Value.ToByteSequence() : null);
        }

        public static ResultBox<ChallengeFieldAccessor> WrapRecordOptional(IBitWriter builder, CallbackHolder others)
        {
            if ((others == null))
            {
                return default(ResultBox<ChallengeFieldAccessor>);
            }
            // The nested block is built through builder before WrapOptional calls
            // NJm_K7WtfscxacmC(1), so it is complete before the outer record starts. A null
            // callback passes a default box instead.
            ResultBox<WireBlock> block = (others.GetCallback() != null) ? WireBlock.ReadFromSource(builder, others.GetCallback()) : default(ResultBox<WireBlock>);
            return WrapOptional(builder, block);
        }

        public static ChallengeFieldAccessor ReadInto(IBitReader _bb, ChallengeFieldAccessor obj)
        {
            return obj.Configure(_bb.ReadInt32(_bb.Position()) + _bb.Position(), _bb);
        }

        public IBitReader Stream()
        {
            return this.fieldBuffer.BA0OgwOIXDC1();
        }

        public void Initialize(int i, IBitReader bb)
        {
            this.fieldBuffer = new FieldBuffer(i, bb);
        }

        public static void Begin(IBitWriter builder)
        {
            builder.NJm_K7WtfscxacmC(1);
        }

        public static void Bootstrap()
        {
            RuntimeConstants.Touch();
        }

        public WireBlock? RecordValue()
        {
            int o = this.fieldBuffer.ug(4);
            if ((o == 0))
            {
                // A zero from ug(4) means there is no block to return.
                return null;
            }
            WireBlock block = new WireBlock();
            // The handle comes from GXnu59Udly0FNHh9 at the field's position, and the block shares
            // this accessor's reader.
            return block.WithHandle(this.fieldBuffer.GXnu59Udly0FNHh9(o + this.fieldBuffer.Y5Q0C6cTj3PyDe_6()), this.fieldBuffer.BA0OgwOIXDC1());
        }

        public static ResultBox<ChallengeFieldAccessor> Wrap(IBitWriter builder)
        {
            return new ResultBox<ChallengeFieldAccessor>(builder.NS92NVtk1mZ9_m());
        }

        public static ResultBox<ChallengeFieldAccessor> WrapOptional(IBitWriter builder, ResultBox<WireBlock> block)
        {
            builder.NJm_K7WtfscxacmC(1);
            WriteRecord(builder, block);
            return Wrap(builder);
        }

        public static void WriteRecord(IBitWriter builder, ResultBox<WireBlock> block)
        {
            // When no callback was set, this writes the XuoY8Vim5NT of a default box.
            builder.to(0, block.XuoY8Vim5NT, 0);
        }

        public ChallengeFieldAccessor Configure(int i, IBitReader _bb)
        {
            this.Initialize(i, _bb);
            return this;
        }
    }
}
