using System;

namespace Nexus
{
	internal class Program
	{
		/// <summary>
		/// The folder under which each response is written in its own GUID folder; blank means the
		/// current folder.
		/// </summary>
		public static string OutputPath = "";

		static void Main(string[] args)
		{
			if (args.Length < 2 || !args[0].Equals("partinfo", StringComparison.OrdinalIgnoreCase))
			{
				Console.WriteLine("Usage: Nexus partinfo <request.json> [output folder]");
				return;
			}
			if (args.Length > 2)
				OutputPath = args[2];
			API.GetPartInfo(args[1]);
		}

		public static void LogWarning(string message)
		{
			Console.WriteLine("Warning: " + message);
		}
	}
}
