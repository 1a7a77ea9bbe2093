namespace Dradetor.API;

/// <summary>Utilities</summary>
public static class Util
{
	/// <summary>
	/// These convert both ways between the public and internal Id types using implicit conversions.
	/// </summary>
	internal static Id AId (this Dradetor.Id id) => id;
	internal static IEnumerable<Id> AId (this IEnumerable<Dradetor.Id> ids) =>
														 ids.Select (AId);
	internal static Dradetor.Id PId (this Id id) => id;
	internal static IEnumerable<Dradetor.Id> PId (this IEnumerable<Id> ids) =>
															 ids.Select (PId);
	/// <summary>Get the Part Name and the Extension from the filePath</summary>
	/// <param name="filepath">full or local path; doesn't need to exist</param>
	/// <returns>PartName, Extension</returns>
	public static (string, string) GetPartnameAndExtn (string filepath) =>
										 DB.GetPartNameAndExtn (filepath);

	/// <summary>Get the LTT page name that matches</summary>
	/// <param name="macID">ID of the cut machine</param>
	/// <param name="rawmaterial">Raw material name</param>
	/// <returns>Page name empty if not found</returns>
	public static string GetLTTPageName (int macID, string rawmaterial)
	{
		// An unknown machine, unknown raw material, or missing page mapping all give an empty
		// string.
		var m = CutMachine.Get (macID);
		if (m is null)
			return "";

		var rm = RawMaterial.Find (rawmaterial);
		if (rm is null)
			return "";
		// Looks up the machine's page map by material, then narrows it by thickness and raw
		// material name.
		var pm = PageMap.GetFor (macID)?.Find (rm.Material);
		pm = pm?.Find (rm.Thickness, rm.Name);

		return pm?.Page.Desc ?? "";
	}

	/// <summary>Does this layout have all parts with LTT for the given machine</summary>
	/// <param name="lyt">Layout object (may be transient)</param>
	/// <param name="macid">Machine id</param>
	/// <returns></returns>
	public static bool IsToolingValid (this Layout lyt, int macid)
	{
		// Get the specific DB object as the WKC has a different
		// instance for updatedLayout
		var set = new DBSet (true);
		// Loads the stored layout and its distinct parts, so a transient layout's unsaved parts
		// are not checked.
		set.Lyts.Load ([lyt.ID]);
		set.Parts.Load (set.Lyts.SelectMany (x => x.Parts.Select (e => e.PartID).Distinct ()));
		bool ok = true;
		// Each part needs a tooling in OK state for this machine; the first part without one stops
		// the loop. With no parts, the result is true.
		foreach (var part in set.Parts)
		{
			ok = part.Toolings.FirstOrDefault (x => x.MachineID == macid &&
										x.StateID.IsOK ()) != null;
			if (!ok)
				break;
		}
		return ok;
	}

	/// <summary>IsNil where wrapped Id.Nil from DradetorApi</summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public static bool IsNil (this Id id) => id == Id.Nil;
}
