/*
 * Rebuilds a byte array whose tail is stored in the given data and whose leading bytes are spread
 * across the IL bodies of methods in a module. ReassembleBlob reads the total length, places the
 * stored tail at the end, and then asks FillFromParts to fill the front. FillFromParts fills it
 * from the parts that CollectParts pulls out of the method bodies and sorts by an index stored in
 * each body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace com.wibu.cps.Runtime
{
    internal class BlobAssembler
    {
        public static byte[] ReassembleBlob(Module module, byte[] data)
        {
            // Example: with 10 bytes of data whose first int is 20, num is 6, num2 is 20 and num3
            // is 14. Data bytes 4 to 9 land at positions 14 to 19, and the first 14 bytes come
            // from the parts.
            var num = data.Length - 4;
            var num2 = BitConverter.ToInt32(data, 0);
            var num3 = num2 - num;
            var array = new byte[num2];
            Array.Copy(data, 4, array, num3, num);
            // If the stored tail already covers the whole length, no module parts are needed.
            if (num3 == 0)
            {
                return array;
            }
            FillFromParts(module, array, num3);
            return array;
        }

        private static void FillFromParts(Module module, byte[] target, int index)
        {
            var num = 0;
            var list = CollectParts(module);

            for (var i = 0; i < list.Count; i++)
            {
                var array = list[i];
                var num2 = index - num;
                if (num2 == 0)
                {
                    break;
                }
                // The last part may hold more bytes than are still missing, so only the remaining
                // count is copied.
                var length = Math.Min(num2, array.Length);
                Array.Copy(array, 0, target, num, length);
                num += length;
            }

            // Throws when all the parts together hold fewer bytes than the front needs.
            if (index != num)
            {
                throw new Exception("Failed to collect blob parts");
            }
        }

        private static List<byte[]> CollectParts(Module
            module)
        {
            var dictionary = bu.uo59PnnlmArYv0hr4Gxe1Hc7mrkib(module);
            var list = new List<Tuple<int, byte[]>>();
            var num = 0;
            var num2 = 0;

            // Keys are tried from 0 upward until as many have been found as the dictionary holds,
            // so gaps between keys are skipped.
            while (num2 < dictionary.Count)
            {
                if (dictionary.ContainsKey(num))
                {
                    var iLAsByteArray = dictionary[num].GetMethodBody().GetILAsByteArray();
                    // Bytes 8 to 11 of each IL body hold the sort position, and the payload starts
                    // at byte 12.
                    var item = BitConverter.ToInt32(iLAsByteArray, 8);
                    var numArray = new byte[(iLAsByteArray.Length - 12)];
                    Array.Copy(iLAsByteArray, 12, numArray, 0, numArray.Length);
                    list.Add(new Tuple<int, byte[]>(item, numArray));
                    num2++;
                }
                num++;
            }

            list.Sort((x, y) => x.Item1.CompareTo(y.Item1));
            return list.Select(x => x.Item2).ToList();
        }
    }
}
