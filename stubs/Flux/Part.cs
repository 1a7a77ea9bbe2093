// Stand-in for the CAM engine (Flux): parts, their flat drawings and 3D models, and the 2D/3D entities and curves they hold.
// Plain objects that keep what they are given; heavy engine work is done the plainest way.
namespace Flux;

public class Part
{
	[Flags]
	public enum EFlags
	{
		None = 0,
	}
}

public class PartInfo
{
}

public class Drawing2
{
}

public class Entity2
{
}

public class E2Pline : Entity2
{
}

public class E2Bendline : Entity2
{
}

public class E2Dimension : Entity2
{
}

public class E2Solid : Entity2
{
}

public class E2Spline : Entity2
{
}

public class Pline
{
}

public class Model3
{
}

public class Entity3
{
}

public class E3Thick : Entity3
{
}

public class E3Plane : E3Thick
{
}

public class E3Flex : E3Thick
{
}

public class E3Mesh : Entity3
{
}

public class E3Curve : Entity3
{
}

public class FlexSpine
{
}

public class AirBendSpine : FlexSpine
{
}

public class Curve3
{
}

public class Arc3 : Curve3
{
}

public class Line3 : Curve3
{
}

public class Polyline3 : Curve3
{
}

public class Mesh3
{
}

public class DwgBuilder
{
}

public static class DXFWriter
{
}

public class AltUnfolder
{
	public class Overlap
	{
	}
}

public class PlineIntersecter
{
}

public class PlineUnlooper
{
}

public static class Geo
{
}

public class QRCode
{
	public enum ECC { L, M, Q, H }
}

public class Figure
{
}

public enum ETextAlign { BaseLeft, BaseCenter, BaseRight, MidLeft, MidCenter, MidRight, TopLeft, TopCenter, TopRight }
