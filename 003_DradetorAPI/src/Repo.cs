namespace Dradetor.API;

/// <summary>Job repository</summary>
public class Repo
{
	/// <summary>Reads a file into a <see cref="Job.Src"/></summary>
	/// <param name="file">Path to the file, preferably full path</param>
	/// <param name="flags">See <see cref="EImportJob"/></param>
	/// <exception cref="APIException"></exception>
	public static JobImportResult
		ImportJob (string file, EImportJob flags = EImportJob.None)
	{
		// Failures are reported through Act.Try, which is documented to throw APIException.
		var res = Act.Try (() => NewJob.ImportJob (file, flags));
		return new JobImportResult (res);
	}

	/// <summary>Adds a gathered collection of parts to the DB</summary>
	/// <param name="parts"></param>
	/// <returns>True if successful</returns>
	public static bool AddParts (IEnumerable<Part> parts)
	{
		try
		{
			var ret = DB.AddParts (parts.Select (x => x.Q));
			// Success means at least one part was returned; any exception counts as failure.
			return !ret.IsBlank<Dradetor.Part>();
		}
		catch (Exception)
		{
			return false;
		}
	}
}
