using App.Strings;
using Taldelor.Key.Utilities;
using Licensing;
using Licensing3;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Licensing2
{
    /// <summary>
    /// Dongle backend: the licence rows are read from the key and decoded by the inner decoders.
    /// As IFlagSet it gives the decoders the row layout of the key:
    /// rows 0-16 module bits, 17-28 bitmap, 29-40 alternate bitmap, 41-42 slots, 43 issue year,
    /// 44 expiry date, 45-124 entry table (odd rows names, even rows entries).
    /// </summary>
    internal sealed partial class KeyMapping : IFlagSet
    {
        /// <summary>
        /// Modules that are never counted (see LicenseInfo): their entries always hold one licence.
        /// </summary>
        internal static readonly List<int> KeyIds = new List<int> { LicenseInfo.SpecialModuleId, 45 };
        private const int FirstRow = 0;
        private const int LastRow = 124;
        private readonly System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
        private readonly LicenseFile keyFile;
        private byte[][] encryptedRows;
        private byte[][] decodedRows;
        private string expiryText;
        private readonly BitStreamDecoder moduleBits;
        private readonly IKeyValidator expiryChecker;
        private readonly IRecordIndex bitmap;
        private readonly IRecordIndex alternateBitmap;
        private readonly IIndexProvider slots;

        internal KeyMapping()
        {
            this.keyFile = new LicenseFile(new WIBUKEYLib.WibuKey());
            // Every decoder takes its select codes from the row numbers it decodes.
            this.moduleBits = new BitStreamDecoder(this.keyFile, this.encoding, this, Enumerable.Range(this.Option1(), this.Option2() - this.Option1() + 1));
            this.expiryChecker = new ExpiryChecker(this.keyFile, this.encoding, this, Enumerable.Range(1, LastRow));
            this.bitmap = new BitmapVerifier(this.keyFile, this.encoding, this, Enumerable.Range(this.Option6(), this.Option7() - this.Option6() + 1), Enumerable.Range(this.Option6(), this.Option7() - this.Option6() + 1));
            this.alternateBitmap = new AlternateBitmapVerifier(this.keyFile, this.encoding, this, Enumerable.Range(this.Option10(), this.Option11() - this.Option10() + 1), Enumerable.Range(this.Option10(), this.Option11() - this.Option10() + 1));
            // Slot blocks are numbered by position / 4, so block 15 is the first slot row.
            this.slots = new SlotVerifier(this.keyFile, this.encoding, this, Enumerable.Range(this.Option12() - 15, 17));
            this.Activate();
        }

        #region ILicenseState

        /// <summary>
        /// The serial number of the key.
        /// </summary>
        public int Generation()
        {
            return this.keyFile.SerialNumber();
        }

        /// <summary>
        /// The year read from the key; a later requested year is refused.
        /// </summary>
        public int Limit()
        {
            return this.expiryChecker.CountMismatches(this.encryptedRows, this.decodedRows);
        }

        /// <summary>
        /// The expiry date text read by the last Activate.
        /// </summary>
        public string Tag()
        {
            return this.expiryText;
        }

        public int Status()
        {
            return 0;
        }

        /// <summary>
        /// The entry table, with dependents kept only where the key grants them.
        /// </summary>
        public LicenseRegistry Snapshot()
        {
            List<int> granted = ((IIndexProvider)this.moduleBits).ResolveIndices(this.encryptedRows, this.decodedRows);
            granted.AddRange(this.bitmap.FindKeys(this.encryptedRows, this.decodedRows));
            granted.AddRange(this.alternateBitmap.FindKeys(this.encryptedRows, this.decodedRows));
            granted.AddRange(this.slots.ResolveIndices(this.encryptedRows, this.decodedRows));
            ILicenseSource entries = new EntryTableReader(this.keyFile, this.encoding, this, this.Option8() + 1, granted, new List<int>());
            LicenseRegistry registry = new LicenseRegistry();
            foreach (LicenseInfo entry in entries.LoadEntries(this.encryptedRows, this.decodedRows))
            {
                if (entry != null)
                {
                    registry.AddModule(entry);
                }
            }
            return registry;
        }

        /// <summary>
        /// Reads the module's own bit in the key.
        /// </summary>
        public bool Apply(int moduleId, LicenseRegistry registry)
        {
            IIndexProvider moduleBits = this.moduleBits;
            if (moduleBits.Map().ContainsKey(moduleId))
            {
                return moduleBits.MatchesAt(this.encryptedRows, this.decodedRows, moduleId);
            }
            if (this.slots.Map().ContainsKey(moduleId))
            {
                return this.slots.MatchesAt(this.encryptedRows, this.decodedRows, moduleId);
            }
            return this.bitmap.IsMatch(this.encryptedRows, this.decodedRows, moduleId) || this.alternateBitmap.IsMatch(this.encryptedRows, this.decodedRows, moduleId);
        }

        /// <summary>
        /// Checks the key again: the rows are read anew and an expired key is refused.
        /// </summary>
        public void Activate()
        {
            this.Reload();
            if (this.expiryChecker.TryValidate(this.encryptedRows, this.decodedRows, out this.expiryText))
            {
                ExceptionThrower.ThrowLicenseExpired(CommonStrings.GetExtendedMessage(CommonStrings.KEY_FORMAT));
            }
        }

        public void Deactivate()
        {
            this.keyFile.Close();
        }

        /// <summary>
        /// Reads every row from the key; decoded rows start empty again.
        /// </summary>
        public void Reload()
        {
            this.encryptedRows = new byte[LastRow + 1][];
            for (int row = FirstRow; row <= LastRow; row++)
            {
                this.encryptedRows[row] = this.keyFile.ReadRow(row);
            }
            this.decodedRows = new byte[LastRow + 1][];
        }

        void IVerifiable.VerifyAssembly(string key, string password, out string responseKey, out string responsePassword)
        {
            string decryptedPassword = Crypto.DecryptString(password);
            if (!Crypto.DecryptString(key, decryptedPassword).Equals(StringTable.GetString1601()))
            {
                ExceptionThrower.ThrowInvalidAssembly();
            }
            string random = Crypto.GetRandomString();
            responsePassword = Crypto.EncryptString(random);
            responseKey = Crypto.EncryptString(StringTable.GetString1601(), random);
        }

        #endregion

        #region IFlagSet

        public int Option1() { return 0; }
        public int Option2() { return 16; }
        public int Option3() { return 43; }
        public int Option4() { return 44; }
        public int Option5() { return FirstRow; }
        public int Option6() { return 17; }
        public int Option7() { return 28; }
        public int Option8() { return 45; }
        public int Option9() { return 124; }
        public int Option10() { return 29; }
        public int Option11() { return 40; }
        public int Option12() { return 41; }
        public int Option13() { return 42; }
        public int Option14() { return LastRow; }

        #endregion

        internal sealed partial class BitStreamDecoder
        {
            private readonly Dictionary<int, List<int>> indexMap;
            private readonly LicenseFile sourceFile;
            private readonly System.Text.ASCIIEncoding asciiEncoder;
            private readonly List<int> rowOffsets;
            private readonly int segmentLength;
            private readonly int endIndex;

            /// <summary>
            /// Decrypts the row only while its decoded slot is still null. The index is the row's
            /// position within the segment.
            /// </summary>
            private void LoadRow(byte[] encrypted, ref byte[] decoded, int index)
            {
                if (decoded == null)
                {
                    decoded = this.sourceFile.Decrypt(this.rowOffsets[index], encrypted);
                }
            }

            /// <summary>
            /// Four positions share a row, each in its own 14-character field whose 8 digits start
            /// at (position % 4) * 14 + 6; bit 0 is the most significant of 16.
            /// </summary>
            private bool TestBit(byte[] block, int position, int bit)
            {
                return (Convert.ToInt32(this.asciiEncoder.GetString(block).Substring(position % 4 * 14 + 6, 8)) & Convert.ToInt32(Math.Pow(2.0, (double)(15 - bit)))) != 0;
            }
        }
    }
}
