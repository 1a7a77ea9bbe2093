/*
 * Asks a licence server over TCP for licences and answers module queries from the reply. Each
 * request is an XML element carrying the caller's identity and this instance's id, sent over a
 * fresh connection; the reply is read until the server closes it. Lock fills the shared state: the
 * registry of module groups, plus the year, month and key name from the reply's data element. The
 * query methods read that registry; HasEntry first locks with default arguments when no lock has
 * been made. StoreMapped also keeps the mapper, and Resolve, TryMatch, Exists and Matches give
 * fixed answers while it is missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Xml;

using App.Strings;
using Licensing;
using Taldelor.Key.Utilities;
using Taldelor.Key.Access;

namespace Licensing3
{
	/// <summary>
	/// Client side of the key server (BaseKeyServer behind its KeyListener): each call sends one
	/// request prepared by CommonSockets to the server named in the key settings and reads the one
	/// reply. A lock request that the server refuses is thrown as NoLicensesException.
	/// </summary>
	internal sealed class KeyClient : IVerifiable, IKeyStore
	{
		/// <summary>
		/// The same id is sent with every request this instance makes.
		/// </summary>
		private readonly string connectionId = Guid.NewGuid().ToString();
		private LicenseRegistry registry;
		private BaseMapper mapper;
		private int validYear;
		private int validMonth;
		private string keyName;

		/// <summary>
		/// Sends the request and returns the restored reply. The server answers once and then
		/// closes the connection.
		/// </summary>
		private string Send(XmlDocument request)
		{
			// Server and port are read from the settings on every send, so changed settings apply
			// to the next request.
			string keyLocation = CommonConfig.GetKeyLocation();
			string server = CommonConfig.Get(keyLocation + Constants.KEY_CONFIGFOLDER, Constants.KEY_SERVER_NAME);
			// The port is converted outside the try, so a non-numeric port setting raises a format
			// error rather than the network error.
			int port = Convert.ToInt32(CommonConfig.Get(keyLocation + StringTable.GetString1657(), StringTable.GetString1716()));
			try
			{
				using (TcpClient connection = new TcpClient(server, port))
				{
					NetworkStream stream = connection.GetStream();
					byte[] data = Encoding.ASCII.GetBytes(CommonSockets.PrepareDataToSend(request.InnerXml));
					stream.Write(data, 0, data.Length);
					// ReadToEnd returns only once the server closes the connection, which is what
					// ends a reply.
					using (StreamReader reader = new StreamReader(stream, Encoding.ASCII))
					{
						return CommonSockets.RestoreData(reader.ReadToEnd());
					}
				}
			}
			catch (SocketException)
			{
				// Only socket failures become the network error; other I/O errors pass up
				// unchanged.
				ExceptionThrower.ThrowNetwork(CommonStrings.GetExtendedMessage(CommonStrings.CONNECTION_KEYSERVER));
				return null;
			}
		}

		/// <summary>
		/// A request element carrying the caller's identity, as ProcessData reads it.
		/// </summary>
		private XmlDocument CreateRequest(string name, ClientInfo client)
		{
			XmlDocument request = new XmlDocument();
			XmlElement root = request.CreateElement(name);
			root.SetAttribute(StringTable.GetString1639(), client.IpAddress);
			root.SetAttribute(StringTable.GetString1640(), client.MachineName);
			root.SetAttribute(StringTable.GetString725(), client.SessionId);
			root.SetAttribute(StringTable.GetString1641(), client.Domain);
			root.SetAttribute(StringTable.GetString1700(), client.UserName);
			root.SetAttribute(StringTable.GetString1703(), connectionId);
			request.AppendChild(root);
			return request;
		}

		/// <summary>
		/// Locks the licences for the given modules; the reply's groups become the registry.
		/// </summary>
		private void Lock(ClientInfo client, int year, ICollection<int> protections)
		{
			XmlDocument request = CreateRequest(StringTable.GetString1690(), client);
			// The module list and the requested year travel as attributes of the request's root
			// element.
			request.DocumentElement.SetAttribute(StringTable.GetString1702(), CommonStrings.FromList(protections));
			request.DocumentElement.SetAttribute(StringTable.GetString1605(), year.ToString());

			XmlDocument response = new XmlDocument();
			// With no resolver, parsing the reply fetches no external resources it names.
			response.XmlResolver = null;
			response.LoadXml(Send(request));
			XmlElement root = response.DocumentElement;
			// Any status other than the expected success value counts as a refusal, and the root's
			// message attribute becomes the exception text.
			if (root.GetAttribute(StringTable.GetString1603()) != StringTable.GetString1618())
			{
				ExceptionThrower.ThrowNoLicenses(root.GetAttribute(StringTable.GetString58()));
			}

			XmlElement data = (XmlElement)root.GetElementsByTagName(StringTable.GetString1604())[0];
			validYear = Convert.ToInt32(data.GetAttribute(StringTable.GetString1605()));
			validMonth = Convert.ToInt32(data.GetAttribute(StringTable.GetString23()));
			keyName = data.GetAttribute(StringTable.GetString1606());

			// Each lock replaces the registry, so groups from an earlier lock are dropped.
			registry = new LicenseRegistry();
			foreach (XmlElement group in data.GetElementsByTagName(StringTable.GetString1610()))
			{
				LicenseInfo info = new LicenseInfo();
				info.ModuleId = Convert.ToInt32(group.GetAttribute(StringTable.GetString1611()));
				// A group whose dependent list yields null gets an empty list rather than a null
				// one.
				info.DependentModules = new List<int>(CommonStrings.ToIntegerArray(group.GetAttribute(StringTable.GetString1612())) ?? new int[0]);
				registry.AddModule(info);
			}
		}

		/// <summary>
		/// Count gives the month and Capacity the year from the last lock's reply; both are 0
		/// before any lock.
		/// </summary>
		public int Count()
		{
			return validMonth;
		}

		public int Capacity()
		{
			return validYear;
		}

		public string Name()
		{
			return keyName;
		}

		public IKeyRecord ActiveRecord()
		{
			return null;
		}

		/// <summary>
		/// The token, decrypted under the caller's decrypted key, must equal the shared name. The
		/// reply is that name encrypted under a fresh random key, which is itself sent back
		/// encrypted.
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
			Lock(client, year, protections);
		}

		public void StoreMapped(ClientInfo client, string application, int year, string edition, BaseMapper newMapper)
		{
			// Without a mapper the lock is requested with a null module list.
			Lock(client, year, newMapper == null ? null : newMapper.Modules);
			if (newMapper != null)
			{
				mapper = newMapper;
				Verifiable.VerifyAssembly(mapper);
			}
		}

		public bool Contains(ClientInfo client, int module)
		{
			return registry.IsModuleAllowed(module);
		}

		public bool HasEntry(ClientInfo client, int module)
		{
			if (registry == null)
			{
				// On first use the lock is made with year 1900, no application, the unset edition
				// and no mapper; later calls reuse the registry.
				StoreMapped(client, string.Empty, 1900, Settings.UnsetMarker, null);
			}

			return registry.IsModuleAllowed(module);
		}

		/// <summary>
		/// Answers come from Contains, so this never starts a lock itself.
		/// </summary>
		public bool[] VerifyAll(ClientInfo client, int[] modules)
		{
			bool[] results = new bool[modules.Length];
			for (int index = 0; index < modules.Length; index++)
			{
				results[index] = Contains(client, modules[index]);
			}
			return results;
		}

		/// <summary>
		/// Goes through HasEntry, so the first module can trigger the lock.
		/// </summary>
		public bool[] VerifyEach(ClientInfo client, int[] modules)
		{
			bool[] results = new bool[modules.Length];
			for (int index = 0; index < modules.Length; index++)
			{
				results[index] = HasEntry(client, modules[index]);
			}
			return results;
		}

		public string Resolve(ClientInfo client, string table)
		{
			if (mapper == null)
			{
				return StringTable.GetString1822();
			}

			return registry.GetProtection(mapper.GetTableProtections(table), true, null);
		}

		public bool TryMatch(ClientInfo client, string name, object parameters)
		{
			if (mapper == null)
			{
				return false;
			}

			// A command matches only when the combined protection equals that one value.
			return registry.GetProtection(mapper.GetCommandProtections(name, parameters), false, null).Equals(StringTable.GetString49());
		}

		public bool Exists(ClientInfo client, string custom)
		{
			if (mapper == null)
			{
				return false;
			}

			return registry.GetProtection(mapper.GetCustomProtections(custom), false, null).Equals(StringTable.GetString49());
		}

		public bool Matches(ClientInfo client, string type, object item)
		{
			if (mapper == null)
			{
				return false;
			}

			return registry.GetProtection(mapper.GetCustomProtections(type, item), false, null).Equals(StringTable.GetString49());
		}

		/// <summary>
		/// Releases the locked licences on the server.
		/// </summary>
		public void Export(ClientInfo client, string application)
		{
			// A release is sent only after a lock has filled the registry, and its reply is
			// ignored.
			if (registry != null)
			{
				Send(CreateRequest(StringTable.GetString1691(), client));
			}
		}

		/// <summary>
		/// Renews the lock on the server; a lock the server no longer holds is refused.
		/// </summary>
		public void Import(ClientInfo client)
		{
			// Here the whole restored reply is compared with the success value that Lock reads
			// from the status attribute.
			if (Send(CreateRequest(StringTable.GetString1692(), client)) != StringTable.GetString1618())
			{
				ExceptionThrower.ThrowNoLicenses(CommonStrings.GetExtendedMessage(CommonStrings.NO_LICENSES_AVAILABLE));
			}
		}

		/// <summary>
		/// Only the local key can be reset.
		/// </summary>
		public void Reset()
		{
			// Reset is always refused by this client.
			ExceptionThrower.ThrowSecurityCheck(CommonStrings.GetExtendedMessage(CommonStrings.KEY_TYPE));
		}
	}
}
