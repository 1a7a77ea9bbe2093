/*
 * Base for the mapper passed to KeyAccessManager.StoreMapped. Subclasses override the members they
 * need, and the defaults return null, -1 or true. ApplyMapper checks Modules, and the protection
 * strings feed LicenseRegistry.GetProtection, where null evaluates to all '0'. The explicit
 * IVerifiable.VerifyAssembly runs the same challenge-response as KeyAccessManager's, so
 * Verifiable.VerifyAssembly can check a mapper.
 */
using App.Strings;
using Taldelor.Key.Utilities;
using System.Collections.Generic;

namespace Taldelor.Key.Access
{
	public abstract class BaseMapper : IVerifiable
	{
		private const string VerificationKey = "<verification-key>";
		private short scope;

		public short Scope
		{
			get
			{
				return scope;
			}
			set
			{
				scope = value;
			}
		}

		public virtual bool AllowGroupsWithNoLicenses
		{
			get
			{
				return true;
			}
		}

		public virtual List<int> Groups
		{
			get
			{
				return null;
			}
		}

		public virtual List<int> Modules
		{
			get
			{
				return null;
			}
		}

		public virtual List<string> KnownAssemblies
		{
			get
			{
				return null;
			}
		}

		public virtual int WebServicesModule
		{
			get
			{
				return -1;
			}
		}

		public virtual int CrystalReportsModule
		{
			get
			{
				return -1;
			}
		}

		/// <summary>
		/// Left at null, Resolve returns an all-'0' code, and TryMatch, Exists and Matches evaluate
		/// with no matching entry.
		/// </summary>
		public virtual string GetTableProtections(string table)
		{
			return null;
		}

		public virtual string GetCommandProtections(string name, object parameters)
		{
			return null;
		}

		public virtual string GetCustomProtections(string custom)
		{
			return null;
		}

		public virtual string GetCustomProtections(string type, object item)
		{
			return null;
		}

		void IVerifiable.VerifyAssembly(string token, string key, out string response, out string responseKey)
		{
			string decryptedKey = Crypto.DecryptString(key);
			if (!Crypto.DecryptString(token, decryptedKey).Equals(StringTable.GetString1601()))
			{
				Licensing.ExceptionThrower.ThrowInvalidAssembly();
			}

			string randomKey = Crypto.GetRandomString();
			responseKey = Crypto.EncryptString(randomKey);
			response = Crypto.EncryptString(StringTable.GetString1601(), randomKey);
		}

		protected BaseMapper()
		{
		}
	}
}
