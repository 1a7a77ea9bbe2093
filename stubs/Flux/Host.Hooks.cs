// Stand-in for the CAM engine (Flux): how the engine reaches the plug-in classes ("bricks")
// registered for a hook interface.
namespace Flux;

public static partial class Brick
{
	static readonly Dictionary<Type, object> sInstances = new();

	/// <summary>
	/// An object of each class registered for the hook, highest priority first; a singleton class
	/// gives the same object until the registry is started again.
	/// </summary>
	public static IEnumerable<T> All<T>() where T : class
	{
		foreach (var entry in Of(typeof(T)).ToList())
		{
			object obj;
			if (!entry.Singleton) obj = Activator.CreateInstance(entry.Type);
			else lock (sInstances)
				if (!sInstances.TryGetValue(entry.Type, out obj)) sInstances[entry.Type] = obj = Activator.CreateInstance(entry.Type);
			yield return (T)obj;
		}
	}
}
