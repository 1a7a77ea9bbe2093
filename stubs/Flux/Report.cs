// Stand-in for the CAM engine (Flux): the report framework's attributes and picture sources that
// the API's wrappers carry. The engine's report writer is not rebuilt; the attributes only keep
// their values so that a reader can collect them.
namespace Flux;

/// <summary>Tags of the report framework, given by their text ids.</summary>
public enum EGTag { }

public enum ESemantics { ReadWrite, Read }

/// <summary>Marks a wrapper member for the report framework under a text id.</summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method | AttributeTargets.Class, AllowMultiple = true)]
public class RepAttribute : Attribute
{
	public RepAttribute(int id) => Id = id;
	public RepAttribute(EGTag tag) => Id = (int)tag;
	public int Id { get; }
	public bool AutoInclude { get; set; }
	public int Width { get; set; }
	public ESemantics Semantics { get; set; }
}

/// <summary>Marks a method the serializer calls after loading a value.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class PostLoadAttribute : Attribute { }

/// <summary>A picture the report framework asks for; the image comes from the renderer.</summary>
public interface IPictureSource
{
	byte[] GetPicture(int width, int height);
}

/// <summary>Report items (shape, label, bitmap) that a report page is made of.</summary>
public class RIShape { }
public class RILabel { }
public class RIBitmap { }

/// <summary>A picture of a part's flat for the report; the renderer's image is a blank one here.</summary>
public class PartDwgPicture(Part part) : IPictureSource
{
	public Part Part => part;
	public bool RenderAuxiliary { get; set; } = true;
	public byte[] GetPicture(int width, int height) => new FigBitmap(width, height).ToPNG();
}

/// <summary>A picture of a bend cell for the report; the renderer's image is a blank one here.</summary>
public abstract class BCellPicture : IPictureSource
{
	public byte[] GetPicture(int width, int height) => new FigBitmap(width, height).ToPNG();
}

public class BPartDepositPicture(BCellTech cell) : BCellPicture { public BCellTech Cell => cell; }
public class BPartPickupPicture(BCellTech cell) : BCellPicture { public BCellTech Cell => cell; }
public class BPartSeparatorPicture(BCellTech cell) : BCellPicture { public BCellTech Cell => cell; }
public class BRegripStnPicture(BCellTech cell, int index) : BCellPicture { public BCellTech Cell => cell; public int Index => index; }
public class BGripperPicture(BCComponent gripper) : BCellPicture { public BCComponent Gripper => gripper; }
