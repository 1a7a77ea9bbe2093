// Stand-in for the CAM engine (Flux): the bend cell: robot, grippers, simulation stages and steps, cell configuration.
// Plain objects that keep what they are given; heavy engine work is done the plainest way.
namespace Flux;

public class BCellTech
{
}

public class BGripper
{
}

public class BCupGrip : BGripper
{
}

public class BRobotPose
{
}

public class BSimStage
{
}

public class BCDeposit : BSimStage
{
}

public class BCRegrip : BSimStage
{
}

public class BCPickup : BSimStage
{
}

public interface IBSimStage
{
}

public interface IBSimStep
{
}

public enum EBPhase
{
}

public class CellCfgReader
{
}

public class Mechanism
{
}

public class BCComponent
{
}

public class BendCellSettings
{
}

public class PoseSheet
{
}

public class BCupGripDatum
{
}

public class BRegripStnArm
{
}

public class BGripperPicture
{
}

public enum EBStatus
{
}

public enum EBStatus2
{
}

public enum EBCStatus
{
}
