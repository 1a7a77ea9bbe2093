// Stand-in for the CAM engine's licence lock library (Locking.API). There is no lock server and
// the lock file's format is not known here: every session refuses, so licence checks stay in force.
namespace Locking.API;

/// <summary>A licensed product: its number and name.</summary>
public class Product(int id, string name)
{
	public int Id => id;
	public string Name => name;
	public override string ToString() => $"{name} ({id})";
}

/// <summary>Raised when the lock refuses a request.</summary>
public class LockException(string message) : Exception(message)
{
}

/// <summary>Where licences are kept and checked.</summary>
public interface ILockSrc
{
	/// <summary>Stores the serial for the product; throws LockException when refused.</summary>
	bool Register(Product product, string serial, string user, string email);
	/// <summary>Asks the user for a serial in the lock's own dialog and stores it.</summary>
	bool RegisterWithUI(Product product);
}

/// <summary>A licence store in one file.</summary>
public class LockFile(string file)
{
	public string File => file;
}

public static class Lib
{
	/// <summary>Opens a lock session on the file. This stand-in's session refuses every licence.</summary>
	public static ILockSrc InitSession(LockFile file) => new RefusingSession(file);

	sealed class RefusingSession(LockFile file) : ILockSrc
	{
		public bool Register(Product product, string serial, string user, string email)
			=> throw new LockException($"No licence for {product} can be stored in {file.File}");
		public bool RegisterWithUI(Product product)
			=> throw new LockException($"No licence for {product} can be stored in {file.File}");
	}
}
