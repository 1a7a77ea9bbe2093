// Stand-in for the CAM engine (Flux): the bending model: machines, bend techs, ops, setups, tools and their indexes.
// Plain objects that keep what they are given; heavy engine work is done the plainest way.
namespace Flux;

public class BendTech
{
}

public class BendOp
{
}

public class BendSetup
{
}

public class BendMount
{
}

public class Machine
{
}

public class BendMachine : Machine
{
}

public class FoldTech
{
}

public class FoldMachine : Machine
{
}

public struct BendStaples
{
}

public interface IBendCalc
{
}

public class Workpiece
{
}

public class ToolSet
{
}

public class BendOpGlob
{
}

public class BendOpsGlob
{
}

public class GElement
{
}

public class MCIndex
{
}

public class BMCIndex : MCIndex
{
}

public class FMCIndex : MCIndex
{
}

public class CMCIndex : MCIndex
{
}

public class BTLIndex
{
}

public class BToolList
{
}

public class TouchpointInit
{
}

public enum EBValency
{
}

public enum EBGSystem
{
}

public class BTool
{
}

public class BDie : BTool
{
}

public class BPunch : BTool
{
}

public class KB40Memo
{
}

public class ProgOutput
{
}

public class DLDWriter
{
}

public class BendOpSettings
{
}

public class Material
{
	public struct BKFactor
	{
	}
}

public class TSOBatch
{
}
public enum EBGTransition
{
}

public class BendAidDef
{
	public enum EKind
	{
		None,
	}
}
