namespace Dradetor.API;

using PRI = NewJob.CSVResult;

/// <summary>The last part of the Job import process</summary>
public struct JobImportResult
{
	/// <summary>
	/// Caches the loaded job so repeated Job reads load it only once.
	/// </summary>
	Job? mJob;
	PRI Q;
	internal JobImportResult (PRI res)
	{
		Q = res;
		mJob = null;
	}

	/// <summary>Job import was OK</summary>
	public readonly bool OK => Q.OK;
	/// <summary>The ID of the <see cref="Job"/></summary>
	public readonly Id ID => Q.ID;

	/// <summary>Returns the imported job or null</summary>
	public Job? Job => ID > 0 ? mJob ??= new (DB.Load<Dradetor.Job>(Q.ID))!
							  : null;
}
