/*
 * Keeps a per-name license record as an XML document that is encrypted as a whole and stored in
 * one file under the key location from CommonConfig. ComputePaths derives both the file path and a
 * named system mutex from the same name, and every method that touches the file takes that mutex,
 * so processes sharing the name take turns. Writers load the current document, edit its entry list
 * or expiry attribute, then re-encrypt and overwrite the file. The parse helpers read fields back
 * out of a loaded document. An expiry equal to NeverExpires marks a record whose expiry has not
 * yet been set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using App.Strings;
using Taldelor.Key.Utilities;

namespace Licensing3
{
    internal static class LicenseStorage
    {
        /// <summary>
        /// Encrypts the whole serialized XML with Crypto.EncryptString and overwrites the file, so
        /// the file never holds plain XML; LoadLicenseDocument reverses this with DecryptString.
        /// Every caller holds the name's mutex while this runs.
        /// </summary>
        private static void SaveDocument(global::System.Xml.XmlDocument document, string filePath)
		{
			global::System.IO.File.WriteAllText(filePath, global::Taldelor.Key.Utilities.Crypto.EncryptString(document.OuterXml));
		}

		/// <summary>
		/// Builds a detached element that carries the entry name in a single attribute, and the
		/// caller appends it. ParseNames reads the same attribute name back, so the two must stay
		/// in step.
		/// </summary>
		private static global::System.Xml.XmlNode CreateEntryNode(global::System.Xml.XmlDocument document, string entryName)
		{
			global::System.Xml.XmlElement xmlElement = document.CreateElement(StringTable.pp());
			global::System.Xml.XmlAttribute xmlAttribute = document.CreateAttribute(StringTable.QU());
			xmlAttribute.Value = entryName;
			xmlElement.Attributes.Append(xmlAttribute);
			return xmlElement;
		}

		private static void RemoveEntryNode(global::System.Xml.XmlNode parent, string entryName)
		{
			// Formats the entry name into an XPath template and removes only the first matching
			// child. When nothing matches the parent is left unchanged, which lets AddLicenseEntry
			// call this unconditionally before appending.
			global::System.Xml.XmlNode xmlNode = parent.SelectSingleNode(StringTable.qF() + string.Format(StringTable.qf(), entryName));
			bool found = xmlNode != null;
			if (found)
			{
				parent.RemoveChild(xmlNode);
			}
		}

		/// <summary>
		/// Discards the mutex name and returns only the file path, for callers that just test
		/// whether the file exists.
		/// </summary>
		internal static string GetKeyPath(string name)
		{
			string mutexName;
			string result;
			ComputePaths(name, out mutexName, out result);
			return result;
		}

		internal static void ComputePaths(string name, out string mutexName, out string filePath)
		{
			bool isNull = name == null;
			if (isNull)
			{
				throw new global::System.ArgumentNullException(StringTable.qG());
			}
			// The mutex name is prefix + name + suffix, and it also serves as the file name, so
			// one name always maps to one file and one lock. A null name throws before any path is
			// built.
			mutexName = StringTable.qg() + name + StringTable.qH();
			filePath = global::Taldelor.Key.Utilities.CommonConfig.GetKeyLocation() + StringTable.GetString4() + mutexName;
		}

		internal static global::System.Xml.XmlDocument LoadLicenseDocument(string name)
		{
			string mutexName;
			string filePath;
			global::Licensing3.LicenseStorage.ComputePaths(name, out mutexName, out filePath);
			global::System.Xml.XmlDocument result = null;
			// The mutex is named and created unowned, so it is shared across processes, and
			// WaitOne blocks while another holder has it. A .NET Mutex is re-entrant on its owning
			// thread, which is why the writers below can call this method while they already hold
			// the same mutex.
			using (global::System.Threading.Mutex mutex = new global::System.Threading.Mutex(false, mutexName))
			{
				mutex.WaitOne();
				try
				{
					bool exists = global::System.IO.File.Exists(filePath);
					if (exists)
					{
						result = new global::System.Xml.XmlDocument();
						// With no resolver, loading fetches no external DTDs or entities. A
						// missing file leaves result null rather than throwing; ReadExpiryFromFile
						// throws instead.
						result.XmlResolver = null;
						result.LoadXml(global::Taldelor.Key.Utilities.Crypto.DecryptString(global::System.IO.File.ReadAllText(filePath)));
					}
				}
				finally
				{
					mutex.ReleaseMutex();
				}
			}
			return result;
		}

		/// <summary>
		/// Creates or updates the record and returns the document as written. For an existing file
		/// only the entry list changes: the type, level, tag, hours and extra node parameters are
		/// used only when the file is first created.
		/// </summary>
		internal static global::System.Xml.XmlDocument AddLicenseEntry(string name, string entryName, int typeCode, int levelCode, string productTag, int validityHours, global::System.Xml.XmlNode extraNode)
		{
			bool isNull = name == null;
			if (isNull)
			{
				throw new global::System.ArgumentNullException(StringTable.qG());
			}
			bool entryIsNull = entryName == null;
			if (entryIsNull)
			{
				throw new global::System.ArgumentNullException(StringTable.qh());
			}
			global::System.Xml.XmlDocument xmlDocument = null;
			string mutexName;
			string filePath;
			global::Licensing3.LicenseStorage.ComputePaths(name, out mutexName, out filePath);
			using (global::System.Threading.Mutex mutex = new global::System.Threading.Mutex(false, mutexName))
			{
				mutex.WaitOne();
				try
				{
					bool exists = global::System.IO.File.Exists(filePath);
					if (exists)
					{
						// Re-reads the file under the mutex already held. Any entry with the same
						// name is removed first, so adding a name twice leaves one entry for it.
						xmlDocument = global::Licensing3.LicenseStorage.LoadLicenseDocument(name);
						global::System.Xml.XmlNode xmlNode = xmlDocument.SelectSingleNode(StringTable.qI());
						global::Licensing3.LicenseStorage.RemoveEntryNode(xmlNode, entryName);
						global::System.Xml.XmlNode newChild = global::Licensing3.LicenseStorage.CreateEntryNode(xmlDocument, entryName);
						xmlNode.AppendChild(newChild);
					}
					else
					{
						// A new record gets the NeverExpires expiry on its root, so SetExpiry with
						// onlyIfUnset treats it as unset and a trial can be started later.
						xmlDocument = new global::System.Xml.XmlDocument();
						global::System.Xml.XmlNode xmlNode = xmlDocument.CreateElement(StringTable.qi());
						global::System.Xml.XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(StringTable.PX());
						xmlAttribute.Value = global::Licensing3.LicenseStorage.NeverExpires.ToString(StringTable.qJ(), CultureInfo.InvariantCulture);
						xmlNode.Attributes.Append(xmlAttribute);
						xmlAttribute = xmlDocument.CreateAttribute(StringTable.qj());
						xmlAttribute.Value = typeCode.ToString();
						xmlNode.Attributes.Append(xmlAttribute);
						xmlAttribute = xmlDocument.CreateAttribute(StringTable.qK());
						xmlAttribute.Value = levelCode.ToString();
						xmlNode.Attributes.Append(xmlAttribute);
						xmlAttribute = xmlDocument.CreateAttribute(StringTable.qk());
						xmlAttribute.Value = productTag;
						xmlNode.Attributes.Append(xmlAttribute);
						xmlAttribute = xmlDocument.CreateAttribute(StringTable.qL());
						xmlAttribute.Value = validityHours.ToString();
						xmlNode.Attributes.Append(xmlAttribute);
						bool hasExtra = extraNode != null;
						if (hasExtra)
						{
							// ImportNode with a deep copy is needed because extraNode belongs to
							// another document, and the copy brings all of its descendants.
							xmlNode.AppendChild(xmlDocument.ImportNode(extraNode, true));
						}
						global::System.Xml.XmlNode entriesNode = xmlDocument.CreateElement(StringTable.pP());
						entriesNode.AppendChild(global::Licensing3.LicenseStorage.CreateEntryNode(xmlDocument, entryName));
						xmlNode.AppendChild(entriesNode);
						xmlDocument.AppendChild(xmlNode);
					}
					// Runs in both branches while the mutex is still held.
					global::Licensing3.LicenseStorage.SaveDocument(xmlDocument, filePath);
				}
				finally
				{
					mutex.ReleaseMutex();
				}
			}
			return xmlDocument;
		}

		/// <summary>
		/// Returns null when no file exists; otherwise it returns the edited document, even if the
		/// file was just deleted.
		/// </summary>
		internal static global::System.Xml.XmlDocument RemoveLicenseEntry(string name, string entryName)
		{
			bool isNull = name == null;
			if (isNull)
			{
				throw new global::System.ArgumentNullException(StringTable.qG());
			}
			string mutexName;
			string filePath;
			global::Licensing3.LicenseStorage.ComputePaths(name, out mutexName, out filePath);
			global::System.Xml.XmlDocument xmlDocument = null;
			using (global::System.Threading.Mutex mutex = new global::System.Threading.Mutex(false, mutexName))
			{
				mutex.WaitOne();
				try
				{
					bool exists = global::System.IO.File.Exists(filePath);
					if (exists)
					{
						xmlDocument = global::Licensing3.LicenseStorage.LoadLicenseDocument(name);
						global::System.Xml.XmlNode xmlNode = xmlDocument.SelectSingleNode(StringTable.qI());
						global::Licensing3.LicenseStorage.RemoveEntryNode(xmlNode, entryName);
						// When the removal leaves the entry container with no children, the whole
						// file is deleted instead of saved, so the next AddLicenseEntry builds a
						// fresh record with a NeverExpires expiry.
						bool isEmpty = xmlNode.ChildNodes.Count == 0;
						if (isEmpty)
						{
							global::System.IO.File.Delete(filePath);
                        }
						else
						{
							global::Licensing3.LicenseStorage.SaveDocument(xmlDocument, filePath);
						}
					}
				}
				finally
				{
					mutex.ReleaseMutex();
				}
			}
			return xmlDocument;
		}

		/// <summary>
		/// changed stays false when the file is missing or when onlyIfUnset finds an expiry already
		/// set. The document is saved whenever the file exists, even when nothing changed.
		/// </summary>
		internal static global::System.Xml.XmlDocument SetExpiry(string name, global::System.DateTime expiry, bool onlyIfUnset, out bool changed)
		{
			bool isNull = name == null;
			if (isNull)
			{
				throw new global::System.ArgumentNullException(StringTable.qG());
			}
			changed = false;
			global::System.Xml.XmlDocument xmlDocument = null;
			string mutexName;
			string filePath;
			global::Licensing3.LicenseStorage.ComputePaths(name, out mutexName, out filePath);
			using (global::System.Threading.Mutex mutex = new global::System.Threading.Mutex(false, mutexName))
			{
				mutex.WaitOne();
				try
				{
					bool exists = global::System.IO.File.Exists(filePath);
					if (exists)
					{
						xmlDocument = global::Licensing3.LicenseStorage.LoadLicenseDocument(name);
						global::System.Xml.XmlNode xmlNode = xmlDocument.SelectSingleNode(StringTable.ql());
						global::System.Xml.XmlAttribute xmlAttribute = xmlNode.Attributes[StringTable.PX()];
						if (onlyIfUnset)
						{
							// Unset means an empty value or the exact NeverExpires text. For
							// example, with StartTrial called twice, the first call writes Now +
							// hours and sets changed; the second sees a real date and leaves it
							// alone.
							bool isUnset = string.IsNullOrEmpty(xmlAttribute.Value) || xmlAttribute.Value == StringTable.GetString132();
							if (isUnset)
							{
								// Written with the same format and invariant culture that
								// ParseExpiry expects, so the value round-trips.
								xmlAttribute.Value = expiry.ToString(StringTable.qJ(), CultureInfo.InvariantCulture);
								changed = true;
							}
						}
						else
						{
							xmlAttribute.Value = expiry.ToString(StringTable.qJ(), CultureInfo.InvariantCulture);
							changed = true;
						}
						global::Licensing3.LicenseStorage.SaveDocument(xmlDocument, filePath);
					}
				}
				finally
				{
					mutex.ReleaseMutex();
				}
			}
			return xmlDocument;
		}

		internal static global::System.DateTime ReadExpiryFromFile(string name)
		{
			bool isNull = name == null;
			if (isNull)
			{
				throw new global::System.ArgumentNullException(StringTable.qG());
			}
			string mutexName;
			string path;
			global::Licensing3.LicenseStorage.ComputePaths(name, out mutexName, out path);
			// This initial value is never returned: the method either throws or assigns the parsed
			// expiry.
			global::System.DateTime result = global::Licensing3.LicenseStorage.NeverExpires;
			using (global::System.Threading.Mutex mutex = new global::System.Threading.Mutex(false, mutexName))
			{
				mutex.WaitOne();
				try
				{
					bool missing = !global::System.IO.File.Exists(path);
					if (missing)
					{
						// Unlike LoadLicenseDocument, this treats a missing file as an error, so
						// Expiry, IsExpired and GetRemainingTicks throw for a name with no stored
						// record.
						throw new global::System.IO.FileNotFoundException(null, path);
					}
					result = global::Licensing3.LicenseStorage.ParseExpiry(global::Licensing3.LicenseStorage.LoadLicenseDocument(name));
				}
				finally
				{
					mutex.ReleaseMutex();
				}
			}
			return result;
		}

		internal static global::System.DateTime ParseExpiry(global::System.Xml.XmlDocument document)
		{
			bool isNull = document == null;
			if (isNull)
			{
				throw new global::System.ArgumentNullException(StringTable.qM());
			}
			// A null or empty attribute value maps to DateTime.MaxValue. Any other text must match
			// the shared format exactly, or ParseExact throws FormatException.
			string value = document.SelectSingleNode(StringTable.ql()).Attributes[StringTable.PX()].Value;
			bool hasValue = !string.IsNullOrEmpty(value);
			global::System.DateTime result;
			if (hasValue)
			{
				result = global::System.DateTime.ParseExact(value, StringTable.qJ(), CultureInfo.InvariantCulture, DateTimeStyles.None);
			}
			else
			{
				result = global::System.DateTime.MaxValue;
			}
			return result;
		}

		/// <summary>
		/// Returns null, not an empty list, when the attribute is empty. For example, "3,7" gives
		/// [3, 7]. Each item goes through Int32.Parse, so a non-numeric item throws
		/// FormatException.
		/// </summary>
		internal static global::System.Collections.Generic.List<int> ParseIds(global::System.Xml.XmlDocument document)
		{
			bool isNull = document == null;
			if (isNull)
			{
				throw new global::System.ArgumentNullException(StringTable.qM());
			}
			string value = document.SelectSingleNode(StringTable.qm()).Attributes[StringTable.pA()].Value;
			global::System.Collections.Generic.List<int> result = null;
			bool hasValue = !string.IsNullOrEmpty(value);
			if (hasValue)
			{
				string[] array = value.Split(new char[]
				{
					','
				});
				bool hasItems = array != null && array.Length != 0;
				if (hasItems)
				{
					result = new global::System.Collections.Generic.List<int>(array.Length);
					foreach (string idText in array)
					{
						result.Add(global::System.Int32.Parse(idText));
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Flattens the names from every child of the entry container: an attribute holding "a,b"
		/// adds two names, and an empty one adds none. With no children the result is an empty
		/// list, not null.
		/// </summary>
		internal static global::System.Collections.Generic.List<string> ParseNames(global::System.Xml.XmlDocument document)
		{
			bool isNull = document == null;
			if (isNull)
			{
				throw new global::System.ArgumentNullException(StringTable.qM());
			}
			global::System.Xml.XmlNode xmlNode = document.SelectSingleNode(StringTable.qI());
			global::System.Collections.Generic.List<string> list = new global::System.Collections.Generic.List<string>(xmlNode.ChildNodes.Count);
			foreach (object obj in xmlNode.ChildNodes)
			{
				global::System.Xml.XmlNode entryNode = (global::System.Xml.XmlNode)obj;
				string value = entryNode.Attributes[StringTable.QU()].Value;
				bool hasValue = !string.IsNullOrEmpty(value);
				if (hasValue)
				{
					list.AddRange(new global::System.Collections.Generic.List<string>(value.Split(new char[]
					{
						','
					})));
				}
			}
			return list;
		}

		/// <summary>
		/// Reads the four attributes that AddLicenseEntry writes when it creates a record. The
		/// integer fields go through Convert.ToInt32, so non-numeric text throws FormatException.
		/// </summary>
		internal static void ReadLicenseFields(global::System.Xml.XmlDocument document, out int typeCode, out int levelCode, out string productTag, out int validityHours)
		{
			bool isNull = document == null;
			if (isNull)
			{
				throw new global::System.ArgumentNullException(StringTable.qM());
			}
			global::System.Xml.XmlNode xmlNode = document.SelectSingleNode(StringTable.ql());
			typeCode = global::System.Convert.ToInt32(xmlNode.Attributes[StringTable.qj()].Value);
			levelCode = global::System.Convert.ToInt32(xmlNode.Attributes[StringTable.qK()].Value);
			productTag = xmlNode.Attributes[StringTable.qk()].Value;
			validityHours = global::System.Convert.ToInt32(xmlNode.Attributes[StringTable.qL()].Value);
		}

		/// <summary>
		/// Sentinel for "no expiry set", parsed once when the type loads from a fixed string in the
		/// shared format. SetExpiry compares the raw attribute text against that same string.
		/// </summary>
		public static readonly global::System.DateTime NeverExpires = global::System.DateTime.ParseExact(StringTable.GetString132(), StringTable.qJ(), CultureInfo.InvariantCulture, DateTimeStyles.None);
	}
}
