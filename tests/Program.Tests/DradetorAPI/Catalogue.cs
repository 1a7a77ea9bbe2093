using System.Reflection;
using Dradetor.API;

namespace Program.Tests.DradetorAPI;

/// <summary>
/// Installs machines as the licensed catalogue would list them: MCEntry.GetAll lists none here, as
/// the licence refuses every model.
/// </summary>
static class Catalogue
{
	public static MCEntry Entry (int id, string name, ETech tech, EProcess process) =>
		(MCEntry)typeof (MCEntry).GetConstructor (BindingFlags.NonPublic | BindingFlags.Instance, [typeof (int), typeof (string), typeof (ETech), typeof (EProcess)])!
			.Invoke ([id, name, tech, process]);

	public static Machine Install (int id, ETech tech, EProcess process) =>
		Machine.Get (id) ?? MCEntry.InstallMachine (Entry (id, $"{tech} {id}", tech, process));
}
