/*
 * Maps each slot number from 1118 to 1471 to a string kept in the shared static cache array, with
 * one static accessor per slot. Every accessor reads cache at its own index. Only when that entry
 * is null does it call DecodeAndCache with the same index, a start position and a length, and it
 * returns whatever that call gives back. The start positions are laid end to end: each one equals
 * the previous slot's start plus that slot's length. Slot 1118 begins at 33535 and slot 1471 ends
 * at 49380, which spans 15845 positions over 354 slots.
 */
namespace App.Strings
{
	internal partial class StringTable
	{
        /// <summary>
        /// Returns the string for slot 1118 and opens this range. Like every accessor here it is
        /// static, so callers write StringTable.GetString1118() without creating an instance.
        /// </summary>
        public static string GetString1118()
        {
            // Start 33535 plus length 14 gives 33549, exactly where slot 1119 begins, so the two
            // entries neither overlap nor leave a gap. The number 1118 appears both as the cache
            // index and as the first argument, and the two must stay equal.
            return StringTable.cache[1118] ?? StringTable.DecodeAndCache(1118, 33535, 14);
        }

        /// <summary>
        /// Slot 1119 runs from 33549 to 33594, and 33594 is the start that slot 1120 passes. That
        /// is the chaining rule every accessor in this range follows.
        /// </summary>
        public static string GetString1119()
        {
            // The ?? operator evaluates its right side only when the left side is null. A filled
            // cache[1119] is therefore returned with no call to DecodeAndCache, and only a null
            // entry leads to the decode call.
            return StringTable.cache[1119] ?? StringTable.DecodeAndCache(1119, 33549, 45);
        }

        /// <summary>
        /// From 1118 through 1244, every even-numbered slot passes a length of 14, and the
        /// odd-numbered slots between them carry the varying lengths. Slot 1120 covers 33594 to
        /// 33608.
        /// </summary>
        public static string GetString1120()
        {
            return StringTable.cache[1120] ?? StringTable.DecodeAndCache(1120, 33594, 14);
        }

        /// <summary>
        /// With a length of 84, slot 1121 is the longest entry between 1118 and 1245. It spans
        /// 33608 to 33692, which is the start given to 1122.
        /// </summary>
        public static string GetString1121()
        {
            // cache[1121] must exist. If the array holds 1121 entries or fewer, this line throws
            // IndexOutOfRangeException, and if cache itself is null it throws
            // NullReferenceException. Either way the throw happens before DecodeAndCache is
            // reached.
            return StringTable.cache[1121] ?? StringTable.DecodeAndCache(1121, 33608, 84);
        }

        public static string GetString1122()
        {
            // 33692 plus 14 gives 33706, the start of slot 1123. If this length changed, every
            // start from 1123 through 1471 would have to move by the same difference to keep the
            // entries end to end.
            return StringTable.cache[1122] ?? StringTable.DecodeAndCache(1122, 33692, 14);
        }

        public static string GetString1123()
        {
            // Slot 1123 spans 58 positions, from 33706 to 33764. The value returned is either the
            // cached entry or exactly what DecodeAndCache returns, and nothing here alters it.
            return StringTable.cache[1123] ?? StringTable.DecodeAndCache(1123, 33706, 58);
        }

        public static string GetString1124()
        {
            // No lock is taken around the null check. Two threads that both read null from
            // cache[1124] at the same moment will each call DecodeAndCache for slot 1124.
            return StringTable.cache[1124] ?? StringTable.DecodeAndCache(1124, 33764, 14);
        }

        public static string GetString1125()
        {
            // An exception raised inside DecodeAndCache is not caught here, so it reaches the
            // caller of GetString1125 unchanged. Slot 1125 spans 33778 to 33840.
            return StringTable.cache[1125] ?? StringTable.DecodeAndCache(1125, 33778, 62);
        }

        public static string GetString1126()
        {
            // If DecodeAndCache returns null for slot 1126, the caller receives that null. A later
            // call goes through the null check again and, if cache[1126] is still null, calls
            // DecodeAndCache again.
            return StringTable.cache[1126] ?? StringTable.DecodeAndCache(1126, 33840, 14);
        }

        public static string GetString1127()
        {
            // Slot 1127: 33854 plus 47 is 33901, which slot 1128 passes as its start, continuing
            // the end-to-end chain.
            return StringTable.cache[1127] ?? StringTable.DecodeAndCache(1127, 33854, 47);
        }

        public static string GetString1128()
        {
            return StringTable.cache[1128] ?? StringTable.DecodeAndCache(1128, 33901, 14);
        }

        public static string GetString1129()
        {
            // Slot 1129 uses 35 positions, from 33915 to 33950. The next slot, 1130, goes back to
            // the even-slot length of 14.
            return StringTable.cache[1129] ?? StringTable.DecodeAndCache(1129, 33915, 35);
        }

        public static string GetString1130()
        {
            // 33950 plus 14 reaches 33964, which is where slot 1131 starts.
            return StringTable.cache[1130] ?? StringTable.DecodeAndCache(1130, 33950, 14);
        }

        public static string GetString1131()
        {
            // Slot 1131 runs 54 positions from 33964 and so ends at 34018, the start of slot 1132.
            return StringTable.cache[1131] ?? StringTable.DecodeAndCache(1131, 33964, 54);
        }

        public static string GetString1132()
        {
            return StringTable.cache[1132] ?? StringTable.DecodeAndCache(1132, 34018, 14);
        }

        public static string GetString1133()
        {
            // Each start here is a running total: 33535 plus the lengths of all earlier slots in
            // this range. A new string inserted between existing slots would push every later
            // start forward by its own length.
            return StringTable.cache[1133] ?? StringTable.DecodeAndCache(1133, 34032, 48);
        }

        public static string GetString1134()
        {
            // Applying that running total: 33535 plus the sixteen lengths of slots 1118 through
            // 1133 (eight of 14 and eight varying ones summing to 433) gives 34080, the start
            // passed here.
            return StringTable.cache[1134] ?? StringTable.DecodeAndCache(1134, 34080, 14);
        }

        public static string GetString1135()
        {
            // Slot 1135 takes 60 positions, from 34094 to 34154.
            return StringTable.cache[1135] ?? StringTable.DecodeAndCache(1135, 34094, 60);
        }

        public static string GetString1136()
        {
            return StringTable.cache[1136] ?? StringTable.DecodeAndCache(1136, 34154, 14);
        }

        public static string GetString1137()
        {
            // Slot 1137 spans 44 positions, 34168 to 34212, and 34212 is the start of 1138.
            return StringTable.cache[1137] ?? StringTable.DecodeAndCache(1137, 34168, 44);
        }

        public static string GetString1138()
        {
            return StringTable.cache[1138] ?? StringTable.DecodeAndCache(1138, 34212, 14);
        }

        public static string GetString1139()
        {
            // Slot 1139 begins at 34226, which is 34212 plus the 14 of slot 1138. It runs 48
            // positions, to 34274.
            return StringTable.cache[1139] ?? StringTable.DecodeAndCache(1139, 34226, 48);
        }

        public static string GetString1140()
        {
            return StringTable.cache[1140] ?? StringTable.DecodeAndCache(1140, 34274, 14);
        }

        public static string GetString1141()
        {
            // Slot 1141 adds 50 to 34288, ending at 34338, the value slot 1142 passes.
            return StringTable.cache[1141] ?? StringTable.DecodeAndCache(1141, 34288, 50);
        }

        public static string GetString1142()
        {
            return StringTable.cache[1142] ?? StringTable.DecodeAndCache(1142, 34338, 14);
        }

        public static string GetString1143()
        {
            // Slot 1143 shares the shortest odd-slot length before 1200, 30, with slot 1191. It
            // covers 34352 to 34382.
            return StringTable.cache[1143] ?? StringTable.DecodeAndCache(1143, 34352, 30);
        }

        public static string GetString1144()
        {
            return StringTable.cache[1144] ?? StringTable.DecodeAndCache(1144, 34382, 14);
        }

        public static string GetString1145()
        {
            // Slot 1145 runs 57 positions, from 34396 to 34453.
            return StringTable.cache[1145] ?? StringTable.DecodeAndCache(1145, 34396, 57);
        }

        public static string GetString1146()
        {
            return StringTable.cache[1146] ?? StringTable.DecodeAndCache(1146, 34453, 14);
        }

        public static string GetString1147()
        {
            // Slot 1147 spans 32 positions, 34467 to 34499.
            return StringTable.cache[1147] ?? StringTable.DecodeAndCache(1147, 34467, 32);
        }

        public static string GetString1148()
        {
            return StringTable.cache[1148] ?? StringTable.DecodeAndCache(1148, 34499, 14);
        }

        public static string GetString1149()
        {
            // As with every accessor here, cache is indexed before anything else. A hit on
            // cache[1149] costs one array read and a null comparison.
            return StringTable.cache[1149] ?? StringTable.DecodeAndCache(1149, 34513, 47);
        }

        public static string GetString1150()
        {
            return StringTable.cache[1150] ?? StringTable.DecodeAndCache(1150, 34560, 14);
        }

        public static string GetString1151()
        {
            // Slot 1151 adds 62 to 34574, reaching 34636.
            return StringTable.cache[1151] ?? StringTable.DecodeAndCache(1151, 34574, 62);
        }

        public static string GetString1152()
        {
            return StringTable.cache[1152] ?? StringTable.DecodeAndCache(1152, 34636, 14);
        }

        public static string GetString1153()
        {
            // Slot 1153 spans 41 positions, 34650 to 34691.
            return StringTable.cache[1153] ?? StringTable.DecodeAndCache(1153, 34650, 41);
        }

        public static string GetString1154()
        {
            return StringTable.cache[1154] ?? StringTable.DecodeAndCache(1154, 34691, 14);
        }

        public static string GetString1155()
        {
            // Slot 1155 runs 63 positions, from 34705 to 34768.
            return StringTable.cache[1155] ?? StringTable.DecodeAndCache(1155, 34705, 63);
        }

        public static string GetString1156()
        {
            return StringTable.cache[1156] ?? StringTable.DecodeAndCache(1156, 34768, 14);
        }

        public static string GetString1157()
        {
            // Slot 1157 takes 61 positions, from 34782 to 34843.
            return StringTable.cache[1157] ?? StringTable.DecodeAndCache(1157, 34782, 61);
        }

        public static string GetString1158()
        {
            return StringTable.cache[1158] ?? StringTable.DecodeAndCache(1158, 34843, 14);
        }

        public static string GetString1159()
        {
            // Slot 1159 spans 68 positions, 34857 to 34925, one of the longer odd entries before
            // 1200.
            return StringTable.cache[1159] ?? StringTable.DecodeAndCache(1159, 34857, 68);
        }

        public static string GetString1160()
        {
            return StringTable.cache[1160] ?? StringTable.DecodeAndCache(1160, 34925, 14);
        }

        public static string GetString1161()
        {
            // Slot 1161 covers 49 positions, from 34939 to 34988.
            return StringTable.cache[1161] ?? StringTable.DecodeAndCache(1161, 34939, 49);
        }

        public static string GetString1162()
        {
            return StringTable.cache[1162] ?? StringTable.DecodeAndCache(1162, 34988, 14);
        }

        public static string GetString1163()
        {
            // Slot 1163 adds 67 to 35002 and ends at 35069, which slot 1164 uses as its start.
            return StringTable.cache[1163] ?? StringTable.DecodeAndCache(1163, 35002, 67);
        }

        public static string GetString1164()
        {
            return StringTable.cache[1164] ?? StringTable.DecodeAndCache(1164, 35069, 14);
        }

        public static string GetString1165()
        {
            // When code is added or copied, the number inside cache[...] and the first argument
            // must match. A mismatch makes the null check look at one slot while DecodeAndCache is
            // told about another.
            return StringTable.cache[1165] ?? StringTable.DecodeAndCache(1165, 35083, 46);
        }

        public static string GetString1166()
        {
            return StringTable.cache[1166] ?? StringTable.DecodeAndCache(1166, 35129, 14);
        }

        public static string GetString1167()
        {
            // Slot 1167 takes 33 positions, from 35143 to 35176.
            return StringTable.cache[1167] ?? StringTable.DecodeAndCache(1167, 35143, 33);
        }

        public static string GetString1168()
        {
            return StringTable.cache[1168] ?? StringTable.DecodeAndCache(1168, 35176, 14);
        }

        public static string GetString1169()
        {
            // Slot 1169 spans 48 positions, 35190 to 35238.
            return StringTable.cache[1169] ?? StringTable.DecodeAndCache(1169, 35190, 48);
        }

        public static string GetString1170()
        {
            return StringTable.cache[1170] ?? StringTable.DecodeAndCache(1170, 35238, 14);
        }

        public static string GetString1171()
        {
            // Slot 1171 covers 41 positions, from 35252 to 35293.
            return StringTable.cache[1171] ?? StringTable.DecodeAndCache(1171, 35252, 41);
        }

        public static string GetString1172()
        {
            return StringTable.cache[1172] ?? StringTable.DecodeAndCache(1172, 35293, 14);
        }

        public static string GetString1173()
        {
            // Slot 1173 runs 46 positions, 35307 to 35353.
            return StringTable.cache[1173] ?? StringTable.DecodeAndCache(1173, 35307, 46);
        }

        public static string GetString1174()
        {
            return StringTable.cache[1174] ?? StringTable.DecodeAndCache(1174, 35353, 14);
        }

        public static string GetString1175()
        {
            // Slot 1175 adds 56 to 35367, reaching 35423.
            return StringTable.cache[1175] ?? StringTable.DecodeAndCache(1175, 35367, 56);
        }

        public static string GetString1176()
        {
            return StringTable.cache[1176] ?? StringTable.DecodeAndCache(1176, 35423, 14);
        }

        public static string GetString1177()
        {
            // Slot 1177 spans 42 positions, from 35437 to 35479.
            return StringTable.cache[1177] ?? StringTable.DecodeAndCache(1177, 35437, 42);
        }

        public static string GetString1178()
        {
            return StringTable.cache[1178] ?? StringTable.DecodeAndCache(1178, 35479, 14);
        }

        public static string GetString1179()
        {
            // Slot 1179 takes 53 positions, 35493 to 35546.
            return StringTable.cache[1179] ?? StringTable.DecodeAndCache(1179, 35493, 53);
        }

        public static string GetString1180()
        {
            return StringTable.cache[1180] ?? StringTable.DecodeAndCache(1180, 35546, 14);
        }

        public static string GetString1181()
        {
            // Slot 1181 covers 63 positions, from 35560 to 35623.
            return StringTable.cache[1181] ?? StringTable.DecodeAndCache(1181, 35560, 63);
        }

        public static string GetString1182()
        {
            return StringTable.cache[1182] ?? StringTable.DecodeAndCache(1182, 35623, 14);
        }

        public static string GetString1183()
        {
            // Slot 1183 runs 51 positions, 35637 to 35688.
            return StringTable.cache[1183] ?? StringTable.DecodeAndCache(1183, 35637, 51);
        }

        public static string GetString1184()
        {
            return StringTable.cache[1184] ?? StringTable.DecodeAndCache(1184, 35688, 14);
        }

        public static string GetString1185()
        {
            // Slot 1185 spans 57 positions, 35702 to 35759.
            return StringTable.cache[1185] ?? StringTable.DecodeAndCache(1185, 35702, 57);
        }

        public static string GetString1186()
        {
            return StringTable.cache[1186] ?? StringTable.DecodeAndCache(1186, 35759, 14);
        }

        public static string GetString1187()
        {
            // Slot 1187 adds 59 to 35773 and ends at 35832, the start of slot 1188.
            return StringTable.cache[1187] ?? StringTable.DecodeAndCache(1187, 35773, 59);
        }

        public static string GetString1188()
        {
            return StringTable.cache[1188] ?? StringTable.DecodeAndCache(1188, 35832, 14);
        }

        public static string GetString1189()
        {
            // Slot 1189 takes 37 positions, from 35846 to 35883.
            return StringTable.cache[1189] ?? StringTable.DecodeAndCache(1189, 35846, 37);
        }

        public static string GetString1190()
        {
            return StringTable.cache[1190] ?? StringTable.DecodeAndCache(1190, 35883, 14);
        }

        public static string GetString1191()
        {
            // Slot 1191 has length 30, tied with slot 1143 for the shortest odd entry before 1200.
            // It spans 35897 to 35927.
            return StringTable.cache[1191] ?? StringTable.DecodeAndCache(1191, 35897, 30);
        }

        public static string GetString1192()
        {
            return StringTable.cache[1192] ?? StringTable.DecodeAndCache(1192, 35927, 14);
        }

        public static string GetString1193()
        {
            // Slot 1193 covers 63 positions, 35941 to 36004.
            return StringTable.cache[1193] ?? StringTable.DecodeAndCache(1193, 35941, 63);
        }

        public static string GetString1194()
        {
            return StringTable.cache[1194] ?? StringTable.DecodeAndCache(1194, 36004, 14);
        }

        public static string GetString1195()
        {
            // Slot 1195 spans 39 positions, from 36018 to 36057.
            return StringTable.cache[1195] ?? StringTable.DecodeAndCache(1195, 36018, 39);
        }

        public static string GetString1196()
        {
            return StringTable.cache[1196] ?? StringTable.DecodeAndCache(1196, 36057, 14);
        }

        public static string GetString1197()
        {
            // Slot 1197 runs 52 positions, 36071 to 36123.
            return StringTable.cache[1197] ?? StringTable.DecodeAndCache(1197, 36071, 52);
        }

        public static string GetString1198()
        {
            return StringTable.cache[1198] ?? StringTable.DecodeAndCache(1198, 36123, 14);
        }

        public static string GetString1199()
        {
            // Slot 1199 takes 38 positions, from 36137 to 36175.
            return StringTable.cache[1199] ?? StringTable.DecodeAndCache(1199, 36137, 38);
        }

        public static string GetString1200()
        {
            // Slot 1200 starts at 36175, which is 2640 past slot 1118's start. That is the sum of
            // the 82 lengths from 1118 through 1199.
            return StringTable.cache[1200] ?? StringTable.DecodeAndCache(1200, 36175, 14);
        }

        public static string GetString1201()
        {
            // Slot 1201 spans 25 positions, from 36189 to 36214. From here to 1245 the odd-slot
            // lengths stay between 20 and 57.
            return StringTable.cache[1201] ?? StringTable.DecodeAndCache(1201, 36189, 25);
        }

        public static string GetString1202()
        {
            return StringTable.cache[1202] ?? StringTable.DecodeAndCache(1202, 36214, 14);
        }

        public static string GetString1203()
        {
            return StringTable.cache[1203] ?? StringTable.DecodeAndCache(1203, 36228, 34);
        }

        public static string GetString1204()
        {
            return StringTable.cache[1204] ?? StringTable.DecodeAndCache(1204, 36262, 14);
        }

        public static string GetString1205()
        {
            // Slot 1205 takes 21 positions, 36276 to 36297, and slot 1207 repeats that length two
            // slots later.
            return StringTable.cache[1205] ?? StringTable.DecodeAndCache(1205, 36276, 21);
        }

        public static string GetString1206()
        {
            return StringTable.cache[1206] ?? StringTable.DecodeAndCache(1206, 36297, 14);
        }

        public static string GetString1207()
        {
            return StringTable.cache[1207] ?? StringTable.DecodeAndCache(1207, 36311, 21);
        }

        public static string GetString1208()
        {
            return StringTable.cache[1208] ?? StringTable.DecodeAndCache(1208, 36332, 14);
        }

        public static string GetString1209()
        {
            // At 20 positions, 36346 to 36366, slot 1209 passes the smallest length of any
            // odd-numbered slot in this range.
            return StringTable.cache[1209] ?? StringTable.DecodeAndCache(1209, 36346, 20);
        }

        public static string GetString1210()
        {
            return StringTable.cache[1210] ?? StringTable.DecodeAndCache(1210, 36366, 14);
        }

        public static string GetString1211()
        {
            return StringTable.cache[1211] ?? StringTable.DecodeAndCache(1211, 36380, 33);
        }

        public static string GetString1212()
        {
            return StringTable.cache[1212] ?? StringTable.DecodeAndCache(1212, 36413, 14);
        }

        public static string GetString1213()
        {
            // Slot 1213 covers 24 positions, from 36427 to 36451.
            return StringTable.cache[1213] ?? StringTable.DecodeAndCache(1213, 36427, 24);
        }

        public static string GetString1214()
        {
            return StringTable.cache[1214] ?? StringTable.DecodeAndCache(1214, 36451, 14);
        }

        public static string GetString1215()
        {
            return StringTable.cache[1215] ?? StringTable.DecodeAndCache(1215, 36465, 21);
        }

        public static string GetString1216()
        {
            return StringTable.cache[1216] ?? StringTable.DecodeAndCache(1216, 36486, 14);
        }

        public static string GetString1217()
        {
            // Slot 1217 spans 27 positions, 36500 to 36527.
            return StringTable.cache[1217] ?? StringTable.DecodeAndCache(1217, 36500, 27);
        }

        public static string GetString1218()
        {
            return StringTable.cache[1218] ?? StringTable.DecodeAndCache(1218, 36527, 14);
        }

        public static string GetString1219()
        {
            return StringTable.cache[1219] ?? StringTable.DecodeAndCache(1219, 36541, 33);
        }

        public static string GetString1220()
        {
            return StringTable.cache[1220] ?? StringTable.DecodeAndCache(1220, 36574, 14);
        }

        public static string GetString1221()
        {
            return StringTable.cache[1221] ?? StringTable.DecodeAndCache(1221, 36588, 33);
        }

        public static string GetString1222()
        {
            return StringTable.cache[1222] ?? StringTable.DecodeAndCache(1222, 36621, 14);
        }

        public static string GetString1223()
        {
            // Slot 1223 runs 38 positions, from 36635 to 36673.
            return StringTable.cache[1223] ?? StringTable.DecodeAndCache(1223, 36635, 38);
        }

        public static string GetString1224()
        {
            return StringTable.cache[1224] ?? StringTable.DecodeAndCache(1224, 36673, 14);
        }

        public static string GetString1225()
        {
            return StringTable.cache[1225] ?? StringTable.DecodeAndCache(1225, 36687, 39);
        }

        public static string GetString1226()
        {
            return StringTable.cache[1226] ?? StringTable.DecodeAndCache(1226, 36726, 14);
        }

        public static string GetString1227()
        {
            return StringTable.cache[1227] ?? StringTable.DecodeAndCache(1227, 36740, 38);
        }

        public static string GetString1228()
        {
            return StringTable.cache[1228] ?? StringTable.DecodeAndCache(1228, 36778, 14);
        }

        public static string GetString1229()
        {
            return StringTable.cache[1229] ?? StringTable.DecodeAndCache(1229, 36792, 39);
        }

        public static string GetString1230()
        {
            return StringTable.cache[1230] ?? StringTable.DecodeAndCache(1230, 36831, 14);
        }

        public static string GetString1231()
        {
            // Slot 1231 takes 45 positions, 36845 to 36890.
            return StringTable.cache[1231] ?? StringTable.DecodeAndCache(1231, 36845, 45);
        }

        public static string GetString1232()
        {
            return StringTable.cache[1232] ?? StringTable.DecodeAndCache(1232, 36890, 14);
        }

        public static string GetString1233()
        {
            return StringTable.cache[1233] ?? StringTable.DecodeAndCache(1233, 36904, 31);
        }

        public static string GetString1234()
        {
            return StringTable.cache[1234] ?? StringTable.DecodeAndCache(1234, 36935, 14);
        }

        public static string GetString1235()
        {
            return StringTable.cache[1235] ?? StringTable.DecodeAndCache(1235, 36949, 37);
        }

        public static string GetString1236()
        {
            return StringTable.cache[1236] ?? StringTable.DecodeAndCache(1236, 36986, 14);
        }

        public static string GetString1237()
        {
            // Slot 1237 covers 42 positions, from 37000 to 37042.
            return StringTable.cache[1237] ?? StringTable.DecodeAndCache(1237, 37000, 42);
        }

        public static string GetString1238()
        {
            return StringTable.cache[1238] ?? StringTable.DecodeAndCache(1238, 37042, 14);
        }

        public static string GetString1239()
        {
            return StringTable.cache[1239] ?? StringTable.DecodeAndCache(1239, 37056, 27);
        }

        public static string GetString1240()
        {
            return StringTable.cache[1240] ?? StringTable.DecodeAndCache(1240, 37083, 14);
        }

        public static string GetString1241()
        {
            // Slot 1241 spans 57 positions, from 37097 to 37154, the longest odd entry between
            // 1201 and 1245.
            return StringTable.cache[1241] ?? StringTable.DecodeAndCache(1241, 37097, 57);
        }

        public static string GetString1242()
        {
            return StringTable.cache[1242] ?? StringTable.DecodeAndCache(1242, 37154, 14);
        }

        public static string GetString1243()
        {
            return StringTable.cache[1243] ?? StringTable.DecodeAndCache(1243, 37168, 32);
        }

        public static string GetString1244()
        {
            return StringTable.cache[1244] ?? StringTable.DecodeAndCache(1244, 37200, 14);
        }

        public static string GetString1245()
        {
            // Slot 1245 takes 32 positions, from 37214 to 37246, and closes the run in which even
            // slots pass 14.
            return StringTable.cache[1245] ?? StringTable.DecodeAndCache(1245, 37214, 32);
        }

        public static string GetString1246()
        {
            // From 1246 through 1268, the even-numbered slots pass a length of 22 instead of 14.
            // Slot 1246 covers 37246 to 37268.
            return StringTable.cache[1246] ?? StringTable.DecodeAndCache(1246, 37246, 22);
        }

        public static string GetString1247()
        {
            // Slot 1247 spans 43 positions, 37268 to 37311.
            return StringTable.cache[1247] ?? StringTable.DecodeAndCache(1247, 37268, 43);
        }

        public static string GetString1248()
        {
            return StringTable.cache[1248] ?? StringTable.DecodeAndCache(1248, 37311, 22);
        }

        public static string GetString1249()
        {
            return StringTable.cache[1249] ?? StringTable.DecodeAndCache(1249, 37333, 26);
        }

        public static string GetString1250()
        {
            return StringTable.cache[1250] ?? StringTable.DecodeAndCache(1250, 37359, 22);
        }

        public static string GetString1251()
        {
            // Slot 1251 runs 39 positions, from 37381 to 37420.
            return StringTable.cache[1251] ?? StringTable.DecodeAndCache(1251, 37381, 39);
        }

        public static string GetString1252()
        {
            return StringTable.cache[1252] ?? StringTable.DecodeAndCache(1252, 37420, 22);
        }

        public static string GetString1253()
        {
            return StringTable.cache[1253] ?? StringTable.DecodeAndCache(1253, 37442, 28);
        }

        public static string GetString1254()
        {
            return StringTable.cache[1254] ?? StringTable.DecodeAndCache(1254, 37470, 22);
        }

        public static string GetString1255()
        {
            // Slot 1255 takes 40 positions, 37492 to 37532.
            return StringTable.cache[1255] ?? StringTable.DecodeAndCache(1255, 37492, 40);
        }

        public static string GetString1256()
        {
            return StringTable.cache[1256] ?? StringTable.DecodeAndCache(1256, 37532, 22);
        }

        public static string GetString1257()
        {
            return StringTable.cache[1257] ?? StringTable.DecodeAndCache(1257, 37554, 28);
        }

        public static string GetString1258()
        {
            return StringTable.cache[1258] ?? StringTable.DecodeAndCache(1258, 37582, 22);
        }

        public static string GetString1259()
        {
            return StringTable.cache[1259] ?? StringTable.DecodeAndCache(1259, 37604, 38);
        }

        public static string GetString1260()
        {
            return StringTable.cache[1260] ?? StringTable.DecodeAndCache(1260, 37642, 22);
        }

        public static string GetString1261()
        {
            return StringTable.cache[1261] ?? StringTable.DecodeAndCache(1261, 37664, 33);
        }

        public static string GetString1262()
        {
            return StringTable.cache[1262] ?? StringTable.DecodeAndCache(1262, 37697, 22);
        }

        public static string GetString1263()
        {
            return StringTable.cache[1263] ?? StringTable.DecodeAndCache(1263, 37719, 27);
        }

        public static string GetString1264()
        {
            return StringTable.cache[1264] ?? StringTable.DecodeAndCache(1264, 37746, 22);
        }

        public static string GetString1265()
        {
            // Slot 1265 covers 48 positions, from 37768 to 37816, the longest odd entry of the
            // 22-length run.
            return StringTable.cache[1265] ?? StringTable.DecodeAndCache(1265, 37768, 48);
        }

        public static string GetString1266()
        {
            return StringTable.cache[1266] ?? StringTable.DecodeAndCache(1266, 37816, 22);
        }

        public static string GetString1267()
        {
            return StringTable.cache[1267] ?? StringTable.DecodeAndCache(1267, 37838, 26);
        }

        public static string GetString1268()
        {
            return StringTable.cache[1268] ?? StringTable.DecodeAndCache(1268, 37864, 22);
        }

        public static string GetString1269()
        {
            // Slot 1269 ends the 22-length run at 37916, which is 37886 plus 30.
            return StringTable.cache[1269] ?? StringTable.DecodeAndCache(1269, 37886, 30);
        }

        public static string GetString1270()
        {
            // Even slots 1270 through 1292 pass a length of 21. Slot 1270 covers 37916 to 37937.
            return StringTable.cache[1270] ?? StringTable.DecodeAndCache(1270, 37916, 21);
        }

        public static string GetString1271()
        {
            // Slot 1271 spans 54 positions, from 37937 to 37991.
            return StringTable.cache[1271] ?? StringTable.DecodeAndCache(1271, 37937, 54);
        }

        public static string GetString1272()
        {
            return StringTable.cache[1272] ?? StringTable.DecodeAndCache(1272, 37991, 21);
        }

        public static string GetString1273()
        {
            return StringTable.cache[1273] ?? StringTable.DecodeAndCache(1273, 38012, 39);
        }

        public static string GetString1274()
        {
            return StringTable.cache[1274] ?? StringTable.DecodeAndCache(1274, 38051, 21);
        }

        public static string GetString1275()
        {
            return StringTable.cache[1275] ?? StringTable.DecodeAndCache(1275, 38072, 50);
        }

        public static string GetString1276()
        {
            return StringTable.cache[1276] ?? StringTable.DecodeAndCache(1276, 38122, 21);
        }

        public static string GetString1277()
        {
            return StringTable.cache[1277] ?? StringTable.DecodeAndCache(1277, 38143, 47);
        }

        public static string GetString1278()
        {
            return StringTable.cache[1278] ?? StringTable.DecodeAndCache(1278, 38190, 21);
        }

        public static string GetString1279()
        {
            // Slot 1279 takes 63 positions, 38211 to 38274, the longest odd entry between 1271 and
            // 1293.
            return StringTable.cache[1279] ?? StringTable.DecodeAndCache(1279, 38211, 63);
        }

        public static string GetString1280()
        {
            return StringTable.cache[1280] ?? StringTable.DecodeAndCache(1280, 38274, 21);
        }

        public static string GetString1281()
        {
            return StringTable.cache[1281] ?? StringTable.DecodeAndCache(1281, 38295, 34);
        }

        public static string GetString1282()
        {
            return StringTable.cache[1282] ?? StringTable.DecodeAndCache(1282, 38329, 21);
        }

        public static string GetString1283()
        {
            return StringTable.cache[1283] ?? StringTable.DecodeAndCache(1283, 38350, 49);
        }

        public static string GetString1284()
        {
            return StringTable.cache[1284] ?? StringTable.DecodeAndCache(1284, 38399, 21);
        }

        public static string GetString1285()
        {
            return StringTable.cache[1285] ?? StringTable.DecodeAndCache(1285, 38420, 50);
        }

        public static string GetString1286()
        {
            return StringTable.cache[1286] ?? StringTable.DecodeAndCache(1286, 38470, 21);
        }

        public static string GetString1287()
        {
            // Slot 1287 covers 27 positions, from 38491 to 38518.
            return StringTable.cache[1287] ?? StringTable.DecodeAndCache(1287, 38491, 27);
        }

        public static string GetString1288()
        {
            return StringTable.cache[1288] ?? StringTable.DecodeAndCache(1288, 38518, 21);
        }

        public static string GetString1289()
        {
            return StringTable.cache[1289] ?? StringTable.DecodeAndCache(1289, 38539, 51);
        }

        public static string GetString1290()
        {
            return StringTable.cache[1290] ?? StringTable.DecodeAndCache(1290, 38590, 21);
        }

        public static string GetString1291()
        {
            return StringTable.cache[1291] ?? StringTable.DecodeAndCache(1291, 38611, 41);
        }

        public static string GetString1292()
        {
            return StringTable.cache[1292] ?? StringTable.DecodeAndCache(1292, 38652, 21);
        }

        public static string GetString1293()
        {
            // Slot 1293 runs 40 positions, 38673 to 38713, closing the 21-length run.
            return StringTable.cache[1293] ?? StringTable.DecodeAndCache(1293, 38673, 40);
        }

        public static string GetString1294()
        {
            // Even slots 1294 through 1316 pass a length of 18. Slot 1294 covers 38713 to 38731.
            return StringTable.cache[1294] ?? StringTable.DecodeAndCache(1294, 38713, 18);
        }

        public static string GetString1295()
        {
            return StringTable.cache[1295] ?? StringTable.DecodeAndCache(1295, 38731, 55);
        }

        public static string GetString1296()
        {
            return StringTable.cache[1296] ?? StringTable.DecodeAndCache(1296, 38786, 18);
        }

        public static string GetString1297()
        {
            return StringTable.cache[1297] ?? StringTable.DecodeAndCache(1297, 38804, 45);
        }

        public static string GetString1298()
        {
            return StringTable.cache[1298] ?? StringTable.DecodeAndCache(1298, 38849, 18);
        }

        public static string GetString1299()
        {
            // Slot 1299 spans 66 positions, from 38867 to 38933.
            return StringTable.cache[1299] ?? StringTable.DecodeAndCache(1299, 38867, 66);
        }

        public static string GetString1300()
        {
            return StringTable.cache[1300] ?? StringTable.DecodeAndCache(1300, 38933, 18);
        }

        public static string GetString1301()
        {
            // Slot 1301 takes 70 positions, 38951 to 39021, the longest odd entry between 1295 and
            // 1317.
            return StringTable.cache[1301] ?? StringTable.DecodeAndCache(1301, 38951, 70);
        }

        public static string GetString1302()
        {
            return StringTable.cache[1302] ?? StringTable.DecodeAndCache(1302, 39021, 18);
        }

        public static string GetString1303()
        {
            return StringTable.cache[1303] ?? StringTable.DecodeAndCache(1303, 39039, 58);
        }

        public static string GetString1304()
        {
            return StringTable.cache[1304] ?? StringTable.DecodeAndCache(1304, 39097, 18);
        }

        public static string GetString1305()
        {
            return StringTable.cache[1305] ?? StringTable.DecodeAndCache(1305, 39115, 60);
        }

        public static string GetString1306()
        {
            return StringTable.cache[1306] ?? StringTable.DecodeAndCache(1306, 39175, 18);
        }

        public static string GetString1307()
        {
            return StringTable.cache[1307] ?? StringTable.DecodeAndCache(1307, 39193, 66);
        }

        public static string GetString1308()
        {
            return StringTable.cache[1308] ?? StringTable.DecodeAndCache(1308, 39259, 18);
        }

        public static string GetString1309()
        {
            return StringTable.cache[1309] ?? StringTable.DecodeAndCache(1309, 39277, 61);
        }

        public static string GetString1310()
        {
            return StringTable.cache[1310] ?? StringTable.DecodeAndCache(1310, 39338, 18);
        }

        public static string GetString1311()
        {
            // Slot 1311 covers 36 positions, from 39356 to 39392.
            return StringTable.cache[1311] ?? StringTable.DecodeAndCache(1311, 39356, 36);
        }

        public static string GetString1312()
        {
            return StringTable.cache[1312] ?? StringTable.DecodeAndCache(1312, 39392, 18);
        }

        public static string GetString1313()
        {
            return StringTable.cache[1313] ?? StringTable.DecodeAndCache(1313, 39410, 63);
        }

        public static string GetString1314()
        {
            return StringTable.cache[1314] ?? StringTable.DecodeAndCache(1314, 39473, 18);
        }

        public static string GetString1315()
        {
            return StringTable.cache[1315] ?? StringTable.DecodeAndCache(1315, 39491, 52);
        }

        public static string GetString1316()
        {
            return StringTable.cache[1316] ?? StringTable.DecodeAndCache(1316, 39543, 18);
        }

        public static string GetString1317()
        {
            // Slot 1317 runs 56 positions, 39561 to 39617, closing the 18-length run.
            return StringTable.cache[1317] ?? StringTable.DecodeAndCache(1317, 39561, 56);
        }

        public static string GetString1318()
        {
            // Even slots 1318 through 1340 pass a length of 15. Slot 1318 covers 39617 to 39632.
            return StringTable.cache[1318] ?? StringTable.DecodeAndCache(1318, 39617, 15);
        }

        public static string GetString1319()
        {
            return StringTable.cache[1319] ?? StringTable.DecodeAndCache(1319, 39632, 61);
        }

        public static string GetString1320()
        {
            return StringTable.cache[1320] ?? StringTable.DecodeAndCache(1320, 39693, 15);
        }

        public static string GetString1321()
        {
            return StringTable.cache[1321] ?? StringTable.DecodeAndCache(1321, 39708, 49);
        }

        public static string GetString1322()
        {
            return StringTable.cache[1322] ?? StringTable.DecodeAndCache(1322, 39757, 15);
        }

        public static string GetString1323()
        {
            return StringTable.cache[1323] ?? StringTable.DecodeAndCache(1323, 39772, 60);
        }

        public static string GetString1324()
        {
            return StringTable.cache[1324] ?? StringTable.DecodeAndCache(1324, 39832, 15);
        }

        public static string GetString1325()
        {
            return StringTable.cache[1325] ?? StringTable.DecodeAndCache(1325, 39847, 59);
        }

        public static string GetString1326()
        {
            return StringTable.cache[1326] ?? StringTable.DecodeAndCache(1326, 39906, 15);
        }

        public static string GetString1327()
        {
            return StringTable.cache[1327] ?? StringTable.DecodeAndCache(1327, 39921, 52);
        }

        public static string GetString1328()
        {
            return StringTable.cache[1328] ?? StringTable.DecodeAndCache(1328, 39973, 15);
        }

        public static string GetString1329()
        {
            return StringTable.cache[1329] ?? StringTable.DecodeAndCache(1329, 39988, 52);
        }

        public static string GetString1330()
        {
            return StringTable.cache[1330] ?? StringTable.DecodeAndCache(1330, 40040, 15);
        }

        public static string GetString1331()
        {
            // Slot 1331 spans 72 positions, from 40055 to 40127.
            return StringTable.cache[1331] ?? StringTable.DecodeAndCache(1331, 40055, 72);
        }

        public static string GetString1332()
        {
            return StringTable.cache[1332] ?? StringTable.DecodeAndCache(1332, 40127, 15);
        }

        public static string GetString1333()
        {
            return StringTable.cache[1333] ?? StringTable.DecodeAndCache(1333, 40142, 69);
        }

        public static string GetString1334()
        {
            return StringTable.cache[1334] ?? StringTable.DecodeAndCache(1334, 40211, 15);
        }

        /// <summary>
        /// Although each accessor is declared public, the enclosing class is internal, so code
        /// outside this assembly cannot call any of them.
        /// </summary>
        public static string GetString1335()
        {
            return StringTable.cache[1335] ?? StringTable.DecodeAndCache(1335, 40226, 42);
        }

        public static string GetString1336()
        {
            return StringTable.cache[1336] ?? StringTable.DecodeAndCache(1336, 40268, 15);
        }

        public static string GetString1337()
        {
            // Slot 1337 takes 81 positions, 40283 to 40364, the longest odd entry between 1319 and
            // 1341.
            return StringTable.cache[1337] ?? StringTable.DecodeAndCache(1337, 40283, 81);
        }

        public static string GetString1338()
        {
            return StringTable.cache[1338] ?? StringTable.DecodeAndCache(1338, 40364, 15);
        }

        public static string GetString1339()
        {
            return StringTable.cache[1339] ?? StringTable.DecodeAndCache(1339, 40379, 63);
        }

        public static string GetString1340()
        {
            return StringTable.cache[1340] ?? StringTable.DecodeAndCache(1340, 40442, 15);
        }

        public static string GetString1341()
        {
            // Slot 1341 runs 68 positions, from 40457 to 40525, closing the 15-length run.
            return StringTable.cache[1341] ?? StringTable.DecodeAndCache(1341, 40457, 68);
        }

        public static string GetString1342()
        {
            // Even slots 1342 through 1364 pass a length of 32, the largest even-slot length in
            // this range. Slot 1342 covers 40525 to 40557.
            return StringTable.cache[1342] ?? StringTable.DecodeAndCache(1342, 40525, 32);
        }

        public static string GetString1343()
        {
            return StringTable.cache[1343] ?? StringTable.DecodeAndCache(1343, 40557, 56);
        }

        public static string GetString1344()
        {
            return StringTable.cache[1344] ?? StringTable.DecodeAndCache(1344, 40613, 32);
        }

        public static string GetString1345()
        {
            return StringTable.cache[1345] ?? StringTable.DecodeAndCache(1345, 40645, 55);
        }

        public static string GetString1346()
        {
            return StringTable.cache[1346] ?? StringTable.DecodeAndCache(1346, 40700, 32);
        }

        public static string GetString1347()
        {
            return StringTable.cache[1347] ?? StringTable.DecodeAndCache(1347, 40732, 59);
        }

        public static string GetString1348()
        {
            return StringTable.cache[1348] ?? StringTable.DecodeAndCache(1348, 40791, 32);
        }

        public static string GetString1349()
        {
            return StringTable.cache[1349] ?? StringTable.DecodeAndCache(1349, 40823, 57);
        }

        public static string GetString1350()
        {
            return StringTable.cache[1350] ?? StringTable.DecodeAndCache(1350, 40880, 32);
        }

        public static string GetString1351()
        {
            // Slot 1351 covers 68 positions, 40912 to 40980.
            return StringTable.cache[1351] ?? StringTable.DecodeAndCache(1351, 40912, 68);
        }

        public static string GetString1352()
        {
            return StringTable.cache[1352] ?? StringTable.DecodeAndCache(1352, 40980, 32);
        }

        public static string GetString1353()
        {
            return StringTable.cache[1353] ?? StringTable.DecodeAndCache(1353, 41012, 60);
        }

        public static string GetString1354()
        {
            return StringTable.cache[1354] ?? StringTable.DecodeAndCache(1354, 41072, 32);
        }

        public static string GetString1355()
        {
            return StringTable.cache[1355] ?? StringTable.DecodeAndCache(1355, 41104, 56);
        }

        public static string GetString1356()
        {
            return StringTable.cache[1356] ?? StringTable.DecodeAndCache(1356, 41160, 32);
        }

        public static string GetString1357()
        {
            return StringTable.cache[1357] ?? StringTable.DecodeAndCache(1357, 41192, 72);
        }

        public static string GetString1358()
        {
            return StringTable.cache[1358] ?? StringTable.DecodeAndCache(1358, 41264, 32);
        }

        public static string GetString1359()
        {
            // Slot 1359 takes 42 positions, from 41296 to 41338, the shortest odd entry between
            // 1343 and 1365.
            return StringTable.cache[1359] ?? StringTable.DecodeAndCache(1359, 41296, 42);
        }

        public static string GetString1360()
        {
            return StringTable.cache[1360] ?? StringTable.DecodeAndCache(1360, 41338, 32);
        }

        public static string GetString1361()
        {
            // Slot 1361 spans 75 positions, 41370 to 41445.
            return StringTable.cache[1361] ?? StringTable.DecodeAndCache(1361, 41370, 75);
        }

        public static string GetString1362()
        {
            return StringTable.cache[1362] ?? StringTable.DecodeAndCache(1362, 41445, 32);
        }

        public static string GetString1363()
        {
            return StringTable.cache[1363] ?? StringTable.DecodeAndCache(1363, 41477, 61);
        }

        public static string GetString1364()
        {
            return StringTable.cache[1364] ?? StringTable.DecodeAndCache(1364, 41538, 32);
        }

        public static string GetString1365()
        {
            // Slot 1365 runs 70 positions, from 41570 to 41640, closing the 32-length run.
            return StringTable.cache[1365] ?? StringTable.DecodeAndCache(1365, 41570, 70);
        }

        public static string GetString1366()
        {
            // Even slots 1366 through 1388 go back to a length of 18. Slot 1366 covers 41640 to
            // 41658.
            return StringTable.cache[1366] ?? StringTable.DecodeAndCache(1366, 41640, 18);
        }

        public static string GetString1367()
        {
            // Slot 1367 spans 112 positions, 41658 to 41770. Every odd slot from here to 1389
            // passes a length between 89 and 126, well above the earlier runs.
            return StringTable.cache[1367] ?? StringTable.DecodeAndCache(1367, 41658, 112);
        }

        public static string GetString1368()
        {
            return StringTable.cache[1368] ?? StringTable.DecodeAndCache(1368, 41770, 18);
        }

        public static string GetString1369()
        {
            return StringTable.cache[1369] ?? StringTable.DecodeAndCache(1369, 41788, 100);
        }

        public static string GetString1370()
        {
            return StringTable.cache[1370] ?? StringTable.DecodeAndCache(1370, 41888, 18);
        }

        public static string GetString1371()
        {
            return StringTable.cache[1371] ?? StringTable.DecodeAndCache(1371, 41906, 114);
        }

        public static string GetString1372()
        {
            return StringTable.cache[1372] ?? StringTable.DecodeAndCache(1372, 42020, 18);
        }

        public static string GetString1373()
        {
            return StringTable.cache[1373] ?? StringTable.DecodeAndCache(1373, 42038, 120);
        }

        public static string GetString1374()
        {
            return StringTable.cache[1374] ?? StringTable.DecodeAndCache(1374, 42158, 18);
        }

        public static string GetString1375()
        {
            return StringTable.cache[1375] ?? StringTable.DecodeAndCache(1375, 42176, 115);
        }

        public static string GetString1376()
        {
            return StringTable.cache[1376] ?? StringTable.DecodeAndCache(1376, 42291, 18);
        }

        public static string GetString1377()
        {
            return StringTable.cache[1377] ?? StringTable.DecodeAndCache(1377, 42309, 91);
        }

        public static string GetString1378()
        {
            return StringTable.cache[1378] ?? StringTable.DecodeAndCache(1378, 42400, 18);
        }

        public static string GetString1379()
        {
            return StringTable.cache[1379] ?? StringTable.DecodeAndCache(1379, 42418, 102);
        }

        public static string GetString1380()
        {
            return StringTable.cache[1380] ?? StringTable.DecodeAndCache(1380, 42520, 18);
        }

        public static string GetString1381()
        {
            return StringTable.cache[1381] ?? StringTable.DecodeAndCache(1381, 42538, 120);
        }

        public static string GetString1382()
        {
            return StringTable.cache[1382] ?? StringTable.DecodeAndCache(1382, 42658, 18);
        }

        public static string GetString1383()
        {
            // Slot 1383 takes the shortest length of its run, 89, from 42676 to 42765.
            return StringTable.cache[1383] ?? StringTable.DecodeAndCache(1383, 42676, 89);
        }

        public static string GetString1384()
        {
            return StringTable.cache[1384] ?? StringTable.DecodeAndCache(1384, 42765, 18);
        }

        public static string GetString1385()
        {
            // Slot 1385 takes the longest length of its run, 126, from 42783 to 42909.
            return StringTable.cache[1385] ?? StringTable.DecodeAndCache(1385, 42783, 126);
        }

        public static string GetString1386()
        {
            return StringTable.cache[1386] ?? StringTable.DecodeAndCache(1386, 42909, 18);
        }

        public static string GetString1387()
        {
            return StringTable.cache[1387] ?? StringTable.DecodeAndCache(1387, 42927, 115);
        }

        public static string GetString1388()
        {
            return StringTable.cache[1388] ?? StringTable.DecodeAndCache(1388, 43042, 18);
        }

        public static string GetString1389()
        {
            // Slot 1389 runs 105 positions, 43060 to 43165, closing the run of 18-length even
            // slots.
            return StringTable.cache[1389] ?? StringTable.DecodeAndCache(1389, 43060, 105);
        }

        public static string GetString1390()
        {
            // Even slots 1390 through 1412 pass 14 again. Slot 1390 covers 43165 to 43179.
            return StringTable.cache[1390] ?? StringTable.DecodeAndCache(1390, 43165, 14);
        }

        public static string GetString1391()
        {
            // Slot 1391 spans 153 positions, 43179 to 43332. The odd lengths from here to 1413 lie
            // between 122 and 218.
            return StringTable.cache[1391] ?? StringTable.DecodeAndCache(1391, 43179, 153);
        }

        public static string GetString1392()
        {
            return StringTable.cache[1392] ?? StringTable.DecodeAndCache(1392, 43332, 14);
        }

        public static string GetString1393()
        {
            return StringTable.cache[1393] ?? StringTable.DecodeAndCache(1393, 43346, 158);
        }

        public static string GetString1394()
        {
            return StringTable.cache[1394] ?? StringTable.DecodeAndCache(1394, 43504, 14);
        }

        public static string GetString1395()
        {
            return StringTable.cache[1395] ?? StringTable.DecodeAndCache(1395, 43518, 151);
        }

        public static string GetString1396()
        {
            return StringTable.cache[1396] ?? StringTable.DecodeAndCache(1396, 43669, 14);
        }

        public static string GetString1397()
        {
            return StringTable.cache[1397] ?? StringTable.DecodeAndCache(1397, 43683, 151);
        }

        public static string GetString1398()
        {
            return StringTable.cache[1398] ?? StringTable.DecodeAndCache(1398, 43834, 14);
        }

        public static string GetString1399()
        {
            // Slot 1399 takes 162 positions, from 43848 to 44010.
            return StringTable.cache[1399] ?? StringTable.DecodeAndCache(1399, 43848, 162);
        }

        public static string GetString1400()
        {
            return StringTable.cache[1400] ?? StringTable.DecodeAndCache(1400, 44010, 14);
        }

        public static string GetString1401()
        {
            return StringTable.cache[1401] ?? StringTable.DecodeAndCache(1401, 44024, 159);
        }

        public static string GetString1402()
        {
            return StringTable.cache[1402] ?? StringTable.DecodeAndCache(1402, 44183, 14);
        }

        public static string GetString1403()
        {
            return StringTable.cache[1403] ?? StringTable.DecodeAndCache(1403, 44197, 158);
        }

        public static string GetString1404()
        {
            return StringTable.cache[1404] ?? StringTable.DecodeAndCache(1404, 44355, 14);
        }

        public static string GetString1405()
        {
            return StringTable.cache[1405] ?? StringTable.DecodeAndCache(1405, 44369, 157);
        }

        public static string GetString1406()
        {
            return StringTable.cache[1406] ?? StringTable.DecodeAndCache(1406, 44526, 14);
        }

        public static string GetString1407()
        {
            // Slot 1407 has the shortest length of this run, 122, covering 44540 to 44662.
            return StringTable.cache[1407] ?? StringTable.DecodeAndCache(1407, 44540, 122);
        }

        public static string GetString1408()
        {
            return StringTable.cache[1408] ?? StringTable.DecodeAndCache(1408, 44662, 14);
        }

        public static string GetString1409()
        {
            // Slot 1409 has the longest length of this run, 218, from 44676 to 44894.
            return StringTable.cache[1409] ?? StringTable.DecodeAndCache(1409, 44676, 218);
        }

        public static string GetString1410()
        {
            return StringTable.cache[1410] ?? StringTable.DecodeAndCache(1410, 44894, 14);
        }

        public static string GetString1411()
        {
            return StringTable.cache[1411] ?? StringTable.DecodeAndCache(1411, 44908, 153);
        }

        public static string GetString1412()
        {
            return StringTable.cache[1412] ?? StringTable.DecodeAndCache(1412, 45061, 14);
        }

        public static string GetString1413()
        {
            // Slot 1413 runs 157 positions, 45075 to 45232, closing the second 14-length run.
            return StringTable.cache[1413] ?? StringTable.DecodeAndCache(1413, 45075, 157);
        }

        public static string GetString1414()
        {
            // Even slots 1414 through 1436 pass a length of 27, and the odd lengths between them
            // fall back to a range of 22 to 63. Slot 1414 covers 45232 to 45259.
            return StringTable.cache[1414] ?? StringTable.DecodeAndCache(1414, 45232, 27);
        }

        public static string GetString1415()
        {
            return StringTable.cache[1415] ?? StringTable.DecodeAndCache(1415, 45259, 25);
        }

        public static string GetString1416()
        {
            return StringTable.cache[1416] ?? StringTable.DecodeAndCache(1416, 45284, 27);
        }

        public static string GetString1417()
        {
            return StringTable.cache[1417] ?? StringTable.DecodeAndCache(1417, 45311, 24);
        }

        public static string GetString1418()
        {
            return StringTable.cache[1418] ?? StringTable.DecodeAndCache(1418, 45335, 27);
        }

        public static string GetString1419()
        {
            // Slot 1419 takes 22 positions, from 45362 to 45384, the shortest odd entry of this
            // run.
            return StringTable.cache[1419] ?? StringTable.DecodeAndCache(1419, 45362, 22);
        }

        public static string GetString1420()
        {
            return StringTable.cache[1420] ?? StringTable.DecodeAndCache(1420, 45384, 27);
        }

        public static string GetString1421()
        {
            // Slot 1421 spans 44 positions, 45411 to 45455.
            return StringTable.cache[1421] ?? StringTable.DecodeAndCache(1421, 45411, 44);
        }

        public static string GetString1422()
        {
            return StringTable.cache[1422] ?? StringTable.DecodeAndCache(1422, 45455, 27);
        }

        public static string GetString1423()
        {
            return StringTable.cache[1423] ?? StringTable.DecodeAndCache(1423, 45482, 34);
        }

        public static string GetString1424()
        {
            return StringTable.cache[1424] ?? StringTable.DecodeAndCache(1424, 45516, 27);
        }

        public static string GetString1425()
        {
            return StringTable.cache[1425] ?? StringTable.DecodeAndCache(1425, 45543, 32);
        }

        public static string GetString1426()
        {
            return StringTable.cache[1426] ?? StringTable.DecodeAndCache(1426, 45575, 27);
        }

        public static string GetString1427()
        {
            return StringTable.cache[1427] ?? StringTable.DecodeAndCache(1427, 45602, 28);
        }

        public static string GetString1428()
        {
            return StringTable.cache[1428] ?? StringTable.DecodeAndCache(1428, 45630, 27);
        }

        public static string GetString1429()
        {
            return StringTable.cache[1429] ?? StringTable.DecodeAndCache(1429, 45657, 33);
        }

        public static string GetString1430()
        {
            return StringTable.cache[1430] ?? StringTable.DecodeAndCache(1430, 45690, 27);
        }

        public static string GetString1431()
        {
            return StringTable.cache[1431] ?? StringTable.DecodeAndCache(1431, 45717, 24);
        }

        public static string GetString1432()
        {
            return StringTable.cache[1432] ?? StringTable.DecodeAndCache(1432, 45741, 27);
        }

        public static string GetString1433()
        {
            // Slot 1433 covers 63 positions, from 45768 to 45831, the longest odd entry of the
            // 27-length run.
            return StringTable.cache[1433] ?? StringTable.DecodeAndCache(1433, 45768, 63);
        }

        public static string GetString1434()
        {
            return StringTable.cache[1434] ?? StringTable.DecodeAndCache(1434, 45831, 27);
        }

        public static string GetString1435()
        {
            return StringTable.cache[1435] ?? StringTable.DecodeAndCache(1435, 45858, 32);
        }

        public static string GetString1436()
        {
            return StringTable.cache[1436] ?? StringTable.DecodeAndCache(1436, 45890, 27);
        }

        public static string GetString1437()
        {
            // Slot 1437 runs 32 positions, 45917 to 45949, closing that run.
            return StringTable.cache[1437] ?? StringTable.DecodeAndCache(1437, 45917, 32);
        }

        public static string GetString1438()
        {
            // Even slots 1438 through 1460 pass a length of 19. Slot 1438 covers 45949 to 45968.
            return StringTable.cache[1438] ?? StringTable.DecodeAndCache(1438, 45949, 19);
        }

        public static string GetString1439()
        {
            // Slot 1439 spans 222 positions, 45968 to 46190. The odd lengths from here to 1461
            // range from 206 to 292.
            return StringTable.cache[1439] ?? StringTable.DecodeAndCache(1439, 45968, 222);
        }

        public static string GetString1440()
        {
            return StringTable.cache[1440] ?? StringTable.DecodeAndCache(1440, 46190, 19);
        }

        public static string GetString1441()
        {
            return StringTable.cache[1441] ?? StringTable.DecodeAndCache(1441, 46209, 217);
        }

        public static string GetString1442()
        {
            return StringTable.cache[1442] ?? StringTable.DecodeAndCache(1442, 46426, 19);
        }

        public static string GetString1443()
        {
            return StringTable.cache[1443] ?? StringTable.DecodeAndCache(1443, 46445, 224);
        }

        public static string GetString1444()
        {
            return StringTable.cache[1444] ?? StringTable.DecodeAndCache(1444, 46669, 19);
        }

        public static string GetString1445()
        {
            // Slot 1445 takes 263 positions, from 46688 to 46951.
            return StringTable.cache[1445] ?? StringTable.DecodeAndCache(1445, 46688, 263);
        }

        public static string GetString1446()
        {
            return StringTable.cache[1446] ?? StringTable.DecodeAndCache(1446, 46951, 19);
        }

        public static string GetString1447()
        {
            return StringTable.cache[1447] ?? StringTable.DecodeAndCache(1447, 46970, 238);
        }

        public static string GetString1448()
        {
            return StringTable.cache[1448] ?? StringTable.DecodeAndCache(1448, 47208, 19);
        }

        public static string GetString1449()
        {
            return StringTable.cache[1449] ?? StringTable.DecodeAndCache(1449, 47227, 241);
        }

        public static string GetString1450()
        {
            return StringTable.cache[1450] ?? StringTable.DecodeAndCache(1450, 47468, 19);
        }

        public static string GetString1451()
        {
            return StringTable.cache[1451] ?? StringTable.DecodeAndCache(1451, 47487, 224);
        }

        public static string GetString1452()
        {
            return StringTable.cache[1452] ?? StringTable.DecodeAndCache(1452, 47711, 19);
        }

        public static string GetString1453()
        {
            return StringTable.cache[1453] ?? StringTable.DecodeAndCache(1453, 47730, 265);
        }

        public static string GetString1454()
        {
            return StringTable.cache[1454] ?? StringTable.DecodeAndCache(1454, 47995, 19);
        }

        public static string GetString1455()
        {
            // Slot 1455 has the shortest odd length of this run, 206, covering 48014 to 48220.
            return StringTable.cache[1455] ?? StringTable.DecodeAndCache(1455, 48014, 206);
        }

        public static string GetString1456()
        {
            return StringTable.cache[1456] ?? StringTable.DecodeAndCache(1456, 48220, 19);
        }

        public static string GetString1457()
        {
            // Slot 1457 passes 292, the largest length anywhere in this range, spanning 48239 to
            // 48531.
            return StringTable.cache[1457] ?? StringTable.DecodeAndCache(1457, 48239, 292);
        }

        public static string GetString1458()
        {
            return StringTable.cache[1458] ?? StringTable.DecodeAndCache(1458, 48531, 19);
        }

        public static string GetString1459()
        {
            return StringTable.cache[1459] ?? StringTable.DecodeAndCache(1459, 48550, 231);
        }

        public static string GetString1460()
        {
            return StringTable.cache[1460] ?? StringTable.DecodeAndCache(1460, 48781, 19);
        }

        public static string GetString1461()
        {
            // Slot 1461 runs 241 positions, 48800 to 49041, closing the 19-length run.
            return StringTable.cache[1461] ?? StringTable.DecodeAndCache(1461, 48800, 241);
        }

        public static string GetString1462()
        {
            // Even slots 1462 through 1470 pass a length of 22. Slot 1462 covers 49041 to 49063.
            return StringTable.cache[1462] ?? StringTable.DecodeAndCache(1462, 49041, 22);
        }

        public static string GetString1463()
        {
            return StringTable.cache[1463] ?? StringTable.DecodeAndCache(1463, 49063, 45);
        }

        public static string GetString1464()
        {
            return StringTable.cache[1464] ?? StringTable.DecodeAndCache(1464, 49108, 22);
        }

        public static string GetString1465()
        {
            // Slot 1465 spans 42 positions, from 49130 to 49172.
            return StringTable.cache[1465] ?? StringTable.DecodeAndCache(1465, 49130, 42);
        }

        public static string GetString1466()
        {
            return StringTable.cache[1466] ?? StringTable.DecodeAndCache(1466, 49172, 22);
        }

        public static string GetString1467()
        {
            return StringTable.cache[1467] ?? StringTable.DecodeAndCache(1467, 49194, 43);
        }

        public static string GetString1468()
        {
            return StringTable.cache[1468] ?? StringTable.DecodeAndCache(1468, 49237, 22);
        }

        public static string GetString1469()
        {
            // Slot 1469 takes 42 positions, 49259 to 49301.
            return StringTable.cache[1469] ?? StringTable.DecodeAndCache(1469, 49259, 42);
        }

        public static string GetString1470()
        {
            // Slot 1470 covers 49301 to 49323, the last even slot of this range.
            return StringTable.cache[1470] ?? StringTable.DecodeAndCache(1470, 49301, 22);
        }

        public static string GetString1471()
        {
            // Slot 1471 closes the range: 49323 plus 57 reaches 49380, which is 15845 positions
            // after slot 1118's start of 33535. Indexing cache[1471] requires an array of at least
            // 1472 entries.
            return StringTable.cache[1471] ?? StringTable.DecodeAndCache(1471, 49323, 57);
        }
    }
}
