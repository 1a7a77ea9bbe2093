// Stand-in for the CAM engine (Flux): laser cutting CAM: cut steps, the laser database, cut configurations and step collections.
// Plain objects that keep what they are given; heavy engine work is done the plainest way.
namespace Flux;

public class CutStep
{
}

public class LaserStep : CutStep
{
}

public class LaserPathCut : LaserStep
{
}

public class StitchCut : LaserPathCut
{
}

public class ScrapCut : LaserPathCut
{
}

public class SliceCut : LaserPathCut
{
}

public class TraceCut : LaserPathCut
{
}

public class PlineCut : TraceCut
{
	public struct CCChange
	{
	}
}

public class MacroCut : TraceCut
{
}

public class PointCut : LaserStep
{
}

public class LaserText : LaserStep
{
}

public class CutMachine : Machine
{
}

public class LaserDBBook
{
}

public class LaserDBPage
{
}

public class LaserCondition
{
	public enum EKind
	{
	}
}

public class CutConfig
{
}

public class IStepCollection
{
}

public class FlatTech : IStepCollection
{
}

public class CLGroup : IStepCollection
{
}

public class Layout : IStepCollection
{
}

public class FlatArranger : IStepCollection
{
}

public class CutCAMSettings
{
}

public class LaserCAMSettings
{
}

public class TextMarkRule
{
}

public class FinishRule
{
}

public class LayInsert
{
}

public class SheetSliceAdapter
{
	public class SliceLine
	{
	}
}
public struct CornerData
{
}

public class CornerTreatmentOverride
{
}

public enum EBeltSortDir
{
}

public enum EMicrojointType
{
}

public enum EVaporization
{
}
