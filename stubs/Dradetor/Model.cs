// Stands in for the planning core (host program with a database): its records, each kept in the
// table of Schema.sql named after it. Members that hand values to the API's enums are typed with them.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Serialization;

namespace Dradetor;

public enum EGrain : byte { None, Horizontal, Vertical }
public enum EVaporize : short { None, Pierce, PierceAndApproach, FullPath }
public enum ETech { LASER = 1, PUNCH = 2, CNLPR = 3, FOLD = 8, BEND = 16, PLASMA = 32, BOX = 64 }
public enum EItem : short { Part = 1001, Lyt = 1003 }

public record struct Size2F (float X, float Y);
public record struct Size3F (float X, float Y, float Z);

/// <summary>Base of the named, stateful records</summary>
public class Document : Row
{
	public string Name { get; set; } = "";
	public S StateID { get; set; }
	/// <summary>Id followed by name</summary>
	public override string ToString () => $"{ID}:{Name}";
}

public class Part : Document
{
	public E ErrorCode { get; set; }
	public string CADFile { get; set; } = "";
	public string Material { get; set; } = "";
	public string RM { get; set; } = "";
	public float Thickness { get; set; }
	public int BendCount { get; set; }
	public bool Feasible { get; set; }
	public float Weight { get; set; }
	public Size2F Size2D { get; set; }
	public Size3F Size3D { get; set; }
	[JsonIgnore]
	public List<Tooling> Toolings { get; private set; } = [];
	internal override void LoadChildren () => Toolings = DB.Fetch<Tooling> ("PartID={0}", ID).ToList ();
}

public class Tooling : Row
{
	public Id PartID { get; set; }
	public int MachineID { get; set; }
	public St Status { get; set; }
	public S StateID { get; set; }
	public E ErrorCode { get; set; }
	public bool UserEdited { get; set; }
}
public class CutTooling : Tooling
{
	public float EstimatedTime { get; set; }
	public float CutLength { get; set; }
	public int PierceCount { get; set; }
	public int HitCount { get; set; }
	public string LTTPage { get; set; } = "";
	public string Turret { get; set; } = "";
}
public class BendTooling : Tooling
{
	public int Ops { get; set; }
	public int Setups { get; set; }
	public Size2F? Size2D { get; set; }
	public Size3F? Size3D { get; set; }
}

public class Job : Document
{
	public string JobRef { get; set; } = "";
	public int JobNumber { get; set; }
	public string AuthorName { get; set; } = "";
	public List<JobItem> Items { get; private set; } = [];
	internal override void LoadChildren () => Items = DB.Fetch<JobItem> ("JobID={0}", ID).ToList ();
	/// <summary>Items left out of the list are deleted with their rows</summary>
	internal override void SaveChildren ()
	{
		Items.ForEach (x =>
		{
			x.JobID = ID;
			DB.Save (x);
		});
		DB.Exec ("DELETE FROM JobItems WHERE JobID={0} AND ID NOT IN ({1})", ID, Items.Select (x => x.ID).ToList ());
	}
	/// <summary>The layouts holding this job's items, with the state of their cut run</summary>
	public IEnumerable<(API.Id, API.ERunState)> GetLyts () =>
		DB.Fetch<Work> ("Process={0} AND BatchID=0 AND ItemType={1} AND ItemID IN (SELECT LytID FROM LytParts WHERE JobItemID IN (SELECT ID FROM JobItems WHERE JobID={2}))",
						API.EProcess.Cutting, EItem.Lyt, ID).Select (w => ((API.Id)w.ItemID, w.StateID));
}

public class JobItem : Row
{
	public Id JobID { get; set; }
	public Id PartID { get; set; }
	public string PartName { get; set; } = "";
	public short PartRevision { get; set; }
	public int Qty { get; set; }
	public string Customer { get; set; } = "";
	public int DueDate { get; set; }
	public string PONumber { get; set; } = "";
	public API.EPriority Priority { get; set; } = API.EPriority.Normal;
	public int OrderID { get; set; }
}

public class Layout : Document
{
	public int MachineID { get; set; }
	public Id SheetID { get; set; }
	public string Material { get; set; } = "";
	public string RM { get; set; } = "";
	public float Thickness { get; set; }
	public float Width { get; set; }
	public float Height { get; set; }
	public API.EGrain Grain { get; set; }
	public int Copies { get; set; }
	public float CutLength { get; set; }
	public int Hits { get; set; }
	public string LTTPage { get; set; } = "";
	public float Packing { get; set; }
	public float PartsArea { get; set; }
	public int RunTime { get; set; }
	public int TotalParts { get; set; }
	public string PkgName { get; set; } = "";
	[JsonIgnore]
	public List<LytPart> Parts { get; private set; } = [];
	internal override void LoadChildren () => Parts = DB.Fetch<LytPart> ("LytID={0}", ID).ToList ();
	internal override void SaveChildren () => Parts.ForEach (x =>
	{
		x.LytID = ID;
		DB.Save (x);
	});
}

public class LytPart : Row
{
	public Id LytID { get; set; }
	public Id PartID { get; set; }
	public Id JobItemID { get; set; }
	public int Qty { get; set; }
}

/// <summary>A row of Works: a cut batch (a layout) or the work on one job item</summary>
public class Work : Row
{
	public API.EProcess Process { get; set; }
	public Id BatchID { get; set; }
	public EItem ItemType { get; set; }
	public Id ItemID { get; set; }
	public Id JobItem { get; set; }
	public int MachineID { get; set; }
	public API.ERunState StateID { get; set; }
	public E ErrorCode { get; set; }
	public int Total { get; set; }
	public int Todo { get; set; }
	public Id OperatorID { get; set; }
	public long TSStart { get; set; }
	public long TSLast { get; set; }

	/// <summary>False when the work already is in that state</summary>
	public bool SetState (S state, E err)
	{
		if ((short)StateID == (short)state) return false;
		StateID = (API.ERunState)(short)state;
		ErrorCode = err;
		TSLast = BConverters.Now;
		DB.Save (this);
		return true;
	}
}

public class User : Vault<User>
{
	public static string DefaultLoginName => "admin";
	public string Login { get; set; } = "";
	public string PasswordHash { get; set; } = "";
	public string Password { set => PasswordHash = Hash (value); }
	public API.ERole Roles { get; set; }
	public string FullName { get; set; } = "";
	public string Email { get; set; } = "";
	public string Factory { get; set; } = "";
	public bool Active { get; set; } = true;

	public static User? Get (string login) => All.FirstOrDefault (x => x.Login.EqualsIC (login));
	public bool CheckPassword (string password) => Hash (password) == PasswordHash;
	public bool IsInRole (API.ERole role) => (Roles & role) != 0;
	/// <summary>Admins may set it without the old password</summary>
	public bool SetPassword (string oldPassword, string newPassword)
	{
		if (!CheckPassword (oldPassword) && DB.User?.IsInRole (API.ERole.Admin | API.ERole.SiteAdmin) is not true)
			return false;
		Password = newPassword;
		DB.Save (this);
		return true;
	}
	static string Hash (string s) => Convert.ToHexStringLower (SHA256.HashData (Encoding.UTF8.GetBytes (s ?? "")));
}

public class Customer : Vault<Customer>
{
	public Guid UID { get; set; } = Guid.NewGuid ();
	public string Name { get; set; } = "";
	public string Email { get; set; } = "";
	public string Phone { get; set; } = "";
	public string Address { get; set; } = "";
	public string WebPage { get; set; } = "";
	public byte []? Picture { get; set; }

	public static Customer? Get (string name) => All.FirstOrDefault (x => x.Name.EqualsIC (name));
	/// <summary>Adds the customer of that name unless there is one</summary>
	public static bool Add (string name) => Get (name) is not null || Add (new Customer { Name = name });
	/// <summary>Named by a job item</summary>
	public bool IsInUse () => DB.Query<long> ("SELECT COUNT(*) FROM JobItems WHERE Customer={0} COLLATE NOCASE", Name) > 0;
}

public class Material : Vault<Material>
{
	public string Name { get; set; } = "";
	public IEnumerable<string>? AltNames { get; set; }
	public string BendMaterial { get; set; } = "";
	public string FName => Name;
	[JsonIgnore]
	public List<RawMaterial> RawMaterials { get; private set; } = [];

	internal override void LoadChildren ()
	{
		RawMaterials = DB.Fetch<RawMaterial> ("MaterialID={0}", ID).ToList ();
		RawMaterials.ForEach (x => x.Matl = this);
	}
	internal override void SaveChildren () => RawMaterials.ForEach (x =>
	{
		x.MaterialID = ID;
		DB.Save (x);
	});

	/// <summary>By name or alternative name, ignoring case</summary>
	public static Material? Find (string name) =>
		All.FirstOrDefault (x => x.Name.EqualsIC (name) || (x.AltNames?.Any (a => a.EqualsIC (name)) ?? false));
	public static void Delete (Material mat)
	{
		mat.RawMaterials.ToList ().ForEach (x => mat.Remove (x));
		Remove (mat);
	}
	public void AddRawMaterial (RawMaterial raw)
	{
		if (ID.Value == 0)
			Add (this);
		raw.Matl = this;
		RawMaterials.Add (raw);
		raw.MaterialID = ID;
		DB.Save (raw);
	}
	public bool Remove (RawMaterial raw)
	{
		var ok = RawMaterials.Remove (raw);
		if (ok)
			DB.Delete (raw);
		return ok;
	}
}

public class RawMaterial : Row
{
	public RawMaterial () { }
	public RawMaterial (Material mat, string name, float thickness)
	{
		Matl = mat;
		Name = name;
		Thickness = thickness;
	}
	public Id MaterialID { get; set; }
	public string Name { get; set; } = "";
	public string FName => Name;
	public IEnumerable<string>? AltNames { get; set; }
	public float Thickness { get; set; }
	public API.EFilm Film { get; set; }
	public API.ETreatment Treatment { get; set; }
	public API.ESurface Surface { get; set; }
	public RMSettings Settings { get; set; } = new ();
	[JsonIgnore]
	public Material Matl { get; internal set; } = null!;

	/// <summary>By name or alternative name over all materials, ignoring case</summary>
	public static RawMaterial? Find (string name) => Material.All.SelectMany (m => m.RawMaterials)
		.FirstOrDefault (x => x.Name.EqualsIC (name) || (x.AltNames?.Any (a => a.EqualsIC (name)) ?? false));

	/// <summary>The LTT pages of the cut machine for this material and thickness; page is the first</summary>
	public IEnumerable<PageRef> GetCompatiblePages (int machineID, ref PageRef page)
	{
		var pages = PageMap.GetFor (machineID)?.Find (Matl.Name)?.Find (Thickness, null)?.Pages ?? [];
		page = pages.FirstOrDefault ();
		return pages;
	}
}

public class RMSettings
{
	public CAMSettings CAM { get; set; } = new ();
}

public class CAMSettings
{
	public double BridgeGap { get; set; }
	public Margin2 SheetMargin { get; set; }
	public bool NoSheetSlice { get; set; }
	public EVaporize Vaporize { get; set; }
}

/// <summary>Left, bottom, right and top margins</summary>
public record struct Margin2 (float Left, float Bottom, float Right, float Top)
{
	public static explicit operator (float, float, float, float) (Margin2 m) => (m.Left, m.Bottom, m.Right, m.Top);
	public static explicit operator Margin2 ((float, float, float, float) m) => new (m.Item1, m.Item2, m.Item3, m.Item4);
}

public class Sheet : Vault<Sheet>
{
	public string Material { get; set; } = "";
	public string RM { get; set; } = "";
	public float Thickness { get; set; }
	public float Width { get; set; }
	public float Height { get; set; }
	public int Qty { get; set; }
	public EGrain Grain { get; set; }
	public string? Desc { get; set; }
	public string? Comments { get; set; }

	static bool sEditing;
	public static IEnumerable<Sheet> GetAll () => All;
	/// <summary>Raw materials of every material</summary>
	public static IEnumerable<RawMaterial> RawMaterials => Dradetor.Material.All.SelectMany (x => x.RawMaterials);
	/// <summary>False while another edit is open</summary>
	public static bool StartEditing () => !sEditing && (sEditing = true);
	public static void StopEditing (bool save)
	{
		sEditing = false;
		if (save)
			SaveAll ();
	}
	/// <summary>Id:Material:Thickness:Width:Height:Grain</summary>
	public override string ToString () => $"{ID}:{Material}:{Thickness}:{Width}:{Height}:{Grain}";
}

public class Machine : Vault<Machine>
{
	public string Name { get; set; } = "";
	public string Brand { get; set; } = "";
	public ETech Tech { get; set; }
	public API.EProcess Process { get; set; }
	new public int ID
	{
		get => base.ID.Value;
		set => base.ID = new (value);
	}
	/// <summary>Every installed machine takes work</summary>
	public static IEnumerable<Machine> Available => All;
	public static Machine? Get (int id) => All.FirstOrDefault (x => x.ID == id);
	public override string ToString () => Name;
}
public class NCMachine : Machine
{
	public string NCExtension { get; set; } = "";
}
public class CutMachine : NCMachine
{
	public bool IsMCAM { get; set; }
	public string CodeSender { get; set; } = "";
	public Dictionary<string, object> CSArgs { get; set; } = [];
}
public class BendMachine : NCMachine
{
}

/// <summary>A page of a cut machine's technology table</summary>
public record struct PageRef (string Desc);

/// <summary>The LTT pages of a cut machine: one page per material and thickness of the vault</summary>
public class PageMap (IEnumerable<(string Material, float Thickness, string RM, PageRef Page)> entries)
{
	public IEnumerable<PageRef> Pages => entries.Select (x => x.Page);
	public PageRef Page => entries.First ().Page;

	public static PageMap? GetFor (int macID) => Machine.Get (macID) is CutMachine
		? new (from m in Material.All
			   from rm in m.RawMaterials
			   group rm by (m.Name, rm.Thickness) into g
			   select (g.Key.Name, g.Key.Thickness, g.First ().Name, new PageRef ($"{g.Key.Name} {g.Key.Thickness:0.##}")))
		: null;
	public PageMap? Find (string material) => Make (entries.Where (x => x.Material.EqualsIC (material)));
	/// <summary>A null raw material name matches any</summary>
	public PageMap? Find (float thickness, string? rm) => Make (entries.Where (x => x.Thickness == thickness &&
		(rm is null || RawMaterial.Find (rm) is { } r && r.Thickness == thickness && r.Matl.Name.EqualsIC (x.Material))));
	static PageMap? Make (IEnumerable<(string, float, string, PageRef)> e) => e.Any () ? new (e.ToList ()) : null;
}
