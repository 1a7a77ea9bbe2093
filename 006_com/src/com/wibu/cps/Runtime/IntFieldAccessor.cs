/*
 * Typed access to one int field of a record in an IBitReader buffer. ReadInto locates the record
 * from a relative int32, and Value and WriteInt32Value read or overwrite the field in place.
 * WrapInt and WrapRecordOptional build a new one-field record through IBitWriter, and CreateRecord
 * copies the read value into a new IntRecord.
 */
namespace com.wibu.cps.Runtime
{
    public struct IntFieldAccessor : IRecordHost
    {
        private FieldBuffer fieldBuffer;

        public static ResultBox<IntFieldAccessor> WrapRecordOptional(IBitWriter builder, IntRecord others)
        {
            if ((others == null))
            {
                // A null IntRecord yields an empty box, and builder is untouched.
                return default(ResultBox<IntFieldAccessor>);
            }
            return WrapInt(builder, others.xr());
        }

        public void Initialize(int i, IBitReader bb)
        {
            this.fieldBuffer = new FieldBuffer(i, bb);
        }

        public static ResultBox<IntFieldAccessor> Wrap(IBitWriter builder)
        {
            return new ResultBox<IntFieldAccessor>(builder.NS92NVtk1mZ9_m());
        }

        public static void Begin(IBitWriter builder)
        {
            builder.NJm_K7WtfscxacmC(1);
        }

        public static IntFieldAccessor FromBuffer(IBitReader _bb)
        {
            return ReadInto(_bb, new IntFieldAccessor());
        }

        public bool WriteInt32Value(int trueFrom1)
        {
            // The write happens only when ug(4) is nonzero. Otherwise the method returns false and
            // the buffer stays unchanged.
            int o = this.fieldBuffer.ug(4);
            if ((o != 0))
            {
                this.fieldBuffer.BA0OgwOIXDC1().WriteInt32(o + this.fieldBuffer.Y5Q0C6cTj3PyDe_6(), trueFrom1);
                return true;
            }
            return false;
        }

        public IntRecord ToMessage() => CreateRecord();

        public IntRecord CreateRecord()
        {
            IntRecord obj = new IntRecord();
            this.FillRecord(obj);
            return obj;
        }

        public IBitReader Stream()
        {
            return this.fieldBuffer.BA0OgwOIXDC1();
        }

        public IntFieldAccessor Configure(int i, IBitReader _bb)
        {
            this.Initialize(i, _bb);
            return this;
        }

        public static ResultBox<IntFieldAccessor> WrapInt(IBitWriter builder, int customId)
        {
            // NJm_K7WtfscxacmC(1) must come first, then ReserveInt writes slot 0, and
            // NS92NVtk1mZ9_m in Wrap must come last.
            builder.NJm_K7WtfscxacmC(1);
            ReserveInt(builder, customId);
            return Wrap(builder);
        }

        public static IntFieldAccessor ReadInto(IBitReader _bb, IntFieldAccessor obj)
        {
            // For example, Position 0 holding 24 places the record at 24.
            return obj.Configure(_bb.ReadInt32(_bb.Position()) + _bb.Position(), _bb);
        }

        public static void ReserveInt(IBitWriter builder, int customId)
        {
            builder.VBmUX_qwSP_3(0, customId, 0);
        }

        public void FillRecord(IntRecord obj)
        {
            obj.NFB0A5_dJRVXwp16k2qrAk1(this.Value());
        }

        public int Value()
        {
            int o = this.fieldBuffer.ug(4);
            // A missing field reads as 0, which callers cannot tell apart from a stored 0.
            return (o != 0) ? this.fieldBuffer.BA0OgwOIXDC1().ReadInt32(o + this.fieldBuffer.Y5Q0C6cTj3PyDe_6()) : 0;
        }

        public static void Bootstrap()
        {
            RuntimeConstants.Touch();
        }
    }
}
