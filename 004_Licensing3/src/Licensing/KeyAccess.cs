/*
 * Keeps track of clients sharing a license key and answers their requests over TCP. KeyListener
 * binds to a port read from configuration, accepts connections asynchronously, reads one buffer
 * from each, hands the restored text to BaseKeyServer.ProcessData and sends the reply before
 * closing the socket. A KeySession holds one client's identity, its group, the ConnectedUserList
 * of users on it and a set of timers keyed by string. ReleaseUser removes a user and hands the
 * session back to BaseKeyServer once no users are left. KeySessionList stores sessions, finds them
 * by IP address and session ID, and disposes their timers on removal.
 */
using App.Strings;
using Taldelor.Key.Access;
using Taldelor.Key.Utilities;
using System;
using System.Collections.Generic;
using System.Text;

namespace Licensing
{
	internal sealed class ConnectedUser
	{
		public string UserName;
		public string MachineName;

		public int UsageCount;

		public ConnectedUser(string userName, string machineName)
		{
			this.UserName = userName;
			this.MachineName = machineName;
			this.UsageCount = 1;
		}
	}

	/// <summary>
	/// List of ConnectedUser entries whose lookups go by user name only, so entries with the same
	/// name on different machines are not told apart.
	/// </summary>
	internal sealed class ConnectedUserList : IEnumerable<ConnectedUser>
	{
		private List<ConnectedUser> users = new List<ConnectedUser>();

		public int Count()
		{
			return this.users.Count;
		}

		public ConnectedUser FindUser(string userName)
		{
			// Returns the first entry whose name is equal by ordinal, case-sensitive string
			// comparison, or null if there is none.
			return this.users.Find((ConnectedUser user) => user.UserName == userName);
		}

		public void AddUser(ConnectedUser user)
		{
			this.users.Add(user);
		}

		public void RemoveUser(ConnectedUser user)
		{
			this.users.Remove(user);
		}

		public bool ContainsUser(string targetName)
		{
			return this.users.Find((ConnectedUser user) => user.UserName == targetName) != null;
		}

		public IEnumerator<ConnectedUser> GetUsers()
		{
			return this.users.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetUsers();
		}

		IEnumerator<ConnectedUser> System.Collections.Generic.IEnumerable<ConnectedUser>.GetEnumerator()
		{
			return this.GetUsers();
		}
	}

	/// <summary>
	/// Copies the requesting client's address, session, domain, machine and user at construction,
	/// together with the group it was granted.
	/// </summary>
	internal sealed class KeySession
	{
		private string hostName;
		private string ipAddress;
		private string sessionId;
		private string userDomain;
		private string userName;

		private int groupId;
		private ConnectedUserList users;
		private Dictionary<string, System.Threading.Timer> timers;

		public KeySession(ClientInfo client, int groupId)
		{
			this.ipAddress = client.IpAddress;
			this.sessionId = client.SessionId;
			this.userDomain = client.Domain;
			this.hostName = client.MachineName;
			this.userName = client.UserName;

			this.groupId = groupId;
			this.users = new ConnectedUserList();
			this.timers = new Dictionary<string, System.Threading.Timer>();
		}

		public string HostName()
		{
			return this.hostName;
		}

		public string IpAddress()
		{
			return this.ipAddress;
		}

		public string SessionId()
		{
			return this.sessionId;
		}

		public string UserDomain()
		{
			return this.userDomain;
		}

		public string UserName()
		{
			return this.userName;
		}

		public int GroupId()
		{
			return this.groupId;
		}

		public ConnectedUserList Users()
		{
			return this.users;
		}

		public Dictionary<string, System.Threading.Timer> Timers()
		{
			return this.timers;
		}

		/// <summary>
		/// Its signature fits System.Threading.TimerCallback, with the state holding the user name
		/// to release. When that user is found it is removed, and if the list is then empty the
		/// whole session goes back to BaseKeyServer and the release is logged with the client
		/// details and group description. A name not in the list changes nothing.
		/// </summary>
		public void ReleaseUser(object state)
		{
			try
			{
				string releasedUser = (string)state;
				ConnectedUser user = this.Users().FindUser(releasedUser);
				if (user != null)
				{
					this.Users().RemoveUser(user);
					if (this.Users().Count() == 0)
					{
						Taldelor.Key.Server.BaseKeyServer.ReturnSession(this);
						KeyUtilities.LogService.LogInformation(StringTable.GetString1711() + this.IpAddress() + StringTable.GetString1620() + this.HostName() + StringTable.GetString1621() + this.SessionId() + StringTable.GetString1622() + this.UserDomain() + StringTable.GetString1623() + this.UserName() + StringTable.GetString1624() + releasedUser + StringTable.GetString1712() + Taldelor.Key.Server.BaseKeyServer.GetGroupDescription(this.GroupId()));
					}
				}
			}
			catch (Exception ex)
			{
				// Errors, including a state that is not a string, are logged rather than rethrown,
				// because an unhandled exception on a timer thread would end the process.
				KeyUtilities.LogService.LogError(StringTable.GetString1713(), ex.Message + StringTable.GetString159() + ex.StackTrace);
			}
		}
	}

	internal sealed class KeySessionList : IEnumerable<KeySession>
	{
		private List<KeySession> sessions = new List<KeySession>();

		public int Count()
		{
			return this.sessions.Count;
		}

		public KeySession FindSession(KeySession session)
		{
			// Matches on IP address and session ID rather than on reference, so a freshly built
			// KeySession for the same client finds the stored one.
			return this.sessions.Find((KeySession item) => item.IpAddress() == session.IpAddress() && item.SessionId() == session.SessionId());
		}

		public KeySession SessionAt(int index)
		{
			return this.sessions[index];
		}

		public void AddSession(KeySession session)
		{
			if (session == null)
			{
				throw new ArgumentException(StringTable.GetString1714());
			}

			this.sessions.Add(session);
		}

		public void RemoveSession(KeySession session)
		{
			// Disposing the timers first stops further callbacks for a session that is about to
			// leave the list; the dictionary entries themselves are left in place.
			foreach (System.Threading.Timer timer in session.Timers().Values)
			{
				timer.Dispose();
			}
			this.sessions.Remove(session);
		}

		public IEnumerator<KeySession> GetSessions()
		{
			return this.sessions.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetSessions();
		}

		IEnumerator<KeySession> System.Collections.Generic.IEnumerable<KeySession>.GetEnumerator()
		{
			return this.GetSessions();
		}
	}

	internal sealed class KeyListener
	{
		private const string ConfigSection = "KeyServer";
		private const string PortSetting = "LocalPort";
		private AsyncCallback receiveCallback;
		private System.Net.Sockets.Socket listener;

		public KeyListener()
		{
			KeyUtilities.LogService.LogInformation(StringTable.GetString1715());

			int port = Convert.ToInt32(CommonConfig.Get(CommonConfig.GetKeyLocation() + StringTable.GetString1657(), StringTable.GetString1716()));
			listener = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
			System.Net.IPEndPoint endPoint = new System.Net.IPEndPoint(System.Net.IPAddress.Any, port);
			listener.Bind(endPoint);
			listener.Listen(4);
			// Accepting starts at once, and each OnAccept queues the next accept, so the listener
			// keeps accepting only as long as that chain continues.
			listener.BeginAccept(new AsyncCallback(this.OnAccept), null);
		}

		private void BeginReceive(System.Net.Sockets.Socket client)
		{
			try
			{
				if (receiveCallback == null)
				{
					receiveCallback = new AsyncCallback(this.OnReceive);
				}

				ReceiveState state = new ReceiveState();
				state.socket = client;
				client.BeginReceive(state.buffer, 0, state.buffer.Length, System.Net.Sockets.SocketFlags.None, receiveCallback, state);
			}
			catch
			{
			}
		}

		private void OnAccept(IAsyncResult result)
		{
			try
			{
				System.Net.Sockets.Socket client = listener.EndAccept(result);
				BeginReceive(client);
				listener.BeginAccept(new AsyncCallback(this.OnAccept), null);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Handles exactly one read per connection: whatever arrived in the first read, up to 65536
		/// bytes, is treated as the whole request, and nothing more is read.
		/// </summary>
		private void OnReceive(IAsyncResult result)
		{
			try
			{
				ReceiveState state = (ReceiveState)result.AsyncState;
				int received = state.socket.EndReceive(result);
				// The array is one longer than the byte count and UTF-8 never yields more chars
				// than bytes, so the string always ends in at least one '\0', which the comparison
				// and RestoreData both see.
				char[] chars = new char[received + 1];
				System.Text.Decoder decoder = System.Text.Encoding.UTF8.GetDecoder();
				decoder.GetChars(state.buffer, 0, received, chars, 0);
				string data = new string(chars);
				if (data != StringTable.GetString1717())
				{
					// Decided from the restored request: if it contains the marker, the reply is
					// sent as plain ASCII, otherwise it is wrapped by PrepareDataToSend first.
					bool rawReply = CommonSockets.RestoreData(data).Contains(StringTable.GetString1718());
					data = Taldelor.Key.Server.BaseKeyServer.ProcessData(CommonSockets.RestoreData(data));
					byte[] reply;
					if (rawReply)
					{
						reply = Encoding.ASCII.GetBytes(data);
					}
					else
					{
						reply =Encoding.ASCII.GetBytes(CommonSockets.PrepareDataToSend(data));
					}
					state.socket.Send(reply);
					
					// One request gets one reply, and the connection is closed right after sending
					// it.
					state.socket.Close();
					state.socket = null;
				}
			}
			catch (Exception ex)
			{
				KeyUtilities.LogService.LogError(StringTable.GetString1719(), ex.Message + StringTable.GetString159() + ex.StackTrace);
			}
		}

		private class ReceiveState
		{
			private const int BufferSize = 65536;
			public System.Net.Sockets.Socket socket;
			public byte[] buffer = new byte[BufferSize];
		}
	}
}
