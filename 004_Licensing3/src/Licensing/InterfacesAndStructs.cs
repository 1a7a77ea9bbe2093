/*
 * Declares contracts and interop layouts only: interfaces for reading license records, mapping row
 * indices, validating keys and storing per-client key data, and structs whose StructLayout
 * attributes fix how the marshaler lays them out in unmanaged memory. No member here has a body,
 * so all behavior lives in the implementing types. Several Licensing3 interfaces extend
 * IVerifiable from Taldelor.Key.Utilities, so every implementer of them must also supply
 * VerifyAssembly. Three namespaces share the file, and the using directives let each one reach the
 * others' types.
 */
using Licensing;
using Licensing3;
using Taldelor.Key.Access;
using Taldelor.Key.Utilities;
using Taldelor.Key.Utilities.Native;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using WIBUKEYLib;

namespace Licensing
{
	internal interface IRecordReader
	{
		int Count();

		int Capacity();

		string Label();

		LicenseRegistry Fetch();

		bool Contains(int moduleId, LicenseRegistry registry);
	}

	internal interface IIndexProvider
	{
		int Length();

		int MaxLength();

		Dictionary<int, List<int>> Map();

		/// <summary>
		/// Takes two jagged byte arrays and returns a list of ints; how the two arrays relate is
		/// left to the implementer.
		/// </summary>
		List<int> ResolveIndices(byte[][] encryptedRows, byte[][] decodedRows);

		bool MatchesAt(byte[][] encryptedRows, byte[][] decodedRows, int key);
	}

	internal interface IKeyValidator
	{
		/// <summary>
		/// As with any out parameter, an implementer must assign expiryText on every return path,
		/// including when the method returns false.
		/// </summary>
		bool TryValidate(byte[][] encryptedRows, byte[][] decodedRows, out string expiryText);

		int CountMismatches(byte[][] encryptedRows, byte[][] decodedRows);
	}

	/// <summary>
	/// Exposes fourteen int-returning members with no parameters.
	/// </summary>
	internal interface IFlagSet
	{
		int Option1();

		int Option2();

		int Option3();

		int Option4();

		int Option5();

		int Option6();

		int Option7();

		int Option8();

		int Option9();

		int Option10();

		int Option11();

		int Option12();

		int Option13();

		int Option14();
	}

	internal interface IRecordIndex
	{
		int Size();

		int Capacity();

		/// <summary>
		/// Maps each int key to a single int, unlike IIndexProvider.Map, which maps a key to a list
		/// of ints.
		/// </summary>
		Dictionary<int, int> Lookup();

		List<int> FindKeys(byte[][] encryptedRows, byte[][] decodedRows);

		bool IsMatch(byte[][] encryptedRows, byte[][] decodedRows, int key);
	}

	internal interface ILicenseSource
	{
		int Version();

		int Revision();

		IEnumerable<LicenseInfo> LoadEntries(byte[][] encryptedRows, byte[][] decodedRows);
	}

	/// <summary>
	/// Size fixes the marshaled size at 275 bytes. Under Pack=1 the fields take only 4 + 4 + 12 =
	/// 20 bytes in a 32-bit process, or 24 with an 8-byte pointer, so the rest is trailing padding.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 275, Pack = 1)]
	internal struct PackedHeader
	{
		public uint Magic;

		/// <summary>
		/// LPStr marshals the string as a pointer to a null-terminated ANSI buffer, so the field
		/// holds a pointer and not inline characters.
		/// </summary>
		[MarshalAs(UnmanagedType.LPStr)]
		public string Name;

		public ushort Flags;

		public short Version;

		public ushort Offset;

		public ushort Length;

		public ushort Checksum;

		private ushort Reserved;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct NativeSessionData
	{
		public int Handle;

		public int Status;

		public uint Timestamp;

		public int Token;

		public SessionHandle Principal;

		public SessionContext Context;

		/// <summary>
		/// NativeEntry is a struct, so it is embedded inline, and its declared 263 bytes count
		/// toward this layout.
		/// </summary>
		public NativeEntry Entry;

		public int Retries;

		public int Timeout;

		public string Owner;

		/// <summary>
		/// By default a bool field in a marshaled struct takes 4 bytes, not 1.
		/// </summary>
		public bool IsActive;

		public int Priority;

		public bool IsLocked;

		public uint Expiry;
	}

	/// <summary>
	/// Five uints take exactly 20 bytes, which matches the declared Size.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 20, Pack = 1)]
	internal struct HeaderInfo
	{
		public uint Major;

		public uint Minor;

		public uint Build;

		public uint Revision;

		public uint Flags;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	internal struct NativeBlock
	{
		public uint Id;

		public uint Kind;

		public uint Offset;

		public uint Size;

		private uint Reserved;

		/// <summary>
		/// Under Pack=8 in a 64-bit process this field aligns to offset 24, leaving 4 padding bytes
		/// after offset 20, for 40 bytes in all. In a 32-bit process there is no gap and the total
		/// is 28.
		/// </summary>
		public IntPtr BaseAddress;

		public IntPtr Limit;
	}

	[StructLayout(LayoutKind.Sequential, Size = 263, Pack = 1)]
	internal struct NativeEntry
	{
		public uint Tag;

		public int Index;

		[MarshalAs(UnmanagedType.LPStr)]
		public string Path;
	}

	/// <summary>
	/// Four uints take 16 bytes, with no padding under any packing.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	internal struct NativeCounters
	{
		public uint Reads;

		public uint Writes;

		public uint Hits;

		public uint Misses;
	}

	/// <summary>
	/// With no StructLayout attribute, the C# default applies: sequential layout with default
	/// packing, so pointer fields align to their natural size.
	/// </summary>
	internal struct NativeProcessInfo
	{
		public int ProcessId;

		[MarshalAs(UnmanagedType.LPStr)]
		public string ImagePath;

		[MarshalAs(UnmanagedType.LPStr)]
		public string CommandLine;

		public IntPtr Handle;

		public uint ThreadCount;

		public uint Priority;

		[MarshalAs(UnmanagedType.LPStr)]
		public string UserName;

		public uint SessionId;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct NativeHandleInfo
	{
		public uint Access;

		[MarshalAs(UnmanagedType.LPStr)]
		public string Description;

		public byte Kind;

		public byte Level;

		public ushort Width;

		/// <summary>
		/// HandleRef marshals as its wrapped handle and keeps its wrapper object alive for the
		/// duration of the call.
		/// </summary>
		public HandleRef Handle;

		private uint Reserved1;

		public ushort Count;

		private ushort Reserved2;

		private uint Reserved3;

		private uint Reserved4;
	}
}

namespace Taldelor.Key.Utilities
{
	public interface IVerifiable
	{
		/// <summary>
		/// Returns nothing directly, so every implementer must assign both out parameters on every
		/// path.
		/// </summary>
		void VerifyAssembly(string data, string key, out string newData, out string newKey);
	}
}

namespace Licensing3
{
	internal interface IKeyRecord : IVerifiable
	{
		string ToText();

		void Load(string text);

		void Update(string text);
	}

	internal struct NativeModuleInfo
	{
		public int Index;

		[MarshalAs(UnmanagedType.LPStr)]
		public string Name;

		[MarshalAs(UnmanagedType.LPStr)]
		public string Path;

		public IntPtr BaseAddress;

		public uint Size;

		public uint Checksum;

		public int Flags;

		[MarshalAs(UnmanagedType.LPStr)]
		public string Version;

		public uint Timestamp;

		public uint Alignment;

		public IntPtr Limit;
	}

	internal interface IKeyStore : IVerifiable
	{
		int Count();

		int Capacity();

		string Name();

		IKeyRecord ActiveRecord();

		void Store(ClientInfo client, string application, int year, string edition, ICollection<int> protections);

		/// <summary>
		/// Takes the same first four parameters as Store, but a BaseMapper in place of the
		/// collection of ints.
		/// </summary>
		void StoreMapped(ClientInfo client, string application, int year, string edition, BaseMapper newMapper);

		bool Contains(ClientInfo client, int module);

		bool HasEntry(ClientInfo client, int module);

		bool[] VerifyAll(ClientInfo client, int[] modules);

		bool[] VerifyEach(ClientInfo client, int[] modules);

		string Resolve(ClientInfo client, string table);

		bool TryMatch(ClientInfo client, string name, object parameters);

		bool Exists(ClientInfo client, string custom);

		bool Matches(ClientInfo client, string type, object item);

		void Import(ClientInfo client);

		void Export(ClientInfo client, string application);

		void Reset();
	}

	internal interface ILicenseState : IVerifiable
	{
		int Generation();

		int Limit();

		string Tag();

		int Status();

		LicenseRegistry Snapshot();

		bool Apply(int moduleId, LicenseRegistry registry);

		void Activate();

		void Deactivate();

		void Reload();
	}

	/// <summary>
	/// In a 32-bit process, the two ushorts (4 bytes) plus the 4-byte string pointer fill exactly
	/// the declared 8 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8, Pack = 4)]
	internal struct NativeVersionInfo
	{
		public ushort Major;

		public ushort Minor;

		[MarshalAs(UnmanagedType.LPStr)]
		public string Label;
	}

	internal interface ILicenseOptions : IVerifiable
	{
		int Timeout();

		string Endpoint();

		bool IsEnabled();

		bool AllowOffline();

		bool AllowCache();
	}

	/// <summary>
	/// The values are consecutive integers, not powers of two, so they name positions rather than
	/// combinable bits. Each unassigned member continues counting from the previous explicit value,
	/// so Flag33 is 33 and Flag129 is 129. Blocks start at 0, 32, 64, 96 and 128, and values such
	/// as 30, 31 and 42 through 63 have no member.
	/// </summary>
	internal enum ProtectionFlags
	{
		Flag0 = 0,
		Flag1,
		Flag2,
		Flag3,
		Flag4,
		Flag5,
		Flag6,
		Flag7,
		Flag8,
		Flag9,
		Flag10,
		Flag11,
		Flag12,
		Flag13,
		Flag14,
		Flag15,
		Flag16,
		Flag17,
		Flag18,
		Flag19,
		Flag20,
		Flag21,
		Flag22,
		Flag23,
		Flag24,
		Flag25,
		Flag26,
		Flag27,
		Flag28,
		Flag29,
		Flag32 = 32,
		Flag33,
		Flag34,
		Flag35,
		Flag36,
		Flag37,
		Flag38,
		Flag39,
		Flag40,
		Flag41,
		Flag64 = 64,
		Flag65,
		Flag66,
		Flag67,
		Flag96 = 96,
		Flag97,
		Flag98,
		Flag99,
		Flag100,
		Flag101,
		Flag102,
		Flag103,
		Flag104,
		Flag105,
		Flag128 = 128,
		Flag129
	}
}
