/*
 * Typed access to one bool field of a record in an IBitReader buffer, stored as a single byte.
 * FromBuffer and ReadInto locate the record from a relative int32. Value and WriteBool then read
 * or overwrite the byte in place. WrapBool and WrapOptional build a new one-field record through
 * IBitWriter, and CreateRecord copies the read value into a new BoolRecord.
 */
namespace com.wibu.cps.Runtime
{
    public struct BoolFieldAccessor : IRecordHost
    {
        private FieldBuffer fieldBuffer;

        public bool WriteBool(bool value)
        {
            int o = this.fieldBuffer.ug(4);
            if ((o != 0))
            {
                // Writes 1 for true and 0 for false. When ug(4) is 0, nothing is written and false
                // is returned.
                this.fieldBuffer.BA0OgwOIXDC1().WriteUInt8(o + this.fieldBuffer.Y5Q0C6cTj3PyDe_6(), (byte)(value ? 1 : 0));
                return true;
            }
            return false;
        }

        public static ResultBox<BoolFieldAccessor> Wrap(IBitWriter builder)
        {
            return new ResultBox<BoolFieldAccessor>(builder.NS92NVtk1mZ9_m());
        }

        public IBitReader Stream()
        {
            return this.fieldBuffer.BA0OgwOIXDC1();
        }

        public static BoolFieldAccessor FromBuffer(IBitReader _bb)
        {
            return ReadInto(_bb, new BoolFieldAccessor());
        }

        public static BoolFieldAccessor ReadInto(IBitReader _bb, BoolFieldAccessor obj)
        {
            // Adds the int32 found at the current position to that position. For example, Position
            // 4 and a stored 16 give a record at 20.
            return obj.Configure(_bb.ReadInt32(_bb.Position()) + _bb.Position(), _bb);
        }

        public static void Begin(IBitWriter builder)
        {
            // Callers who use Begin directly must follow it with WriteBoolValue and then Wrap, the
            // same order that WrapBool uses.
            builder.NJm_K7WtfscxacmC(1);
        }

        public BoolRecord I0e6VOUrtZN1() => CreateRecord();

        public BoolRecord ToMessage() => CreateRecord();

        public BoolRecord CreateRecord()
        {
            BoolRecord obj = new BoolRecord();
            this.FillRecord(obj);
            return obj;
        }

        public static void WriteBoolValue(IBitWriter builder, bool value)
        {
            // Slot 0 is the only field this record has.
            builder.l0JPe_wiVLsFp(0, value, false);
        }

        public static ResultBox<BoolFieldAccessor> WrapOptional(IBitWriter builder, BoolRecord others)
        {
            if ((others == null))
            {
                // A null BoolRecord returns an empty box without touching builder.
                return default(ResultBox<BoolFieldAccessor>);
            }
            return WrapBool(builder, others.JFf0J6NEqI_mJlAF());
        }

        public static ResultBox<BoolFieldAccessor> WrapBool(IBitWriter builder, bool value)
        {
            builder.NJm_K7WtfscxacmC(1);
            WriteBoolValue(builder, value);
            return Wrap(builder);
        }

        public void FillRecord(BoolRecord obj)
        {
            obj.yj(this.Value());
        }

        public bool Value()
        {
            int o = this.fieldBuffer.ug(4);
            // Any nonzero byte reads as true, for example 0x02. A missing field reads as false.
            return (o != 0) ? this.fieldBuffer.BA0OgwOIXDC1().ReadByte(o + this.fieldBuffer.Y5Q0C6cTj3PyDe_6()) != 0 : false;
        }

        public static void Bootstrap()
        {
            RuntimeConstants.Touch();
        }

        public BoolFieldAccessor Configure(int i, IBitReader _bb)
        {
            this.Initialize(i, _bb);
            return this;
        }

        public void Initialize(int i, IBitReader bb)
        {
            this.fieldBuffer = new FieldBuffer(i, bb);
        }
    }
}
