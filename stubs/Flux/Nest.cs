// Stand-in for the CAM engine (Flux): nesting jobs and the layout settings family.
// Plain objects that keep what they are given; heavy engine work is done the plainest way.
namespace Flux;

public class NestJob
{
	public class AutoRewinder
	{
	}
}

public class NestPart
{
	public enum EStatus
	{
	}
}

public class NestSheet
{
}

public class SheetSettings
{
}

public class WorkSupportSettings
{
}

public class SheetHandlingSettings
{
}

public class NestSettings
{
}

public class SkeletonSettings
{
}

public class LayoutViewSettings
{
}

public class LayoutSettings
{
}

public class LayoutOutputSettings
{
}

public class LaserSeqSettings
{
}

public class LaserDBPageSettings
{
}

public class LaserConditionSettings
{
}

public class IOSettings
{
}
