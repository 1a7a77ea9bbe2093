/*
 * Typed access to one uint field of a record held in an IBitReader buffer. FromBuffer and ReadFrom
 * find the record, and Value and TryWriteUInt32 read or overwrite the field in place. WrapUInt32
 * builds a new one-field record through an IBitWriter. CreateOptional does the same with the value
 * taken from an ElementWriter. CreateWriter goes the other way and copies Value() into a fresh
 * ElementWriter.
 */
namespace com.wibu.cps.Runtime
{
    public struct ArrayFieldAccessor : IRecordHost
    {
        private FieldBuffer fieldBuffer;

        public void WriteTo(ElementWriter writer)
        {
            writer.wBB9Dt95MCwg486R7ZUuxJ4(this.Value());
        }

        public IBitReader Stream()
        {
            return this.fieldBuffer.BA0OgwOIXDC1();
        }

        public static void Bootstrap()
        {
            RuntimeConstants.Touch();
        }

        public static ResultBox<ArrayFieldAccessor> WrapWriter(IBitWriter builder)
        {
            return new ResultBox<ArrayFieldAccessor>(builder.NS92NVtk1mZ9_m());
        }

        public static ResultBox<ArrayFieldAccessor> CreateOptional(IBitWriter builder, ElementWriter writer)
        {
            // A null writer returns default(ResultBox), and nothing is added to builder.
            if ((writer == null))
            {
                return default(ResultBox<ArrayFieldAccessor>);
            }
            return WrapUInt32(builder, writer.MrWVgpsLgtQhaJmFsBDMA8X());
        }

        /// <summary>
        /// ow, ToMessage and CreateWriter each build a new ElementWriter on every call.
        /// </summary>
        public ElementWriter ow() => CreateWriter();

        public ElementWriter ToMessage() => CreateWriter();

        public ElementWriter CreateWriter()
        {
            ElementWriter writer = new ElementWriter();
            this.WriteTo(writer);
            return writer;
        }

        public static ResultBox<ArrayFieldAccessor> WrapUInt32(IBitWriter builder, uint value)
        {
            // The builder calls must run in this order: NJm_K7WtfscxacmC(1), then the field write
            // in ResetWriter, then NS92NVtk1mZ9_m inside WrapWriter, whose result is boxed.
            builder.NJm_K7WtfscxacmC(1);
            ResetWriter(builder, value);
            return WrapWriter(builder);
        }

        public static ArrayFieldAccessor FromBuffer(IBitReader _bb)
        {
            return ReadFrom(_bb, new ArrayFieldAccessor());
        }

        public bool TryWriteUInt32(uint value)
        {
            // When ug(4) returns 0, nothing is written and false is returned, so this can only
            // overwrite a field that is already stored.
            int o = this.fieldBuffer.ug(4);
            if ((o != 0))
            {
                this.fieldBuffer.BA0OgwOIXDC1().WriteUInt32(o + this.fieldBuffer.Y5Q0C6cTj3PyDe_6(), value);
                return true;
            }
            return false;
        }

        public ArrayFieldAccessor Configure(int i, IBitReader _bb)
        {
            this.Initialize(i, _bb);
            return this;
        }

        public void Initialize(int i, IBitReader bb)
        {
            this.fieldBuffer = new FieldBuffer(i, bb);
        }

        public static ArrayFieldAccessor ReadFrom(IBitReader _bb, ArrayFieldAccessor obj)
        {
            // The int32 at the reader's position is relative to that position. For example, with
            // Position 8 and a stored 12, the record starts at 20.
            return obj.Configure(_bb.ReadInt32(_bb.Position()) + _bb.Position(), _bb);
        }

        public static void ResetWriter(IBitWriter builder, uint value)
        {
            builder.tb(0, value, 0u);
        }

        public static void BeginArray(IBitWriter builder)
        {
            builder.NJm_K7WtfscxacmC(1);
        }

        public uint Value()
        {
            int o = this.fieldBuffer.ug(4);
            // When ug(4) returns 0, the result is 0u, so a missing field and a stored 0 look the
            // same to callers.
            return (o != 0) ? this.fieldBuffer.BA0OgwOIXDC1().ReadUInt32(o + this.fieldBuffer.Y5Q0C6cTj3PyDe_6()) : 0u;
        }
    }
}
