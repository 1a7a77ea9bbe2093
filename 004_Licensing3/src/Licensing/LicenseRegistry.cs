/*
 * Holds the licensed modules and the set of allowed module IDs, and evaluates protection
 * expressions against them. An expression is a comma-separated list of entries, each a plus-joined
 * list of module IDs optionally followed by a code in brackets. An entry matches when every module
 * in it is allowed, either by the registry or by the ILicenseState's Apply. In the eight-character
 * form the codes of all matching entries are merged position by position; in the one-character
 * form the first match ends the scan. AddModule also allows each dependent module.
 */
using App.Strings;
using Licensing3;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Licensing
{
	internal sealed class LicenseRegistry
	{
		private const int ProtectionLength = 8;
		public const string NoAccessCode = "00000000";
		public const string FullAccessCode = "11111111";

		private Dictionary<int, LicenseInfo> modules = new Dictionary<int, LicenseInfo>();
		private Dictionary<int, bool> allowedModules = new Dictionary<int, bool>();

		private bool enabled;
        private bool verified;
		/// <summary>
		/// IDs in this list are not granted by the enabled flag alone; IsModuleAllowed passes them
		/// only when they are in allowedModules.
		/// </summary>
		private List<int> unrestrictedServices = new List<int>() { 609, 624, 632, 633, 634, 635, 636, 637, 638, 639, 640, 641, 642, 643, 644, 645, 646, 647, 650, 662, 664, 665, 666, 667, 668, 669, 670, 1520, 1540, 1560, 1561, 1814, 1815, 1526, 50001, 50002, 50003, 50004, 50005, 50006, 50007, 50008, 50009, 50010, 50011, 50012, 50013, 50014, 50015, 50016, 1109, 807, 2000, 3930 };

		/// <summary>
		/// Skips IDs that are already present, so AddModule with overlapping dependents never
		/// throws; AllowModule instead uses Dictionary.Add and throws on a repeat.
		/// </summary>
		private void AddAllowed(List<int> moduleIds)
		{
			foreach (int moduleId in moduleIds)
			{
				if (! allowedModules.ContainsKey(moduleId))
				{
					allowedModules.Add(moduleId, true);
				}
			}
		}

		/// <summary>
		/// Example with length 8: "12+15(101)" gives moduleList "12+15" and code "101" once the
		/// last character is dropped as the closing bracket, and the code is then padded to
		/// "10100000". A code longer than length is kept as it is.
		/// </summary>
		private void SplitProtection(string entry, int length, out string moduleList, out string code)
		{
			int open = entry.IndexOf('(');
			if (open >= 0)
			{
				moduleList = entry.Substring(0, open);
				code = entry.Substring(open + 1);
				code = code.Substring(0, code.Length - 1);
				if (code.Length < length)
				{
					code = code + new string('0', length - code.Length);
				}
			}
			else
			{
				moduleList = entry;
				code = StringTable.GetString1720();
			}
		}

		private bool AreModulesAllowed(string moduleList, ILicenseState state)
		{
			string[] moduleIds = moduleList.Split(new char[]{'+'});

			bool allowed = true;
			int index = 0;
			while (allowed && index < moduleIds.Length)
			{
				int moduleId = int.Parse(moduleIds[index], System.Globalization.CultureInfo.InvariantCulture);
				if (! this.IsModuleAllowed(moduleId))
				{
					// A module the registry refuses can still pass if the state's Apply accepts
					// it. With a null state there is no such fallback, and the first refused
					// module ends the loop.
					if (state == null || state != null && ! state.Apply(moduleId, this))
					{
						allowed = false;
						continue;
					}
				}
				index++;
			}

			return allowed;
		}

		/// <summary>
		/// Reads only the first eight characters of each code. A position gets the GetString157
		/// value when both inputs have '0' there, and the GetString49 value otherwise.
		/// </summary>
		private string CombineCodes(string current, string added)
		{
			StringBuilder combined = new StringBuilder();

			for (int index = 0; index < ProtectionLength; index++)
			{
				if (current[index] == '0' && added[index] == '0')
				{
					combined.Append(StringTable.GetString157());
				}
				else
				{
					combined.Append(StringTable.GetString49());
				}
			}

			return combined.ToString();
		}

		private string Evaluate(string protections, int length, ILicenseState state)
		{
			// Starts as all '0', which is also the result for empty input or when no entry
			// matches.
			string result = new string('0', length);

			if (string.IsNullOrEmpty(protections))
			{
				return result;
			}

			string[] entries = protections.Split(new char[]{','});
			bool found = false;
			for (int index = 0; ! found && index < entries.Length; index++)
			{
				string entry = entries[index];

				string moduleList, code;
				SplitProtection(entry, length, out moduleList, out code);

				if (AreModulesAllowed(moduleList, state))
				{
					if (length == ProtectionLength)
					{
						result = CombineCodes(result, code);
					}
					else
					{
						// In the one-character form the entry's own code is ignored: the first
						// matching entry sets the GetString49 value and stops the scan.
						result = StringTable.GetString49();
						found = true;
					}
				}
			}

			return result;
		}

		public LicenseInfo GetModule(int moduleId)
		{
			if (modules.ContainsKey(moduleId))
			{
				return modules[moduleId];
			}
			return null;
		}

		public Dictionary<int, LicenseInfo>.ValueCollection GetModules()
		{
			return modules.Values;
		}

		public bool IsEnabled()
		{
			return enabled;
		}

		public void SetEnabled(bool value)
		{
			enabled = value;
		}

		public bool IsVerified()
		{
			return verified;
		}
		public void SetVerified(bool value)
		{
			verified = value;
		}

		public bool HasModule(int moduleId)
		{
			return modules.ContainsKey(moduleId);
		}

		public void AddModule(LicenseInfo module)
		{
            modules.Add(module.ModuleId, module);
            AddAllowed(module.DependentModules);
        }

		public void AllowModule(int moduleId)
		{
			allowedModules.Add(moduleId, true);
		}

		public bool IsModuleAllowed(int moduleId)
		{
			// With enabled set, every module outside unrestrictedServices is allowed; an entry in
			// allowedModules allows a module in every case.
			return (enabled && !unrestrictedServices.Contains(moduleId)) || allowedModules.ContainsKey(moduleId);
		}

		public string GetProtection(string protections, bool fullCode, ILicenseState state)
		{
			if (fullCode)
			{
				return Evaluate(protections, ProtectionLength, state);
			}

			return Evaluate(protections, 1, state);
		}

		/// <summary>
		/// Runs the check in both directions, so a module present on only one side makes the
		/// registries differ. Only MaxCount and dependent module IDs are compared, and the loops do
		/// not stop at the first difference.
		/// </summary>
		public bool IsSameAs(LicenseRegistry other)
		{
			bool same = true;

			foreach (LicenseInfo own in this.GetModules())
			{
				if (other.modules.ContainsKey(own.ModuleId))
				{
					LicenseInfo match = other.modules[own.ModuleId];
					if (match.MaxCount != own.MaxCount)
					{
						same = false;
					}
					else
					{
						foreach (int dependent in own.DependentModules)
						{
							if (! match.DependentModules.Contains(dependent))
							{
								same = false;
							}
						}
					}
				}
				else
				{
					same = false;
				}
			}

			foreach (LicenseInfo theirs in other.GetModules())
			{
				if (this.modules.ContainsKey(theirs.ModuleId))
				{
					LicenseInfo match = this.modules[theirs.ModuleId];
					if (match.MaxCount != theirs.MaxCount)
					{
						same = false;
					}
					else
					{
						foreach (int dependent in theirs.DependentModules)
						{
							if (! match.DependentModules.Contains(dependent))
							{
								same = false;
							}
						}
					}
				}
				else
				{
					same = false;
				}
			}

			return same;
		}

		/// <summary>
		/// Joins the allowed IDs in dictionary order with the GetString159 value between them, and
		/// returns an empty string when none are allowed.
		/// </summary>
		public string GetModuleList()
		{
			string list = string.Empty;

			foreach (int moduleId in allowedModules.Keys)
			{
				if (! string.IsNullOrEmpty(list))
				{
					list += StringTable.GetString159();
				}

				list += moduleId.ToString();
			}

			return list;
		}
	}
}
