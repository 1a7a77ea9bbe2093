using System.Runtime.CompilerServices;

using com.wibu.cps.Runtime;

namespace com.wibu.cps.Runtime;

/// <summary>
/// Single-field table holding a counter as a 32-bit unsigned value in slot 4 (writer index 0); its
/// object form is CounterState2.
/// </summary>
public struct CounterTable : IRecordHost
{
    private FieldBuffer buffer;

    [SpecialName]
    public IBitReader Stream()
    {
        return buffer.GetReader();
    }

    public void Initialize(int position, IBitReader reader)
    {
        buffer = new FieldBuffer(position, reader);
    }

    [SpecialName]
    public uint Counter()
    {
        int num = buffer.GetFieldOffset(4);
        if (num == 0)
        {
            // A missing field reads as 0.
            return 0u;
        }
        return buffer.GetReader().ReadUInt32(num + buffer.GetPosition());
    }

    public CounterState2 ToMessage()
    {
        CounterState2 result = new CounterState2();
        result.SetCounter(Counter());
        return result;
    }

    public CounterState2 TV5ujbrGYDYx() => ToMessage();

    public static ResultBox<CounterTable> Create(IBitWriter writer, CounterState2 source)
    {
        if (source == null)
        {
            return default(ResultBox<CounterTable>);
        }
        writer.StartTable(1);
        // A counter of 0 is the default and is left out of the table.
        writer.AddUInt32(0, source.GetCounter(), 0u);
        return new ResultBox<CounterTable>(writer.EndTable());
    }
}
