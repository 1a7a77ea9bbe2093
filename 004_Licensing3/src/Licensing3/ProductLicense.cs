/*
 * Wraps one named record in LicenseStorage. The constructor loads the type, level, tag, hours,
 * module ids and entry names from the stored file, or keeps the supplied defaults when no file
 * exists. The entry methods update the file first and then apply the same change to the in-memory
 * lists. The expiry queries go back to the file on every call instead of caching. Report passes
 * the cached module ids on to a LicenseRegistry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using App.Strings;
using Licensing;

namespace Licensing3
{
    internal sealed class ProductLicense
    {
        private readonly string name;

        private int typeCode;

        private int levelCode;

        private int validityHours;

        private string productTag;

        /// <summary>
        /// Null when no file existed at load time or the stored attribute was empty; Report treats
        /// null and an empty list the same way.
        /// </summary>
        private global::System.Collections.Generic.List<int> moduleIds;

        private global::System.Collections.Generic.List<string> entryNames;

        internal ProductLicense(string name, int typeCode, int levelCode, string productTag, int validityHours)
		{
			bool isEmpty = string.IsNullOrEmpty(name);
			if (isEmpty)
			{
				new global::System.ArgumentException(StringTable.qN());
			}
			this.name = name;
			this.LoadLicense(typeCode, levelCode, productTag, validityHours);
		}

		internal int TypeCode()
		{
			return this.typeCode;
		}

		internal int LevelCode()
		{
			return this.levelCode;
		}

		internal string ProductTag()
		{
			return this.productTag;
		}

		internal int ValidityHours()
		{
			return this.validityHours;
		}

		/// <summary>
		/// Reads the file fresh on each call and throws FileNotFoundException when no record is
		/// stored.
		/// </summary>
		internal global::System.DateTime Expiry()
		{
			return global::Licensing3.LicenseStorage.ReadExpiryFromFile(this.name);
		}

		internal bool HasStoredLicense()
		{
			return global::System.IO.File.Exists(global::Licensing3.LicenseStorage.GetKeyPath(this.name));
		}

		/// <summary>
		/// Returns true when a stored record was found, though the constructor ignores the result.
		/// Stored values win over the defaults, which apply only to a name that has no file yet.
		/// </summary>
		private bool LoadLicense(int defaultTypeCode, int defaultLevelCode, string defaultProductTag, int defaultValidityHours)
		{
			bool result = false;
			global::System.Xml.XmlDocument xmlDocument = global::Licensing3.LicenseStorage.LoadLicenseDocument(this.name);
			bool loaded = xmlDocument != null;
			if (loaded)
			{
				global::Licensing3.LicenseStorage.ReadLicenseFields(xmlDocument, out this.typeCode, out this.levelCode, out this.productTag, out this.validityHours);
				this.moduleIds = global::Licensing3.LicenseStorage.ParseIds(xmlDocument);
				this.entryNames = global::Licensing3.LicenseStorage.ParseNames(xmlDocument);
				result = true;
			}
			else
			{
				this.productTag = defaultProductTag;
				this.typeCode = defaultTypeCode;
				this.levelCode = defaultLevelCode;
				this.validityHours = defaultValidityHours;
				this.moduleIds = null;
				this.entryNames = null;
			}
			return result;
		}

		/// <summary>
		/// Sets the expiry to now plus validityHours only if none is set yet; for example, 48 hours
		/// at 10:00 gives 10:00 two days later. Returns false when an expiry already exists or no
		/// file exists, so repeat calls never extend the trial.
		/// </summary>
		public bool StartTrial()
		{
			bool changed;
			global::Licensing3.LicenseStorage.SetExpiry(this.name, global::System.DateTime.Now.AddHours((double)this.validityHours), true, out changed);
			return changed;
		}

		/// <summary>
		/// Writes NeverExpires unconditionally, which lets a later StartTrial set a new expiry.
		/// </summary>
		public void ResetExpiry()
		{
			bool changed;
			global::Licensing3.LicenseStorage.SetExpiry(this.name, global::Licensing3.LicenseStorage.NeverExpires, false, out changed);
		}

		public void AddEntry(string entryName, string extraXml)
		{
			global::System.Xml.XmlDocument xmlDocument;
			global::System.Xml.XmlNode xmlNode = null;
			// The first node of the extra XML that is neither a declaration nor a comment becomes
			// the node imported into a newly created record. It is ignored when the record already
			// exists.
			bool hasExtra = !string.IsNullOrEmpty(extraXml);
			if (hasExtra)
			{
				xmlDocument = new global::System.Xml.XmlDocument();
				xmlDocument.XmlResolver = null;
				xmlDocument.LoadXml(extraXml);
				bool parsed = xmlDocument != null;
				if (parsed)
				{
					xmlNode = xmlDocument.FirstChild;
					while (xmlNode is global::System.Xml.XmlDeclaration || xmlNode is global::System.Xml.XmlComment)
					{
						xmlNode = xmlNode.NextSibling;
					}
				}
			}
			xmlDocument = global::Licensing3.LicenseStorage.AddLicenseEntry(this.name, entryName, this.typeCode, this.levelCode, this.productTag, this.validityHours, xmlNode);
			bool noEntries = this.entryNames == null;
			if (noEntries)
			{
				this.entryNames = new global::System.Collections.Generic.List<string>();
			}
			this.entryNames.Add(entryName);
			// Module ids are re-read from the document that storage returns instead of being
			// carried over.
			this.moduleIds = global::Licensing3.LicenseStorage.ParseIds(xmlDocument);
		}

		public void Report(global::Licensing.LicenseRegistry registry)
		{
			bool hasModules = this.moduleIds != null && this.moduleIds.Count > 0;
			if (hasModules)
			{
				// A copy of moduleIds is passed, so later changes to this object's list do not
				// reach the registry's entry.
				global::Licensing.LicenseInfo info = new global::Licensing.LicenseInfo
				{
					ModuleId = -1,
					DependentModules = new global::System.Collections.Generic.List<int>(this.moduleIds)
				};
				registry.AddModule(info);
			}
		}

		public void RemoveEntry(string entryName)
		{
			// Storage deletes the file when this was its last entry. List.Remove drops only the
			// first matching name.
			global::Licensing3.LicenseStorage.RemoveLicenseEntry(this.name, entryName);
			bool hasEntries = this.entryNames != null;
			if (hasEntries)
			{
				this.entryNames.Remove(entryName);
			}
		}

		public bool IsExpired()
		{
			global::System.DateTime dateTime = global::Licensing3.LicenseStorage.ReadExpiryFromFile(this.name);
			// NeverExpires never counts as expired; only a real date earlier than now does.
			return dateTime != global::Licensing3.LicenseStorage.NeverExpires && dateTime < global::System.DateTime.Now;
		}

		/// <summary>
		/// Zero once a real expiry has passed. Otherwise this is the ticks from now until the
		/// expiry, which for NeverExpires is the distance to that sentinel date.
		/// </summary>
		public long GetRemainingTicks()
		{
			global::System.DateTime dateTime = global::Licensing3.LicenseStorage.ReadExpiryFromFile(this.name);
			bool expired = dateTime != global::Licensing3.LicenseStorage.NeverExpires && dateTime < global::System.DateTime.Now;
			long result;
			if (expired)
			{
				result = 0L;
			}
			else
			{
				result = dateTime.Subtract(global::System.DateTime.Now).Ticks;
			}
			return result;
		}

		/// <summary>
		/// Holds the same value as LicenseStorage.NeverExpires, because it is parsed from the same
		/// string with the same format.
		/// </summary>
		public static readonly global::System.DateTime UnlimitedExpiry = global::System.DateTime.ParseExact(StringTable.GetString132(), StringTable.qJ(), CultureInfo.InvariantCulture, DateTimeStyles.None);
    }
}
