/*
 * A struct that reads a record from a bit-reader buffer, plus static helpers that write records
 * through an IBitWriter. Load and Wrap bind a FieldBuffer to an offset taken from the reader.
 * GetOpcode uses buffer.ug(4) and GetTable uses buffer.ug(6), and a zero from either means no
 * opcode (None) or no table (null). WriteBody and Serialize turn a bound record into a node, with
 * the opcode choosing the table type. Create and Build write in the other direction: they call
 * NJm_K7WtfscxacmC with 2, write the length and then the opcode, and return the writer's result.
 */
using System;

namespace com.wibu.cps.Runtime
{
    public struct RecordEntry : IRecordHost
    {
        /// <summary>
        /// Set only by Initialize; a default RecordEntry holds a default FieldBuffer until Load or
        /// Initialize2 binds it.
        /// </summary>
        private FieldBuffer buffer;

        /// <summary>
        /// Each typed getter reads .Value, so it throws InvalidOperationException when GetTable
        /// finds no table. When a table may be absent, check GetTable&lt;T&gt;().HasValue first.
        /// </summary>
        public ExtraDataTable GetExtraDataTable()
        {
            return GetTable<ExtraDataTable>().Value;
        }

        public HandleTable GetHandleTable()
        {
            return GetTable<HandleTable>().Value;
        }

        public static void WriteOpcode(IBitWriter writer, Instruction opcode)
        {
            // Build calls this after WriteLength, so the opcode is written after the length.
            writer.R8duypUjrl21i(0, (byte) opcode, 0);
        }

        public WordBlock GetOp8Table()
        {
            return GetTable<WordBlock>().Value;
        }

        /// <summary>
        /// Reads and writes no stream; it only calls RuntimeConstants.Touch.
        /// </summary>
        public static void ResetStream()
        {
            RuntimeConstants.Touch();
        }

        public ArrayFieldAccessor GetOp10Table()
        {
            return GetTable<ArrayFieldAccessor>().Value;
        }

        public UintTable GetUintTable()
        {
            return GetTable<UintTable>().Value;
        }

        /// <summary>
        /// Because RecordEntry is a struct, this changes only the copy it is called on.
        /// </summary>
        public void Initialize(int offset, IBitReader reader)
        {
            buffer = new FieldBuffer(offset, reader);
        }

        /// <summary>
        /// A null node gives a default ResultBox and writes nothing. If node.qy() is null, the
        /// record is built with Instruction.None and length 0. Otherwise it uses the node's opcode
        /// and the length that tKVPx4UZBxJK9an63j.kt computes.
        /// </summary>
        public static ResultBox<RecordEntry> Create(IBitWriter writer, ivuPanzs20vrt17hi8ySI node)
        {
            return node != null
                ? Build(writer,
                    node.qy() != null
                        ? node.qy().m8bYOHQfgIEdjL()
                        : Instruction.None, node.qy() != null
                        ? tKVPx4UZBxJK9an63j.kt(writer, node.qy())
                        : 0)
                : default(ResultBox<RecordEntry>);
        }

        public static RecordEntry Wrap(IBitReader reader)
        {
            // Starts from a default RecordEntry, which Load binds to the reader.
            return Load(reader, default(RecordEntry));
        }

        public FlagBlock GetOp7Table()
        {
            return GetTable<FlagBlock>().Value;
        }

        /// <summary>
        /// The table is read by buffer.uc at the stored value plus buffer.Y5Q0C6cTj3PyDe_6(), the
        /// same base GetOpcode adds. Example: if ug(6) returns 12 and the base is 100, the table is
        /// read at 112. If ug(6) returns 0, the result is null.
        /// </summary>
        public Nullable<TTable> GetTable<TTable>() where TTable : struct, IRecordHost
        {
            int offset = buffer.ug(6);
            return offset != 0
                ? new Nullable<TTable>(buffer.uc<TTable>(offset +
                                                         buffer.Y5Q0C6cTj3PyDe_6()))
                : null;
        }

        public RootTable GetOp9Table()
        {
            return GetTable<RootTable>().Value;
        }

        public static ResultBox<RecordEntry> CreateResult(IBitWriter writer)
        {
            return new ResultBox<RecordEntry>(writer.NS92NVtk1mZ9_m());
        }

        /// <summary>
        /// Puts a fresh tKVPx4UZBxJK9an63j on the node, copies the opcode, then reads the table
        /// type that matches it. A missing table stores null. None, or any opcode not listed below,
        /// leaves the value unset because the switch has no default.
        /// </summary>
        public void WriteBody(ivuPanzs20vrt17hi8ySI node)
        {
            node.LZHieGRGy6xzVoqv_(new tKVPx4UZBxJK9an63j());
            node.qy().Y8xmrX7c8PslY1(GetOpcode());
            // Each case calls GetTable twice, so the lookup runs again rather than being reused.
            switch (GetOpcode())
            {
                case Instruction.Op4:
                    node.qy().dpT1sJSwWfE_hkp(GetTable<ExtraDataTable>().HasValue
                        ? GetTable<ExtraDataTable>().Value.CreateWriter()
                        : null);
                    break;
                case Instruction.Op5:
                    node.qy().dpT1sJSwWfE_hkp(GetTable<FieldRecord>().HasValue
                        ? GetTable<FieldRecord>().Value.ToBuffer()
                        : null);
                    break;
                case Instruction.Op8:
                    node.qy().dpT1sJSwWfE_hkp(GetTable<WordBlock>().HasValue
                        ? GetTable<WordBlock>().Value.KaqMjhXHG0Rh()
                        : null);
                    break;
                case Instruction.Op10:
                    node.qy().dpT1sJSwWfE_hkp(GetTable<ArrayFieldAccessor>().HasValue
                        ? GetTable<ArrayFieldAccessor>().Value.ow()
                        : null);
                    break;
                case Instruction.Op12:
                    node.qy().dpT1sJSwWfE_hkp(GetTable<UintTable>().HasValue
                        ? GetTable<UintTable>().Value.CreateWriter()
                        : null);
                    break;
                case Instruction.Op13:
                    node.qy().dpT1sJSwWfE_hkp(GetTable<WireBlock>().HasValue
                        ? GetTable<WireBlock>().Value.LmUh6uam8ED3()
                        : null);
                    break;
                case Instruction.Op1:
                    node.qy().dpT1sJSwWfE_hkp(GetTable<BoolBlock>().HasValue
                        ? GetTable<BoolBlock>().Value.mAfgVzAwzUkT()
                        : null);
                    break;
                case Instruction.Op2:
                    node.qy().dpT1sJSwWfE_hkp(GetTable<CounterTable>().HasValue
                        ? GetTable<CounterTable>().Value.TV5ujbrGYDYx()
                        : null);
                    break;
                case Instruction.Op3:
                    node.qy().dpT1sJSwWfE_hkp(GetTable<ChallengeFieldAccessor>().HasValue
                        ? GetTable<ChallengeFieldAccessor>().Value.qd()
                        : null);
                    break;
                case Instruction.Op6:
                    node.qy().dpT1sJSwWfE_hkp(GetTable<BoolFieldAccessor>().HasValue
                        ? GetTable<BoolFieldAccessor>().Value.I0e6VOUrtZN1()
                        : null);
                    break;
                case Instruction.Op7:
                    node.qy().dpT1sJSwWfE_hkp(GetTable<FlagBlock>().HasValue
                        ? GetTable<FlagBlock>().Value.uiHgu4GOdGRx()
                        : null);
                    break;
                case Instruction.Op9:
                    node.qy().dpT1sJSwWfE_hkp(GetTable<RootTable>().HasValue
                        ? GetTable<RootTable>().Value.ctF5yxk0ud1B()
                        : null);
                    break;
                case Instruction.Op11:
                    node.qy().dpT1sJSwWfE_hkp(GetTable<IntFieldAccessor>().HasValue
                        ? GetTable<IntFieldAccessor>().Value.ToMessage()
                        : null);
                    break;
                case Instruction.Op14:
                    node.qy().dpT1sJSwWfE_hkp(GetTable<HandleTable>().HasValue
                        ? GetTable<HandleTable>().Value.CreateWriter()
                        : null);
                    break;
                // Op9 and Op15 both read a RootTable but call different methods on it.
                case Instruction.Op15:
                    node.qy().dpT1sJSwWfE_hkp(GetTable<RootTable>().HasValue
                        ? GetTable<RootTable>().Value.gsI6kPX3yMST()
                        : null);
                    break;
                case Instruction.Op16:
                    node.qy().dpT1sJSwWfE_hkp(GetTable<BoolField>().HasValue
                        ? GetTable<BoolField>().Value.gz5haZE9qifk()
                        : null);
                    break;
            }
        }

        /// <summary>
        /// The order is fixed: first the call with 2, then the length, then the opcode, and only
        /// then is the result taken from the writer. For example, Create with a node whose qy() is
        /// null ends up here as Build(writer, None, 0).
        /// </summary>
        public static ResultBox<RecordEntry> Build(IBitWriter writer, Instruction opcode, int length)
        {
            writer.NJm_K7WtfscxacmC(2);
            WriteLength(writer, length);
            WriteOpcode(writer, opcode);
            return CreateResult(writer);
        }

        /// <summary>
        /// Returns the bound copy so Load can hand it back, since the record it receives is passed
        /// by value.
        /// </summary>
        public RecordEntry Initialize2(int offset, IBitReader reader)
        {
            Initialize(offset, reader);
            return this;
        }

        public static void WriteLength(IBitWriter writer, int length)
        {
            writer.to(1, length, 0);
        }

        /// <summary>
        /// Does the same first step as Build, without writing a length or an opcode.
        /// </summary>
        public static void StartRecord(IBitWriter writer)
        {
            writer.NJm_K7WtfscxacmC(2);
        }

        public BoolBlock GetOp1Table()
        {
            return GetTable<BoolBlock>().Value;
        }

        public WireBlock GetOp13Table()
        {
            return GetTable<WireBlock>().Value;
        }

        public IntFieldAccessor GetIntegerWriter()
        {
            return GetTable<IntFieldAccessor>().Value;
        }

        public BoolFieldAccessor GetOp6Table()
        {
            return GetTable<BoolFieldAccessor>().Value;
        }

        public ChallengeFieldAccessor GetOp3Table()
        {
            return GetTable<ChallengeFieldAccessor>().Value;
        }

        /// <summary>
        /// The bind offset is reader.ph() plus cwOVYLxWiZbf applied to that same value. The record
        /// argument is a copy, so callers must use the returned value.
        /// </summary>
        public static RecordEntry Load(IBitReader reader, RecordEntry record)
        {
            return record.Initialize2(reader.cwOVYLxWiZbf(reader.ph()) + reader.ph(), reader);
        }

        public FieldRecord GetFieldRecord()
        {
            return GetTable<FieldRecord>().Value;
        }

        public BoolField GetOp16Table()
        {
            return GetTable<BoolField>().Value;
        }

        public CounterTable GetOp2Table()
        {
            return GetTable<CounterTable>().Value;
        }

        /// <summary>
        /// Creates a new node on each call and fills it through WriteBody; the entry itself is left
        /// unchanged.
        /// </summary>
        public ivuPanzs20vrt17hi8ySI Serialize()
        {
            var node = new ivuPanzs20vrt17hi8ySI();
            WriteBody(node);
            return node;
        }

        public IBitReader Stream()
        {
            return buffer.BA0OgwOIXDC1();
        }

        public RootTable GetOp15Table()
        {
            return GetTable<RootTable>().Value;
        }

        /// <summary>
        /// Casts the value read at ug(4) plus the buffer base straight to Instruction with no range
        /// check. A value outside the enum passes through, and WriteBody then skips it.
        /// </summary>
        public Instruction GetOpcode()
        {
            int num = buffer.ug(4);
            return (num != 0) ? (Instruction) buffer.BA0OgwOIXDC1().UftBUXLyL(num + buffer.Y5Q0C6cTj3PyDe_6()) : Instruction.None;
        }
    }
}
