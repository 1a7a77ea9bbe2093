/*
 * Returns the text entries numbered 750 through 1117, with one accessor per entry. Each accessor
 * first reads its own slot of the shared static cache and returns that value when it is not null.
 * Otherwise it calls DecodeAndCache with the entry number, a running position and a count, and
 * returns whatever that call returns. Each call's second argument equals the previous call's
 * second argument plus its third argument. Read as start and length, the pairs therefore cover
 * 22994 up to 33535 with no gap or overlap.
 */
namespace App.Strings
{
  internal partial class StringTable
  {
    /// <summary>
    /// The ?? operator tests only for null, so any non-null value already in slot 750 is returned
    /// and DecodeAndCache is never reached. On a null slot the call receives 750, 22994 and 19.
    /// </summary>
    public static string GetString750() => StringTable.cache[750] ?? StringTable.DecodeAndCache(750, 22994, 19);

    /// <summary>
    /// The running total continues here: 22994 from entry 750 plus its count of 19 gives 23013, and
    /// 23013 plus this entry's 15 gives 23028, the start entry 752 passes.
    /// </summary>
    public static string GetString751() => StringTable.cache[751] ?? StringTable.DecodeAndCache(751, 23013, 15);

    /// <summary>
    /// The method suffix, the cache index and the first argument are all 752. Keep the three equal,
    /// or the null check would read one slot while DecodeAndCache is asked about another.
    /// </summary>
    public static string GetString752() => StringTable.cache[752] ?? StringTable.DecodeAndCache(752, 23028, 19);

    /// <summary>
    /// 23047 is 23028 plus entry 752's 19. Inserting an entry or changing any count shifts every
    /// later second argument by the same amount.
    /// </summary>
    public static string GetString753() => StringTable.cache[753] ?? StringTable.DecodeAndCache(753, 23047, 15);

    /// <summary>
    /// With a count of 16, entry 754 covers 23062 through 23077, so entry 755 must begin at 23078,
    /// as it does.
    /// </summary>
    public static string GetString754() => StringTable.cache[754] ?? StringTable.DecodeAndCache(754, 23062, 16);

    /// <summary>
    /// Like every accessor here, this takes no arguments and has nothing to validate; its only
    /// inputs are the shared cache slot and three literals.
    /// </summary>
    public static string GetString755() => StringTable.cache[755] ?? StringTable.DecodeAndCache(755, 23078, 15);

    /// <summary>
    /// Neither the lookup nor the call is wrapped in a try, so an exception from indexing cache or
    /// from DecodeAndCache reaches whoever asked for entry 756.
    /// </summary>
    public static string GetString756() => StringTable.cache[756] ?? StringTable.DecodeAndCache(756, 23093, 19);

    /// <summary>
    /// 23112 plus 15 gives 23127, where entry 758 begins.
    /// </summary>
    public static string GetString757() => StringTable.cache[757] ?? StringTable.DecodeAndCache(757, 23112, 15);

    /// <summary>
    /// A count of 17 moves the running position from 23127 to 23144.
    /// </summary>
    public static string GetString758() => StringTable.cache[758] ?? StringTable.DecodeAndCache(758, 23127, 17);

    public static string GetString759() => StringTable.cache[759] ?? StringTable.DecodeAndCache(759, 23144, 15);

    /// <summary>
    /// Entry 760 begins at 23159, which is 23144 from entry 759 plus its 15.
    /// </summary>
    public static string GetString760() => StringTable.cache[760] ?? StringTable.DecodeAndCache(760, 23159, 19);

    /// <summary>
    /// 23178 plus 15 gives 23193 for entry 762.
    /// </summary>
    public static string GetString761() => StringTable.cache[761] ?? StringTable.DecodeAndCache(761, 23178, 15);

    /// <summary>
    /// A count of 13 moves the next start from 23193 to 23206.
    /// </summary>
    public static string GetString762() => StringTable.cache[762] ?? StringTable.DecodeAndCache(762, 23193, 13);

    /// <summary>
    /// Entries 763, 765, 767, 849 and 872 each pass 10, and only entry 847 passes a smaller count.
    /// Here 23206 plus 10 gives 23216.
    /// </summary>
    public static string GetString763() => StringTable.cache[763] ?? StringTable.DecodeAndCache(763, 23206, 10);

    /// <summary>
    /// 23216 plus 20 gives 23236, the start passed by entry 765.
    /// </summary>
    public static string GetString764() => StringTable.cache[764] ?? StringTable.DecodeAndCache(764, 23216, 20);

    /// <summary>
    /// Entries 763, 765 and 767 all pass 10 and alternate with the longer 764 and 766. Here 23236
    /// plus 10 gives 23246.
    /// </summary>
    public static string GetString765() => StringTable.cache[765] ?? StringTable.DecodeAndCache(765, 23236, 10);

    /// <summary>
    /// At 22, entry 766 has the largest count among entries 750 through 810; only entry 811, with
    /// 24, is larger before the long counts from entry 817 on.
    /// </summary>
    public static string GetString766() => StringTable.cache[766] ?? StringTable.DecodeAndCache(766, 23246, 22);

    /// <summary>
    /// 23268 plus 10 gives 23278, where the run of 17s begins.
    /// </summary>
    public static string GetString767() => StringTable.cache[767] ?? StringTable.DecodeAndCache(767, 23268, 10);

    /// <summary>
    /// Entries 768 through 771 each pass 17, so their starts step evenly through 23278, 23295,
    /// 23312 and 23329, and entry 772 starts at 23346.
    /// </summary>
    public static string GetString768() => StringTable.cache[768] ?? StringTable.DecodeAndCache(768, 23278, 17);

    public static string GetString769() => StringTable.cache[769] ?? StringTable.DecodeAndCache(769, 23295, 17);

    public static string GetString770() => StringTable.cache[770] ?? StringTable.DecodeAndCache(770, 23312, 17);

    public static string GetString771() => StringTable.cache[771] ?? StringTable.DecodeAndCache(771, 23329, 17);

    /// <summary>
    /// 23346 plus 14 gives 23360 for entry 773.
    /// </summary>
    public static string GetString772() => StringTable.cache[772] ?? StringTable.DecodeAndCache(772, 23346, 14);

    /// <summary>
    /// 23360 plus 17 gives 23377.
    /// </summary>
    public static string GetString773() => StringTable.cache[773] ?? StringTable.DecodeAndCache(773, 23360, 17);

    /// <summary>
    /// A count of 16 carries 23377 to 23393.
    /// </summary>
    public static string GetString774() => StringTable.cache[774] ?? StringTable.DecodeAndCache(774, 23377, 16);

    public static string GetString775() => StringTable.cache[775] ?? StringTable.DecodeAndCache(775, 23393, 17);

    /// <summary>
    /// Entry 776 spans 19 from 23410 and stops just before 23429, where entry 777 begins.
    /// </summary>
    public static string GetString776() => StringTable.cache[776] ?? StringTable.DecodeAndCache(776, 23410, 19);

    public static string GetString777() => StringTable.cache[777] ?? StringTable.DecodeAndCache(777, 23429, 17);

    /// <summary>
    /// 23446 plus 18 gives 23464.
    /// </summary>
    public static string GetString778() => StringTable.cache[778] ?? StringTable.DecodeAndCache(778, 23446, 18);

    public static string GetString779() => StringTable.cache[779] ?? StringTable.DecodeAndCache(779, 23464, 17);

    /// <summary>
    /// 23481 plus 18 gives 23499; entries 778 and 780 both pass 18.
    /// </summary>
    public static string GetString780() => StringTable.cache[780] ?? StringTable.DecodeAndCache(780, 23481, 18);

    public static string GetString781() => StringTable.cache[781] ?? StringTable.DecodeAndCache(781, 23499, 17);

    /// <summary>
    /// 23516 plus 14 gives 23530.
    /// </summary>
    public static string GetString782() => StringTable.cache[782] ?? StringTable.DecodeAndCache(782, 23516, 14);

    public static string GetString783() => StringTable.cache[783] ?? StringTable.DecodeAndCache(783, 23530, 17);

    public static string GetString784() => StringTable.cache[784] ?? StringTable.DecodeAndCache(784, 23547, 16);

    public static string GetString785() => StringTable.cache[785] ?? StringTable.DecodeAndCache(785, 23563, 17);

    /// <summary>
    /// 23580 plus 15 gives 23595.
    /// </summary>
    public static string GetString786() => StringTable.cache[786] ?? StringTable.DecodeAndCache(786, 23580, 15);

    public static string GetString787() => StringTable.cache[787] ?? StringTable.DecodeAndCache(787, 23595, 17);

    /// <summary>
    /// 23612 plus 21 gives 23633.
    /// </summary>
    public static string GetString788() => StringTable.cache[788] ?? StringTable.DecodeAndCache(788, 23612, 21);

    public static string GetString789() => StringTable.cache[789] ?? StringTable.DecodeAndCache(789, 23633, 17);

    public static string GetString790() => StringTable.cache[790] ?? StringTable.DecodeAndCache(790, 23650, 16);

    public static string GetString791() => StringTable.cache[791] ?? StringTable.DecodeAndCache(791, 23666, 17);

    /// <summary>
    /// 23683 plus 15 gives 23698.
    /// </summary>
    public static string GetString792() => StringTable.cache[792] ?? StringTable.DecodeAndCache(792, 23683, 15);

    /// <summary>
    /// 23698 plus 21 gives 23719.
    /// </summary>
    public static string GetString793() => StringTable.cache[793] ?? StringTable.DecodeAndCache(793, 23698, 21);

    public static string GetString794() => StringTable.cache[794] ?? StringTable.DecodeAndCache(794, 23719, 19);

    public static string GetString795() => StringTable.cache[795] ?? StringTable.DecodeAndCache(795, 23738, 21);

    /// <summary>
    /// 23759 plus 18 gives 23777.
    /// </summary>
    public static string GetString796() => StringTable.cache[796] ?? StringTable.DecodeAndCache(796, 23759, 18);

    public static string GetString797() => StringTable.cache[797] ?? StringTable.DecodeAndCache(797, 23777, 21);

    /// <summary>
    /// Every even-numbered entry from 798 through 838 passes a count of 21, while the odd-numbered
    /// entries between them vary. Here 23798 plus 21 gives 23819.
    /// </summary>
    public static string GetString798() => StringTable.cache[798] ?? StringTable.DecodeAndCache(798, 23798, 21);

    public static string GetString799() => StringTable.cache[799] ?? StringTable.DecodeAndCache(799, 23819, 19);

    /// <summary>
    /// Entries 800, 801 and 802 all pass 21, so their starts step 23838, 23859 and 23880, and entry
    /// 803 begins at 23901.
    /// </summary>
    public static string GetString800() => StringTable.cache[800] ?? StringTable.DecodeAndCache(800, 23838, 21);

    public static string GetString801() => StringTable.cache[801] ?? StringTable.DecodeAndCache(801, 23859, 21);

    public static string GetString802() => StringTable.cache[802] ?? StringTable.DecodeAndCache(802, 23880, 21);

    /// <summary>
    /// 23901 plus 19 gives 23920.
    /// </summary>
    public static string GetString803() => StringTable.cache[803] ?? StringTable.DecodeAndCache(803, 23901, 19);

    public static string GetString804() => StringTable.cache[804] ?? StringTable.DecodeAndCache(804, 23920, 21);

    /// <summary>
    /// A count of 14 sits between two 21s and moves the position from 23941 to 23955.
    /// </summary>
    public static string GetString805() => StringTable.cache[805] ?? StringTable.DecodeAndCache(805, 23941, 14);

    public static string GetString806() => StringTable.cache[806] ?? StringTable.DecodeAndCache(806, 23955, 21);

    /// <summary>
    /// 23976 plus 18 gives 23994.
    /// </summary>
    public static string GetString807() => StringTable.cache[807] ?? StringTable.DecodeAndCache(807, 23976, 18);

    public static string GetString808() => StringTable.cache[808] ?? StringTable.DecodeAndCache(808, 23994, 21);

    /// <summary>
    /// 24015 plus 16 gives 24031.
    /// </summary>
    public static string GetString809() => StringTable.cache[809] ?? StringTable.DecodeAndCache(809, 24015, 16);

    public static string GetString810() => StringTable.cache[810] ?? StringTable.DecodeAndCache(810, 24031, 21);

    /// <summary>
    /// Entry 811's 24 carries 24052 to 24076.
    /// </summary>
    public static string GetString811() => StringTable.cache[811] ?? StringTable.DecodeAndCache(811, 24052, 24);

    public static string GetString812() => StringTable.cache[812] ?? StringTable.DecodeAndCache(812, 24076, 21);

    /// <summary>
    /// 24097 plus 15 gives 24112.
    /// </summary>
    public static string GetString813() => StringTable.cache[813] ?? StringTable.DecodeAndCache(813, 24097, 15);

    public static string GetString814() => StringTable.cache[814] ?? StringTable.DecodeAndCache(814, 24112, 21);

    /// <summary>
    /// 24133 plus 20 gives 24153.
    /// </summary>
    public static string GetString815() => StringTable.cache[815] ?? StringTable.DecodeAndCache(815, 24133, 20);

    public static string GetString816() => StringTable.cache[816] ?? StringTable.DecodeAndCache(816, 24153, 21);

    /// <summary>
    /// From entry 817 through 839, the odd entries pass counts from 66 to 120 while the even ones
    /// keep 21. Here 24174 plus 69 gives 24243.
    /// </summary>
    public static string GetString817() => StringTable.cache[817] ?? StringTable.DecodeAndCache(817, 24174, 69);

    public static string GetString818() => StringTable.cache[818] ?? StringTable.DecodeAndCache(818, 24243, 21);

    /// <summary>
    /// Entries 819 and 821 both pass 76, covering 24264 to 24340 and 24361 to 24437.
    /// </summary>
    public static string GetString819() => StringTable.cache[819] ?? StringTable.DecodeAndCache(819, 24264, 76);

    public static string GetString820() => StringTable.cache[820] ?? StringTable.DecodeAndCache(820, 24340, 21);

    public static string GetString821() => StringTable.cache[821] ?? StringTable.DecodeAndCache(821, 24361, 76);

    public static string GetString822() => StringTable.cache[822] ?? StringTable.DecodeAndCache(822, 24437, 21);

    /// <summary>
    /// A count of 112 takes 24458 to 24570.
    /// </summary>
    public static string GetString823() => StringTable.cache[823] ?? StringTable.DecodeAndCache(823, 24458, 112);

    public static string GetString824() => StringTable.cache[824] ?? StringTable.DecodeAndCache(824, 24570, 21);

    /// <summary>
    /// 24591 plus 107 gives 24698.
    /// </summary>
    public static string GetString825() => StringTable.cache[825] ?? StringTable.DecodeAndCache(825, 24591, 107);

    public static string GetString826() => StringTable.cache[826] ?? StringTable.DecodeAndCache(826, 24698, 21);

    /// <summary>
    /// 24719 plus 87 gives 24806.
    /// </summary>
    public static string GetString827() => StringTable.cache[827] ?? StringTable.DecodeAndCache(827, 24719, 87);

    public static string GetString828() => StringTable.cache[828] ?? StringTable.DecodeAndCache(828, 24806, 21);

    /// <summary>
    /// 24827 plus 83 gives 24910.
    /// </summary>
    public static string GetString829() => StringTable.cache[829] ?? StringTable.DecodeAndCache(829, 24827, 83);

    public static string GetString830() => StringTable.cache[830] ?? StringTable.DecodeAndCache(830, 24910, 21);

    /// <summary>
    /// 24931 plus 80 gives 25011.
    /// </summary>
    public static string GetString831() => StringTable.cache[831] ?? StringTable.DecodeAndCache(831, 24931, 80);

    public static string GetString832() => StringTable.cache[832] ?? StringTable.DecodeAndCache(832, 25011, 21);

    /// <summary>
    /// At 66, this is the smallest of the long odd counts from 817 to 839; 25032 plus 66 gives
    /// 25098.
    /// </summary>
    public static string GetString833() => StringTable.cache[833] ?? StringTable.DecodeAndCache(833, 25032, 66);

    public static string GetString834() => StringTable.cache[834] ?? StringTable.DecodeAndCache(834, 25098, 21);

    /// <summary>
    /// 120 is the largest count in this file; 25119 plus 120 gives 25239.
    /// </summary>
    public static string GetString835() => StringTable.cache[835] ?? StringTable.DecodeAndCache(835, 25119, 120);

    public static string GetString836() => StringTable.cache[836] ?? StringTable.DecodeAndCache(836, 25239, 21);

    /// <summary>
    /// 25260 plus 79 gives 25339.
    /// </summary>
    public static string GetString837() => StringTable.cache[837] ?? StringTable.DecodeAndCache(837, 25260, 79);

    public static string GetString838() => StringTable.cache[838] ?? StringTable.DecodeAndCache(838, 25339, 21);

    /// <summary>
    /// Entry 839 closes the run of long odd counts: 25360 plus 82 gives 25442, where entry 840
    /// starts with 14.
    /// </summary>
    public static string GetString839() => StringTable.cache[839] ?? StringTable.DecodeAndCache(839, 25360, 82);

    public static string GetString840() => StringTable.cache[840] ?? StringTable.DecodeAndCache(840, 25442, 14);

    public static string GetString841() => StringTable.cache[841] ?? StringTable.DecodeAndCache(841, 25456, 15);

    public static string GetString842() => StringTable.cache[842] ?? StringTable.DecodeAndCache(842, 25471, 14);

    /// <summary>
    /// 25485 plus 11 gives 25496.
    /// </summary>
    public static string GetString843() => StringTable.cache[843] ?? StringTable.DecodeAndCache(843, 25485, 11);

    public static string GetString844() => StringTable.cache[844] ?? StringTable.DecodeAndCache(844, 25496, 14);

    public static string GetString845() => StringTable.cache[845] ?? StringTable.DecodeAndCache(845, 25510, 16);

    public static string GetString846() => StringTable.cache[846] ?? StringTable.DecodeAndCache(846, 25526, 14);

    /// <summary>
    /// 9 is the smallest count in this file; 25540 plus 9 gives 25549.
    /// </summary>
    public static string GetString847() => StringTable.cache[847] ?? StringTable.DecodeAndCache(847, 25540, 9);

    public static string GetString848() => StringTable.cache[848] ?? StringTable.DecodeAndCache(848, 25549, 14);

    /// <summary>
    /// 25563 plus 10 gives 25573.
    /// </summary>
    public static string GetString849() => StringTable.cache[849] ?? StringTable.DecodeAndCache(849, 25563, 10);

    public static string GetString850() => StringTable.cache[850] ?? StringTable.DecodeAndCache(850, 25573, 14);

    public static string GetString851() => StringTable.cache[851] ?? StringTable.DecodeAndCache(851, 25587, 13);

    public static string GetString852() => StringTable.cache[852] ?? StringTable.DecodeAndCache(852, 25600, 14);

    public static string GetString853() => StringTable.cache[853] ?? StringTable.DecodeAndCache(853, 25614, 11);

    public static string GetString854() => StringTable.cache[854] ?? StringTable.DecodeAndCache(854, 25625, 14);

    public static string GetString855() => StringTable.cache[855] ?? StringTable.DecodeAndCache(855, 25639, 14);

    public static string GetString856() => StringTable.cache[856] ?? StringTable.DecodeAndCache(856, 25653, 15);

    public static string GetString857() => StringTable.cache[857] ?? StringTable.DecodeAndCache(857, 25668, 14);

    /// <summary>
    /// From entry 840 to 892 the counts run from 9 to 18, apart from this 21; 25682 plus 21 gives
    /// 25703.
    /// </summary>
    public static string GetString858() => StringTable.cache[858] ?? StringTable.DecodeAndCache(858, 25682, 21);

    public static string GetString859() => StringTable.cache[859] ?? StringTable.DecodeAndCache(859, 25703, 14);

    /// <summary>
    /// 25717 plus 11 gives 25728.
    /// </summary>
    public static string GetString860() => StringTable.cache[860] ?? StringTable.DecodeAndCache(860, 25717, 11);

    public static string GetString861() => StringTable.cache[861] ?? StringTable.DecodeAndCache(861, 25728, 14);

    public static string GetString862() => StringTable.cache[862] ?? StringTable.DecodeAndCache(862, 25742, 14);

    public static string GetString863() => StringTable.cache[863] ?? StringTable.DecodeAndCache(863, 25756, 14);

    public static string GetString864() => StringTable.cache[864] ?? StringTable.DecodeAndCache(864, 25770, 15);

    public static string GetString865() => StringTable.cache[865] ?? StringTable.DecodeAndCache(865, 25785, 14);

    public static string GetString866() => StringTable.cache[866] ?? StringTable.DecodeAndCache(866, 25799, 11);

    public static string GetString867() => StringTable.cache[867] ?? StringTable.DecodeAndCache(867, 25810, 14);

    /// <summary>
    /// 25824 plus 17 gives 25841.
    /// </summary>
    public static string GetString868() => StringTable.cache[868] ?? StringTable.DecodeAndCache(868, 25824, 17);

    public static string GetString869() => StringTable.cache[869] ?? StringTable.DecodeAndCache(869, 25841, 14);

    public static string GetString870() => StringTable.cache[870] ?? StringTable.DecodeAndCache(870, 25855, 13);

    public static string GetString871() => StringTable.cache[871] ?? StringTable.DecodeAndCache(871, 25868, 14);

    /// <summary>
    /// 25882 plus 10 gives 25892.
    /// </summary>
    public static string GetString872() => StringTable.cache[872] ?? StringTable.DecodeAndCache(872, 25882, 10);

    public static string GetString873() => StringTable.cache[873] ?? StringTable.DecodeAndCache(873, 25892, 14);

    public static string GetString874() => StringTable.cache[874] ?? StringTable.DecodeAndCache(874, 25906, 12);

    public static string GetString875() => StringTable.cache[875] ?? StringTable.DecodeAndCache(875, 25918, 14);

    public static string GetString876() => StringTable.cache[876] ?? StringTable.DecodeAndCache(876, 25932, 12);

    public static string GetString877() => StringTable.cache[877] ?? StringTable.DecodeAndCache(877, 25944, 14);

    public static string GetString878() => StringTable.cache[878] ?? StringTable.DecodeAndCache(878, 25958, 14);

    public static string GetString879() => StringTable.cache[879] ?? StringTable.DecodeAndCache(879, 25972, 15);

    public static string GetString880() => StringTable.cache[880] ?? StringTable.DecodeAndCache(880, 25987, 14);

    /// <summary>
    /// 26001 plus 18 gives 26019.
    /// </summary>
    public static string GetString881() => StringTable.cache[881] ?? StringTable.DecodeAndCache(881, 26001, 18);

    public static string GetString882() => StringTable.cache[882] ?? StringTable.DecodeAndCache(882, 26019, 14);

    public static string GetString883() => StringTable.cache[883] ?? StringTable.DecodeAndCache(883, 26033, 12);

    public static string GetString884() => StringTable.cache[884] ?? StringTable.DecodeAndCache(884, 26045, 14);

    public static string GetString885() => StringTable.cache[885] ?? StringTable.DecodeAndCache(885, 26059, 12);

    public static string GetString886() => StringTable.cache[886] ?? StringTable.DecodeAndCache(886, 26071, 16);

    /// <summary>
    /// 26087 plus 17 gives 26104.
    /// </summary>
    public static string GetString887() => StringTable.cache[887] ?? StringTable.DecodeAndCache(887, 26087, 17);

    public static string GetString888() => StringTable.cache[888] ?? StringTable.DecodeAndCache(888, 26104, 16);

    public static string GetString889() => StringTable.cache[889] ?? StringTable.DecodeAndCache(889, 26120, 13);

    public static string GetString890() => StringTable.cache[890] ?? StringTable.DecodeAndCache(890, 26133, 16);

    public static string GetString891() => StringTable.cache[891] ?? StringTable.DecodeAndCache(891, 26149, 16);

    public static string GetString892() => StringTable.cache[892] ?? StringTable.DecodeAndCache(892, 26165, 16);

    /// <summary>
    /// This 28, tied with entry 917, is the largest count between entries 840 and 934; 26181 plus
    /// 28 gives 26209.
    /// </summary>
    public static string GetString893() => StringTable.cache[893] ?? StringTable.DecodeAndCache(893, 26181, 28);

    public static string GetString894() => StringTable.cache[894] ?? StringTable.DecodeAndCache(894, 26209, 16);

    public static string GetString895() => StringTable.cache[895] ?? StringTable.DecodeAndCache(895, 26225, 14);

    /// <summary>
    /// Entries 896 through 900 each pass 16, so their starts rise by 16 from 26239 through 26303,
    /// and entry 901 begins at 26319.
    /// </summary>
    public static string GetString896() => StringTable.cache[896] ?? StringTable.DecodeAndCache(896, 26239, 16);

    public static string GetString897() => StringTable.cache[897] ?? StringTable.DecodeAndCache(897, 26255, 16);

    public static string GetString898() => StringTable.cache[898] ?? StringTable.DecodeAndCache(898, 26271, 16);

    public static string GetString899() => StringTable.cache[899] ?? StringTable.DecodeAndCache(899, 26287, 16);

    public static string GetString900() => StringTable.cache[900] ?? StringTable.DecodeAndCache(900, 26303, 16);

    /// <summary>
    /// 26319 plus 20 gives 26339.
    /// </summary>
    public static string GetString901() => StringTable.cache[901] ?? StringTable.DecodeAndCache(901, 26319, 20);

    public static string GetString902() => StringTable.cache[902] ?? StringTable.DecodeAndCache(902, 26339, 16);

    public static string GetString903() => StringTable.cache[903] ?? StringTable.DecodeAndCache(903, 26355, 12);

    public static string GetString904() => StringTable.cache[904] ?? StringTable.DecodeAndCache(904, 26367, 16);

    /// <summary>
    /// 26383 plus 27 gives 26410.
    /// </summary>
    public static string GetString905() => StringTable.cache[905] ?? StringTable.DecodeAndCache(905, 26383, 27);

    public static string GetString906() => StringTable.cache[906] ?? StringTable.DecodeAndCache(906, 26410, 16);

    public static string GetString907() => StringTable.cache[907] ?? StringTable.DecodeAndCache(907, 26426, 15);

    public static string GetString908() => StringTable.cache[908] ?? StringTable.DecodeAndCache(908, 26441, 16);

    /// <summary>
    /// 26457 plus 13 gives 26470.
    /// </summary>
    public static string GetString909() => StringTable.cache[909] ?? StringTable.DecodeAndCache(909, 26457, 13);

    public static string GetString910() => StringTable.cache[910] ?? StringTable.DecodeAndCache(910, 26470, 15);

    public static string GetString911() => StringTable.cache[911] ?? StringTable.DecodeAndCache(911, 26485, 14);

    public static string GetString912() => StringTable.cache[912] ?? StringTable.DecodeAndCache(912, 26499, 15);

    public static string GetString913() => StringTable.cache[913] ?? StringTable.DecodeAndCache(913, 26514, 12);

    public static string GetString914() => StringTable.cache[914] ?? StringTable.DecodeAndCache(914, 26526, 15);

    public static string GetString915() => StringTable.cache[915] ?? StringTable.DecodeAndCache(915, 26541, 14);

    public static string GetString916() => StringTable.cache[916] ?? StringTable.DecodeAndCache(916, 26555, 15);

    /// <summary>
    /// 26570 plus 28 gives 26598.
    /// </summary>
    public static string GetString917() => StringTable.cache[917] ?? StringTable.DecodeAndCache(917, 26570, 28);

    public static string GetString918() => StringTable.cache[918] ?? StringTable.DecodeAndCache(918, 26598, 15);

    public static string GetString919() => StringTable.cache[919] ?? StringTable.DecodeAndCache(919, 26613, 14);

    public static string GetString920() => StringTable.cache[920] ?? StringTable.DecodeAndCache(920, 26627, 15);

    /// <summary>
    /// Entries 921 and 923 both pass 18: 26642 to 26660, then 26675 to 26693.
    /// </summary>
    public static string GetString921() => StringTable.cache[921] ?? StringTable.DecodeAndCache(921, 26642, 18);

    public static string GetString922() => StringTable.cache[922] ?? StringTable.DecodeAndCache(922, 26660, 15);

    public static string GetString923() => StringTable.cache[923] ?? StringTable.DecodeAndCache(923, 26675, 18);

    public static string GetString924() => StringTable.cache[924] ?? StringTable.DecodeAndCache(924, 26693, 15);

    public static string GetString925() => StringTable.cache[925] ?? StringTable.DecodeAndCache(925, 26708, 19);

    public static string GetString926() => StringTable.cache[926] ?? StringTable.DecodeAndCache(926, 26727, 15);

    public static string GetString927() => StringTable.cache[927] ?? StringTable.DecodeAndCache(927, 26742, 12);

    public static string GetString928() => StringTable.cache[928] ?? StringTable.DecodeAndCache(928, 26754, 15);

    /// <summary>
    /// 26769 plus 27 gives 26796.
    /// </summary>
    public static string GetString929() => StringTable.cache[929] ?? StringTable.DecodeAndCache(929, 26769, 27);

    public static string GetString930() => StringTable.cache[930] ?? StringTable.DecodeAndCache(930, 26796, 15);

    public static string GetString931() => StringTable.cache[931] ?? StringTable.DecodeAndCache(931, 26811, 14);

    public static string GetString932() => StringTable.cache[932] ?? StringTable.DecodeAndCache(932, 26825, 15);

    public static string GetString933() => StringTable.cache[933] ?? StringTable.DecodeAndCache(933, 26840, 12);

    public static string GetString934() => StringTable.cache[934] ?? StringTable.DecodeAndCache(934, 26852, 14);

    /// <summary>
    /// From entry 935 through 981, the odd entries pass counts of 33 to 94. The even ones pass 14
    /// up to entry 956 and 12 from entry 958. Here 26866 plus 51 gives 26917.
    /// </summary>
    public static string GetString935() => StringTable.cache[935] ?? StringTable.DecodeAndCache(935, 26866, 51);

    public static string GetString936() => StringTable.cache[936] ?? StringTable.DecodeAndCache(936, 26917, 14);

    public static string GetString937() => StringTable.cache[937] ?? StringTable.DecodeAndCache(937, 26931, 39);

    public static string GetString938() => StringTable.cache[938] ?? StringTable.DecodeAndCache(938, 26970, 14);

    /// <summary>
    /// Entries 939, 943 and 947 each pass 58; this one takes 26984 to 27042.
    /// </summary>
    public static string GetString939() => StringTable.cache[939] ?? StringTable.DecodeAndCache(939, 26984, 58);

    public static string GetString940() => StringTable.cache[940] ?? StringTable.DecodeAndCache(940, 27042, 14);

    public static string GetString941() => StringTable.cache[941] ?? StringTable.DecodeAndCache(941, 27056, 48);

    public static string GetString942() => StringTable.cache[942] ?? StringTable.DecodeAndCache(942, 27104, 14);

    public static string GetString943() => StringTable.cache[943] ?? StringTable.DecodeAndCache(943, 27118, 58);

    public static string GetString944() => StringTable.cache[944] ?? StringTable.DecodeAndCache(944, 27176, 14);

    /// <summary>
    /// 27190 plus 49 gives 27239.
    /// </summary>
    public static string GetString945() => StringTable.cache[945] ?? StringTable.DecodeAndCache(945, 27190, 49);

    public static string GetString946() => StringTable.cache[946] ?? StringTable.DecodeAndCache(946, 27239, 14);

    public static string GetString947() => StringTable.cache[947] ?? StringTable.DecodeAndCache(947, 27253, 58);

    public static string GetString948() => StringTable.cache[948] ?? StringTable.DecodeAndCache(948, 27311, 14);

    /// <summary>
    /// 27325 plus 46 gives 27371.
    /// </summary>
    public static string GetString949() => StringTable.cache[949] ?? StringTable.DecodeAndCache(949, 27325, 46);

    public static string GetString950() => StringTable.cache[950] ?? StringTable.DecodeAndCache(950, 27371, 14);

    /// <summary>
    /// 33 is the smallest odd count from 935 to 981; 27385 plus 33 gives 27418.
    /// </summary>
    public static string GetString951() => StringTable.cache[951] ?? StringTable.DecodeAndCache(951, 27385, 33);

    public static string GetString952() => StringTable.cache[952] ?? StringTable.DecodeAndCache(952, 27418, 14);

    /// <summary>
    /// 27432 plus 54 gives 27486.
    /// </summary>
    public static string GetString953() => StringTable.cache[953] ?? StringTable.DecodeAndCache(953, 27432, 54);

    public static string GetString954() => StringTable.cache[954] ?? StringTable.DecodeAndCache(954, 27486, 14);

    public static string GetString955() => StringTable.cache[955] ?? StringTable.DecodeAndCache(955, 27500, 36);

    public static string GetString956() => StringTable.cache[956] ?? StringTable.DecodeAndCache(956, 27536, 14);

    public static string GetString957() => StringTable.cache[957] ?? StringTable.DecodeAndCache(957, 27550, 44);

    /// <summary>
    /// This is the first even entry in the stretch to pass 12 rather than 14; 27594 plus 12 gives
    /// 27606.
    /// </summary>
    public static string GetString958() => StringTable.cache[958] ?? StringTable.DecodeAndCache(958, 27594, 12);

    public static string GetString959() => StringTable.cache[959] ?? StringTable.DecodeAndCache(959, 27606, 55);

    public static string GetString960() => StringTable.cache[960] ?? StringTable.DecodeAndCache(960, 27661, 12);

    /// <summary>
    /// 27673 plus 51 gives 27724.
    /// </summary>
    public static string GetString961() => StringTable.cache[961] ?? StringTable.DecodeAndCache(961, 27673, 51);

    public static string GetString962() => StringTable.cache[962] ?? StringTable.DecodeAndCache(962, 27724, 12);

    public static string GetString963() => StringTable.cache[963] ?? StringTable.DecodeAndCache(963, 27736, 55);

    public static string GetString964() => StringTable.cache[964] ?? StringTable.DecodeAndCache(964, 27791, 12);

    /// <summary>
    /// 27803 plus 64 gives 27867.
    /// </summary>
    public static string GetString965() => StringTable.cache[965] ?? StringTable.DecodeAndCache(965, 27803, 64);

    public static string GetString966() => StringTable.cache[966] ?? StringTable.DecodeAndCache(966, 27867, 12);

    public static string GetString967() => StringTable.cache[967] ?? StringTable.DecodeAndCache(967, 27879, 50);

    public static string GetString968() => StringTable.cache[968] ?? StringTable.DecodeAndCache(968, 27929, 12);

    public static string GetString969() => StringTable.cache[969] ?? StringTable.DecodeAndCache(969, 27941, 45);

    public static string GetString970() => StringTable.cache[970] ?? StringTable.DecodeAndCache(970, 27986, 12);

    /// <summary>
    /// Entries 969 and 971 both pass 45; this one takes 27998 to 28043.
    /// </summary>
    public static string GetString971() => StringTable.cache[971] ?? StringTable.DecodeAndCache(971, 27998, 45);

    public static string GetString972() => StringTable.cache[972] ?? StringTable.DecodeAndCache(972, 28043, 12);

    /// <summary>
    /// 28055 plus 62 gives 28117.
    /// </summary>
    public static string GetString973() => StringTable.cache[973] ?? StringTable.DecodeAndCache(973, 28055, 62);

    public static string GetString974() => StringTable.cache[974] ?? StringTable.DecodeAndCache(974, 28117, 12);

    public static string GetString975() => StringTable.cache[975] ?? StringTable.DecodeAndCache(975, 28129, 36);

    public static string GetString976() => StringTable.cache[976] ?? StringTable.DecodeAndCache(976, 28165, 12);

    /// <summary>
    /// 94 is the largest odd count from 935 to 981; 28177 plus 94 gives 28271.
    /// </summary>
    public static string GetString977() => StringTable.cache[977] ?? StringTable.DecodeAndCache(977, 28177, 94);

    public static string GetString978() => StringTable.cache[978] ?? StringTable.DecodeAndCache(978, 28271, 12);

    public static string GetString979() => StringTable.cache[979] ?? StringTable.DecodeAndCache(979, 28283, 54);

    public static string GetString980() => StringTable.cache[980] ?? StringTable.DecodeAndCache(980, 28337, 12);

    public static string GetString981() => StringTable.cache[981] ?? StringTable.DecodeAndCache(981, 28349, 51);

    /// <summary>
    /// From here through entry 1004, the even entries pass 23; 28400 plus 23 gives 28423.
    /// </summary>
    public static string GetString982() => StringTable.cache[982] ?? StringTable.DecodeAndCache(982, 28400, 23);

    public static string GetString983() => StringTable.cache[983] ?? StringTable.DecodeAndCache(983, 28423, 70);

    public static string GetString984() => StringTable.cache[984] ?? StringTable.DecodeAndCache(984, 28493, 23);

    /// <summary>
    /// 28516 plus 68 gives 28584.
    /// </summary>
    public static string GetString985() => StringTable.cache[985] ?? StringTable.DecodeAndCache(985, 28516, 68);

    public static string GetString986() => StringTable.cache[986] ?? StringTable.DecodeAndCache(986, 28584, 23);

    public static string GetString987() => StringTable.cache[987] ?? StringTable.DecodeAndCache(987, 28607, 71);

    public static string GetString988() => StringTable.cache[988] ?? StringTable.DecodeAndCache(988, 28678, 23);

    /// <summary>
    /// 28701 plus 77 gives 28778.
    /// </summary>
    public static string GetString989() => StringTable.cache[989] ?? StringTable.DecodeAndCache(989, 28701, 77);

    public static string GetString990() => StringTable.cache[990] ?? StringTable.DecodeAndCache(990, 28778, 23);

    public static string GetString991() => StringTable.cache[991] ?? StringTable.DecodeAndCache(991, 28801, 48);

    public static string GetString992() => StringTable.cache[992] ?? StringTable.DecodeAndCache(992, 28849, 23);

    public static string GetString993() => StringTable.cache[993] ?? StringTable.DecodeAndCache(993, 28872, 66);

    public static string GetString994() => StringTable.cache[994] ?? StringTable.DecodeAndCache(994, 28938, 23);

    /// <summary>
    /// 28961 plus 55 gives 29016.
    /// </summary>
    public static string GetString995() => StringTable.cache[995] ?? StringTable.DecodeAndCache(995, 28961, 55);

    public static string GetString996() => StringTable.cache[996] ?? StringTable.DecodeAndCache(996, 29016, 23);

    public static string GetString997() => StringTable.cache[997] ?? StringTable.DecodeAndCache(997, 29039, 54);

    public static string GetString998() => StringTable.cache[998] ?? StringTable.DecodeAndCache(998, 29093, 23);

    public static string GetString999() => StringTable.cache[999] ?? StringTable.DecodeAndCache(999, 29116, 48);

    public static string GetString1000() => StringTable.cache[1000] ?? StringTable.DecodeAndCache(1000, 29164, 23);

    /// <summary>
    /// 29187 plus 93 gives 29280.
    /// </summary>
    public static string GetString1001() => StringTable.cache[1001] ?? StringTable.DecodeAndCache(1001, 29187, 93);

    public static string GetString1002() => StringTable.cache[1002] ?? StringTable.DecodeAndCache(1002, 29280, 23);

    /// <summary>
    /// Entries 983 and 1003 both pass 70; this one takes 29303 to 29373.
    /// </summary>
    public static string GetString1003() => StringTable.cache[1003] ?? StringTable.DecodeAndCache(1003, 29303, 70);

    public static string GetString1004() => StringTable.cache[1004] ?? StringTable.DecodeAndCache(1004, 29373, 23);

    public static string GetString1005() => StringTable.cache[1005] ?? StringTable.DecodeAndCache(1005, 29396, 61);

    /// <summary>
    /// The even entries from 1006 through 1028 pass 19 instead of 23; 29457 plus 19 gives 29476.
    /// </summary>
    public static string GetString1006() => StringTable.cache[1006] ?? StringTable.DecodeAndCache(1006, 29457, 19);

    public static string GetString1007() => StringTable.cache[1007] ?? StringTable.DecodeAndCache(1007, 29476, 72);

    public static string GetString1008() => StringTable.cache[1008] ?? StringTable.DecodeAndCache(1008, 29548, 19);

    public static string GetString1009() => StringTable.cache[1009] ?? StringTable.DecodeAndCache(1009, 29567, 62);

    public static string GetString1010() => StringTable.cache[1010] ?? StringTable.DecodeAndCache(1010, 29629, 19);

    public static string GetString1011() => StringTable.cache[1011] ?? StringTable.DecodeAndCache(1011, 29648, 63);

    public static string GetString1012() => StringTable.cache[1012] ?? StringTable.DecodeAndCache(1012, 29711, 19);

    /// <summary>
    /// Entries 1013 and 1015 both pass 75, covering 29730 to 29805 and 29824 to 29899.
    /// </summary>
    public static string GetString1013() => StringTable.cache[1013] ?? StringTable.DecodeAndCache(1013, 29730, 75);

    public static string GetString1014() => StringTable.cache[1014] ?? StringTable.DecodeAndCache(1014, 29805, 19);

    public static string GetString1015() => StringTable.cache[1015] ?? StringTable.DecodeAndCache(1015, 29824, 75);

    public static string GetString1016() => StringTable.cache[1016] ?? StringTable.DecodeAndCache(1016, 29899, 19);

    /// <summary>
    /// 29918 plus 72 gives 29990.
    /// </summary>
    public static string GetString1017() => StringTable.cache[1017] ?? StringTable.DecodeAndCache(1017, 29918, 72);

    public static string GetString1018() => StringTable.cache[1018] ?? StringTable.DecodeAndCache(1018, 29990, 19);

    public static string GetString1019() => StringTable.cache[1019] ?? StringTable.DecodeAndCache(1019, 30009, 58);

    public static string GetString1020() => StringTable.cache[1020] ?? StringTable.DecodeAndCache(1020, 30067, 19);

    /// <summary>
    /// 30086 plus 77 gives 30163.
    /// </summary>
    public static string GetString1021() => StringTable.cache[1021] ?? StringTable.DecodeAndCache(1021, 30086, 77);

    public static string GetString1022() => StringTable.cache[1022] ?? StringTable.DecodeAndCache(1022, 30163, 19);

    public static string GetString1023() => StringTable.cache[1023] ?? StringTable.DecodeAndCache(1023, 30182, 45);

    public static string GetString1024() => StringTable.cache[1024] ?? StringTable.DecodeAndCache(1024, 30227, 19);

    /// <summary>
    /// 84 is the largest odd count from 1005 to 1029; 30246 plus 84 gives 30330.
    /// </summary>
    public static string GetString1025() => StringTable.cache[1025] ?? StringTable.DecodeAndCache(1025, 30246, 84);

    public static string GetString1026() => StringTable.cache[1026] ?? StringTable.DecodeAndCache(1026, 30330, 19);

    public static string GetString1027() => StringTable.cache[1027] ?? StringTable.DecodeAndCache(1027, 30349, 72);

    public static string GetString1028() => StringTable.cache[1028] ?? StringTable.DecodeAndCache(1028, 30421, 19);

    public static string GetString1029() => StringTable.cache[1029] ?? StringTable.DecodeAndCache(1029, 30440, 60);

    /// <summary>
    /// The even entries from 1030 through 1076 pass 15; 30500 plus 15 gives 30515.
    /// </summary>
    public static string GetString1030() => StringTable.cache[1030] ?? StringTable.DecodeAndCache(1030, 30500, 15);

    public static string GetString1031() => StringTable.cache[1031] ?? StringTable.DecodeAndCache(1031, 30515, 50);

    public static string GetString1032() => StringTable.cache[1032] ?? StringTable.DecodeAndCache(1032, 30565, 15);

    public static string GetString1033() => StringTable.cache[1033] ?? StringTable.DecodeAndCache(1033, 30580, 45);

    public static string GetString1034() => StringTable.cache[1034] ?? StringTable.DecodeAndCache(1034, 30625, 15);

    public static string GetString1035() => StringTable.cache[1035] ?? StringTable.DecodeAndCache(1035, 30640, 48);

    public static string GetString1036() => StringTable.cache[1036] ?? StringTable.DecodeAndCache(1036, 30688, 15);

    public static string GetString1037() => StringTable.cache[1037] ?? StringTable.DecodeAndCache(1037, 30703, 67);

    public static string GetString1038() => StringTable.cache[1038] ?? StringTable.DecodeAndCache(1038, 30770, 15);

    /// <summary>
    /// 30785 plus 62 gives 30847.
    /// </summary>
    public static string GetString1039() => StringTable.cache[1039] ?? StringTable.DecodeAndCache(1039, 30785, 62);

    public static string GetString1040() => StringTable.cache[1040] ?? StringTable.DecodeAndCache(1040, 30847, 15);

    public static string GetString1041() => StringTable.cache[1041] ?? StringTable.DecodeAndCache(1041, 30862, 44);

    public static string GetString1042() => StringTable.cache[1042] ?? StringTable.DecodeAndCache(1042, 30906, 15);

    public static string GetString1043() => StringTable.cache[1043] ?? StringTable.DecodeAndCache(1043, 30921, 50);

    public static string GetString1044() => StringTable.cache[1044] ?? StringTable.DecodeAndCache(1044, 30971, 15);

    public static string GetString1045() => StringTable.cache[1045] ?? StringTable.DecodeAndCache(1045, 30986, 63);

    public static string GetString1046() => StringTable.cache[1046] ?? StringTable.DecodeAndCache(1046, 31049, 15);

    /// <summary>
    /// The other odd counts from 1031 to 1077 run from 42 to 78, well above this 24; 31064 plus 24
    /// gives 31088.
    /// </summary>
    public static string GetString1047() => StringTable.cache[1047] ?? StringTable.DecodeAndCache(1047, 31064, 24);

    public static string GetString1048() => StringTable.cache[1048] ?? StringTable.DecodeAndCache(1048, 31088, 15);

    public static string GetString1049() => StringTable.cache[1049] ?? StringTable.DecodeAndCache(1049, 31103, 63);

    public static string GetString1050() => StringTable.cache[1050] ?? StringTable.DecodeAndCache(1050, 31166, 15);

    /// <summary>
    /// Entries 1051 and 1071 both pass 42; this one takes 31181 to 31223.
    /// </summary>
    public static string GetString1051() => StringTable.cache[1051] ?? StringTable.DecodeAndCache(1051, 31181, 42);

    public static string GetString1052() => StringTable.cache[1052] ?? StringTable.DecodeAndCache(1052, 31223, 15);

    public static string GetString1053() => StringTable.cache[1053] ?? StringTable.DecodeAndCache(1053, 31238, 56);

    public static string GetString1054() => StringTable.cache[1054] ?? StringTable.DecodeAndCache(1054, 31294, 15);

    /// <summary>
    /// 31309 plus 76 gives 31385.
    /// </summary>
    public static string GetString1055() => StringTable.cache[1055] ?? StringTable.DecodeAndCache(1055, 31309, 76);

    public static string GetString1056() => StringTable.cache[1056] ?? StringTable.DecodeAndCache(1056, 31385, 15);

    public static string GetString1057() => StringTable.cache[1057] ?? StringTable.DecodeAndCache(1057, 31400, 53);

    public static string GetString1058() => StringTable.cache[1058] ?? StringTable.DecodeAndCache(1058, 31453, 15);

    public static string GetString1059() => StringTable.cache[1059] ?? StringTable.DecodeAndCache(1059, 31468, 69);

    public static string GetString1060() => StringTable.cache[1060] ?? StringTable.DecodeAndCache(1060, 31537, 15);

    /// <summary>
    /// Entries 1061 and 1063 both pass 74, starting at 31552 and 31641.
    /// </summary>
    public static string GetString1061() => StringTable.cache[1061] ?? StringTable.DecodeAndCache(1061, 31552, 74);

    public static string GetString1062() => StringTable.cache[1062] ?? StringTable.DecodeAndCache(1062, 31626, 15);

    public static string GetString1063() => StringTable.cache[1063] ?? StringTable.DecodeAndCache(1063, 31641, 74);

    public static string GetString1064() => StringTable.cache[1064] ?? StringTable.DecodeAndCache(1064, 31715, 15);

    /// <summary>
    /// 31730 plus 47 gives 31777.
    /// </summary>
    public static string GetString1065() => StringTable.cache[1065] ?? StringTable.DecodeAndCache(1065, 31730, 47);

    public static string GetString1066() => StringTable.cache[1066] ?? StringTable.DecodeAndCache(1066, 31777, 15);

    public static string GetString1067() => StringTable.cache[1067] ?? StringTable.DecodeAndCache(1067, 31792, 73);

    public static string GetString1068() => StringTable.cache[1068] ?? StringTable.DecodeAndCache(1068, 31865, 15);

    public static string GetString1069() => StringTable.cache[1069] ?? StringTable.DecodeAndCache(1069, 31880, 69);

    public static string GetString1070() => StringTable.cache[1070] ?? StringTable.DecodeAndCache(1070, 31949, 15);

    public static string GetString1071() => StringTable.cache[1071] ?? StringTable.DecodeAndCache(1071, 31964, 42);

    public static string GetString1072() => StringTable.cache[1072] ?? StringTable.DecodeAndCache(1072, 32006, 15);

    /// <summary>
    /// 78 is the largest odd count from 1031 to 1077; 32021 plus 78 gives 32099.
    /// </summary>
    public static string GetString1073() => StringTable.cache[1073] ?? StringTable.DecodeAndCache(1073, 32021, 78);

    public static string GetString1074() => StringTable.cache[1074] ?? StringTable.DecodeAndCache(1074, 32099, 15);

    public static string GetString1075() => StringTable.cache[1075] ?? StringTable.DecodeAndCache(1075, 32114, 67);

    public static string GetString1076() => StringTable.cache[1076] ?? StringTable.DecodeAndCache(1076, 32181, 15);

    public static string GetString1077() => StringTable.cache[1077] ?? StringTable.DecodeAndCache(1077, 32196, 59);

    /// <summary>
    /// From here through entry 1116, the even entries pass 14; 32255 plus 14 gives 32269.
    /// </summary>
    public static string GetString1078() => StringTable.cache[1078] ?? StringTable.DecodeAndCache(1078, 32255, 14);

    public static string GetString1079() => StringTable.cache[1079] ?? StringTable.DecodeAndCache(1079, 32269, 56);

    public static string GetString1080() => StringTable.cache[1080] ?? StringTable.DecodeAndCache(1080, 32325, 14);

    /// <summary>
    /// Entries 1077 and 1081 both pass 59; this one takes 32339 to 32398.
    /// </summary>
    public static string GetString1081() => StringTable.cache[1081] ?? StringTable.DecodeAndCache(1081, 32339, 59);

    public static string GetString1082() => StringTable.cache[1082] ?? StringTable.DecodeAndCache(1082, 32398, 14);

    public static string GetString1083() => StringTable.cache[1083] ?? StringTable.DecodeAndCache(1083, 32412, 51);

    public static string GetString1084() => StringTable.cache[1084] ?? StringTable.DecodeAndCache(1084, 32463, 14);

    public static string GetString1085() => StringTable.cache[1085] ?? StringTable.DecodeAndCache(1085, 32477, 61);

    public static string GetString1086() => StringTable.cache[1086] ?? StringTable.DecodeAndCache(1086, 32538, 14);

    /// <summary>
    /// 32552 plus 63 gives 32615.
    /// </summary>
    public static string GetString1087() => StringTable.cache[1087] ?? StringTable.DecodeAndCache(1087, 32552, 63);

    public static string GetString1088() => StringTable.cache[1088] ?? StringTable.DecodeAndCache(1088, 32615, 14);

    public static string GetString1089() => StringTable.cache[1089] ?? StringTable.DecodeAndCache(1089, 32629, 46);

    public static string GetString1090() => StringTable.cache[1090] ?? StringTable.DecodeAndCache(1090, 32675, 14);

    public static string GetString1091() => StringTable.cache[1091] ?? StringTable.DecodeAndCache(1091, 32689, 54);

    public static string GetString1092() => StringTable.cache[1092] ?? StringTable.DecodeAndCache(1092, 32743, 14);

    /// <summary>
    /// Entries 1093 and 1103 both pass 39; this one takes 32757 to 32796.
    /// </summary>
    public static string GetString1093() => StringTable.cache[1093] ?? StringTable.DecodeAndCache(1093, 32757, 39);

    public static string GetString1094() => StringTable.cache[1094] ?? StringTable.DecodeAndCache(1094, 32796, 14);

    public static string GetString1095() => StringTable.cache[1095] ?? StringTable.DecodeAndCache(1095, 32810, 42);

    public static string GetString1096() => StringTable.cache[1096] ?? StringTable.DecodeAndCache(1096, 32852, 14);

    public static string GetString1097() => StringTable.cache[1097] ?? StringTable.DecodeAndCache(1097, 32866, 60);

    public static string GetString1098() => StringTable.cache[1098] ?? StringTable.DecodeAndCache(1098, 32926, 14);

    /// <summary>
    /// 32940 plus 31 gives 32971; entry 1117 passes the same 31.
    /// </summary>
    public static string GetString1099() => StringTable.cache[1099] ?? StringTable.DecodeAndCache(1099, 32940, 31);

    public static string GetString1100() => StringTable.cache[1100] ?? StringTable.DecodeAndCache(1100, 32971, 14);

    public static string GetString1101() => StringTable.cache[1101] ?? StringTable.DecodeAndCache(1101, 32985, 35);

    public static string GetString1102() => StringTable.cache[1102] ?? StringTable.DecodeAndCache(1102, 33020, 14);

    public static string GetString1103() => StringTable.cache[1103] ?? StringTable.DecodeAndCache(1103, 33034, 39);

    public static string GetString1104() => StringTable.cache[1104] ?? StringTable.DecodeAndCache(1104, 33073, 14);

    /// <summary>
    /// 33087 plus 48 gives 33135.
    /// </summary>
    public static string GetString1105() => StringTable.cache[1105] ?? StringTable.DecodeAndCache(1105, 33087, 48);

    public static string GetString1106() => StringTable.cache[1106] ?? StringTable.DecodeAndCache(1106, 33135, 14);

    public static string GetString1107() => StringTable.cache[1107] ?? StringTable.DecodeAndCache(1107, 33149, 42);

    public static string GetString1108() => StringTable.cache[1108] ?? StringTable.DecodeAndCache(1108, 33191, 14);

    /// <summary>
    /// 33205 plus 77 gives 33282.
    /// </summary>
    public static string GetString1109() => StringTable.cache[1109] ?? StringTable.DecodeAndCache(1109, 33205, 77);

    public static string GetString1110() => StringTable.cache[1110] ?? StringTable.DecodeAndCache(1110, 33282, 14);

    public static string GetString1111() => StringTable.cache[1111] ?? StringTable.DecodeAndCache(1111, 33296, 71);

    public static string GetString1112() => StringTable.cache[1112] ?? StringTable.DecodeAndCache(1112, 33367, 14);

    /// <summary>
    /// 33381 plus 62 gives 33443.
    /// </summary>
    public static string GetString1113() => StringTable.cache[1113] ?? StringTable.DecodeAndCache(1113, 33381, 62);

    public static string GetString1114() => StringTable.cache[1114] ?? StringTable.DecodeAndCache(1114, 33443, 14);

    /// <summary>
    /// 33457 plus 33 gives 33490.
    /// </summary>
    public static string GetString1115() => StringTable.cache[1115] ?? StringTable.DecodeAndCache(1115, 33457, 33);

    public static string GetString1116() => StringTable.cache[1116] ?? StringTable.DecodeAndCache(1116, 33490, 14);

    /// <summary>
    /// This is the last entry: 33504 plus 31 gives 33535, so the 368 entries here span 10541 from
    /// 22994. An entry 1118 would start at 33535 and needs slot 1118 to be a valid cache index.
    /// </summary>
    public static string GetString1117() => StringTable.cache[1117] ?? StringTable.DecodeAndCache(1117, 33504, 31);
  }
}
