namespace Dradetor.API;

/// <summary>Wrapper over the material Sheet</summary>
public class Sheet
{
	internal readonly Dradetor.Sheet Q;

	/// <summary>Creates an instance.</summary>
	public Sheet (RawMaterial rm, float width, float height, int qty)
		: this (new Dradetor.Sheet ()
		{
			Material = rm.Material, Thickness = rm.Thickness,
			RM = rm.Name,
			Width = width, Height = height,
			Qty = qty
		})
	{ }

	/// <summary>All sheets of all materials in the Vault</summary>
	public static IEnumerable<Sheet> All => Dradetor.Sheet.GetAll ().Select (Wrap).NonNull ();

	/// <summary>Adds a sheet to the Vault</summary>
	public static void Add (Sheet sheet) => Dradetor.Sheet.All.Add (sheet.Q);

	/// <summary>Adds a single sheet to the db (leaving edit mode)</summary>
	public static bool AddOne (Sheet sheet)
	{
		// Returns false without adding anything if editing cannot start; StopEditing saves and may
		// throw APIException.
		if (!StartEditing ())
			return false;
		Dradetor.Sheet.All.Add (sheet.Q);
		StopEditing ();
		return true;
	}
	/// <summary>Remove the sheet from the db</summary>
	public static bool Remove (Sheet sh) => Dradetor.Sheet.All.Remove (sh.Q);
	/// <summary>Starts the DB editing</summary>
	public static bool StartEditing () => Dradetor.Sheet.StartEditing ();
	/// <summary>Ends the DB editing and saves changes</summary>
	/// <exception cref="APIException"></exception>
	public static void StopEditing ()
	{
		try
		{
			Dradetor.Sheet.StopEditing (true);
		}
		catch (Exception e)
		{
			// Only the message is kept; the original exception is not attached as inner.
			throw new APIException (e.Message);
		}
	}
	/// <summary>Debug String conversion</summary>
	/// <returns>Id:Material:Thickness:Width:Height:Grain</returns>
	public override string ToString () => Q.ToString ();

	/// <summary>Sheet ID</summary>
	public Id ID => Q.ID;
	/// <summary>Material name</summary>
	public string Material => Q.Material;
	/// <summary>RM Name</summary>
	public string RM => Q.RM;
	/// <summary>Thickness</summary>
	public float Thickness => Q.Thickness;
	/// <summary>Grain info</summary>
	public EGrain Grain { get => (EGrain)Q.Grain; set => Q.Grain = (Dradetor.EGrain)(byte)value; }
	/// <summary>Width</summary>
	public float Width => Q.Width;
	/// <summary>Height</summary>
	public float Height => Q.Height;
	/// <summary>Quantity used for parts</summary>
	public int Qty { get => Q.Qty; set => Q.Qty = value; }
	/// <summary>Caption in the form</summary>
	public string? Desc { get => Q.Desc; set => Q.Desc = value; }
	/// <summary>Comments</summary>
	public string? Comments { get => Q.Comments; set => Q.Comments = value; }

	internal Sheet (Dradetor.Sheet sheet) => Q = sheet;

	internal static Sheet? Wrap (Dradetor.Sheet? sheet) => sheet is null ?
													null : new (sheet);
}
