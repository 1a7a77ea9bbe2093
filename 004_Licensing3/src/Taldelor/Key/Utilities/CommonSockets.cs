/*
 * Wraps a string for transfer and unwraps it again. PrepareDataToSend encrypts the data with a
 * fresh random key, encrypts that key with Crypto's default key, and stores both as attributes on
 * one XML element. RestoreData reverses these steps, so the attribute names must match.
 * GetLocalIpAddress separately reports the host's first non-IPv6 address.
 */
using System.Net;
using System.Net.Sockets;
using System.Xml;
using App.Strings;

namespace Taldelor.Key.Utilities
{
    public static class CommonSockets
    {
        public const string Localhost_Address = "127.0.0.1";

        public static string RestoreData(string data)
        {
            XmlDocument document = new XmlDocument();
            // A null XmlResolver keeps LoadXml from resolving external resources referenced in the
            // incoming XML.
            document.XmlResolver = null;
            document.LoadXml(data);
            // The per-message key is recovered with the default key and then used to decrypt the
            // data attribute.
            string key = Crypto.DecryptString(document.DocumentElement.GetAttribute(StringTable.GetString148()));
            return Crypto.DecryptString(document.DocumentElement.GetAttribute(StringTable.GetString149()), key);
        }

        public static string PrepareDataToSend(string data)
        {
            XmlDocument document = new XmlDocument();
            XmlNode node = document.CreateElement(StringTable.GetString150());
            string encryptedKey = string.Empty;
            string encryptedData = string.Empty;
            // A new random key is made for each call, so the same input gives different output.
            string key = Crypto.GetRandomString();
            encryptedKey = Crypto.EncryptString(key);
            encryptedData = Crypto.EncryptString(data, key);
            XmlAttribute dataAttribute = document.CreateAttribute(StringTable.GetString149());
            dataAttribute.Value = encryptedData;
            node.Attributes.Append(dataAttribute);
            XmlAttribute keyAttribute = document.CreateAttribute(StringTable.GetString148());
            keyAttribute.Value = encryptedKey;
            node.Attributes.Append(keyAttribute);
            document.AppendChild(node);
            return document.InnerXml;
        }
        
        /// <summary>
        /// Walks the DNS address list past IPv6 entries. It returns the first other address, or the
        /// string-table fallback when every address is IPv6 or the list is empty.
        /// </summary>
        public static string GetLocalIpAddress()
        {
            IPHostEntry hostEntry = Dns.GetHostEntry(Dns.GetHostName());
            int index = 0;
            while ((index < hostEntry.AddressList.Length) && (hostEntry.AddressList[index].AddressFamily == AddressFamily.InterNetworkV6))
            {
                index = index + 1;
            }
            if (index < hostEntry.AddressList.Length)
            {
                return hostEntry.AddressList[index].ToString();
            }
            return StringTable.GetString151();
        }
    }
}
