using System;
using System.Runtime.InteropServices;

using Licensing;
using Taldelor.Key.Utilities;

namespace Licensing3
{
	/// <summary>
	/// The licence held in the dongle. Rows are read from the key's memory one at a time, blocks
	/// are decrypted by the key under a select code, and licence entries are the key's user codes;
	/// sessions are opened with firm code 0. Every call that the driver fails ends in a
	/// HardwareException.
	/// </summary>
	internal sealed class LicenseFile
	{
		/// <summary>
		/// Bytes read for one row; the longest row a decoder reads is an entry row of 1000 bytes.
		/// </summary>
		private const int RowLength = 1000;
		private readonly NativeApiBase driver;
		private readonly ResourceHandle resource;

		internal LicenseFile(NativeApiBase driver)
		{
			this.driver = driver;
			this.resource = driver.AccessResource(0, IntPtr.Zero);
			this.CheckDriver();
		}

		private void CheckDriver()
		{
			int error = this.driver.GetLastError();
			if (error != 0)
			{
				ExceptionThrower.ThrowHardware(CommonStrings.GetExtendedMessage(CommonStrings.KEY_NOT_AVAILABLE) + error.ToString());
			}
		}

		/// <summary>
		/// Query flags 0 ask the key for its serial number, flags n + 1 for row n.
		/// </summary>
		private byte[] Query(uint flags, int length)
		{
			byte[] data = new byte[length];
			GCHandle buffer = GCHandle.Alloc(data, GCHandleType.Pinned);
			try
			{
				this.driver.QueryResource(this.resource, flags, buffer.AddrOfPinnedObject(), (uint)data.Length);
				this.CheckDriver();
			}
			finally
			{
				buffer.Free();
			}
			return data;
		}

		internal int SerialNumber()
		{
			return BitConverter.ToInt32(this.Query(0, 4), 0);
		}

		/// <summary>
		/// Reads one row of the key's memory.
		/// </summary>
		internal byte[] ReadRow(int row)
		{
			return this.Query((uint)row + 1, RowLength);
		}

		/// <summary>
		/// Decrypts a block in the key under the given select code and returns the plain bytes; the
		/// input array is left as it is.
		/// </summary>
		internal byte[] Decrypt(int selectCode, byte[] data)
		{
			byte[] result = new byte[data.Length];
			SessionHandle session = this.driver.OpenSession(this.resource, 0, selectCode, 0, 0, IntPtr.Zero);
			this.CheckDriver();
			GCHandle input = GCHandle.Alloc(data, GCHandleType.Pinned);
			GCHandle output = GCHandle.Alloc(result, GCHandleType.Pinned);
			try
			{
				this.driver.CryptSession(session, 0, input.AddrOfPinnedObject(), output.AddrOfPinnedObject(), (uint)data.Length, IntPtr.Zero);
				this.CheckDriver();
			}
			finally
			{
				input.Free();
				output.Free();
				this.driver.CloseSession(session);
			}
			return result;
		}

		/// <summary>
		/// True when the key holds the entry, that is when a session on that user code opens.
		/// </summary>
		internal bool ContainsEntry(int entryIndex)
		{
			SessionHandle session = this.driver.OpenSession(this.resource, 0, IntPtr.Zero, 0, entryIndex, IntPtr.Zero);
			bool found = this.driver.GetLastError() == 0;
			if (found)
			{
				this.driver.CloseSession(session);
			}
			return found;
		}

		/// <summary>
		/// Number of entries the key holds one after another from firstEntry on.
		/// </summary>
		internal int GetEntryCount(int firstEntry)
		{
			int count = 0;
			while (this.ContainsEntry(firstEntry + count))
			{
				count++;
			}
			return count;
		}

		internal void Close()
		{
			this.driver.ReleaseResource(this.resource);
		}
	}
}
