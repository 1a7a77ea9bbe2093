/*
 * Maps integer codes into a second numbering through fixed range tables, and holds string-to-code
 * lookup tables plus a few named code constants. MapScanCode is the entry point. It checks a chain
 * of input ranges, most of them 16 values wide, shifts each range by its own offset, and hands
 * anything unmatched to ProfitPricing, which covers the 960 to 1055 block. All members are static.
 * The only mutable collections are the two dictionaries, which are built once when the type is
 * first used.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Management;
using Microsoft.Win32;
using Taldelor.Key.Utilities;
using App.Strings;

namespace Licensing
{
    internal static class ScanCodeTable
    {
        public const string UnspecifiedId = "XX-XX-XXX, Unspecified";


        /// <summary>
        /// Second lookup stage for MapScanCode, covering six consecutive 16-value blocks from 960
        /// to 1055, each rebased to its own start. For example, 980 falls in 976..991 and gives
        /// (980 - 976) + 716 = 720. The first block maps to 1997..2012 and the other five run
        /// 716..795. Any input outside 960..1055 returns -1, which MapScanCode passes on unchanged.
        /// </summary>
        private static int ProfitPricing(int FltPageDEC)
        {
            int FltPg = -1;
            if (FltPageDEC >= 960 && FltPageDEC <= 975)
            {
                FltPg = (FltPageDEC - 960) + 1997;
            }
            else if (FltPageDEC >= 976 && FltPageDEC <= 991)
            {
                FltPg = (FltPageDEC - 976) + 716;
            }
            else if (FltPageDEC >= 992 && FltPageDEC <= 1007)
            {
                FltPg = (FltPageDEC - 992) + 732;
            }
            else if (FltPageDEC >= 1008 && FltPageDEC <= 1023)
            {
                FltPg = (FltPageDEC - 1008) + 748;
            }
            else if (FltPageDEC >= 1024 && FltPageDEC <= 1039)
            {
                FltPg = (FltPageDEC - 1024) + 764;
            }
            else if (FltPageDEC >= 1040 && FltPageDEC <= 1055)
            {
                FltPg = (FltPageDEC - 1040) + 780;
            }
            return FltPg;
        }
        public static int MapScanCode(int pIPageDEC)
        {
            // FltPg starts at -1, the not-found value. Each branch below replaces it with (input -
            // block start) + block base, and because the checks form an else-if chain, the first
            // matching range wins.
            int FltPg = -1;

            // Swaps 512 and 513 before the range checks, so under the next branch 512 ends up as 8
            // and 513 as 7.
            if (pIPageDEC == 512)
            {
                pIPageDEC = 513;
            }
            else if (pIPageDEC == 513)
            {
                pIPageDEC = 512;
            }

            // Together with the two branches that follow, this maps 496..513 onto 0..17 without
            // gaps. 496..502 give 0..6, the swapped pair gives 7 and 8, and 503..511 give 9..17,
            // since 503 gives (503 - 496) + 2 = 9.
            if (pIPageDEC >= 512 && pIPageDEC <= 513)
            {
                FltPg = (pIPageDEC - 512) + 7;
            }
            else if (pIPageDEC >= 496 && pIPageDEC <= 502)
            {
                FltPg = pIPageDEC - 496;
            }
            else if (pIPageDEC >= 503 && pIPageDEC <= 511)
            {
                FltPg = (pIPageDEC - 496) + 2;
            }
            else if (pIPageDEC >= 514 && pIPageDEC <= 527)
            {
                // 514..527 map to 105..118. For example, 520 gives (520 - 512) + 105 - 2 = 111.
                FltPg = (pIPageDEC - 512) + 105 - 2;
            }
            else if (pIPageDEC >= 0 && pIPageDEC <= 15)
            {
                // 0..15 map to 300..315, e.g. 7 gives 307.
                FltPg = pIPageDEC + 300;
            }
            else if (pIPageDEC >= 528 && pIPageDEC <= 543)
            {
                FltPg = (pIPageDEC - 528) + 400;
            }
            else if (pIPageDEC >= 48 && pIPageDEC <= 63)
            {
                FltPg = (pIPageDEC - 48) + 500;
            }
            else if (pIPageDEC >= 64 && pIPageDEC <= 79)
            {
                FltPg = (pIPageDEC - 64) + 600;
            }
            else if (pIPageDEC >= 80 && pIPageDEC <= 95)
            {
                FltPg = (pIPageDEC - 80) + 616;
            }
            else if (pIPageDEC >= 96 && pIPageDEC <= 111)
            {
                FltPg = (pIPageDEC - 96) + 632;
            }
            else if (pIPageDEC >= 112 && pIPageDEC <= 127)
            {
                FltPg = (pIPageDEC - 112) + 648;
            }
            else if (pIPageDEC >= 128 && pIPageDEC <= 143)
            {
                FltPg = (pIPageDEC - 128) + 664;
            }
            else if (pIPageDEC >= 208 && pIPageDEC <= 223)
            {
                FltPg = (pIPageDEC - 208) + 700;
            }
            else if (pIPageDEC >= 224 && pIPageDEC <= 239)
            {
                FltPg = (pIPageDEC - 224) + 800;
            }
            else if (pIPageDEC >= 240 && pIPageDEC <= 255)
            {
                FltPg = (pIPageDEC - 240) + 900;
            }
            else if (pIPageDEC >= 256 && pIPageDEC <= 271)
            {
                FltPg = (pIPageDEC - 256) + 1000;
            }
            else if (pIPageDEC >= 384 && pIPageDEC <= 399)
            {
                FltPg = (pIPageDEC - 384) + 1100;
            }
            else if (pIPageDEC >= 400 && pIPageDEC <= 415)
            {
                FltPg = (pIPageDEC - 400) + 1200;
            }
            else if (pIPageDEC >= 560 && pIPageDEC <= 575)
            {
                FltPg = (pIPageDEC - 560) + 1300;
            }
            else if (pIPageDEC >= 608 && pIPageDEC <= 623)
            {
                FltPg = (pIPageDEC - 608) + 1400;
            }
            else if (pIPageDEC >= 624 && pIPageDEC <= 639)
            {
                FltPg = (pIPageDEC - 624) + 1500;
            }
            else if (pIPageDEC >= 640 && pIPageDEC <= 655)
            {
                FltPg = (pIPageDEC - 640) + 1600;
            }
            else if (pIPageDEC >= 656 && pIPageDEC <= 671)
            {
                FltPg = (pIPageDEC - 656) + 1700;
            }
            else if (pIPageDEC >= 720 && pIPageDEC <= 735)
            {
                // Bases do not follow input order. 720..735 give 1716..1731 and 736..751 give
                // 1732..1747, continuing directly after the 1700..1715 that 656..671 produce.
                FltPg = (pIPageDEC - 720) + 1716;
            }
            else if (pIPageDEC >= 736 && pIPageDEC <= 751)
            {
                FltPg = (pIPageDEC - 736) + 1732;
            }
            else if (pIPageDEC >= 672 && pIPageDEC <= 687)
            {
                FltPg = (pIPageDEC - 672) + 1800;
            }
            else if (pIPageDEC >= 704 && pIPageDEC <= 719)
            {
                FltPg = (pIPageDEC - 704) + 1820;
            }
            else if (pIPageDEC >= 544 && pIPageDEC <= 559)
            {
                FltPg = (pIPageDEC - 544) + 1900;
            }
            else if (pIPageDEC >= 576 && pIPageDEC <= 591)
            {
                FltPg = (pIPageDEC - 576) + 1920;
            }
            else if (pIPageDEC >= 592 && pIPageDEC <= 607)
            {
                FltPg = (pIPageDEC - 592) + 1940;
            }
            else if (pIPageDEC >= 352 && pIPageDEC <= 367)
            {
                FltPg = (pIPageDEC - 352) + 1960;
            }
            else if (pIPageDEC >= 368 && pIPageDEC <= 383)
            {
                FltPg = (pIPageDEC - 368) + 1640;
            }
            else if (pIPageDEC >= 688 && pIPageDEC <= 703)
            {
                FltPg = (pIPageDEC - 688) + 1980;
            }
            else if (pIPageDEC >= 816 && pIPageDEC <= 831)
            {
                FltPg = (pIPageDEC - 816) + 1866;
            }
            else if (pIPageDEC >= 800 && pIPageDEC <= 815)
            {
                FltPg = (pIPageDEC - 800) + 1780;
            }
            else if (pIPageDEC >= 784 && pIPageDEC <= 799)
            {
                FltPg = (pIPageDEC - 784) + 1760;
            }
            else if (pIPageDEC >= 768 && pIPageDEC <= 783)
            {
                FltPg = (pIPageDEC - 768) + 1620;
            }
            else if (pIPageDEC >= 320 && pIPageDEC <= 335)
            {
                FltPg = (pIPageDEC - 320) + 1660;
            }
            else if (pIPageDEC >= 336 && pIPageDEC <= 351)
            {
                FltPg = (pIPageDEC - 336) + 1680;
            }
            else if (pIPageDEC >= 752 && pIPageDEC <= 767)
            {
                FltPg = (pIPageDEC - 752) + 1520;
            }
            else if (pIPageDEC >= 304 && pIPageDEC <= 319)
            {
                FltPg = (pIPageDEC - 304) + 1540;
            }
            else if (pIPageDEC >= 832 && pIPageDEC <= 847)
            {
                FltPg = (pIPageDEC - 832) + 1580;
            }
            else if (pIPageDEC >= 848 && pIPageDEC <= 863)
            {
                FltPg = (pIPageDEC - 848) + 1850;
            }
            else if (pIPageDEC >= 416 && pIPageDEC <= 431)
            {
                FltPg = (pIPageDEC - 416) + 1560;
            }
            else if (pIPageDEC >= 1056 && pIPageDEC <= 1071)
            {
                // 1056..1071 map to 50001..50016, far above every other base used here.
                FltPg = (pIPageDEC - 1056) + 50001;
            }
            else if (FltPg == -1)
            {
                // FltPg is still -1 whenever control reaches this test, so every input not matched
                // above goes to ProfitPricing. Inputs outside all ranges, such as 16..47, 864..959
                // or any negative value, come back as -1.
                FltPg = ProfitPricing(pIPageDEC);
            }

            return FltPg;
        }

        /// <summary>
        /// Lookup from names supplied by StringTable to codes. The collection initializer calls Add
        /// for each pair, so if two of these StringTable strings were equal the type initializer
        /// would throw and no member of ScanCodeTable could be used. The last entry maps to -2, the
        /// same value as InvalidCode. The dictionary is public and mutable, and any change made
        /// through it is seen by every caller.
        /// </summary>
        public static Dictionary<string, int> NameToCodeMap = new Dictionary<string, int>()
        {
        {StringTable.GetString80(), 0},
        {StringTable.GetString81(), 1},
        {StringTable.GetString82(), 2},
        {StringTable.GetString83(), 4},
        {StringTable.GetString84(), 5},
        {StringTable.GetString85(), 6},
        {StringTable.GetString86(), 7},
        {StringTable.GetString87(), 8},
        {StringTable.GetString88(), 9},
        {StringTable.GetString89(), 10},
        {StringTable.GetString90(), 11},
        {StringTable.GetString91(), 12},
        {StringTable.GetString92(), 14},
        {StringTable.GetString93(), 15},
        {StringTable.GetString94(), 16},
        {StringTable.GetString95(), 17},
        {StringTable.GetString96(), 18},
        {StringTable.GetString97(), 19},
        {StringTable.GetString98(), 20},
        {StringTable.GetString99(), 21},
        {StringTable.GetString100(), 22},
        {StringTable.GetString101(), 23},
        {StringTable.GetString102(), 24},
        {StringTable.GetString103(), 25},
        {StringTable.GetString104(), 26},
        {StringTable.GetString105(), 27},
        {StringTable.GetString106(), 28},
        {StringTable.GetString107(), 29},
        {StringTable.GetString108(), 31},
        {StringTable.GetString109(), 32},
        {StringTable.GetString110(), 33},
        {StringTable.GetString111(), 34},
        {StringTable.GetString112(), 35},
        {StringTable.GetString113(), 36},
        {StringTable.GetString114(), 37},
        {StringTable.GetString115(), 38},
        {StringTable.GetString116(), 39},
        {StringTable.GetString117(), 40},
        {StringTable.GetString118(), 41},
        {StringTable.GetString119(), 42},
        {StringTable.GetString120(), 43},
        {StringTable.GetString121(), 44},
        {StringTable.GetString122(), 45},
        {StringTable.GetString123(), 46},
        {StringTable.GetString124(), 47},
        {StringTable.GetString125(), 48},
        {StringTable.GetString126(), 49},
        {StringTable.GetString127(), 53},
        {StringTable.GetString128(), 56},
        {StringTable.GetString129(), -2}
        };

        /// <summary>
        /// Built as a copy of NameToCodeMap at type initialization, then given one more entry
        /// mapped to 54, so later changes to NameToCodeMap do not reach this copy. Static field
        /// initializers run in textual order, so NameToCodeMap must stay declared above this field,
        /// or the copy constructor would receive null and throw.
        /// </summary>
        public static Dictionary<string, int> ExtendedNameToCodeMap = new Dictionary<string, int>(NameToCodeMap)
        {
            {StringTable.GetString130(), 54},
        };

        /// <summary>
        /// Same value that MapScanCode and ProfitPricing return for an unmatched input.
        /// </summary>
        internal static int UnknownCode = -1;
        /// <summary>
        /// Same value as the last entry of NameToCodeMap.
        /// </summary>
        internal static int InvalidCode = -2;
        /// <summary>
        /// SlotCodeA through SlotCodeD hold 47, 48, 4 and 53, and each of these appears as a value
        /// in NameToCodeMap. They are plain static fields, not constants or readonly, so code can
        /// change them at run time.
        /// </summary>
        internal static int SlotCodeA = 47;
        internal static int SlotCodeB = 48;
        internal static int SlotCodeC = 4;
        internal static int SlotCodeD = 53;
    }
}
