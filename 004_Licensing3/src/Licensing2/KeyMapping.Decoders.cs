/*
 * Turns encrypted license rows into module permission bits, an expiry date and a list of licensed
 * entries. Each nested reader covers its own range of rows, with the bounds taken from IFlagSet. A
 * row is decrypted through LicenseFile.Decrypt only when its slot in the shared decodedRows array
 * is still null, so a row decrypted by one call is reused by every later lookup on the same
 * arrays. The plaintext is then read as fixed-width ASCII decimal fields. The bitmap readers map a
 * numeric key to a row, a 16-bit word and a bit, while EntryTableReader pairs odd name rows with
 * even data rows to build LicenseInfo records.
 */
using App.Strings;
using KeyUtilities;
using Taldelor.Key.Utilities;
using Licensing;
using Licensing3;
using System;
using System.Collections.Generic;
namespace Licensing2
{
    internal sealed partial class KeyMapping : IVerifiable, ILicenseState
    {
        internal sealed partial class BitStreamDecoder : IIndexProvider
        {
            /// <summary>
            /// Returns the first row of this decoder's range, which ResolveIndices and MatchesAt
            /// add to every computed row offset.
            /// </summary>
            int IIndexProvider.Length()
            {
                return this.segmentLength;
            }
            int IIndexProvider.MaxLength()
            {
                return this.endIndex;
            }
            Dictionary<int, List<int>> IIndexProvider.Map()
            {
                return this.indexMap;
            }
            /// <summary>
            /// Loads every row from segmentLength to endIndex, then tests each indexMap entry,
            /// whose value is a [position, bit] pair. Four positions share one row, so position 9
            /// reads row segmentLength + 2.
            /// </summary>
            List<int> IIndexProvider.ResolveIndices(byte[][] encryptedRows, byte[][] decodedRows)
            {
                int offset = 0;
                // offset grows by 4 per row, so offset / 4 runs 0, 1, 2 and matches the relative
                // index that MatchesAt passes as position / 4 for the same row.
                for (int i = this.segmentLength; i <= this.endIndex; i++)
                {
                    this.LoadRow(encryptedRows[i], ref decodedRows[i], offset / 4);
                    offset += 4;
                }
                List<int> list = new List<int>();
                LogService.LogInformation(StringTable.GetString1869());
                foreach (System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<int>> current in this.indexMap)
                {
                    int position = current.Value[0];
                    // Entries at position 66 are never reported, whatever their bit holds.
                    int skippedPosition = 66;
                    if (position != skippedPosition)
                    {
                        int bit = current.Value[1];
                        // Integer division groups positions into rows. For example, positions 8 to
                        // 11 all land on row segmentLength + 2.
                        int row = position / 4 + this.segmentLength;
                        if (this.TestBit(decodedRows[row], position, bit))
                        {
                            list.Add(current.Key);
                        }
                    }
                }
                return list;
            }
            /// <summary>
            /// Loads only the one row holding the key, and reuses a row that is already decoded. A
            /// key missing from indexMap throws KeyNotFoundException rather than returning false.
            /// </summary>
            bool IIndexProvider.MatchesAt(byte[][] encryptedRows, byte[][] decodedRows, int key)
            {
                int position = this.indexMap[key][0];
                int bit = this.indexMap[key][1];
                int row = position / 4 + this.segmentLength;
                this.LoadRow(encryptedRows[row], ref decodedRows[row], position / 4);
                return this.TestBit(decodedRows[row], position, bit);
            }
        }
        /// <summary>
        /// Decides whether the license has expired by comparing a date stored in one decrypted row
        /// with the local date, and reads a separate year value from another row.
        /// </summary>
        internal sealed class ExpiryChecker : IKeyValidator
        {
            private readonly LicenseFile blockDecryptor;
            private readonly System.Text.ASCIIEncoding encoding;
            private readonly int dateBlockIndex;
            private readonly int yearBlockIndex;
            /// <summary>
            /// Holds the decryption keys, looked up by row index minus one, so entry 0 serves row 1
            /// and a row index of 0 would fall outside the list.
            /// </summary>
            private readonly List<int> blockIndices;
            /// <summary>
            /// Decrypts only when the slot is still null, so a row shared with another reader is
            /// decrypted once. The ref lets the result land directly in the caller's decodedRows
            /// array.
            /// </summary>
            private void DecodeExpiryBlock(byte[] encrypted, ref byte[] decoded, int index)
            {
                if (decoded == null)
                {
                    decoded = this.blockDecryptor.Decrypt(this.blockIndices[index - 1], encrypted);
                }
            }
            /// <summary>
            /// Every dependency is required. The indices are copied into a new list, so later
            /// changes to the caller's sequence do not affect the key lookup. The date row and the
            /// year row come from Option4 and Option3.
            /// </summary>
            internal ExpiryChecker(LicenseFile decryptor, System.Text.ASCIIEncoding textEncoding, IFlagSet flags, IEnumerable<int> indices)
            {
                if (decryptor == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1864(), StringTable.GetString1865());
                }
                if (textEncoding == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1866(), StringTable.GetString1865());
                }
                if (flags == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1867(), StringTable.GetString1865());
                }
                if (indices == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1868(), StringTable.GetString1865());
                }
                this.blockDecryptor = decryptor;
                this.encoding = textEncoding;
                this.blockIndices = new System.Collections.Generic.List<int>(indices);
                this.dateBlockIndex = flags.Option4();
                this.yearBlockIndex = flags.Option3();
            }
            /// <summary>
            /// Returns true when expired. If CheckTrialRegistry already reports true, the date row
            /// is never read and expiryText stays null, so callers must handle a null text together
            /// with a true result.
            /// </summary>
            bool IKeyValidator.TryValidate(byte[][] encryptedRows, byte[][] decodedRows, out string expiryText)
            {
                bool expired = PlatformHelper.CheckTrialRegistry();
                expiryText = null;
                if (!expired)
                {
                    this.DecodeExpiryBlock(encryptedRows[this.dateBlockIndex], ref decodedRows[this.dateBlockIndex], this.dateBlockIndex);
                    string @string = this.encoding.GetString(decodedRows[this.dateBlockIndex]);
                    // The plaintext is read as fixed 14-character fields, and the digits of each
                    // field sit at offsets 6 to 13, 20 to 27 and 34 to 41. A shorter string makes
                    // Substring throw, and non-digit text makes Convert.ToInt32 throw a
                    // FormatException.
                    int expiryDay = Convert.ToInt32(@string.Substring(6, 8));
                    int expiryMonth = Convert.ToInt32(@string.Substring(20, 8));
                    int expiryYear = Convert.ToInt32(@string.Substring(34, 8));
                    // The value 65535 in all three fields selects a fixed string-table text
                    // instead of a formatted date. Because year 65535 is never below the current
                    // year, the comparison below leaves such a license unexpired.
                    if (expiryDay == 65535 && expiryMonth == 65535 && expiryYear == 65535)
                    {
                        expiryText = StringTable.GetString133();
                    }
                    else
                    {
                        // Builds the text as year, then month, then day, each padded according to
                        // format strings from the string table.
                        expiryText = expiryYear.ToString(StringTable.GetString134()) + expiryMonth.ToString(StringTable.GetString135()) + expiryDay.ToString(StringTable.GetString135());
                    }
                    // Uses local time, so the result can change with the machine's time zone near
                    // midnight.
                    DateTime now = DateTime.Now;
                    int day = now.Day;
                    int month = now.Month;
                    int year = now.Year;
                    // The license expires on the stored day itself, not after it. With an expiry
                    // of 15 March 2025, the 14th is still valid, the 15th is expired, and any date
                    // in April 2025 or in 2026 is expired.
                    if (year > expiryYear)
                    {
                        expired = true;
                    }
                    else
                    {
                        if (year == expiryYear)
                        {
                            if (month > expiryMonth)
                            {
                                expired = true;
                            }
                            else
                            {
                                if (month == expiryMonth && day >= expiryDay)
                                {
                                    expired = true;
                                }
                            }
                        }
                    }
                }
                return expired;
            }
            /// <summary>
            /// Returns the number read from the 8-digit field at offsets 48 to 55 of the year row,
            /// not a mismatch count. It decrypts that row on demand with the same key rule as the
            /// date row.
            /// </summary>
            int IKeyValidator.CountMismatches(byte[][] encryptedRows, byte[][] decodedRows)
            {
                this.DecodeExpiryBlock(encryptedRows[this.yearBlockIndex], ref decodedRows[this.yearBlockIndex], this.yearBlockIndex);
                int year = Convert.ToInt32(this.encoding.GetString(decodedRows[this.yearBlockIndex]).Substring(48, 8));
                // Values below 1900 are treated as offsets from 1900, so 124 becomes 2024 and 99
                // becomes 1999. A value of 1900 or more is returned as is.
                if (year < 1900)
                {
                    year += 1900;
                }
                return year;
            }
        }
        /// <summary>
        /// Maps six ranges of 256 consecutive keys onto pairs of decrypted rows. Each row holds 8
        /// words of 16 bits, so the first row of a pair covers the first 128 keys and the second
        /// row covers the rest.
        /// </summary>
        internal sealed class BitmapVerifier : IRecordIndex
        {
            private readonly LicenseFile blockDecryptor;
            private readonly System.Text.ASCIIEncoding encoding;
            private readonly int startIndex;
            private readonly int endIndex;
            private readonly List<int> leftBlockIndices;
            private readonly List<int> rightBlockIndices;
            /// <summary>
            /// Word w is a six-digit decimal number at characters 7w+1 to 7w+6. The mask counts
            /// bits from the top, so bit 0 of a word is 32768 and bit 15 is 1. For example, key
            /// offset 35 uses mask 2^(15-3) = 4096.
            /// </summary>
            private int ReadBitValue(byte[] block, int word, int bit)
            {
                return (int)(Convert.ToInt32(this.encoding.GetString(block).Substring(7 * word + 1, 6)) & Convert.ToInt32(Math.Pow(2.0, (double)(15 - bit % 16))));
            }
            private bool IsBitSet(byte[] block, int word, int bit)
            {
                return this.ReadBitValue(block, word, bit) > 0;
            }
            /// <summary>
            /// A row is 56 encrypted bytes split into two 28-byte halves, and each half is
            /// decrypted with its own key from the left or right list at index - 17. Rows numbered
            /// below 17 therefore fall outside both lists, and an encrypted row shorter than 56
            /// bytes makes Array.Copy throw.
            /// </summary>
            private void DecodeKeyBlock(byte[] encrypted, ref byte[] decoded, int index)
            {
                if (decoded == null)
                {
                    byte[] leftHalf = new byte[28];
                    byte[] rightHalf = new byte[28];
                    byte[] result = new byte[28];
                    decoded = new byte[56];
                    Array.Copy(encrypted, 0, leftHalf, 0, 28);
                    Array.Copy(encrypted, 28, rightHalf, 0, 28);
                    result = this.blockDecryptor.Decrypt(this.leftBlockIndices[index - 17], leftHalf);
                    for (int j = 0; j < 28; j++)
                    {
                        // Copies the first 28 bytes of the decrypted left half into the first half
                        // of decoded. The second loop fills bytes 28 to 55 from the right half.
                        decoded[j] = System.Runtime.InteropServices.Marshal.ReadByte(result, j);
                    }
                    result = this.blockDecryptor.Decrypt(this.rightBlockIndices[index - 17], rightHalf);
                    for (int k = 28; k < 56; k++)
                    {
                        decoded[k] = System.Runtime.InteropServices.Marshal.ReadByte(result, k - 28);
                    }
                }
            }
            /// <summary>
            /// Each key is the first key of a 256-key range, and each value is the first of its two
            /// rows. The ranges run without gaps from 2000 to 3535 and use rows 17 to 28.
            /// </summary>
            private readonly Dictionary<int, int> offsetMap = new Dictionary<int, int>
            {
                {
                    2000,
                    17
                },
                {
                    2256,
                    19
                },
                {
                    2512,
                    21
                },
                {
                    2768,
                    23
                },
                {
                    3024,
                    25
                },
                {
                    3280,
                    27
                }
            };
            /// <summary>
            /// The row range comes from Option6 and Option7. The two key lists are copied so the
            /// caller cannot change them afterwards.
            /// </summary>
            internal BitmapVerifier(LicenseFile decryptor, System.Text.ASCIIEncoding textEncoding, IFlagSet flags, IEnumerable<int> leftIndices, IEnumerable<int> rightIndices)
            {
                if (decryptor == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1864(), StringTable.GetString1865());
                }
                if (textEncoding == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1866(), StringTable.GetString1865());
                }
                if (flags == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1867(), StringTable.GetString1865());
                }
                if (leftIndices == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1870(), StringTable.GetString1865());
                }
                if (rightIndices == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1871(), StringTable.GetString1865());
                }
                this.blockDecryptor = decryptor;
                this.encoding = textEncoding;
                this.startIndex = flags.Option6();
                this.endIndex = flags.Option7();
                this.leftBlockIndices = new System.Collections.Generic.List<int>(leftIndices);
                this.rightBlockIndices = new System.Collections.Generic.List<int>(rightIndices);
            }
            int IRecordIndex.Size()
            {
                return this.startIndex;
            }
            int IRecordIndex.Capacity()
            {
                return this.endIndex;
            }
            Dictionary<int, int> IRecordIndex.Lookup()
            {
                return this.offsetMap;
            }
            /// <summary>
            /// Decrypts every row in the configured range before scanning, because all 256 bits of
            /// all six ranges are tested. The rows named in offsetMap must lie inside
            /// startIndex..endIndex, or their decodedRows slot is still null when read.
            /// </summary>
            List<int> IRecordIndex.FindKeys(byte[][] encryptedRows, byte[][] decodedRows)
            {
                for (int i = this.startIndex; i <= this.endIndex; i++)
                {
                    this.DecodeKeyBlock(encryptedRows[i], ref decodedRows[i], i);
                }
                List<int> list = new List<int>();
                foreach (System.Collections.Generic.KeyValuePair<int, int> current in this.offsetMap)
                {
                    for (int bit = 0; bit < 256; bit++)
                    {
                        int row;
                        int word;
                        // Example: key 2300 is offset 44 from base 2256, so it reads row 19, word
                        // 2 and mask 2^(15-12) = 8. Offset 200 would read row 20, word 4.
                        if (bit < 128)
                        {
                            row = current.Value;
                            word = bit / 16;
                        }
                        else
                        {
                            row = current.Value + 1;
                            word = (bit - 128) / 16;
                        }
                        if (this.IsBitSet(decodedRows[row], word, bit))
                        {
                            // The reported key is the range base plus the bit offset, which is the
                            // reverse of the lookup in IsMatch.
                            list.Add(current.Key + bit);
                        }
                    }
                }
                return list;
            }
            /// <summary>
            /// Decrypts only the one row the key needs and returns false for keys outside all six
            /// ranges, for example 1999 or 3536.
            /// </summary>
            bool IRecordIndex.IsMatch(byte[][] encryptedRows, byte[][] decodedRows, int key)
            {
                using (Dictionary<int, int>.Enumerator enumerator = this.offsetMap.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        System.Collections.Generic.KeyValuePair<int, int> current = enumerator.Current;
                        // Both bounds are inclusive, so base + 255 is the last key of a range and
                        // base + 256 belongs to the next one.
                        if (key >= current.Key && key <= current.Key + 255)
                        {
                            int row;
                            int word;
                            if (key - current.Key < 128)
                            {
                                row = current.Value;
                                word = (key - current.Key) / 16;
                            }
                            else
                            {
                                row = current.Value + 1;
                                word = (key - current.Key - 128) / 16;
                            }
                            this.DecodeKeyBlock(encryptedRows[row], ref decodedRows[row], row);
                            return this.IsBitSet(decodedRows[row], word, key - current.Key);
                        }
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Builds LicenseInfo records from alternating rows: odd rows hold a plain module name and
        /// even rows hold encrypted entry data. The counts of consecutive entries are derived from
        /// the gaps between their start indices.
        /// </summary>
        internal sealed class EntryTableReader : ILicenseSource
        {
            private readonly LicenseFile blockDecryptor;
            private readonly System.Text.ASCIIEncoding encoding;
            private readonly List<int> keyIndices;
            private readonly List<int> extraKeys;
            private readonly int startIndex;
            private readonly int endIndex;
            private readonly int entryOffset;
            /// <summary>
            /// Odd rows are not encrypted, so the decoded slot points at the same array as the
            /// encrypted row. Even rows are decrypted with the key passed in by the caller.
            /// </summary>
            private void DecodeEntryBlock(byte[] encrypted, ref byte[] decoded, int index, int key)
            {
                if (decoded == null)
                {
                    if (index % 2 == 1)
                    {
                        decoded = encrypted;
                        return;
                    }
                    decoded = new byte[1000];
                    decoded = this.blockDecryptor.Decrypt(key, encrypted);
                }
            }
            /// <summary>
            /// entryOffset is the decryption key for the first even row, and each later even row
            /// uses the next key. The row range comes from Option8 and Option9.
            /// </summary>
            internal EntryTableReader(LicenseFile decryptor, System.Text.ASCIIEncoding textEncoding, IFlagSet flags, int offset, IEnumerable<int> keys, IEnumerable<int> additionalKeys)
            {
                if (decryptor == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1864(), StringTable.GetString1865());
                }
                if (textEncoding == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1866(), StringTable.GetString1865());
                }
                if (flags == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1867(), StringTable.GetString1865());
                }
                if (keys == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1872(), StringTable.GetString1865());
                }
                if (additionalKeys == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1873(), StringTable.GetString1865());
                }
                this.blockDecryptor = decryptor;
                this.encoding = textEncoding;
                this.startIndex = flags.Option8();
                this.endIndex = flags.Option9();
                this.entryOffset = offset;
                this.keyIndices = new System.Collections.Generic.List<int>(keys);
                this.extraKeys = new System.Collections.Generic.List<int>(additionalKeys);
            }
            int ILicenseSource.Version()
            {
                return this.startIndex;
            }
            int ILicenseSource.Revision()
            {
                return this.endIndex;
            }
            /// <summary>
            /// The first pass fills decodedRows, and the second pass parses it. Every odd row is
            /// aliased even if its slot was already set, while even rows are decrypted only when
            /// empty.
            /// </summary>
            IEnumerable<LicenseInfo> ILicenseSource.LoadEntries(byte[][] encryptedRows, byte[][] decodedRows)
            {
                int key = this.entryOffset;
                // Key numbering depends on how many even rows came before. With startIndex 5 and
                // entryOffset 10, row 5 is aliased, row 6 uses key 10 and row 8 uses key 11.
                for (int i = this.startIndex; i <= this.endIndex; i++)
                {
                    if (i % 2 == 1)
                    {
                        decodedRows[i] = encryptedRows[i];
                    }
                    else
                    {
                        this.DecodeEntryBlock(encryptedRows[i], ref decodedRows[i], i, key);
                        key++;
                    }
                }
                List<LicenseInfo> list = new List<LicenseInfo>();
                string text = string.Empty;
                int moduleId = -1;
                LicenseInfo previous = null;
                bool hasModule22 = false;
                // Each even row is built with the name and module id of the odd row before it. If
                // the range starts on an even row, the first entry gets an empty name and module
                // id -1.
                for (int j = this.startIndex; j <= this.endIndex; j++)
                {
                    if (j % 2 == 1)
                    {
                        text = this.encoding.GetString(decodedRows[j]);
                        // The name ends at the first occurrence of a separator taken from the
                        // string table. If the separator is missing, IndexOf returns -1 and
                        // Substring throws.
                        text = text.Substring(0, text.IndexOf(StringTable.GetString1874())).Trim();
                        if (ScanCodeTable.ExtendedNameToCodeMap.ContainsKey(text))
                        {
                            moduleId = ScanCodeTable.ExtendedNameToCodeMap[text];
                        }
                        else
                        {
                            // Names missing from the map fall back to the code of a fixed
                            // string-table name, so an unknown module never stops parsing.
                            moduleId = ScanCodeTable.ExtendedNameToCodeMap[StringTable.GetString129()];
                        }
                    }
                    else
                    {
                        // The builder receives the previous counted entry so it can set that
                        // entry's counts from the gap to its own start index.
                        KeyMapping.EntryTableReader.EntryBuilder builder = new KeyMapping.EntryTableReader.EntryBuilder(this.blockDecryptor, moduleId, text, this.encoding.GetString(decodedRows[j]), this.keyIndices, this.extraKeys, previous);
                        hasModule22 = (hasModule22 || moduleId == 22);
                        // Entries whose module id is in KeyIds have a fixed count of 1, so they
                        // never become the previous entry used for gap counting.
                        if (!KeyMapping.KeyIds.Contains(moduleId))
                        {
                            previous = builder.GetEntry();
                        }
                        // GetEntry returns null when the entry index is not in the license file,
                        // so the list can contain nulls and previous can become null.
                        list.Add(builder.GetEntry());
                    }
                }
                // The last counted entry has no successor to measure a gap against, so its count
                // comes from the license file instead.
                if (previous != null && !KeyMapping.KeyIds.Contains(previous.ModuleId))
                {
                    int count = this.blockDecryptor.GetEntryCount(previous.MinCount);
                    previous.MaxCount = count;
                    previous.CurrentCount = count;
                }
                // When extra keys exist but no row produced module 22, a synthetic module 22 entry
                // with count 1 carries those keys instead.
                if (!hasModule22 && this.extraKeys.Count > 0)
                {
                    LicenseInfo item = new LicenseInfo
                    {
                        ModuleId = 22,
                        Description = StringTable.GetString100(),
                        MaxCount = 1,
                        CurrentCount = 1,
                        DependentModules = new System.Collections.Generic.List<int>()
                    };
                    item.DependentModules.AddRange(this.extraKeys);
                    list.Add(item);
                }
                return list;
            }
            /// <summary>
            /// Parses one decrypted data row laid out as length@index@items and produces a
            /// LicenseInfo, or null when the index is not known to the license file.
            /// </summary>
            private class EntryBuilder
            {
                private readonly LicenseFile blockDecryptor;
                private readonly int entryIndex;
                private readonly LicenseInfo entry;
                public EntryBuilder(LicenseFile decryptor, int moduleId, string description, string data, List<int> keyIndices, List<int> extraKeys, LicenseInfo previous)
                {
                    if (decryptor == null)
                    {
                        throw new ArgumentNullException(StringTable.GetString1864(), StringTable.GetString1865());
                    }
                    if (keyIndices == null)
                    {
                        throw new ArgumentNullException(StringTable.GetString1872(), StringTable.GetString1865());
                    }
                    if (extraKeys == null)
                    {
                        throw new ArgumentNullException(StringTable.GetString1873(), StringTable.GetString1865());
                    }
                    this.blockDecryptor = decryptor;
                    // Fewer than three '@'-separated parts makes the indexing below throw
                    // IndexOutOfRangeException.
                    string[] parts = data.Split(new char[]
                    {
                        '@'
                    });
                    this.entryIndex = Convert.ToInt32(parts[1]);
                    // Only indices known to the license file produce an entry, and otherwise entry
                    // stays null.
                    if (this.blockDecryptor.ContainsEntry(this.entryIndex))
                    {
                        this.entry = new LicenseInfo();
                        this.entry.ModuleId = moduleId;
                        this.entry.Description = description;
                        this.entry.MinCount = this.entryIndex;
                        if (!KeyMapping.KeyIds.Contains(moduleId))
                        {
                            if (previous != null)
                            {
                                // The previous entry's count is the number of indices between the
                                // two starts. For example, previous start 10 and this start 15
                                // give 15 - 10 - 1 = 4.
                                previous.MaxCount = this.entry.MinCount - previous.MinCount - 1;
                                previous.CurrentCount = this.entry.MinCount - previous.MinCount - 1;
                            }
                        }
                        else
                        {
                            this.entry.MaxCount = 1;
                            this.entry.CurrentCount = 1;
                        }
                        this.entry.DependentModules = new System.Collections.Generic.List<int>();
                        int length = Convert.ToInt32(parts[0]);
                        // Only the first length - 7 characters of the third part are read as
                        // items. For example, length 20 keeps 13 characters, and a shorter third
                        // part makes Substring throw.
                        string[] items = parts[2].Substring(0, length - 7).Split(new char[]
                        {
                            ','
                        });
                        string[] itemArray = items;
                        for (int i = 0; i < itemArray.Length; i++)
                        {
                            string text = itemArray[i];
                            // An item containing the string-table marker is read as an inclusive
                            // range split on '#'. For example, parts "5" and "8" expand to codes
                            // 5, 6, 7 and 8, each mapped separately.
                            if (text.Contains(StringTable.GetString1875()))
                            {
                                string[] range = text.Split(new char[]
                                {
                                    '#'
                                });
                                int first = Convert.ToInt32(range[0]);
                                int last = Convert.ToInt32(range[1]);
                                for (int code = first; code <= last; code++)
                                {
                                    int mapped = ScanCodeTable.MapScanCode(code);
                                    // Only mapped codes present in keyIndices are kept. Two items
                                    // that map to the same code add it twice, because List.Add
                                    // does not deduplicate.
                                    if (keyIndices.Contains(mapped))
                                    {
                                        this.entry.DependentModules.Add(mapped);
                                    }
                                }
                            }
                            else
                            {
                                int mappedSingle = ScanCodeTable.MapScanCode(Convert.ToInt32(text));
                                if (keyIndices.Contains(mappedSingle))
                                {
                                    this.entry.DependentModules.Add(mappedSingle);
                                }
                            }
                        }
                        // Module 22 also receives every extra key, matching the synthetic entry
                        // that LoadEntries adds when no module 22 row exists.
                        if (moduleId == 22)
                        {
                            this.entry.DependentModules.AddRange(extraKeys);
                        }
                    }
                }
                internal LicenseInfo GetEntry()
                {
                    return this.entry;
                }
            }
        }
        /// <summary>
        /// Works like BitmapVerifier with four differences: rows are counted from startIndex, each
        /// stored word is offset by 900000, the encrypted halves start at different byte positions,
        /// and each row has its own pair of keys.
        /// </summary>
        internal sealed class AlternateBitmapVerifier : IRecordIndex
        {
            /// <summary>
            /// ASCII codes of the characters named by each constant.
            /// </summary>
            internal const byte DigitZero = 48;
            internal const byte DigitOne = 49;
            internal const byte DigitNine = 57;
            internal const byte Minus = 45;
            internal const byte Space = 32;
            internal const byte UpperV = 86;
            internal const byte LowerE = 101;
            internal const byte LowerR = 114;
            internal const byte LowerS = 115;
            internal const byte LowerI = 105;
            internal const byte LowerO = 111;
            internal const byte LowerN = 110;
            internal const byte Asterisk = 42;
            internal const byte Colon = 58;
            private readonly LicenseFile blockDecryptor;
            private readonly System.Text.ASCIIEncoding encoding;
            private readonly int startIndex;
            private readonly int endIndex;
            private readonly List<int> evenBlockIndices;
            private readonly List<int> oddBlockIndices;
            private int ReadBitValue(byte[] block, int word, int bit)
            {
                // Subtraction binds tighter than &, so 900000 is removed before masking. For
                // example, the field "900037" gives 37, which has bits 0, 2 and 5 set from the
                // bottom and so matches bit offsets 15, 13 and 10.
                return (int)(Convert.ToInt32(this.encoding.GetString(block).Substring(7 * word + 1, 6)) - 900000 & Convert.ToInt32(Math.Pow(2.0, (double)(15 - bit % 16))));
            }
            private bool IsBitSet(byte[] block, int word, int bit)
            {
                return this.ReadBitValue(block, word, bit) > 0;
            }
            /// <summary>
            /// Rows at an even distance from startIndex take their halves from bytes 10 to 37 and
            /// 38 to 65, so they need at least 66 bytes. Odd-distance rows use bytes 5 to 32 and 33
            /// to 60. Both halves are then decrypted with the keys at index - startIndex.
            /// </summary>
            private void DecodeAltBlock(byte[] encrypted, ref byte[] decoded, int index)
            {
                if (decoded == null)
                {
                    byte[] leftHalf = new byte[28];
                    byte[] rightHalf = new byte[28];
                    byte[] result = new byte[28];
                    decoded = new byte[56];
                    if ((index - this.startIndex) % 2 == 0)
                    {
                        Array.Copy(encrypted, 10, leftHalf, 0, 28);
                        Array.Copy(encrypted, 38, rightHalf, 0, 28);
                    }
                    else
                    {
                        Array.Copy(encrypted, 5, leftHalf, 0, 28);
                        Array.Copy(encrypted, 33, rightHalf, 0, 28);
                    }
                    // The left half always uses the first key list and the right half the second,
                    // whatever the row's parity. Both lists therefore need an entry for every row
                    // in the range.
                    result = this.blockDecryptor.Decrypt(this.evenBlockIndices[index - this.startIndex], leftHalf);
                    for (int k = 0; k < 28; k++)
                    {
                        decoded[k] = System.Runtime.InteropServices.Marshal.ReadByte(result, k);
                    }
                    result = this.blockDecryptor.Decrypt(this.oddBlockIndices[index - this.startIndex], rightHalf);
                    for (int l = 28; l < 56; l++)
                    {
                        decoded[l] = System.Runtime.InteropServices.Marshal.ReadByte(result, l - 28);
                    }
                }
            }
            /// <summary>
            /// Each value is a row offset from startIndex, not an absolute row, and each range uses
            /// that row and the next one. The offsets 0 to 10 cover twelve rows starting at
            /// startIndex.
            /// </summary>
            private readonly Dictionary<int, int> offsetMap = new Dictionary<int, int>
            {
                {
                    3536,
                    0
                },
                {
                    3792,
                    2
                },
                {
                    50500,
                    4
                },
                {
                    4048,
                    6
                },
                {
                    4304,
                    8
                },
                {
                    4560,
                    10
                }
            };
            internal AlternateBitmapVerifier(LicenseFile decryptor, System.Text.ASCIIEncoding textEncoding, IFlagSet flags, IEnumerable<int> evenIndices, IEnumerable<int> oddIndices)
            {
                if (decryptor == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1864(), StringTable.GetString1865());
                }
                if (textEncoding == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1866(), StringTable.GetString1865());
                }
                if (flags == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1867(), StringTable.GetString1865());
                }
                if (evenIndices == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1870(), StringTable.GetString1865());
                }
                if (oddIndices == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1871(), StringTable.GetString1865());
                }
                this.blockDecryptor = decryptor;
                this.encoding = textEncoding;
                // The row range comes from Option10 and Option11. Every lookup below adds
                // startIndex to the offsets in offsetMap.
                this.startIndex = flags.Option10();
                this.endIndex = flags.Option11();
                this.evenBlockIndices = new System.Collections.Generic.List<int>(evenIndices);
                this.oddBlockIndices = new System.Collections.Generic.List<int>(oddIndices);
            }
            int IRecordIndex.Size()
            {
                return this.startIndex;
            }
            int IRecordIndex.Capacity()
            {
                return this.endIndex;
            }
            Dictionary<int, int> IRecordIndex.Lookup()
            {
                return this.offsetMap;
            }
            /// <summary>
            /// Decrypts the whole configured range and then tests all 256 bits per range. The range
            /// must span at least startIndex to startIndex + 11, or rows read below are still null.
            /// </summary>
            List<int> IRecordIndex.FindKeys(byte[][] encryptedRows, byte[][] decodedRows)
            {
                for (int j = this.startIndex; j <= this.endIndex; j++)
                {
                    this.DecodeAltBlock(encryptedRows[j], ref decodedRows[j], j);
                }
                List<int> list = new List<int>();
                foreach (KeyValuePair<int, int> current in this.offsetMap)
                {
                    for (int k = 0; k < 256; k++)
                    {
                        int row;
                        int word;
                        if (k < 128)
                        {
                            // Example: key 3800 is offset 8 from base 3792, so it reads row
                            // startIndex + 2, word 0 and mask 2^(15-8) = 128.
                            row = this.startIndex + current.Value;
                            word = k / 16;
                        }
                        else
                        {
                            row = this.startIndex + current.Value + 1;
                            word = (k - 128) / 16;
                        }
                        if (!this.IsBitSet(decodedRows[row], word, k))
                        {
                            continue;
                        }
                        list.Add(current.Key + k);
                    }
                }
                return list;
            }
            /// <summary>
            /// Decrypts only the row the key needs, passing the absolute row so DecodeAltBlock can
            /// pick the byte layout from its parity. Keys in no range return false.
            /// </summary>
            bool IRecordIndex.IsMatch(byte[][] encryptedRows, byte[][] decodedRows, int key)
            {
                using (Dictionary<int, int>.Enumerator enumerator = this.offsetMap.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<int, int> current = enumerator.Current;
                        if (key >= current.Key && key <= current.Key + 255)
                        {
                            int row;
                            int word;
                            if (key - current.Key < 128)
                            {
                                row = this.startIndex + current.Value;
                                word = (key - current.Key) / 16;
                            }
                            else
                            {
                                row = this.startIndex + current.Value + 1;
                                word = (key - current.Key - 128) / 16;
                            }
                            this.DecodeAltBlock(encryptedRows[row], ref decodedRows[row], row);
                            return this.IsBitSet(decodedRows[row], word, key - current.Key);
                        }
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Tests single bits in rows that hold four 14-character fields each. Each key in slotTable
        /// names a position and a bit, and position 60 corresponds to the first row of the range.
        /// </summary>
        internal sealed class SlotVerifier : IIndexProvider
        {
            private const int BaseOffset = 60;
            private const int EndOffset = 119;
            private readonly LicenseFile blockDecryptor;
            private readonly System.Text.ASCIIEncoding encoding;
            private readonly int startIndex;
            private readonly int endIndex;
            private readonly List<int> blockIndices;
            private int ReadBitValue(byte[] block, int word, int bit)
            {
                return (int)(Convert.ToInt32(this.encoding.GetString(block).Substring(7 * word + 1, 6)) & Convert.ToInt32(Math.Pow(2.0, (double)(15 - bit % 16))));
            }
            /// <summary>
            /// position % 4 picks one of the four fields, whose 8 digits sit at 14 × (position % 4)
            /// + 6. Example: position 61, bit 3 reads characters 20 to 27 with mask 2^12 = 4096.
            /// </summary>
            private bool IsSlotBitSet(byte[] block, int position, int bit)
            {
                return (Convert.ToInt32(this.encoding.GetString(block).Substring(position % 4 * 14 + 6, 8)) & Convert.ToInt32(Math.Pow(2.0, (double)(15 - bit)))) != 0;
            }
            /// <summary>
            /// Unlike the other readers, the key list is indexed directly by the number passed in.
            /// Callers pass position / 4, which is 15 for the first row, so blockIndices needs at
            /// least 15 + (rows in range) entries.
            /// </summary>
            private void DecodeSlotBlock(byte[] encrypted, ref byte[] decoded, int index)
            {
                if (decoded == null)
                {
                    decoded = this.blockDecryptor.Decrypt(this.blockIndices[index], encrypted);
                }
            }
            /// <summary>
            /// Keys 1997 to 2012 use bits 0 to 15 at position 60, and keys 716 to 795 follow at
            /// positions 61 to 65 with 16 bits each. Positions 60 to 63 fall on row startIndex and
            /// positions 64 to 65 on startIndex + 1.
            /// </summary>
            private readonly Dictionary<int, List<int>> slotTable = new Dictionary<int, List<int>>
            {
                {
                    1997,
                    new System.Collections.Generic.List<int>
                    {
                        60,
                        0
                    }
                },
                {
                    1998,
                    new System.Collections.Generic.List<int>
                    {
                        60,
                        1
                    }
                },
                {
                    1999,
                    new System.Collections.Generic.List<int>
                    {
                        60,
                        2
                    }
                },
                {
                    2000,
                    new System.Collections.Generic.List<int>
                    {
                        60,
                        3
                    }
                },
                {
                    2001,
                    new System.Collections.Generic.List<int>
                    {
                        60,
                        4
                    }
                },
                {
                    2002,
                    new System.Collections.Generic.List<int>
                    {
                        60,
                        5
                    }
                },
                {
                    2003,
                    new System.Collections.Generic.List<int>
                    {
                        60,
                        6
                    }
                },
                {
                    2004,
                    new System.Collections.Generic.List<int>
                    {
                        60,
                        7
                    }
                },
                {
                    2005,
                    new System.Collections.Generic.List<int>
                    {
                        60,
                        8
                    }
                },
                {
                    2006,
                    new System.Collections.Generic.List<int>
                    {
                        60,
                        9
                    }
                },
                {
                    2007,
                    new System.Collections.Generic.List<int>
                    {
                        60,
                        10
                    }
                },
                {
                    2008,
                    new System.Collections.Generic.List<int>
                    {
                        60,
                        11
                    }
                },
                {
                    2009,
                    new System.Collections.Generic.List<int>
                    {
                        60,
                        12
                    }
                },
                {
                    2010,
                    new System.Collections.Generic.List<int>
                    {
                        60,
                        13
                    }
                },
                {
                    2011,
                    new System.Collections.Generic.List<int>
                    {
                        60,
                        14
                    }
                },
                {
                    2012,
                    new System.Collections.Generic.List<int>
                    {
                        60,
                        15
                    }
                },
                {
                    716,
                    new System.Collections.Generic.List<int>
                    {
                        61,
                        0
                    }
                },
                {
                    717,
                    new System.Collections.Generic.List<int>
                    {
                        61,
                        1
                    }
                },
                {
                    718,
                    new System.Collections.Generic.List<int>
                    {
                        61,
                        2
                    }
                },
                {
                    719,
                    new System.Collections.Generic.List<int>
                    {
                        61,
                        3
                    }
                },
                {
                    720,
                    new System.Collections.Generic.List<int>
                    {
                        61,
                        4
                    }
                },
                {
                    721,
                    new System.Collections.Generic.List<int>
                    {
                        61,
                        5
                    }
                },
                {
                    722,
                    new System.Collections.Generic.List<int>
                    {
                        61,
                        6
                    }
                },
                {
                    723,
                    new System.Collections.Generic.List<int>
                    {
                        61,
                        7
                    }
                },
                {
                    724,
                    new System.Collections.Generic.List<int>
                    {
                        61,
                        8
                    }
                },
                {
                    725,
                    new System.Collections.Generic.List<int>
                    {
                        61,
                        9
                    }
                },
                {
                    726,
                    new System.Collections.Generic.List<int>
                    {
                        61,
                        10
                    }
                },
                {
                    727,
                    new System.Collections.Generic.List<int>
                    {
                        61,
                        11
                    }
                },
                {
                    728,
                    new System.Collections.Generic.List<int>
                    {
                        61,
                        12
                    }
                },
                {
                    729,
                    new System.Collections.Generic.List<int>
                    {
                        61,
                        13
                    }
                },
                {
                    730,
                    new System.Collections.Generic.List<int>
                    {
                        61,
                        14
                    }
                },
                {
                    731,
                    new System.Collections.Generic.List<int>
                    {
                        61,
                        15
                    }
                },
                {
                    732,
                    new System.Collections.Generic.List<int>
                    {
                        62,
                        0
                    }
                },
                {
                    733,
                    new System.Collections.Generic.List<int>
                    {
                        62,
                        1
                    }
                },
                {
                    734,
                    new System.Collections.Generic.List<int>
                    {
                        62,
                        2
                    }
                },
                {
                    735,
                    new System.Collections.Generic.List<int>
                    {
                        62,
                        3
                    }
                },
                {
                    736,
                    new System.Collections.Generic.List<int>
                    {
                        62,
                        4
                    }
                },
                {
                    737,
                    new System.Collections.Generic.List<int>
                    {
                        62,
                        5
                    }
                },
                {
                    738,
                    new System.Collections.Generic.List<int>
                    {
                        62,
                        6
                    }
                },
                {
                    739,
                    new System.Collections.Generic.List<int>
                    {
                        62,
                        7
                    }
                },
                {
                    740,
                    new System.Collections.Generic.List<int>
                    {
                        62,
                        8
                    }
                },
                {
                    741,
                    new System.Collections.Generic.List<int>
                    {
                        62,
                        9
                    }
                },
                {
                    742,
                    new System.Collections.Generic.List<int>
                    {
                        62,
                        10
                    }
                },
                {
                    743,
                    new System.Collections.Generic.List<int>
                    {
                        62,
                        11
                    }
                },
                {
                    744,
                    new System.Collections.Generic.List<int>
                    {
                        62,
                        12
                    }
                },
                {
                    745,
                    new System.Collections.Generic.List<int>
                    {
                        62,
                        13
                    }
                },
                {
                    746,
                    new System.Collections.Generic.List<int>
                    {
                        62,
                        14
                    }
                },
                {
                    747,
                    new System.Collections.Generic.List<int>
                    {
                        62,
                        15
                    }
                },
                {
                    748,
                    new System.Collections.Generic.List<int>
                    {
                        63,
                        0
                    }
                },
                {
                    749,
                    new System.Collections.Generic.List<int>
                    {
                        63,
                        1
                    }
                },
                {
                    750,
                    new System.Collections.Generic.List<int>
                    {
                        63,
                        2
                    }
                },
                {
                    751,
                    new System.Collections.Generic.List<int>
                    {
                        63,
                        3
                    }
                },
                {
                    752,
                    new System.Collections.Generic.List<int>
                    {
                        63,
                        4
                    }
                },
                {
                    753,
                    new System.Collections.Generic.List<int>
                    {
                        63,
                        5
                    }
                },
                {
                    754,
                    new System.Collections.Generic.List<int>
                    {
                        63,
                        6
                    }
                },
                {
                    755,
                    new System.Collections.Generic.List<int>
                    {
                        63,
                        7
                    }
                },
                {
                    756,
                    new System.Collections.Generic.List<int>
                    {
                        63,
                        8
                    }
                },
                {
                    757,
                    new System.Collections.Generic.List<int>
                    {
                        63,
                        9
                    }
                },
                {
                    758,
                    new System.Collections.Generic.List<int>
                    {
                        63,
                        10
                    }
                },
                {
                    759,
                    new System.Collections.Generic.List<int>
                    {
                        63,
                        11
                    }
                },
                {
                    760,
                    new System.Collections.Generic.List<int>
                    {
                        63,
                        12
                    }
                },
                {
                    761,
                    new System.Collections.Generic.List<int>
                    {
                        63,
                        13
                    }
                },
                {
                    762,
                    new System.Collections.Generic.List<int>
                    {
                        63,
                        14
                    }
                },
                {
                    763,
                    new System.Collections.Generic.List<int>
                    {
                        63,
                        15
                    }
                },
                {
                    764,
                    new System.Collections.Generic.List<int>
                    {
                        64,
                        0
                    }
                },
                {
                    765,
                    new System.Collections.Generic.List<int>
                    {
                        64,
                        1
                    }
                },
                {
                    766,
                    new System.Collections.Generic.List<int>
                    {
                        64,
                        2
                    }
                },
                {
                    767,
                    new System.Collections.Generic.List<int>
                    {
                        64,
                        3
                    }
                },
                {
                    768,
                    new System.Collections.Generic.List<int>
                    {
                        64,
                        4
                    }
                },
                {
                    769,
                    new System.Collections.Generic.List<int>
                    {
                        64,
                        5
                    }
                },
                {
                    770,
                    new System.Collections.Generic.List<int>
                    {
                        64,
                        6
                    }
                },
                {
                    771,
                    new System.Collections.Generic.List<int>
                    {
                        64,
                        7
                    }
                },
                {
                    772,
                    new System.Collections.Generic.List<int>
                    {
                        64,
                        8
                    }
                },
                {
                    773,
                    new System.Collections.Generic.List<int>
                    {
                        64,
                        9
                    }
                },
                {
                    774,
                    new System.Collections.Generic.List<int>
                    {
                        64,
                        10
                    }
                },
                {
                    775,
                    new System.Collections.Generic.List<int>
                    {
                        64,
                        11
                    }
                },
                {
                    776,
                    new System.Collections.Generic.List<int>
                    {
                        64,
                        12
                    }
                },
                {
                    777,
                    new System.Collections.Generic.List<int>
                    {
                        64,
                        13
                    }
                },
                {
                    778,
                    new System.Collections.Generic.List<int>
                    {
                        64,
                        14
                    }
                },
                {
                    779,
                    new System.Collections.Generic.List<int>
                    {
                        64,
                        15
                    }
                },
                {
                    780,
                    new System.Collections.Generic.List<int>
                    {
                        65,
                        0
                    }
                },
                {
                    781,
                    new System.Collections.Generic.List<int>
                    {
                        65,
                        1
                    }
                },
                {
                    782,
                    new System.Collections.Generic.List<int>
                    {
                        65,
                        2
                    }
                },
                {
                    783,
                    new System.Collections.Generic.List<int>
                    {
                        65,
                        3
                    }
                },
                {
                    784,
                    new System.Collections.Generic.List<int>
                    {
                        65,
                        4
                    }
                },
                {
                    785,
                    new System.Collections.Generic.List<int>
                    {
                        65,
                        5
                    }
                },
                {
                    786,
                    new System.Collections.Generic.List<int>
                    {
                        65,
                        6
                    }
                },
                {
                    787,
                    new System.Collections.Generic.List<int>
                    {
                        65,
                        7
                    }
                },
                {
                    788,
                    new System.Collections.Generic.List<int>
                    {
                        65,
                        8
                    }
                },
                {
                    789,
                    new System.Collections.Generic.List<int>
                    {
                        65,
                        9
                    }
                },
                {
                    790,
                    new System.Collections.Generic.List<int>
                    {
                        65,
                        10
                    }
                },
                {
                    791,
                    new System.Collections.Generic.List<int>
                    {
                        65,
                        11
                    }
                },
                {
                    792,
                    new System.Collections.Generic.List<int>
                    {
                        65,
                        12
                    }
                },
                {
                    793,
                    new System.Collections.Generic.List<int>
                    {
                        65,
                        13
                    }
                },
                {
                    794,
                    new System.Collections.Generic.List<int>
                    {
                        65,
                        14
                    }
                },
                {
                    795,
                    new System.Collections.Generic.List<int>
                    {
                        65,
                        15
                    }
                }
            };
            /// <summary>
            /// The row range comes from Option12 and Option13, and the key list is copied into a
            /// new list.
            /// </summary>
            internal SlotVerifier(LicenseFile decryptor, System.Text.ASCIIEncoding textEncoding, IFlagSet flags, IEnumerable<int> indices)
            {
                if (decryptor == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1864(), StringTable.GetString1865());
                }
                if (textEncoding == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1866(), StringTable.GetString1865());
                }
                if (flags == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1867(), StringTable.GetString1865());
                }
                if (indices == null)
                {
                    throw new ArgumentNullException(StringTable.GetString1868(), StringTable.GetString1865());
                }
                this.blockDecryptor = decryptor;
                this.encoding = textEncoding;
                this.startIndex = flags.Option12();
                this.endIndex = flags.Option13();
                this.blockIndices = new System.Collections.Generic.List<int>(indices);
            }
            int IIndexProvider.Length()
            {
                return this.startIndex;
            }
            int IIndexProvider.MaxLength()
            {
                return this.endIndex;
            }
            Dictionary<int, List<int>> IIndexProvider.Map()
            {
                return this.slotTable;
            }
            /// <summary>
            /// offset starts at 60, so the first row is decrypted with key index 15, the next with
            /// 16, and so on. That is the same index MatchesAt derives from position / 4.
            /// </summary>
            List<int> IIndexProvider.ResolveIndices(byte[][] encryptedRows, byte[][] decodedRows)
            {
                int offset = 60;
                for (int i = this.startIndex; i <= this.endIndex; i++)
                {
                    this.DecodeSlotBlock(encryptedRows[i], ref decodedRows[i], offset / 4);
                    offset += 4;
                }
                List<int> list = new List<int>();
                foreach (System.Collections.Generic.KeyValuePair<int, System.Collections.Generic.List<int>> current in this.slotTable)
                {
                    int position = current.Value[0];
                    int bit = current.Value[1];
                    // Because 60 is a multiple of 4, this row agrees with the key index position /
                    // 4. For example, position 65 gives row startIndex + 1 and key index 16.
                    int row = this.startIndex + (position - 60) / 4;
                    if (this.IsSlotBitSet(decodedRows[row], position, bit))
                    {
                        list.Add(current.Key);
                    }
                }
                return list;
            }
            /// <summary>
            /// A key missing from slotTable throws KeyNotFoundException instead of returning false.
            /// Only the one row the key needs is decrypted.
            /// </summary>
            bool IIndexProvider.MatchesAt(byte[][] encryptedRows, byte[][] decodedRows, int key)
            {
                int position = this.slotTable[key][0];
                int bit = this.slotTable[key][1];
                int row = this.startIndex + (position - 60) / 4;
                this.DecodeSlotBlock(encryptedRows[row], ref decodedRows[row], position / 4);
                return this.IsSlotBitSet(decodedRows[row], position, bit);
            }
        }
    }
}
