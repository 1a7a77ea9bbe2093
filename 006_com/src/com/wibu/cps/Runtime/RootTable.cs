using System.Runtime.CompilerServices;

using com.wibu.cps.Runtime;

namespace com.wibu.cps.Runtime;

/// <summary>
/// Table without fields: its presence is all it says. Its object form is RuntimeBase, which has no
/// state either.
/// </summary>
public struct RootTable : IRecordHost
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

    public RuntimeBase ToMessage()
    {
        return new RuntimeBase();
    }

    public RuntimeBase ctF5yxk0ud1B() => ToMessage();

    public RuntimeBase gsI6kPX3yMST() => ToMessage();

    public static ResultBox<RootTable> Create(IBitWriter writer, RuntimeBase source)
    {
        if (source == null)
        {
            return default(ResultBox<RootTable>);
        }
        writer.StartTable(0);
        return new ResultBox<RootTable>(writer.EndTable());
    }
}
