/*
 * Runs a static license server that hands out module sessions to clients and reports on them.
 * HourlyReload loads licenses through KeyAccessManager, builds one KeySessionList per module in
 * statistics, caches key values in fields and schedules a daily reload plus a periodic Import
 * check. ProcessData parses each XML request, dispatches on the root element name to the lock,
 * unlock, touch, information, statistics, log, server-unlock, count and contains handlers, and
 * returns XML or a plain string. Lock and unlock change sessions and module counts together under
 * sync, and per-user timers release idle users. Start must run first, because ProcessData and the
 * handlers use key and statistics, which HourlyReload sets.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Security.Cryptography;
using System.Threading;
using Taldelor.Key.Utilities;
using Licensing;
using Licensing3;
using App.Strings;

namespace Taldelor.Key.Server
{
	public sealed class BaseKeyServer
	{
		#region "Fields"
		const string KEYSERVER			= "KeyServer";
		const string KEYACCESS			= "KeyAccess";
		const string LOGFILE			= "KeyServer.log";
		const string LOGVERSIONFILE		= "Version.log";
		const string CONNECTHOUR		= "ConnectHour";
		const string CONNECTMINUTE		= "ConnectMinute";
		const string CONNECTIONTIMEOUT	= "LicenseTimeout";
		const string KEYTYPE			= "KeyType";
		const string LOGLIFETIME		= "LogLifetime";
		const string DISABLELOGGING		= "DisableLogging";
		const string ENABLEVERSIONLOG	= "EnableVersionLogging";
		const int MINUTESPERDAY			= 24;
		/// <summary>
		/// Size limit in bytes for CheckSize. A log longer than this is rotated whatever its age.
		/// </summary>
		const int BYTES50MB				= 52428800; // (50 * 1024 * 1024)

        /// <summary>
        /// ReadLog takes this as a reader and CheckSize as a writer, so a read never overlaps a
        /// rotation of the same file.
        /// </summary>
        static private ReaderWriterLock logLock = new ReaderWriterLock();
        /// <summary>
        /// Serializes appends to the version log in Log.
        /// </summary>
        static private ReaderWriterLock versionLock = new ReaderWriterLock();
        /// <summary>
        /// Held wherever a session is added or removed together with a change to its module count,
        /// so the count check and the decrement in DoLock cannot interleave between threads.
        /// </summary>
        static private object sync = new object();

		/// <summary>
		/// Created by the first HourlyReload and reused on later reloads. It is null until then, so
		/// every handler depends on Start having run.
		/// </summary>
		static private KeyAccessManager key;
		/// <summary>
		/// Keyed by module id, with one entry per module of the last rebuild in HourlyReload.
		/// Handlers index it directly, so an id missing here throws KeyNotFoundException.
		/// </summary>
		static private Dictionary<int, KeySessionList> statistics;
		static private KeyListener listener = null;

		/// <summary>
		/// Set from key.Capacity() on each reload. It is echoed in every response and is the upper
		/// bound for the keycode in DoLock.
		/// </summary>
		static private int validYear;
		/// <summary>
		/// Set from key.Count() on each reload and echoed in every response.
		/// </summary>
		static private int validMonth;
		static private int sessionLimit;
		static private int reloadHour;
		static private int reloadMinute;
		/// <summary>
		/// Minutes before a per-user timer fires. Start turns a negative value into 60; zero means
		/// no timers are created and no timer lookups happen.
		/// </summary>
		static private int timeout;
		/// <summary>
		/// Minutes to wait before Reinit after a failed reload, chosen from the key type in Start.
		/// It stays 0 when the type matches none of the listed values.
		/// </summary>
		static private int reloadTimeout;
		/// <summary>
		/// Age limit in days used by CheckSize.
		/// </summary>
		static private int logLifeTime;
		static private int licenseActiveTimeout;
		/// <summary>
		/// Daily reload timer. It is created on the first reload and on Reinit's reload, and
		/// disposed when a daily reload fails.
		/// </summary>
		static private Timer reloadTimer;
		/// <summary>
		/// One-shot timer that calls Reinit after reloadTimeout minutes, following a failed reload
		/// or a failed Import check.
		/// </summary>
		static private Timer reloadFailTimer;
		/// <summary>
		/// Runs ServerConnectionTimerTask every 60 s, starting 30 s after each successful reload.
		/// Each reload disposes the previous one first.
		/// </summary>
		static private Timer timeoutTimer;
		/// <summary>
		/// Named mutex owned for the server's lifetime. Stop, Shutdown and Pause close it.
		/// </summary>
		static private Mutex mutex;

		/// <summary>
		/// Set from key.Licenses().IsEnabled(). When true, lock, unlock and touch succeed without
		/// tracking sessions or counts.
		/// </summary>
		static private bool needLicense;
		static private bool isTrialVersion;
		/// <summary>
		/// Reset at the start of each reload and set when StoreMapped fails with a particular
		/// message. While set, most handlers return fixed replies.
		/// </summary>
		static private bool isDemo;

		/// <summary>
		/// Both values are refreshed on each successful non-demo reload. keyName is echoed in
		/// responses, and moduleList is used for restricted-access responses.
		/// </summary>
		static private string keyName = String.Empty;
		static private string moduleList = String.Empty;
		#endregion

		#region "Support Methods"

		#region "Generate Response XML"

		/// <summary>
		/// Applies only when the license has the ScanCodeTable.UnknownCode module and the request
		/// comes from this machine's own address. In that case the IP is replaced by a fixed
		/// string, so local requests are recorded under one value. Otherwise the IP passes through
		/// unchanged.
		/// </summary>
		static private string MaskIPAddress(string localIP, string ip)
		{
			if ((key.Licenses().HasModule(ScanCodeTable.UnknownCode)) && (localIP.Equals(ip)))
				return StringTable.GetString151();
			else
				return ip;
		}

		/// <summary>
		/// Builds the reply for a lock request. The root carries the result and, when given, the
		/// reason. A data child carries validYear, validMonth, keyName, sessionLimit and the trial
		/// flag. For each granted id it adds a child holding the module id and its dependent ids
		/// joined by a separator. When restrictedAccess is set it also adds moduleList. The XML is
		/// logged and returned. Because it reads the cached static fields, the values reflect the
		/// last successful reload.
		/// </summary>
		private static string CreateResponseXML(string result, string reason, List<int> access, bool restrictedAccess)
		{
			XmlDocument doc = new XmlDocument();
			XmlNode root = doc.CreateElement(StringTable.GetString1602());
			XmlAttribute atresult = doc.CreateAttribute(StringTable.GetString1603());
			atresult.Value = result;
			root.Attributes.Append(atresult);

			// A null or empty reason leaves the attribute out entirely, which is how successful
			// lock replies are built.
			if (!String.IsNullOrEmpty(reason))
			{
				XmlAttribute atreason = doc.CreateAttribute(StringTable.GetString58());
				atreason.Value = reason;
				root.Attributes.Append(atreason);
			}

			XmlNode data = doc.CreateElement(StringTable.GetString1604());
			XmlAttribute atmaxkeys = doc.CreateAttribute(StringTable.GetString1605());
			atmaxkeys.Value = validYear.ToString();
			data.Attributes.Append(atmaxkeys);
			XmlAttribute atmaxclients = doc.CreateAttribute(StringTable.GetString23());
			atmaxclients.Value = validMonth.ToString();
			data.Attributes.Append(atmaxclients);
			XmlAttribute atexpire = doc.CreateAttribute(StringTable.GetString1606());
			atexpire.Value = keyName.ToString();
			data.Attributes.Append(atexpire);
			XmlAttribute atterminalserver = doc.CreateAttribute(StringTable.GetString1607());
			atterminalserver.Value = sessionLimit.ToString();
			data.Attributes.Append(atterminalserver);
			XmlAttribute attrial = doc.CreateAttribute(StringTable.GetString1608());
			// The trial flag uses the same two fixed strings that the contains request returns per
			// id.
			if (isTrialVersion)
				attrial.Value = StringTable.GetString49();
			else
				attrial.Value = StringTable.GetString157();
			data.Attributes.Append(attrial);

			// A failed lock with nothing granted gets no groups element at all.
			if (access.Count > 0)
			{
				XmlNode groups = doc.CreateElement(StringTable.GetString1609());

				foreach (int groupid in access)
				{
					XmlNode group = doc.CreateElement(StringTable.GetString1610());
					XmlAttribute attrid = doc.CreateAttribute(StringTable.GetString1611());
					// Each id in access was confirmed by HasModule or taken from GetModules, so
					// GetModule is expected to find it.
					attrid.Value = key.Licenses().GetModule(groupid).ModuleId.ToString();
					group.Attributes.Append(attrid);
					XmlAttribute attrmodules = doc.CreateAttribute(StringTable.GetString1612());
					StringBuilder sb = new StringBuilder();
					// Dependent ids are joined in invariant culture. For example, [3, 7] becomes
					// "3", then the separator, then "7". An empty list gives an empty attribute.
					for (int i = 0; i < key.Licenses().GetModule(groupid).DependentModules.Count; i++)
					{
						if (sb.Length > 0)
							sb.Append(StringTable.GetString159());
						sb.Append(key.Licenses().GetModule(groupid).DependentModules[i].ToString(CultureInfo.InvariantCulture));
					}
					attrmodules.Value = sb.ToString();
					group.Attributes.Append(attrmodules);
					groups.AppendChild(group);
				}
				data.AppendChild(groups);
			}

			// ProcessData passes true here when the request carries a non-empty dongle data
			// attribute.
			if (restrictedAccess)
			{
				XmlNode ra = doc.CreateElement(StringTable.GetString1613());
				XmlAttribute attid = doc.CreateAttribute(StringTable.GetString1612());
				attid.Value = moduleList;
				ra.Attributes.Append(attid);
				data.AppendChild(ra);
			}

			root.AppendChild(data);
			doc.AppendChild(root);

			KeyUtilities.LogService.LogInformation(StringTable.GetString1614() + doc.InnerXml);
			return doc.InnerXml;
		}
		#endregion

		#region "Lock / Unlock"

		/// <summary>
		/// Grants the requested modules to one client and user. For each id in keysGroups it either
		/// joins the client's existing session, or opens a new session if the module has count
		/// left. It returns the reply XML and sets success whenever the result is not the failure
		/// string. Sessions and users added here are later released by DoUnLock, DoUnlockServer,
		/// ReturnSession or the per-user timers.
		/// </summary>
		private static string DoLock(ClientInfo client, string localIP, string requestIP, 
									 bool restrictKeys, string keysGroups, string useSmartCardID, 
									 string dongleData, string keycode, out bool success)
		{
			KeyUtilities.LogService.LogInformation(StringTable.GetString1615());
			success = false;
			bool locked = false;
			List<int> access = new List<int>();

			// In demo mode the request fails at once and no session is touched.
			if (isDemo)
				return CreateResponseXML(StringTable.GetString1616(), StringTable.GetString1617() + CommonStrings.KEY_FORMAT, access, false);

			// Convert.ToInt32 throws FormatException to the caller on an empty or non-numeric
			// keycode. For example, with validYear 5, a keycode of "6" is refused.
			if (Convert.ToInt32(keycode) > validYear)
				return CreateResponseXML(StringTable.GetString1616(), StringTable.GetString1617() + CommonStrings.INVALID_YEAR, access, false);

			// The result starts as a failure, and any single granted module overwrites it with
			// success.
			string resultLic = StringTable.GetString1616();
			string reasonLic = StringTable.GetString1617() + CommonStrings.NO_LICENSES_AVAILABLE;

			if (!needLicense)
			{
				if (!String.IsNullOrEmpty(keysGroups))
				{
					// The list is split on commas, and each piece must parse as an int or Convert
					// throws. An id of -1 that is not a licensed module is skipped without setting
					// locked.
					string[] groups = keysGroups.Split(',');
					foreach (string group in groups)
					{
						int groupid = Convert.ToInt32(group);

						if (key.Licenses().HasModule(groupid))
						{
							KeySession groupSearch = new KeySession(client, groupid);
							// The session is looked up by client and module. A null result means
							// this client holds no session in this module yet.
							KeySession groupCurrent = statistics[groupid].FindSession(groupSearch);
							if (groupCurrent == null)
							{
								// The count check and decrement share one lock, so two new
								// sessions cannot both take the last unit. Note that non-countable
								// modules still need CurrentCount > 0. Example: a countable module
								// with count 1 is granted and drops to 0, and the next new client
								// is marked locked.
								lock (sync)
								{
									if (key.Licenses().GetModule(groupid).CurrentCount > 0)
									{
										ConnectedUser connection = new ConnectedUser(useSmartCardID, client.UserName);
										groupSearch.Users().AddUser(connection);
										// The timer is one-shot (period 0) and calls ReleaseUser
										// with the smart-card id. A timeout of 60 gives 3 600 000
										// ms. It is stored under that id so DoTouch, DoUnLock and
										// a repeated lock can reset or dispose it.
										if (timeout > 0)
										{
											Timer timerT = new Timer(
												new TimerCallback(groupSearch.ReleaseUser),
												useSmartCardID,
												timeout * 60 * 1000,
												0);
											groupSearch.Timers().Add(useSmartCardID, timerT);
										}

										statistics[groupid].AddSession(groupSearch);
										if (key.Licenses().GetModule(groupid).IsCountable())
											key.Licenses().GetModule(groupid).DecrementCount();
										access.Add(groupid);
										resultLic = StringTable.GetString1618();
										reasonLic = String.Empty;
									}
									else
									{
										if (groupid != -1)
											locked = true;
									}
								}
							}
							else
							{
								// Joining an existing session takes no count. A module's count is
								// consumed once per client session, not once per user.
								if (!groupCurrent.Users().ContainsUser(useSmartCardID))
								{
									ConnectedUser connection = new ConnectedUser(useSmartCardID, client.UserName);
									groupCurrent.Users().AddUser(connection);
									if (timeout > 0)
									{
										Timer timerT = new Timer(
											new TimerCallback(groupCurrent.ReleaseUser),
											useSmartCardID,
											timeout * 60 * 1000,
											0);
										groupCurrent.Timers().Add(useSmartCardID, timerT);
									}
								}
								else
								{
									// If the connection comes again, renew the timer
									groupCurrent.Users().FindUser(useSmartCardID).UsageCount++;
									if (timeout > 0)
										groupCurrent.Timers()[useSmartCardID].Change(
											timeout * 60 * 1000, 0);
								}
								// A client that already holds a session is granted the module
								// whatever its current count.
								access.Add(groupid);
								resultLic = StringTable.GetString1618();
								reasonLic = String.Empty;
							}
						}
						else
						{
							if (groupid != -1)
								locked = true;
						}
					}
				}
			}
			else
			{
				foreach (LicenseInfo gr in key.Licenses().GetModules())
				{
					access.Add(gr.ModuleId);
				}
				resultLic = StringTable.GetString1618();
			}

			// If any requested module was missing or exhausted, the whole reply becomes a failure
			// unless restrictKeys is true. access keeps the ids granted so far, and they are still
			// listed. Example: "5,9" where 9 is exhausted and restrictKeys is false fails.
			if ((locked) && (!restrictKeys))
			{
				resultLic = StringTable.GetString1616();
				reasonLic = StringTable.GetString1617() + CommonStrings.NO_LICENSES_AVAILABLE;
			}

			// Success and failure are logged with different prefixes, followed by the same client
			// details.
			if (resultLic != StringTable.GetString1616())
				KeyUtilities.LogService.LogInformation(StringTable.GetString1619() + FormatMessage(client, localIP, requestIP) +
					StringTable.GetString1620() + client.MachineName + StringTable.GetString1621() + client.SessionId + StringTable.GetString1622() + client.Domain +
					StringTable.GetString1623() + client.UserName + StringTable.GetString1624() + useSmartCardID);
			else
				KeyUtilities.LogService.LogInformation(StringTable.GetString1625() + FormatMessage(client, localIP, requestIP) +
					StringTable.GetString1620() + client.MachineName + StringTable.GetString1621() + client.SessionId + StringTable.GetString1622() + client.Domain +
					StringTable.GetString1623() + client.UserName + StringTable.GetString1624() + useSmartCardID);

			// On success, module 22 is added to the reply whenever the license has it, without
			// taking a session or a count.
			if ((key.Licenses().HasModule(22)) && (!access.Contains(22)))
				if (resultLic != StringTable.GetString1616())
					access.Add(22);

			success = ((resultLic != StringTable.GetString1616()) ? true : false);
			return CreateResponseXML(resultLic, reasonLic, access, !String.IsNullOrEmpty(dongleData));
		}

		/// <summary>
		/// Releases one lock by a user. In every module where this client has a session containing
		/// the user, it decrements UsageCount. At zero it disposes the user's timer and removes the
		/// user, and when the session has no users left it removes the session and returns one unit
		/// to the module. The result is success if the user was found in any module. Demo mode
		/// returns failure without logging.
		/// </summary>
		private static string DoUnLock(ClientInfo client, string localIP, string requestIP, 
									   string useLockID)
		{
			string result = StringTable.GetString1616();

			if (isDemo)
				return result;

			if (!needLicense)
			{
				foreach (KeyValuePair<int, KeySessionList> pair in statistics)
				{
					KeySession searchGroup = new KeySession(client, pair.Key);
					KeySession actualGroup = pair.Value.FindSession(searchGroup);
					if (actualGroup != null)
					{
						ConnectedUser conn = actualGroup.Users().FindUser(useLockID);
						if (conn != null)
						{
							actualGroup.Users().FindUser(useLockID).UsageCount--;
							if (actualGroup.Users().FindUser(useLockID).UsageCount == 0)
							{
								if (timeout > 0)
								{
									// Timers exist only when timeout > 0, matching the condition
									// under which DoLock created them.
									actualGroup.Timers()[useLockID].Dispose();
									actualGroup.Timers().Remove(useLockID);
								}

								actualGroup.Users().RemoveUser(conn);
								// Remove the connection
								if (actualGroup.Users().Count() == 0)
								{
									// Removing the session and incrementing the count happen
									// together under sync, mirroring the decrement in DoLock.
									lock (sync)
									{
										pair.Value.RemoveSession(actualGroup);
										key.Licenses().GetModule(pair.Key).IncrementCount();
									}
								}
							}
							result = StringTable.GetString1618();
						}
					}
				}
			}
			else
				result = StringTable.GetString1618();

			if (result != StringTable.GetString1616())
				KeyUtilities.LogService.LogInformation(StringTable.GetString1626() + FormatMessage(client, localIP, requestIP) + 
					StringTable.GetString1620() + client.MachineName + StringTable.GetString1621() + client.SessionId + StringTable.GetString1622() + client.Domain +
					StringTable.GetString1623() + client.UserName + StringTable.GetString1624() + useLockID);
			else
				KeyUtilities.LogService.LogInformation(StringTable.GetString1627() + FormatMessage(client, localIP, requestIP) + 
					StringTable.GetString1620() + client.MachineName + StringTable.GetString1621() + client.SessionId + StringTable.GetString1622() + client.Domain +
					StringTable.GetString1623() + client.UserName + StringTable.GetString1624() + useLockID);

			return result;
		}

		/// <summary>
		/// Keeps a user's sessions alive. It restarts the user's timer in every module session
		/// where the client holds that user, leaving UsageCount and counts unchanged. With timeout
		/// 0 it only reports whether the user was found.
		/// </summary>
		private static string DoTouch(ClientInfo client, string localIP, string requestIP,
									  string useLockID)
		{
			string result = StringTable.GetString1616();

			if (!needLicense)
			{
				foreach (KeyValuePair<int, KeySessionList> pair in statistics)
				{
					KeySession searchGroup = new KeySession(client, pair.Key);
					KeySession actualGroup = pair.Value.FindSession(searchGroup);
					if (actualGroup != null)
					{
						if (actualGroup.Users().ContainsUser(useLockID))
						{
							if (timeout > 0)
								actualGroup.Timers()[useLockID].Change(
									timeout * 60 * 1000, 0);
							result = StringTable.GetString1618();
						}
					}
				}
			}
			else
				result = StringTable.GetString1618();

			if (result != StringTable.GetString1616())
				KeyUtilities.LogService.LogInformation(StringTable.GetString1628() + FormatMessage(client, localIP, requestIP) + 
					StringTable.GetString1620() + client.MachineName + StringTable.GetString1621() + client.SessionId + StringTable.GetString1622() + client.Domain +
					StringTable.GetString1623() + client.UserName + StringTable.GetString1624() + useLockID);
			else
				KeyUtilities.LogService.LogInformation(StringTable.GetString1629() + FormatMessage(client, localIP, requestIP) + 
					StringTable.GetString1620() + client.MachineName + StringTable.GetString1621() + client.SessionId + StringTable.GetString1622() + client.Domain +
					StringTable.GetString1623() + client.UserName + StringTable.GetString1624() + useLockID);

			return result;
		}

		#endregion

		#region "Get Information"

		/// <summary>
		/// Lists the available modules as XML. Demo mode returns a fixed string. When needLicense
		/// is false, each licensed module gets its description, id and a constant flag. Otherwise a
		/// single entry is returned with a fixed description and ScanCodeTable.InvalidCode as its
		/// id.
		/// </summary>
		private static string GetInformation()
		{
			if (isDemo)
				return StringTable.GetString1630();

			XmlDocument doc = new XmlDocument();
			XmlNode root = doc.CreateElement(StringTable.GetString1609());

			if (!needLicense)
			{
				foreach (LicenseInfo gr in key.Licenses().GetModules())
				{
					XmlNode ngr = doc.CreateElement(StringTable.GetString1610());
					XmlAttribute atdes = doc.CreateAttribute(StringTable.GetString41());
					atdes.Value = gr.Description;
					ngr.Attributes.Append(atdes);

					XmlAttribute atid = doc.CreateAttribute(StringTable.GetString1611());
					atid.Value = gr.ModuleId.ToString();
					ngr.Attributes.Append(atid);

					XmlAttribute atextra = doc.CreateAttribute(StringTable.GetString1631());
					atextra.Value = StringTable.GetString49();
					ngr.Attributes.Append(atextra);
					root.AppendChild(ngr);
				}
			}
			else
			{
				XmlNode ngr = doc.CreateElement(StringTable.GetString1610());
				XmlAttribute atdes = doc.CreateAttribute(StringTable.GetString41());
				atdes.Value = StringTable.GetString1632();
				ngr.Attributes.Append(atdes);

				XmlAttribute atid = doc.CreateAttribute(StringTable.GetString1611());
				atid.Value = ScanCodeTable.InvalidCode.ToString();
				ngr.Attributes.Append(atid);

				XmlAttribute atextra = doc.CreateAttribute(StringTable.GetString1631());
				atextra.Value = StringTable.GetString49();
				ngr.Attributes.Append(atextra);
				root.AppendChild(ngr);
			}


			doc.AppendChild(root);
			return doc.InnerXml;
		}
		#endregion

		#region "Get Statistics"
		/// <summary>
		/// Reports usage as XML. The root carries key.Count(). There is one element per module with
		/// its description, id, MaxCount and CurrentCount, and, when sessions exist, one element
		/// per session with its address, host, session id and domain, plus its connected users.
		/// Demo mode returns a fixed string.
		/// </summary>
		private static string GetStatistics()
		{
			if (isDemo)
				return StringTable.GetString1633();

			XmlDocument doc = new XmlDocument();
			XmlNode root = doc.CreateElement(StringTable.GetString1634());
			XmlAttribute atkeys = doc.CreateAttribute(StringTable.GetString1611());
			atkeys.Value = key.Count().ToString();
			root.Attributes.Append(atkeys);

			XmlNode groups = doc.CreateElement(StringTable.GetString1609());

			foreach (LicenseInfo gr in key.Licenses().GetModules())
			{
				XmlNode group = doc.CreateElement(StringTable.GetString1610());

				XmlAttribute atdes = doc.CreateAttribute(StringTable.GetString41());
				atdes.Value = gr.Description;
				group.Attributes.Append(atdes);

				XmlAttribute atid = doc.CreateAttribute(StringTable.GetString1611());
				atid.Value = gr.ModuleId.ToString();
				group.Attributes.Append(atid);

				XmlAttribute atmaxclients = doc.CreateAttribute(StringTable.GetString1635());
				atmaxclients.Value = gr.MaxCount.ToString();
				group.Attributes.Append(atmaxclients);

				XmlAttribute atcurrent = doc.CreateAttribute(StringTable.GetString1636());
				atcurrent.Value = gr.CurrentCount.ToString();
				group.Attributes.Append(atcurrent);

				// statistics is indexed for every module returned by GetModules, which relies on
				// both coming from the same reload.
				if (statistics[gr.ModuleId].Count() > 0)
				{
					XmlNode clients = doc.CreateElement(StringTable.GetString1637());
					// Both enumerators sit in using blocks, so they are disposed even if building
					// the XML throws.
					using (IEnumerator<KeySession> sessions = statistics[gr.ModuleId].GetSessions())
					{
						while (sessions.MoveNext())
						{
							KeySession client = sessions.Current;
							XmlNode c = doc.CreateElement(StringTable.GetString1638());
							XmlAttribute atspa = doc.CreateAttribute(StringTable.GetString1639());
							atspa.Value = client.IpAddress();
							c.Attributes.Append(atspa);
							XmlAttribute atpdsip = doc.CreateAttribute(StringTable.GetString1640());
							atpdsip.Value = client.HostName();
							c.Attributes.Append(atpdsip);
							XmlAttribute atuse = doc.CreateAttribute(StringTable.GetString725());
							atuse.Value = client.SessionId();
							c.Attributes.Append(atuse);
							XmlAttribute atpdsmac = doc.CreateAttribute(StringTable.GetString1641());
							atpdsmac.Value = client.UserDomain();
							c.Attributes.Append(atpdsmac);

							if (client.Users().Count() > 0)
							{
								XmlNode conns = doc.CreateElement(StringTable.GetString1642());
								using (IEnumerator<ConnectedUser> users = client.Users().GetUsers())
								{
									while (users.MoveNext())
									{
										ConnectedUser user = users.Current;
										XmlNode conn = doc.CreateElement(StringTable.GetString1643());
										XmlAttribute atname = doc.CreateAttribute(StringTable.GetString41());
										atname.Value = user.UserName;
										conn.Attributes.Append(atname);
										XmlAttribute atmachine = doc.CreateAttribute(StringTable.GetString75());
										atmachine.Value = user.MachineName;
										conn.Attributes.Append(atmachine);
										conns.AppendChild(conn);
									}
								}
								c.AppendChild(conns);
							}
							clients.AppendChild(c);
						}
					}
					group.AppendChild(clients);
				}
				groups.AppendChild(group);
			}

			root.AppendChild(groups);
			doc.AppendChild(root);
			return doc.InnerXml;
		}
		#endregion
		#region "Reload"

		/// <summary>
		/// Returns the whole log file while holding the reader lock. Any failure, such as a missing
		/// file, yields an empty string. The finally block closes the reader and releases the lock
		/// on both paths.
		/// </summary>
		static private string ReadLog()
		{
			logLock.AcquireReaderLock(Timeout.Infinite);
			StreamReader sr = null;
			try
			{
				sr = new StreamReader(CommonConfig.GetKeyLocation() + StringTable.GetString1644());
				return sr.ReadToEnd();
			}
			catch
			{
				return String.Empty;
			}
			finally
			{
				if (sr != null)
					sr.Close();
				logLock.ReleaseLock();
			}
		}

		/// <summary>
		/// Frees sessions by force. With a non-empty client IP, it removes all of this client's
		/// sessions when useLock is empty, or otherwise just that user and the session once it is
		/// empty. With an empty IP, it drains every session of every module. Each removed session
		/// returns one unit. result is never changed, and ProcessData discards it.
		/// </summary>
		static private string DoUnlockServer(ClientInfo client, string localIP, string requestIP, string useLock, string unlockData)
		{
			string result = StringTable.GetString1616();

			// Free all locks
			if (client.IpAddress != String.Empty)
			{
				foreach (KeyValuePair<int, KeySessionList> pair in statistics)
				{
					KeySession searchGroup = new KeySession(client, pair.Key);
					KeySession actualGroup = pair.Value.FindSession(searchGroup);
					if (actualGroup != null)
					{
						if (useLock == String.Empty)
						{
							lock (sync)
							{
								statistics[pair.Key].RemoveSession(actualGroup);
								key.Licenses().GetModule(pair.Key).IncrementCount();
							}
						}
						else
						{
							ConnectedUser conn = actualGroup.Users().FindUser(useLock);
							if (conn != null)
							{
								if (timeout > 0)
								{
									actualGroup.Timers()[useLock].Dispose();
									actualGroup.Timers().Remove(useLock);
								}

								actualGroup.Users().RemoveUser(conn);
								// Remove the connection
								if (actualGroup.Users().Count() == 0)
								{
									lock (sync)
									{
										statistics[pair.Key].RemoveSession(actualGroup);
										key.Licenses().GetModule(pair.Key).IncrementCount();
									}
								}
							}
						}
					}
				}
				KeyUtilities.LogService.LogInformation(StringTable.GetString1645() + FormatMessage(client, localIP, requestIP) + StringTable.GetString1646() + client.SessionId + StringTable.GetString1647() + useLock);
			}
			else
			{
				foreach (KeyValuePair<int, KeySessionList> pair in statistics)
				{
					// The count is read once and index 0 is removed each time, so removals do not
					// shift the positions still to visit. One unit is returned per removed
					// session.
					for (int count = pair.Value.Count(), i = 0; i < count; i++)
					{
						lock (sync)
						{
							pair.Value.RemoveSession(pair.Value.SessionAt(0));
							key.Licenses().GetModule(pair.Key).IncrementCount();
						}
					}
				}
				KeyUtilities.LogService.LogInformation(StringTable.GetString1648());
			}

			return result;
		}
		#endregion
		#region "Reinit"

		/// <summary>
		/// Recovers after a failed reload. It starts a daily timer that passes the same marker as
		/// reloadTimer, due at the next configured time, then reloads at once with the marker that
		/// makes HourlyReload create reloadTimer again and log the recovery.
		/// </summary>
		static private void Reinit(object info)
		{
			Timer reinit = new Timer(new TimerCallback(HourlyReload), StringTable.GetString1649(), GetTimerValue(), 24 * 60 * 60 * 1000);
			HourlyReload(StringTable.GetString1650());
		}

		/// <summary>
		/// Returns the milliseconds until the next reloadHour:reloadMinute, ignoring seconds.
		/// Example: at 22:30 with a reload time of 02:15, actual is 81 000 000 and connect is 8 100
		/// 000, giving 86 400 000 − 72 900 000 = 13 500 000 ms (3 h 45 min). Equal times give 0, so
		/// the timer fires at once.
		/// </summary>
		static private int GetTimerValue()
		{
			int ms = 0, actual = 0, connect = 0;
			actual = (DateTime.Now.Hour * 3600 + DateTime.Now.Minute * 60) * 1000;
			connect = (reloadHour * 3600 + reloadMinute * 60) * 1000;
			if (connect >= actual)
				ms = connect - actual;
			else
				ms = 24 * 60 * 60 * 1000 - (actual - connect);
			return ms;
		}
		#endregion
		#region "Messages"

		/// <summary>
		/// Builds the client part of log lines. When the UnknownCode module is licensed and the
		/// client's (possibly masked) IP differs from requestIP, both requestIP and localIP are
		/// added. Otherwise only the client IP is returned.
		/// </summary>
		static private string FormatMessage(ClientInfo client, string localIP, string requestIP)
		{
			if ((key.Licenses().HasModule(ScanCodeTable.UnknownCode)) && (!client.IpAddress.Equals(requestIP)))
				return client.IpAddress + StringTable.GetString1651() + requestIP + StringTable.GetString1652() + localIP + StringTable.GetString1653();
			else
				return client.IpAddress;
		}
		#endregion
		#region "Backups"

		/// <summary>
		/// Rotates the log under the writer lock. It does so when the age in days, rounded by
		/// Convert.ToInt32 to the nearest integer, exceeds logLifeTime, or when the file passes 50
		/// MB. Example: with logLifeTime 30, a file 30.6 days old rounds to 31 and is rotated.
		/// Every error, such as a missing file, is swallowed.
		/// </summary>
		static private void CheckSize()
		{
			logLock.AcquireWriterLock(Timeout.Infinite);
			try
			{
				string path = CommonConfig.GetKeyLocation();
				FileInfo fInfo = new FileInfo(path + StringTable.GetString1644());
				DateTime creation = fInfo.CreationTime;
				DateTime actual = DateTime.Now;
				if ((Convert.ToInt32(actual.Subtract(creation).TotalDays) > logLifeTime) || (fInfo.Length > BYTES50MB))
				{
					string file = path + StringTable.GetString1644();
					// The rotated name carries day, month and year. A second rotation on the same
					// day finds that name taken, File.Move throws, and the catch leaves the log as
					// it is.
					File.Move(file, file + StringTable.GetString154() + actual.Day + StringTable.GetString154() + actual.Month +
						StringTable.GetString154() + actual.Year + StringTable.GetString1654());
					File.Delete(file);
					File.CreateText(file).Close();
					// The creation time is set to now so the next age test counts from this
					// rotation.
					File.SetCreationTime(file, actual);
				}
			}
			catch {}
			finally
			{
				logLock.ReleaseLock();
			}
		}
		/// <summary>
		/// Joins the record and details into one line for the version log.
		/// </summary>
		static private void LogVersion(string record, string details)
		{
			Log(StringTable.GetString1655() + record + StringTable.GetString1656() + details);
		}
		/// <summary>
		/// Re-reads the enable flag from configuration on every call, and does nothing when it is
		/// false. Otherwise it appends one timestamped line to the version file under versionLock.
		/// Open and write errors are swallowed, and the writer and lock are released in finally.
		/// </summary>
		static private void Log(string message)
		{
			if (Taldelor.Key.Utilities.CommonStrings.ToBool(Taldelor.Key.Utilities.CommonConfig.Get(Taldelor.Key.Utilities.CommonConfig.GetKeyLocation() + StringTable.GetString1657(), StringTable.GetString1658())))
			{
				versionLock.AcquireWriterLock(Timeout.Infinite);
				StreamWriter sw = null;
				try
				{
					sw = new StreamWriter(Path.Combine(Taldelor.Key.Utilities.CommonConfig.GetKeyLocation(), StringTable.GetString1659()), true);
					sw.WriteLine(DateTime.Now.ToString() + StringTable.GetString1660() + message);
				}
				catch {}
				finally
				{
					if (sw != null)
						sw.Close();
					versionLock.ReleaseLock();
				}
			}
		}
		#endregion
		#region "Server Timer Task"
		/// <summary>
		/// Called every 60 s by timeoutTimer. On an Import failure it logs the error, schedules
		/// Reinit after reloadTimeout minutes and disposes timeoutTimer, so checks stop until a
		/// later reload recreates it.
		/// </summary>
		static private void ServerConnectionTimerTask(object st)
		{
			try
			{
				key.Import(null);
			}
			catch (Exception ex)
			{
				KeyUtilities.LogService.LogError(StringTable.GetString1661(), 
					ex.Message + StringTable.GetString159() + ex.StackTrace);

				// Timer if catched error
				reloadFailTimer = new Timer(
					new TimerCallback(Reinit),
					null,
					reloadTimeout * 60 * 1000,
					0);
				timeoutTimer.Dispose();
			}
		}

		/// <summary>
		/// Loads or reloads the licenses. info is null at startup, the daily-timer marker for
		/// scheduled runs, or Reinit's marker after a failure. On success it refreshes the flags
		/// and cached values, rebuilds statistics when the licenses changed, schedules reloadTimer
		/// when needed and restarts timeoutTimer. On failure, a scheduled run schedules Reinit,
		/// while startup and Reinit runs end the process.
		/// </summary>
		static private void HourlyReload(object info)
		{
			try
			{
				// This starts as true, so the first load, which has no snapshot, always builds
				// statistics.
				bool configurationChanged = true;
				LicenseRegistry keyActual = null;
				isDemo = false;

				CheckSize();

				if (timeoutTimer != null)
					timeoutTimer.Dispose();

				// The first call creates and verifies key. Later calls snapshot the current
				// licenses and Export before reloading, so the new set can be compared with the
				// old.
				if (key == null)
				{
					key = new KeyAccessManager(true);
					Verifiable.VerifyAssembly(key);
				}
				else
				{
					keyActual = key.Licenses();
					key.Export(null, null);
				}

				KeyUtilities.LogService.LogInformation(StringTable.GetString1662());

				try
				{
					// Loads the licenses with fixed arguments. configurationChanged stays true on
					// the first load and otherwise reflects IsSameAs against the snapshot.
					key.StoreMapped(new ClientInfo(), string.Empty, 1900, Settings.UnsetMarker, null);
					if (keyActual != null)
						configurationChanged = !key.Licenses().IsSameAs(keyActual);
				}
				catch (Exception ex)
				{
					// Only a failure whose message contains one fixed text switches to demo mode.
					// Any other failure goes on to the outer catch.
					if (ex.Message.Contains(StringTable.GetString1663()))
						isDemo = true;
					else
						throw ex;
				}

				// In demo mode the cached fields, statistics and timers are left as they were, and
				// timeoutTimer stays disposed.
				if (!isDemo)
				{
					needLicense = key.Licenses().IsEnabled();
					isTrialVersion = key.Licenses().IsVerified();
					moduleList = key.Licenses().GetModuleList();

					// Unchanged licenses keep all sessions and counts. A change drops every
					// session and creates an empty list for each module of the new license.
					if (configurationChanged)
					{
						if (statistics != null)
						{
							foreach (KeySessionList group in statistics.Values)
							{
								while (group.Count() > 0)
								{
									group.RemoveSession(group.SessionAt(0));
								}
							}
						}
						statistics = new Dictionary<int, KeySessionList>();

						foreach (LicenseInfo group in key.Licenses().GetModules())
						{
							statistics.Add(group.ModuleId, new KeySessionList());
						}
					}

					validYear = key.Capacity();
					validMonth = key.Count();
					keyName = key.Name();
					sessionLimit = key.SessionLimit();

					// Only startup (null info) and Reinit's call create reloadTimer. Daily runs
					// pass the other marker, so they never add a second timer.
					if ((info == null) || ((info != null) && (info.ToString() == StringTable.GetString1650())))
						reloadTimer = new Timer(
							new TimerCallback(HourlyReload),
							StringTable.GetString1649(),
							GetTimerValue(),
							24 * 60 * 60 * 1000);

					if ((info != null) && (info.ToString() == StringTable.GetString1650()))
						KeyUtilities.LogService.LogInformation(StringTable.GetString1664());

					if ((info != null) && (info.ToString() == StringTable.GetString1649()))
					{
						if (configurationChanged)
							KeyUtilities.LogService.LogInformation(StringTable.GetString1665());
						else
							KeyUtilities.LogService.LogInformation(StringTable.GetString1666());

					}
					timeoutTimer = new Timer(new TimerCallback(ServerConnectionTimerTask),
						null,
						30000,
						60000);
				}
			}
			catch (Exception ex)
			{
				KeyUtilities.LogService.LogError(StringTable.GetString1667(),
					ex.Message + StringTable.GetString159() + ex.StackTrace);

				if ((info != null) && (info.ToString() == StringTable.GetString1649()))
				{
					reloadFailTimer = new Timer(
						new TimerCallback(Reinit),
						null,
						reloadTimeout * 60 * 1000,
						0);
					reloadTimer.Dispose();

					if (reloadTimeout > 5)
						LicenseSettings.SendWarning(
							CommonStrings.GetMessage(CommonStrings.CODEKEY_KEYSERVER_FAILED_MAIL_SUBJECT),
							CommonStrings.GetMessage(CommonStrings.CODEKEY_KEYSERVER_FAILED_MAIL));
				}
				else
				{
					KeyUtilities.LogService.LogInformation(StringTable.GetString1668());
					Environment.Exit(0);
				}
			}
		}
		#endregion
		#region "Lock Server Support"
		/// <summary>
		/// Creates a named mutex, where the out value is true only if this call created it. If the
		/// name already exists, ExceptionThrower.ThrowHardware is called. Otherwise the handle is
		/// closed at once, so this is only a one-time check at startup.
		/// </summary>
		static private void LockAppSupport()
		{
			bool found = false;
			Mutex LockPaymentApp =
				new Mutex(true, StringTable.GetString1669(), out found);
			if (!found)
			{
				ExceptionThrower.ThrowHardware(CommonStrings.GetExtendedMessage(CommonStrings.KEYACCESS));
				return;
			}
			else
				LockPaymentApp.Close();
		}

		/// <summary>
		/// The mutex is created owned by the calling thread and kept until Stop, Shutdown or Pause
		/// closes it.
		/// </summary>
		static private void CreateMutex()
		{
			mutex = new Mutex(true, StringTable.GetString1670());
		}
		#endregion
		#region "Session Support"
		/// <summary>
		/// Releases a whole session. Under sync it returns one unit to the session's module and
		/// removes the session from statistics, the same pairing DoUnLock uses when a session
		/// empties.
		/// </summary>
		internal static void ReturnSession(KeySession session)
		{
			lock (sync)
			{
				key.Licenses().GetModule(session.GroupId()).IncrementCount();
				statistics[session.GroupId()].RemoveSession(session);
			}
		}
		#endregion
		#endregion
		#region "Public Methods"


		/// <summary>
		/// Reads the configuration, checks the key type, then runs LockAppSupport,
		/// HourlyReload(null) and CreateMutex in that order, so key and statistics exist before
		/// KeyListener is created. It returns true on success. A non-numeric setting or a rejected
		/// key type is caught, logged and returns false.
		/// </summary>
		static public bool Start()
		{
			try
			{
				KeyUtilities.LogService.LogInformation(StringTable.GetString1671());

				string path = CommonConfig.GetKeyLocation();
				logLifeTime = Convert.ToInt32(CommonConfig.Get(path + StringTable.GetString1657(), StringTable.GetString1672()));
				reloadHour = Convert.ToInt32(CommonConfig.Get(path + StringTable.GetString1657(), StringTable.GetString1673()));
				reloadMinute = Convert.ToInt32(CommonConfig.Get(path + StringTable.GetString1657(), StringTable.GetString1674()));
				timeout = Convert.ToInt32(CommonConfig.Get(path + StringTable.GetString1657(), StringTable.GetString1675()));
				licenseActiveTimeout = Convert.ToInt32(CommonConfig.Get(path + StringTable.GetString1657(), StringTable.GetString1676()));

				// Keys properties
				String options = CommonConfig.Get(path + StringTable.GetString1677(), StringTable.GetString1678());

				// Two key types are rejected outright. Of the others, three set reloadTimeout to
				// 5, 5 and 14400 minutes.
				if ((options.ToUpper().Equals(StringTable.GetString1679())) || (options.ToUpper().Equals(StringTable.GetString1680())))
					ExceptionThrower.ThrowHardware(CommonStrings.GetExtendedMessage(CommonStrings.KEY_TYPE));

				string keyType = options.ToUpper();
				if (keyType == StringTable.GetString1681())
				{
					reloadTimeout = 5;
				}
				else if (keyType == StringTable.GetString1682())
				{
					reloadTimeout = 5;
				}
				else if (keyType == StringTable.GetString1683())
				{
					reloadTimeout = 14400;
				}

				// Negative reload times become 0 and a negative timeout becomes 60. Values above
				// 23 or 59 are passed on unchanged.
				if (reloadHour < 0) reloadHour = 0;
				if (reloadMinute < 0) reloadMinute = 0;
				if (timeout < 0) timeout = 60;

				LockAppSupport();
				HourlyReload(null);
				CreateMutex();

				listener = new KeyListener();

				KeyUtilities.LogService.LogInformation(StringTable.GetString1684());
				return true;

			}
			catch (Exception ex)
			{
				KeyUtilities.LogService.LogError(StringTable.GetString1685(), ex.Message + StringTable.GetString159() + ex.StackTrace);
				return false;
			}
		}

		/// <summary>
		/// Stop, Shutdown and Pause only close the mutex and log different messages. Each throws
		/// NullReferenceException if Start never reached CreateMutex.
		/// </summary>
		static public void Stop()
		{
			mutex.Close();
			KeyUtilities.LogService.LogInformation(StringTable.GetString1668());
		}

		static public void Shutdown()
		{
			mutex.Close();
			KeyUtilities.LogService.LogInformation(StringTable.GetString1686());
		}

		static public void Pause()
		{
			mutex.Close();
			KeyUtilities.LogService.LogInformation(StringTable.GetString1687());
		}

		/// <summary>
		/// Looks up a module's description in the currently loaded licenses.
		/// </summary>
		static public string GetGroupDescription(int group)
		{
			return key.Licenses().GetModule(group).Description;
		}

		/// <summary>
		/// Entry point for requests. It logs the raw text and parses it with XmlResolver set to
		/// null, so no external resources are fetched. Malformed XML throws XmlException to the
		/// caller. It then dispatches on the root element name, and an unknown name returns an
		/// empty string.
		/// </summary>
		static public string ProcessData(string data)
		{
			KeyUtilities.LogService.LogInformation(StringTable.GetString1688() + data);

			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(data);
			KeyUtilities.LogService.LogInformation(StringTable.GetString1689() + doc.InnerText);

			XmlElement root = doc.DocumentElement;
			string keycode;
			string useSmartCardID;
			string useLockID;
			string localIP;
			string reqIP;
			string dongleDate;
			bool success;

			string name = doc.DocumentElement.Name;

			if (name == StringTable.GetString1690())
			{
				useLockID = root.GetAttribute(StringTable.GetString1639());
				// When the request-IP attribute is absent, the address attribute read into
				// useLockID is used instead.
				reqIP = (String.IsNullOrEmpty(root.GetAttribute(StringTable.GetString1699())) == true) ?
					useLockID : root.GetAttribute(StringTable.GetString1699());

				localIP = CommonSockets.GetLocalIpAddress();

				// With the UnknownCode module licensed, a lock from any address other than this
				// machine is refused before a ClientInfo or session is built.
				if ((key.Licenses() != null) && (key.Licenses().HasModule(ScanCodeTable.UnknownCode)) && (!useLockID.Equals(localIP)))
					return CreateResponseXML(StringTable.GetString1616(), StringTable.GetString1617() + CommonStrings.FORBIDDEN_EXTERNAL_CONNECTION, new List<int>(), false);


				ClientInfo client = new ClientInfo(root.GetAttribute(StringTable.GetString1640()), 
					MaskIPAddress(localIP, reqIP), 
					root.GetAttribute(StringTable.GetString725()), 
					root.GetAttribute(StringTable.GetString1641()), 
					root.GetAttribute(StringTable.GetString1700()));

				// reliable defaults to true when absent and reaches DoLock as restrictKeys, so an
				// unavailable module alone does not fail the request.
				bool reliable = true;
				if (!String.IsNullOrEmpty(root.GetAttribute(StringTable.GetString1701())))
					reliable = CommonStrings.ToBool(root.GetAttribute(StringTable.GetString1701()));

				// -1 is always appended, so DoLock never receives an empty list. For example,
				// "3,5" becomes "3,5" followed by the separator and "-1".
				string allowedKeys = root.GetAttribute(StringTable.GetString1702());
				if (!String.IsNullOrEmpty(allowedKeys))
					allowedKeys = allowedKeys + StringTable.GetString159() + (-1).ToString();
				else
					allowedKeys = (-1).ToString();

				useSmartCardID = root.GetAttribute(StringTable.GetString1703());
				dongleDate = root.GetAttribute(StringTable.GetString1704());
				keycode = root.GetAttribute(StringTable.GetString1605());

				// The address attribute in useLockID is passed as DoLock's requestIP, which
				// FormatMessage compares with the client IP.
				string response = DoLock(client,
					localIP, useLockID, reliable, allowedKeys, 
					useSmartCardID, dongleDate, keycode, out success);

				// Only a successful lock updates the active record with the request's record
				// attribute, and that lock is also written to the version log.
				if ((key.ActiveRecord() != null) && (success))
				{
					string record = root.GetAttribute(StringTable.GetString1705());
					key.ActiveRecord().Update(record);
					LogVersion(record, StringTable.GetString1706() + client.IpAddress + StringTable.GetString1620() + client.MachineName +
						StringTable.GetString1621() + client.SessionId + StringTable.GetString1622() + client.Domain +
						StringTable.GetString1623() + client.UserName + StringTable.GetString1624() + useSmartCardID);
				}

				return response;
			}
			else if (name == StringTable.GetString1691())
			{
				useLockID = root.GetAttribute(StringTable.GetString1639());
				reqIP = (String.IsNullOrEmpty(root.GetAttribute(StringTable.GetString1699())) == true) ? useLockID : root.GetAttribute(StringTable.GetString1699());
				localIP = CommonSockets.GetLocalIpAddress();

				ClientInfo client = new ClientInfo(root.GetAttribute(StringTable.GetString1640()), MaskIPAddress(localIP, reqIP), root.GetAttribute(StringTable.GetString725()), root.GetAttribute(StringTable.GetString1641()), root.GetAttribute(StringTable.GetString1700()));
				useSmartCardID = root.GetAttribute(StringTable.GetString1703());
				return DoUnLock(client, localIP, useLockID, useSmartCardID);
			}
			else if (name == StringTable.GetString1692())
			{
				useLockID = root.GetAttribute(StringTable.GetString1639());
				reqIP = (String.IsNullOrEmpty(root.GetAttribute(StringTable.GetString1699())) == true) ? useLockID : root.GetAttribute(StringTable.GetString1699());
				localIP = CommonSockets.GetLocalIpAddress();
				ClientInfo client = new ClientInfo(root.GetAttribute(StringTable.GetString1640()), MaskIPAddress(localIP, reqIP), root.GetAttribute(StringTable.GetString725()), root.GetAttribute(StringTable.GetString1641()), root.GetAttribute(StringTable.GetString1700()));
				useSmartCardID = root.GetAttribute(StringTable.GetString1703());
				return DoTouch(client, localIP, useLockID, useSmartCardID);
			}
			else if (name == StringTable.GetString1693())
			{
				return GetInformation();
			}
			else if (name == StringTable.GetString1694())
			{
				return GetStatistics();
			}
			else if (name == StringTable.GetString1695())
			{
				return ReadLog();
			}
			else if (name == StringTable.GetString1696())
			{
				// The client is built with an empty host, domain and user, so DoUnlockServer
				// matches sessions by address and session id. Its result is ignored, and the
				// success string is always returned.
				useLockID = root.GetAttribute(StringTable.GetString1639());
				reqIP = (String.IsNullOrEmpty(root.GetAttribute(StringTable.GetString1699())) == true) ? useLockID : root.GetAttribute(StringTable.GetString1699());
				localIP = CommonSockets.GetLocalIpAddress();
				ClientInfo client = new ClientInfo(String.Empty, MaskIPAddress(localIP, reqIP), root.GetAttribute(StringTable.GetString725()), String.Empty, String.Empty);

				useSmartCardID = root.GetAttribute(StringTable.GetString1703());
				string unlockData = root.GetAttribute(StringTable.GetString1707());
				DoUnlockServer(client, localIP, useLockID, useSmartCardID, unlockData);
				return StringTable.GetString1618();
			}
			else if (name == StringTable.GetString1697())
			{
				// Wraps key.Count() between two fixed strings.
				return StringTable.GetString1708() + key.Count().ToString() + StringTable.GetString1709();
			}
			else if (name == StringTable.GetString1698())
			{
				// A single id returns one of two fixed strings for key.Contains. Text holding the
				// separator is split on commas, and the per-id answers are joined with the
				// separator in input order. Each id must parse as an int or Convert throws.
				string ids = root.GetAttribute(StringTable.GetString1710());
				if (!ids.Contains(StringTable.GetString159()))
				{
					if (key.Contains(null, Convert.ToInt32(ids)))
						return StringTable.GetString49();
					else
						return StringTable.GetString157();
				}
				else
				{
					string result = String.Empty;
					foreach (string id in ids.Split(','))
					{
						if (!String.IsNullOrEmpty(result))
							result += StringTable.GetString159();

						if (key.Contains(null, Convert.ToInt32(id)))
							result += StringTable.GetString49();
						else
							result += StringTable.GetString157();
					}
					return result;
				}
			}
			return String.Empty;
		}
		#endregion
		#region "Constructor"
		/// <summary>
		/// All state is static, so an instance carries no data of its own.
		/// </summary>
		public BaseKeyServer()
		{
		}
		#endregion
	}
}
