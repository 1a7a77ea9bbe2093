/*
 * Holds one licensed module's limits, description, dependent modules and current usage count.
 * Modules listed in uncountedModules are exempt: IsCountable returns false for them, and
 * IncrementCount and DecrementCount leave their count unchanged. For any other module, decrements
 * stop at 0 and increments stop at MaxCount.
 */
using System.Collections.Generic;

namespace Licensing
{
	internal sealed class LicenseInfo
	{
		public const int NoLimit = -1;
		public const int SpecialModuleId = 22;
		public int ModuleId;
		public int MinCount;
		public int MaxCount;
		public int CurrentCount;
		public string Description;
		public List<int> DependentModules;
		private List<int> uncountedModules = new List<int>() { SpecialModuleId, 45 };
		public bool IsCountable()
		{
			return ! uncountedModules.Contains(this.ModuleId);
		}

		public void DecrementCount()
		{
			if (! uncountedModules.Contains(this.ModuleId))
			{
				int count = this.CurrentCount - 1;
				if (count < 0)
				{
					count = 0;
				}
				this.CurrentCount = count;
			}
		}

		public void IncrementCount()
		{
			if (! uncountedModules.Contains(this.ModuleId))
			{
				int count = this.CurrentCount + 1;
				if (count > this.MaxCount)
				{
					count = this.MaxCount;
				}
				this.CurrentCount = count;
			}
		}
	}
}
