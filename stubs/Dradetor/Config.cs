// Stands in for the planning core (host program with a database): the config folders an application
// syncs. There is no server here, so a sync only looks for changes in the local folder.

namespace Dradetor;

public abstract class Config (string baseDir, string dataDir)
{
	protected readonly string mBaseDir = baseDir;
	protected readonly string mDataDir = dataDir;
	Dictionary<string, int>? mSeen;

	public abstract string Name { get; }

	/// <summary>The files to sync, with their path below the folder and time stamp</summary>
	protected abstract IEnumerable<(string fullpath, string subpath, int ts)> GetFiles (params string [] targets);

	protected IEnumerable<string> GetFiles (string dir, string pattern) =>
		Directory.EnumerateFiles (dir, pattern, SearchOption.AllDirectories);

	protected int GetTimestamp (string file) => (int)new DateTimeOffset (File.GetLastWriteTimeUtc (file)).ToUnixTimeSeconds ();

	/// <summary>True when the files changed since the last sync (always on the first)</summary>
	public bool Sync (bool onlylocal)
	{
		var now = GetFiles ().ToDictionary (x => x.subpath, x => x.ts);
		var changed = mSeen is null || now.Count != mSeen.Count || now.Any (x => mSeen.GetValueOrDefault (x.Key) != x.Value);
		mSeen = now;
		return changed;
	}
}
