namespace Dradetor.API;

/// <summary>Disposable tmp dir wrapper</summary>
public class TmpDir : IDisposable
{
	/// <summary>Creates a tmp dir for the user</summary>
	public TmpDir () => Q = Dradetor.TmpDir.New ();
	/// <summary>Factory function that creates a tmp dir for the user</summary>
	/// <returns></returns>
	public static TmpDir New () => new ();
	/// <summary>Full path to the tmp dir</summary>
	/// <exception cref="ObjectDisposedException"></exception>
	public string Path => Q is not null ? mPath ??= Q.FullPath :
					 throw new ObjectDisposedException (nameof (TmpDir));

	/// <summary>ToString</summary>
	/// <returns>The path, which may be null or empty</returns>
	public override string ToString ()
	{
		// Empty until Path has been read at least once.
		return mPath ?? "";
	}
	/// <summary>Dispose - removes the dir</summary>
	public void Dispose ()
	{
		// Dispose can be called more than once; only the first call removes the directory.
		if (Q is not null)
		{
			Q.Dispose ();
			Q = null;
		}
	}

	string? mPath;
	Dradetor.TmpDir? Q;
}
