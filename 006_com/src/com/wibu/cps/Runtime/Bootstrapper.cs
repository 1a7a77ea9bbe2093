/*
 * Resets the runtime's AppContext switch state by reflecting on its private static fields. A
 * caller first takes a snapshot of the data-store keys with GetDataStoreKeys. ResetAppContext
 * later keeps only those keys, clears the cached switch values and the switch map, zeroes each
 * static int field of System.AppContextSwitches, and clears the defaults-initialized flag. Each
 * step returns quietly when the field or type it needs is absent on the running framework.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace com.wibu.cps.Runtime
{
	internal static class Bootstrapper
	{
		private static void ClearSwitchMap()
		{
			FieldInfo field = typeof(AppContext).GetField("s_switchMap", BindingFlags.NonPublic | BindingFlags.Static);
			if (field == null)
			{
				return;
			}
			object value = field.GetValue(null);
			if (value == null)
			{
				return;
			}
			// Clear is looked up on the map's declared field type and invoked under a lock on the
			// map object itself.
			MethodInfo method = field.FieldType.GetMethod("Clear", BindingFlags.Public | BindingFlags.Instance, null, new Type[0], null);
			lock (value)
			{
				method.Invoke(value, new object[0]);
			}
		}

		private static void ClearSwitches()
		{
			FieldInfo field = typeof(AppContext).GetField("s_switches", BindingFlags.NonPublic | BindingFlags.Static);
			if (field == null)
			{
				return;
			}
			lock (field)
			{
				field.SetValue(null, null);
			}
		}

		internal static IList<string> GetDataStoreKeys()
		{
			List<string> list = new List<string>();
			FieldInfo field = typeof(AppContext).GetField("s_dataStore", BindingFlags.NonPublic | BindingFlags.Static);
			if (field == null)
			{
				return list;
			}
			Dictionary<string, object> dictionary = (Dictionary<string, object>)field.GetValue(null);
			if (dictionary == null)
			{
				return list;
			}
			lock (dictionary)
			{
				// ElementAt enumerates from the start on every call, so copying n keys takes on
				// the order of n squared steps.
				for (int i = 0; i < dictionary.Count; i++)
				{
					list.Add(dictionary.ElementAt(i).Key);
				}
				return list;
			}
		}

		private static void RemoveDataStoreKeysExcept(IList<string> list)
		{
			FieldInfo field = typeof(AppContext).GetField("s_dataStore", BindingFlags.NonPublic | BindingFlags.Static);
			if (field == null)
			{
				return;
			}
			Dictionary<string, object> dictionary = (Dictionary<string, object>)field.GetValue(null);
			if (dictionary == null)
			{
				return;
			}
			lock (dictionary)
			{
				// Walking from the last index down keeps the loop bound valid while Count shrinks
				// with each removal.
				for (int i = dictionary.Count - 1; i >= 0; i--)
				{
					string key = dictionary.ElementAt(i).Key;
					// Keys present in the snapshot survive; any key added after GetDataStoreKeys
					// ran is removed.
					if (!list.Contains(key))
					{
						dictionary.Remove(key);
					}
				}
			}
		}

		internal static void ResetAppContext(IList<string> list)
		{
			// Cached values and the map are cleared before the defaults flag is reset, so nothing
			// stale remains once the flag reads false.
			ClearSwitches();
			RemoveDataStoreKeysExcept(list);
			ClearSwitchMap();
			ResetAppContextSwitches();
			ResetDefaultsInitialized();
		}

		internal static void ResetDefaultsInitialized()
		{
			FieldInfo field = typeof(AppContext).GetField("s_defaultsInitialized", BindingFlags.NonPublic | BindingFlags.Static);
			if (field == null)
			{
				return;
			}
			field.SetValue(null, false);
		}

		private static void ResetAppContextSwitches()
		{
			Type type = typeof(AppContext).Assembly.GetType("System.AppContextSwitches");
			if (type == null)
			{
				return;
			}
			FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.NonPublic);
			foreach (FieldInfo fieldInfo in fields)
			{
				// Only int fields are zeroed; static fields of any other type keep their values.
				if (fieldInfo.FieldType == typeof(int))
				{
					fieldInfo.SetValue(null, 0);
				}
			}
		}
	}
}
