/*
 * Opens access to a license key of a configured type and answers module and protection queries
 * against it. Construction fails if a named server mutex already exists; otherwise it takes a
 * named access mutex, which Reset later releases. Store or StoreMapped must run before the query
 * methods, because Initialize checks the key type against the protection slots and the client
 * session, creates and verifies the matching ILicenseState, copies its generation, limit, tag and
 * status, and sets up the LicenseRegistry snapshot, its flags and any mapper. Contains, Resolve,
 * TryMatch, Exists and Matches each count as an access, while HasEntry and VerifyEach initialize
 * on demand.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

using App.Strings;
using Licensing;
using Licensing2;
using Taldelor.Key.Utilities;
using Taldelor.Key.Access;

namespace Licensing3
{
	internal sealed class KeyAccessManager : IVerifiable, IKeyStore
	{
		private const string ConfigSection = "KeyAccess";
		private const string KeyTypeSetting = "KeyType";
		private const string VerificationKey = "<verification-key>";
		private const string ServerSection = "KeyServer";
		private const int EnableModule = 663;
		private const int VerifyModule = 662;
		public const string AccessMutexName = "Global\\KeyAccess";
		public const string ServerMutexName = "Global\\KeyServer";
		public const int ReverifyInterval = 200;
		private ILicenseState licenseState;
		private IKeyRecord activeRecord;
		private int generation;
		private int limit;
		private string tag;
		private int status;
		private LicenseRegistry registry;
		private BaseMapper mapper;
		/// <summary>
		/// Created with ownership requested in the constructor. Ownership is granted only if that
		/// call creates the mutex, and ReleaseMutex must then run on the same thread.
		/// </summary>
		private Mutex accessMutex;
        private bool serverMode;
        private int accessCount;

        private void CreateAccessMutex()
        {
            accessMutex = new Mutex(true, StringTable.GetString1669());
        }

        private void ReleaseAccessMutex()
        {
            accessMutex.ReleaseMutex();
            accessMutex.Close();
        }

        private void CheckServerNotRunning()
        {
			// Check if the server is already running
            bool createdNew = false;
            // createdNew is false when a mutex with this name already exists, and in that case the
            // key-file error is raised; otherwise the handle is closed straight away, so the check
            // holds nothing afterwards.
            Mutex serverMutex = new Mutex(true, StringTable.GetString1670(), out createdNew);
			if (!createdNew)
			{
                ExceptionThrower.ThrowKeyFile(CommonStrings.GetExtendedMessage(CommonStrings.KEYSERVER_RUNNING));
				return;
			}
			serverMutex.Close();
        }

		private void PrepareEnvironment()
		{
		}

        private void InitializeMutexes()
        {
			PrepareEnvironment();
            // The server check runs before the access mutex is created, so a failing check leaves
            // no access mutex behind.
            CheckServerNotRunning();
            CreateAccessMutex();
        }

		public KeyAccessManager() : this(false)
		{
		}

		public KeyAccessManager(bool serverMode)
		{
			this.serverMode = serverMode;
			InitializeMutexes();
		}

		/// <summary>
		/// Example: calls 1 to 200 only raise the counter; call 201 pushes it past 200, calls
		/// licenseState.Activate and resets it to 0, so activation repeats every 201 counted calls.
		/// licenseState must already be set.
		/// </summary>
		private void CountAccess()
		{
			accessCount++;
			if (accessCount <= 200)
			{
				return;
			}
			licenseState.Activate();
			accessCount = 0;
		}

        private void ApplyMapper(BaseMapper newMapper)
		{
			// A null mapper leaves any mapper from an earlier call in place.
			if (newMapper == null)
			{
				return;
			}

			mapper = newMapper;
			Verifiable.VerifyAssembly(mapper);

			ICollection<int> modules = mapper.Modules;
			if (modules == null || modules.Count == 0)
			{
				return;
			}

			// Each Contains call here counts as an access. The key-file error is raised if none of
			// the mapper's modules is licensed, while a null or empty list skips the check.
			bool anyAllowed = false;
			foreach (int module in modules)
			{
				if (Contains(null, module))
				{
					anyAllowed = true;
				}
			}

			if (!anyAllowed)
			{
                ExceptionThrower.ThrowKeyFile(CommonStrings.GetExtendedMessage(CommonStrings.BASIC_MODULES));
			}
		}

		private void Initialize(ClientInfo client, string application, int year, string edition, ICollection<int> protections, BaseMapper newMapper)
		{
			string keyLocation = CommonConfig.GetKeyLocation();
			string keyType = CommonConfig.Get(keyLocation + StringTable.GetString1677(), StringTable.GetString1678());

			if (keyType == null)
			{
                ExceptionThrower.ThrowSecurityCheck(CommonStrings.GetExtendedMessage(CommonStrings.MISSING_CONFIG_FILE) + StringTable.GetString141() + keyLocation + StringTable.GetString1823());
			}

			// Two key types need a protection list, and StoreMapped passes null, so for those
			// types it fails here with the key-type error.
			if (keyType.ToUpper().Equals(StringTable.GetString1679()) && protections == null)
			{
                ExceptionThrower.ThrowSecurityCheck(CommonStrings.GetExtendedMessage(CommonStrings.KEY_TYPE));
			}

            if (keyType.ToUpper().Equals(StringTable.GetString1680()) && protections == null)
            {
                ExceptionThrower.ThrowSecurityCheck(CommonStrings.GetExtendedMessage(CommonStrings.KEY_TYPE));
            }

            // Example: with the GetString1679 type a list holding only SlotCodeB passes; with the
            // GetString1680 type the list must hold SlotCodeA or SlotCodeB.
            if (keyType.ToUpper().Equals(StringTable.GetString1679()) && !protections.Contains(ScanCodeTable.SlotCodeA) && !protections.Contains(ScanCodeTable.SlotCodeB) && !protections.Contains(ScanCodeTable.SlotCodeC) && !protections.Contains(ScanCodeTable.SlotCodeD))
			{
                ExceptionThrower.ThrowSecurityCheck(CommonStrings.GetExtendedMessage(CommonStrings.KEY_TYPE));
			}

			if (keyType.ToUpper().Equals(StringTable.GetString1680()) && !protections.Contains(ScanCodeTable.SlotCodeA) && !protections.Contains(ScanCodeTable.SlotCodeB))
			{
                ExceptionThrower.ThrowSecurityCheck(CommonStrings.GetExtendedMessage(CommonStrings.KEY_TYPE));
			}

			// A client whose session ID is not empty, not this process's session and not the
			// GetString157 value is accepted only for the GetString1679 type with SlotCodeC or
			// SlotCodeD in the list.
			if (!string.IsNullOrEmpty(client.SessionId))
			{
				int currentSession = Process.GetCurrentProcess().SessionId;
				if (client.SessionId != currentSession.ToString() && client.SessionId != StringTable.GetString157())
				{
					if (!keyType.ToUpper().Equals(StringTable.GetString1679()) || protections == null || !protections.Contains(ScanCodeTable.SlotCodeC) && !protections.Contains(ScanCodeTable.SlotCodeD))
					{
                        ExceptionThrower.ThrowSecurityCheck(CommonStrings.GetExtendedMessage(CommonStrings.LOCAL_KEY));
					}
				}
			}

			switch (keyType.ToUpper())
			{
				case var @case when @case == StringTable.GetString1681():
					licenseState = new KeyMapping();
					break;
				case var case1 when case1 == StringTable.GetString1679():
					licenseState = new LicenseValidator();
					break;
				case var case2 when case2 == StringTable.GetString1680():
					licenseState = new LicenseManager();
					break;
				case var case3 when case3 == StringTable.GetString1683():
					if (serverMode)
					{
						licenseState = new KeyVerifier();
					}
					else
					{
                        ExceptionThrower.ThrowKeyFile(CommonStrings.GetExtendedMessage(CommonStrings.KEY_RUNNING));
					}
					break;
				default:
                    ExceptionThrower.ThrowSecurityCheck(CommonStrings.GetExtendedMessage(CommonStrings.KEY_TYPE));
					break;
			}

			Verifiable.VerifyAssembly(licenseState);
			generation = licenseState.Generation();
			limit = licenseState.Limit();
			tag = licenseState.Tag();
			status = licenseState.Status();

			// The requested year may not exceed the key's limit, so a year even one above the
			// limit already fails.
			if (year > limit)
			{
                ExceptionThrower.ThrowKeyFile(CommonStrings.GetExtendedMessage(CommonStrings.INVALID_YEAR));
			}

			// Contains needs both the registry and licenseState, so the snapshot must come before
			// these two lookups; each lookup also counts as an access.
			registry = licenseState.Snapshot();
			registry.SetEnabled(Contains(client, EnableModule));
			registry.SetVerified(Contains(client, VerifyModule));

			ApplyMapper(newMapper);
		}

		public LicenseRegistry Licenses()
		{
			return registry;
		}

		/// <summary>
		/// Returns the generation, first creating the state from configuration if nothing has been
		/// initialized. This path neither verifies the state nor builds the registry, so later
		/// queries still need Store or StoreMapped.
		/// </summary>
		public int Count()
		{
			if (licenseState == null)
			{
				string keyLocation = CommonConfig.GetKeyLocation();
				string keyType = CommonConfig.Get(keyLocation + StringTable.GetString1677(), StringTable.GetString1678());
                if (keyType == null)
                {
                    ExceptionThrower.ThrowSecurityCheck(CommonStrings.GetExtendedMessage(CommonStrings.MISSING_CONFIG_FILE) + StringTable.GetString141() + keyLocation + StringTable.GetString1823());
                }
                switch (keyType.ToUpper())
				{
					case var @case when @case == StringTable.GetString1681():
						licenseState = new KeyMapping();
						break;
					case var case1 when case1 == StringTable.GetString1679():
						licenseState = new LicenseValidator();
						break;
					case var case2 when case2 == StringTable.GetString1680():
						licenseState = new LicenseManager();
						break;
					case var case3 when case3 == StringTable.GetString1683():
						if (serverMode)
						{
							licenseState = new KeyVerifier();
						}
						else
						{
                            ExceptionThrower.ThrowKeyFile(CommonStrings.GetExtendedMessage(CommonStrings.KEY_RUNNING));
                        }
						break;
					default:
                        break;
				}

				generation = licenseState.Generation();
			}

			return generation;
		}

		public int Capacity()
		{
			return limit;
		}

		public string Name()
		{
			return tag;
		}

		public int SessionLimit()
		{
			return status;
		}

		public IKeyRecord ActiveRecord()
		{
			return activeRecord;
		}

		/// <summary>
		/// Challenge-response check: the token must decrypt, under the key carried in key, to the
		/// GetString1601 value, or the invalid-assembly error is raised. The reply encrypts that
		/// same value under a fresh random key, which is itself returned encrypted, so the caller
		/// can check it in turn.
		/// </summary>
		void IVerifiable.VerifyAssembly(string token, string key, out string response, out string responseKey)
		{
			string decryptedKey = Crypto.DecryptString(key);
			if (!Crypto.DecryptString(token, decryptedKey).Equals(StringTable.GetString1601()))
			{
				ExceptionThrower.ThrowInvalidAssembly();
			}

			string randomKey = Crypto.GetRandomString();
			responseKey = Crypto.EncryptString(randomKey);
			response = Crypto.EncryptString(StringTable.GetString1601(), randomKey);
		}

		public void Store(ClientInfo client, string application, int year, string edition, ICollection<int> protections)
		{
			// No mapper is passed, so Resolve, TryMatch, Exists and Matches give their no-mapper
			// results unless an earlier StoreMapped installed one.
			Initialize(client, application, year, edition, protections, null);
		}

		public void StoreMapped(ClientInfo client, string application, int year, string edition, BaseMapper newMapper)
		{
			Initialize(client, application, year, edition, null, newMapper);
		}

		public bool Contains(ClientInfo client, int module)
		{
			CountAccess();
			// The registry is asked first, and the state's Apply only when the registry refuses.
			return registry.IsModuleAllowed(module) || licenseState.Apply(module, registry);
		}

		public bool HasEntry(ClientInfo client, int module)
		{
			if (licenseState == null)
			{
				// Initializes with placeholder arguments, and because StoreMapped passes no
				// protection list, key types that need one fail here. After that it asks the state
				// directly, without the registry check or access counting.
				StoreMapped(client, string.Empty, 1900, Settings.UnsetMarker, null);
			}

			return licenseState.Apply(module, registry);
		}

		public bool[] VerifyAll(ClientInfo client, int[] modules)
		{
			bool[] results = new bool[modules.Length];
			for (int index = 0; index < modules.Length; index++)
			{
				results[index] = Contains(client, modules[index]);
			}
			return results;
		}

		public bool[] VerifyEach(ClientInfo client, int[] modules)
		{
			if (licenseState == null)
			{
				// Builds a fresh local ClientInfo rather than using the passed client, and like
				// HasEntry queries only the state.
				StoreMapped(new ClientInfo(), string.Empty, 1900, Settings.UnsetMarker, null);
			}

			bool[] results = new bool[modules.Length];
			for (int index = 0; index < modules.Length; index++)
			{
				results[index] = licenseState.Apply(modules[index], registry);
			}
			return results;
		}

		public string Resolve(ClientInfo client, string table)
		{
			if (mapper == null)
			{
				return StringTable.GetString1822();
			}

			CountAccess();
			// Without a mapper the GetString1822 value is returned. Otherwise the table's
			// protections are evaluated in the eight-character form, and a null protection string
			// gives all '0'.
			return registry.GetProtection(mapper.GetTableProtections(table), true, licenseState);
		}

		public bool TryMatch(ClientInfo client, string name, object parameters)
		{
			if (mapper == null)
			{
				return false;
			}

            CountAccess();
            // Compares the one-character evaluation with the GetString49 value that Evaluate
            // assigns when an entry matches.
            return registry.GetProtection(mapper.GetCommandProtections(name, parameters), false, licenseState).Equals(StringTable.GetString49());
        }

		public bool Exists(ClientInfo client, string custom)
		{
			if (mapper == null)
			{
				return false;
			}

            CountAccess();
            return registry.GetProtection(mapper.GetCustomProtections(custom), false, licenseState).Equals(StringTable.GetString49());
        }

		public bool Matches(ClientInfo client, string type, object item)
		{
			if (mapper == null)
			{
				return false;
			}

            CountAccess();
            return registry.GetProtection(mapper.GetCustomProtections(type, item), false, licenseState).Equals(StringTable.GetString49());
        }

		public void Export(ClientInfo client, string application)
		{
			if (licenseState != null)
			{
				// Export and Import only deactivate or activate the state, and do nothing before
				// initialization.
				licenseState.Deactivate();
			}
		}

		public void Import(ClientInfo client)
		{
            if (licenseState != null)
            {
                licenseState.Activate();
            }
        }

		/// <summary>
		/// Reset reports the key-type error through ExceptionThrower. The finally block releases
		/// and closes the access mutex even when that report or the configuration read throws, so
		/// Reset must run on the thread that constructed this object.
		/// </summary>
		public void Reset()
		{
			try
			{
				string keyLocation = CommonConfig.GetKeyLocation();
				string keyType = CommonConfig.Get(keyLocation + StringTable.GetString1677(), StringTable.GetString1678()).ToUpper();

				ExceptionThrower.ThrowSecurityCheck(CommonStrings.GetExtendedMessage(CommonStrings.KEY_TYPE));
			}
			finally
			{
				ReleaseAccessMutex();
			}
		}
	}
}

namespace Licensing
{
	internal sealed class ClientInfo
	{
		public readonly string MachineName;
		public readonly string IpAddress;
		public string SessionId;
		public readonly string Domain;
		public string UserName;

		/// <summary>
		/// Describes the local machine: host name, local IP, an empty session ID,
		/// GetQualifiedUserName's result as the domain argument, and an empty user name. The empty
		/// session ID makes Initialize skip its session check.
		/// </summary>
		public ClientInfo() : this(System.Net.Dns.GetHostName(), CommonSockets.GetLocalIpAddress(), string.Empty, GetQualifiedUserName(), string.Empty)
		{
		}

		public ClientInfo(string machineName, string ipAddress, string sessionId, string domain, string userName)
		{
			this.MachineName = machineName;
			this.IpAddress = ipAddress;
			this.SessionId = sessionId;
			this.Domain = domain;
			this.UserName = userName;
		}

		private static string GetQualifiedUserName()
		{
			return Environment.UserDomainName + StringTable.GetString4() + Environment.UserName;
		}

		public string DecodedDomain()
		{
			string domain = this.Domain;
			// Translation works on a local copy, so Domain itself is left unchanged.
			CommonStrings.TranslateSpecialCharacters(ref domain);
			return domain;
		}

		public string DecodedUserName()
		{
			string userName = this.UserName;
			CommonStrings.TranslateSpecialCharacters(ref userName);
			return userName;
		}
	}
}
