/*
 * Builds a fixed catalogue of puzzle tasks in a static constructor and exposes it through the
 * static ImportedTasks list. Each entry starts at the factory T, which copies an id, a pack name
 * and four removal bounds into a new Task and gives it three empty photo-id lists. The fluent
 * calls that follow fill that Task and pass it on. The runtime runs the static constructor once,
 * before any static member of TaskImporter is first used, so a first read of ImportedTasks waits
 * until every entry line has run. If any entry throws, the type fails to initialise and each later
 * access to TaskImporter raises TypeInitializationException.
 */
using System.Collections.Generic;

namespace FourPics
{
    /// <summary>
    /// Holds no instance state: the list and the factory are static, and the static constructor
    /// does all the work, so nothing here needs an instance to be created.
    /// </summary>
    public class TaskImporter
    {
        /// <summary>
        /// Runs once per application domain, on first use of ImportedTasks or T, and builds 120
        /// entries with ids 1 to 120, each id used once. Entries are not in id order, so code that
        /// needs tasks sorted by id must sort them itself.
        /// </summary>
        static TaskImporter()
        {
            // ImportedTasks gets a new empty list before the first T chain runs, so it is never
            // null while the entries below are built. FourPics.Task is written out in full here,
            // while the property and T use plain Task, which resolves to the same type inside
            // namespace FourPics.
            ImportedTasks = new List<FourPics.Task>();

            // Each entry is one chain: T creates a task with empty lists, then Correct, Fake and
            // Always run in that order on the same task before Add receives it. The four numbers
            // after the pack name are, in order, the minimum and maximum of right photos to remove
            // and the minimum and maximum of decoys to remove. With 0, 0, 0, 0 nothing is dropped, so task 1 keeps all three
            // right photos and all three decoys.
            T(1, "FirstSteps", 0, 0, 0, 0).Correct(2984, 353, 20).Fake(1817, 362, 1250).Always().Add();
            // The first entry with non-zero bounds. For task 8, T stores 1 in all four removal
            // fields, then the chain passes 4 right ids and 9 decoy ids. The bounds are stored
            // exactly as written and are not checked against the list lengths here.
            T(8, "FirstSteps", 1, 1, 1, 1).Correct(2761, 3036, 3035, 3037).Fake(2441, 367, 1521, 29, 973, 2147, 1979, 2575, 91).Always().Add();
            T(4, "FirstSteps", 1, 1, 1, 1).Correct(1239, 1798, 1788, 3076, 3077).Fake(186, 255, 1817, 313, 1008, 1172, 103, 130, 102, 400, 371).Always().Add();
            T(2, "FirstSteps", 0, 0, 0, 0).Correct(1250, 2977).Fake(1417, 44, 235, 354).Always().Add();
            T(5, "FirstSteps", 1, 1, 1, 1).Correct(1662, 3079, 1665, 1663, 3030, 2524, 3031).Fake(1371, 2519, 3024, 1, 4, 2343, 2466, 2309).Always().Add();
            T(14, "FirstSteps", 1, 1, 1, 1).Correct(672, 671, 2761, 2887, 2886, 2888, 119).Fake(2864, 2734, 2649, 1266, 2043, 74, 103, 659, 2494, 1867, 670, 2333, 386).Always().Add();
            // The pack name is given per entry and not by id range: task 108 is filed under
            // FirstSteps here, while tasks 107 and 109 further down are filed under Mix.
            T(108, "FirstSteps", 1, 1, 1, 1).Correct(265, 1905, 408, 1877, 792, 158, 245, 377, 2669, 442, 2267).Fake(1329, 1939, 854, 1398, 2336, 2766, 953, 1600, 2931).Always().Add();
            T(10, "FirstSteps", 1, 1, 1, 1).Correct(1994, 1472, 1997, 2989, 2990, 2608).Fake(1182, 2236, 333, 2045, 213, 490, 2723, 2252, 398, 1951).Always().Add();
            // Fake is called with no ids, so it gets an empty argument list. Task 6 pairs this
            // with all-zero bounds, as task 117 does near the end.
            T(6, "FirstSteps", 0, 0, 0, 0).Correct(2664, 265, 1904, 2885, 1905, 1903).Fake().Always().Add();
            T(20, "FirstSteps", 1, 1, 1, 1).Correct(2909, 747, 312, 1357, 2713).Fake(10, 666, 1381, 2045, 423, 1181, 830, 2784, 750, 2862).Always().Add();
            // Right-photo bounds of 0, 0 with decoy bounds of 1, 1 is a common pattern here. Each
            // entry with 0 as both right-photo bounds lists between 2 and 6 right ids; task 12
            // lists 2.
            T(12, "FirstSteps", 0, 0, 1, 1).Correct(2902, 110).Fake(2532, 1344, 1981, 2900, 956, 1624, 1622, 2086, 95).Always().Add();
            T(18, "FirstSteps", 1, 1, 1, 1).Correct(2346, 2352, 1994, 2894, 1900, 2895, 622).Fake(1782, 2266, 2662, 1625, 1331, 2792, 2144, 145, 1652, 2851, 1138, 1624, 1330, 1013).Always().Add();
            T(11, "FirstSteps", 1, 1, 1, 1).Correct(345, 2141, 2363, 344, 2940, 2941).Fake(1321, 2748, 1710, 339, 234, 1417, 779, 293, 1859, 1246, 367, 383).Always().Add();

            // Photo ids are shared between tasks and can change role: 1662 is a right photo for
            // task 5 above and a decoy here for task 13.
            T(13, "FirstSteps", 0, 0, 1, 1).Correct(1262, 2868, 2869).Fake(459, 2770, 288, 2186, 2752, 2783, 1662, 2464).Always().Add();
            T(65, "FirstSteps", 1, 1, 1, 1).Correct(762, 765, 764, 763, 2864, 2866, 1586).Fake(1371, 2782, 2859, 1962, 751, 606, 2550, 2494, 2052, 107, 2449).Always().Add();
            // The first entry whose right-photo bounds differ. Task 7 stores CorrectToRemoveMin 1
            // and CorrectToRemoveMax 2, with both decoy bounds at 2, against 8 right ids and 15
            // decoy ids.
            T(7, "FirstSteps", 1, 2, 2, 2).Correct(870, 60, 872, 2780, 2783, 2782, 2785, 2796).Fake(52, 2784, 448, 2552, 1221, 1830, 1219, 2352, 1107, 995, 2649, 2505, 2465, 1000, 2592).Always().Add();
            T(15, "FirstSteps", 1, 1, 1, 1).Correct(1117, 1116, 2713, 3080, 3038, 3039).Fake(1662, 260, 2837, 1124, 53, 2973, 831, 2784, 1301).Always().Add();
            // Always gets an id here for the first time. 2317 is also the last id passed to
            // Correct on the same line, so one photo id reaches two of the task's lists through
            // these calls.
            T(16, "FirstSteps", 1, 1, 1, 1).Correct(1620, 3005, 3006, 1602, 3007, 3008, 3009, 3018, 3010, 2317).Fake(2513, 252, 939, 334, 1958, 310, 2913, 2886, 892, 2288).Always(2317).Add();
            T(19, "FirstSteps", 0, 0, 1, 1).Correct(1662, 93, 1684, 139).Fake(2519, 2649, 2460, 2767, 994, 50, 341, 2186, 2252, 2838).Always().Add();

            T(17, "FirstSteps", 1, 1, 1, 1).Correct(1335, 1168, 221, 1179, 3028, 3029).Fake(1245, 2800, 2095, 629, 623, 7).Always().Add();

            // The Mix entries start here and cover ids 21 to 64 and 66 to 106 in order. Ids 9, 3,
            // 107 and 109 to 120 follow further down, and 65 sits among the FirstSteps entries.
            T(21, "Mix", 1, 2, 1, 1).Correct(9, 47, 48, 50, 870, 829, 1804).Fake(51, 846, 874, 2767, 312).Always().Add();
            T(22, "Mix", 1, 1, 1, 1).Correct(886, 889, 888, 2663, 887).Fake(309, 1704, 1852, 844, 842, 754, 347).Always().Add();
            // Always gets two ids, 1805 and 2762, and both are the first two ids passed to Correct
            // on this line.
            T(23, "Mix", 1, 1, 1, 1).Correct(1805, 2762, 2773, 2561, 2559).Fake(2774, 2775, 2553, 2565, 2569, 310).Always(1805, 2762).Add();
            T(24, "Mix", 1, 1, 1, 1).Correct(1321, 2768, 2776).Fake(1839, 2511, 1006, 867, 841, 1221, 2498, 2532, 54).Always().Add();
            T(25, "Mix", 1, 1, 1, 2).Correct(50, 996, 997, 2772).Fake(1833, 2759, 2767, 830, 2086, 52, 870, 2460, 2470).Always().Add();

            T(26, "Mix", 1, 1, 1, 2).Correct(838, 841, 839, 2777, 2778, 2803).Fake(1666, 53, 1029, 874, 833, 2592, 1801, 311, 102, 130).Always().Add();
            T(27, "Mix", 1, 1, 1, 1).Correct(1804, 251, 2779).Fake(2471, 1246, 995, 854, 1435, 848, 1740, 322).Always().Add();
            T(28, "Mix", 1, 1, 1, 1).Correct(2787, 1207, 1376, 753, 327, 2791).Fake(2671, 2469, 2465, 1662, 879, 1637, 1220, 1444, 1994, 1600, 203, 1890).Always().Add();
            T(29, "Mix", 1, 1, 1, 2).Correct(2790, 310, 2788, 2789).Fake(1037, 324, 2785, 1491, 228, 1875, 2501, 1807, 21, 751, 313, 856, 2346, 855, 234).Always().Add();
            T(30, "Mix", 1, 1, 1, 2).Correct(2508, 2792, 2371, 2793, 2795).Fake(1804, 854, 321, 2802, 1246, 856, 2100, 335, 1642, 2545, 328, 44, 323).Always().Add();
            T(31, "Mix", 1, 1, 1, 1).Correct(201, 1191, 1193).Fake(217, 297, 1524, 296, 214, 218, 220, 306).Always(1193).Add();
            T(32, "Mix", 0, 0, 1, 1).Correct(2232, 2797, 448).Fake(2773, 2552, 310, 1805, 2553, 136).Always().Add();
            // Task 33 is the first entry whose bounds are all 2, set against 10 right ids and 9
            // decoy ids.
            T(33, "Mix", 2, 2, 2, 2).Correct(953, 2267, 2476, 2465, 951, 251, 923, 851, 2015, 2463).Fake(2455, 2456, 2760, 1037, 1642, 2568, 2464, 1662, 2487).Always().Add();
            T(34, "Mix", 2, 2, 2, 2).Correct(229, 2455, 2468, 1662, 333, 2460, 733, 2505, 1301, 1303, 2767).Fake(128, 251, 78, 1891, 255, 1564, 311, 863, 1566, 2770, 867).Always().Add();
            // Task 35 has the widest bounds in the catalogue: 2 to 3 for both kinds, with 14 right
            // ids and 16 decoy ids. The max is never below the min in these entries, but T does
            // not enforce that order.
            T(35, "Mix", 2, 3, 2, 3).Correct(2002, 2509, 1892, 854, 856, 1246, 859, 2794, 251, 1642, 968, 254, 2163, 1829).Fake(841, 1029, 41, 2767, 1032, 867, 1958, 1221, 229, 322, 340, 1696, 2488, 2551, 2770, 1030).Always().Add();
            T(36, "Mix", 1, 1, 1, 1).Correct(230, 1501, 1839, 2968, 172, 3082, 2805, 2669, 2806, 2807).Fake(2477, 1564, 2768, 2802, 130, 1740, 1739, 1662, 2511, 103, 1642, 1680, 38, 2762, 2766, 1804, 10).Always().Add();
            // Always takes one id from each side: 2770 appears in this task's Correct list and
            // 2808 in its Fake list.
            T(37, "Mix", 1, 2, 1, 2).Correct(1740, 231, 863, 862, 2770, 1668, 2811, 2810, 102, 1148, 2812).Fake(2808, 796, 172, 797, 795, 1139, 2501, 996, 892, 130, 562, 399, 1857, 968, 1059, 1697).Always(2770, 2808).Add();
            T(38, "Mix", 0, 0, 1, 1).Correct(2813, 260, 43).Fake(2787, 2469, 841, 839, 80, 831, 705, 2796, 2783, 2541, 2540, 826).Always().Add();
            // Zero bounds do not depend on list size: task 39 has all four bounds at 0 and still
            // passes 6 right ids and 18 decoy ids.
            T(39, "Mix", 0, 0, 0, 0).Correct(339, 136, 2798, 2799, 2800, 2801).Fake(279, 2484, 2773, 854, 78, 10, 2797, 2775, 1246, 2804, 856, 2802, 2796, 448, 2777, 1221, 1488, 2262).Always().Add();
            T(40, "Mix", 1, 1, 1, 2).Correct(3082, 1226, 2815, 2968, 2814, 1308, 2816).Fake(2768, 2766, 117, 1829, 2476, 2517, 2545, 854, 2113, 858, 2474, 43, 2427, 2395, 2681, 1202, 2601, 1831, 2523).Always().Add();
            T(41, "Mix", 1, 1, 1, 2).Correct(251, 859, 858, 2786, 1214, 425, 262, 254, 2794, 2817, 2818, 2820).Fake(856, 2802, 2508, 117, 260, 2471, 1246, 78, 1921, 1827, 467, 1617, 2798, 2810, 1939, 111, 2812, 1875, 2352).Always().Add();
            T(42, "Mix", 1, 1, 1, 2).Correct(1301, 1371, 1828, 2771, 38).Fake(2505, 1303, 895, 43, 2568, 103, 863, 1675, 47, 2723, 1939, 1875).Always().Add();
            T(43, "Mix", 1, 1, 1, 2).Correct(1662, 2709, 881, 878, 1029, 874, 2332, 841, 2762, 2767).Fake(1000, 999, 1469, 2710, 2787, 1805, 2773, 2455, 1371, 1951, 10, 629, 2815, 103, 2488, 2519, 994, 50, 2784, 831, 833, 836, 1697, 2232).Always().Add();
            T(44, "Mix", 1, 1, 1, 1).Correct(890, 892, 2361, 2460, 1117, 2827, 1337, 2417).Fake(2821, 43, 2823, 2817, 2797, 2783, 2782, 1521, 1349, 1087, 704, 1662, 2455, 2505, 870, 2592, 2784, 1305, 2320, 1656).Always().Add();
            T(45, "Mix", 0, 0, 1, 2).Correct(2505, 895, 1303).Fake(2455, 1662, 2457, 2456, 2470, 2469, 2475, 2532, 2511, 3081, 2499, 2492, 2487).Always().Add();
            T(46, "Mix", 1, 1, 1, 2).Correct(1698, 1697, 1696, 2828, 2829).Fake(226, 225, 1552, 2346, 2333, 1684, 2472, 2462, 2782, 2783, 830, 836, 2823, 6).Always().Add();
            T(47, "Mix", 0, 0, 0, 0).Correct(323, 324, 2467, 322).Fake(1037, 1035, 968, 1030, 1564, 1032, 127, 1740, 2669, 230, 2805, 1839, 1501, 2816, 1408).Always().Add();
            T(48, "Mix", 1, 1, 1, 2).Correct(2759, 1656, 1657, 2830, 1655, 1958).Fake(2827, 2460, 2455, 2336, 892, 839, 836, 863, 279, 1030, 27, 2826, 2488, 2532, 2823, 2825, 2812, 2813, 2784, 846, 2592).Always().Add();
            T(49, "Mix", 1, 1, 1, 1).Correct(2671, 2469, 966, 327, 2244, 2831, 2832).Fake(2457, 260, 2175, 399, 1521, 1875, 19, 2782, 2827, 2810, 136, 2245, 2784, 830, 996, 879, 2552).Always().Add();
            T(50, "Mix", 1, 1, 1, 1).Correct(851, 2670, 2782, 1295, 1008).Fake(128, 53, 117, 2015, 1829, 2499, 2788, 836, 2174, 2186, 1139, 1288, 2724, 2786, 2791, 2569, 2516).Always().Add();
            T(51, "Mix", 1, 1, 1, 1).Correct(998, 2830, 1000, 2455, 2550, 50, 2551, 2797, 2232, 43).Fake(2793, 2789, 448, 1221, 1665, 2369, 1655, 1828, 2817, 2199, 136, 2569, 2784, 1357, 1378, 2671).Always().Add();
            T(52, "Mix", 1, 1, 1, 1).Correct(2557, 2762, 2763, 2764, 1662, 2834).Fake(260, 128, 2569, 2804, 1321, 2517, 1997, 2311, 2803, 21, 2801, 2748, 2498).Always().Add();
            T(53, "Mix", 1, 1, 1, 1).Correct(277, 1211, 279, 2835).Fake(1805, 1806, 2557, 2762, 2773, 260, 2543, 1676, 2470, 1662, 603, 1871, 2813, 1840, 1623).Always(2835).Add();
            T(54, "Mix", 0, 0, 1, 1).Correct(1642, 2563, 2836, 2805).Fake(1246, 814, 2114, 1857, 856, 251, 2113, 2770, 1321, 2776, 1958).Always().Add();
            T(55, "Mix", 1, 1, 1, 1).Correct(2837, 2532, 14, 331, 2838, 2570).Fake(1521, 2831, 2455, 1662, 2835, 2769, 173, 1852, 1703, 1428, 1994, 78, 2813, 1220, 416).Always().Add();
            T(56, "Mix", 1, 1, 1, 1).Correct(449, 447, 448, 2501).Fake(2232, 2229, 136, 2168, 2797, 2769, 2455, 2460, 808, 50, 2804, 2774, 2569, 1710, 974).Always().Add();
            T(57, "Mix", 1, 1, 1, 1).Correct(2569, 2748, 2839, 2840, 260).Fake(2519, 2649, 128, 14, 98, 2773, 2774, 2762, 307, 309, 954, 2821, 1139, 1624).Always().Add();
            T(58, "Mix", 1, 1, 1, 1).Correct(1564, 43, 2249, 2415).Fake(1037, 745, 38, 1171, 1359, 2760, 745, 665, 2838, 2513, 2649, 2769, 1722, 1989, 68).Always(2249).Add();
            T(59, "Mix", 0, 0, 1, 1).Correct(1321, 1320, 2845, 2841, 2842).Fake(2817, 1118, 1831, 2838, 1891, 1501, 2603, 2596, 1364, 1629, 1004, 2805, 1141, 2511, 867).Always().Add();
            // Task 60 has all bounds at 0 with only 2 right ids and 7 decoy ids.
            T(60, "Mix", 0, 0, 0, 0).Correct(2067, 251).Fake(1246, 2802, 2435, 2390, 252, 2395, 2794).Always().Add();
            T(61, "Mix", 1, 1, 1, 2).Correct(1431, 1330, 2849, 2850, 2851, 2852, 2853, 2014, 2854).Fake(2334, 2846, 1339, 836, 2209, 1173, 1116, 1766, 2843, 1825, 1971, 241, 831, 1350, 2603).Always().Add();
            T(62, "Mix", 1, 1, 1, 1).Correct(2081, 2713, 2855, 1867, 2856, 2857, 2858).Fake(2782, 1156, 1557, 2852, 1807, 1558, 2408, 128, 736, 2400, 2694).Always().Add();
            T(63, "Mix", 1, 2, 1, 2).Correct(330, 328, 1675, 172, 130, 2859, 2860, 331, 2861, 2862).Fake(1816, 745, 97, 43, 1747, 811, 346, 1963, 2663, 534, 2604, 269, 1401, 747, 128, 452).Always().Add();
            T(64, "Mix", 1, 1, 1, 1).Correct(111, 1861, 2863, 2864, 2089, 2694, 2865, 1053, 1859).Fake(2727, 1108, 764, 1191, 473, 2789, 1653, 2666, 426, 1369, 1309, 154, 1524, 1412).Always().Add();
            T(66, "Mix", 1, 1, 1, 1).Correct(851, 1922, 2782, 1294, 1293).Fake(2186, 2171, 2180, 2177, 460, 2252, 2190, 456).Always().Add();
            T(67, "Mix", 1, 1, 1, 2).Correct(307, 310, 2790, 136, 2649, 958, 1619).Fake(645, 534, 2106, 597, 2615, 2075, 2171, 1165, 65, 669, 2747, 1790, 2754, 192).Always().Add();
            T(68, "Mix", 1, 1, 1, 1).Correct(2797, 2232, 448, 2186, 1333, 198, 2236).Fake(1344, 2569, 2774, 2762, 1805, 1293, 1295, 2171, 2804, 2152, 2149, 2776, 1029).Always().Add();
            T(69, "Mix", 1, 1, 1, 1).Correct(707, 733, 1771, 2870).Fake(2713, 2463, 1662, 28, 2735, 1521, 21, 2830, 541).Always().Add();
            T(70, "Mix", 1, 1, 1, 1).Correct(736, 1630, 346, 1643).Fake(707, 81, 690, 128, 1246, 2519, 2846, 2864, 2067, 413, 1442, 2391).Always().Add();
            T(71, "Mix", 1, 1, 1, 1).Correct(2873, 1668, 2522, 2770, 1785, 2872).Fake(1662, 260, 2505, 1274, 1246, 27, 2871, 705, 1316, 756, 2690, 39).Always().Add();
            T(72, "Mix", 1, 1, 1, 1).Correct(2245, 2246, 339, 259, 2248, 2874, 2532).Fake(2875, 1172, 1600, 2862, 2783, 63, 128, 536, 2859, 2843, 27, 2568).Always().Add();
            T(73, "Mix", 1, 1, 1, 1).Correct(2232, 2455, 2876, 2867, 447).Fake(448, 2797, 895, 260, 1662, 2208, 780, 2147, 1029, 1004, 141, 2864).Always().Add();
            T(74, "Mix", 1, 1, 1, 1).Correct(1379, 1680, 1380, 1990, 1117, 1007, 2877, 658, 2713, 666).Fake(2419, 230, 2161, 261, 521, 1211, 2466, 1617, 1909, 1412, 1373, 669).Always().Add();
            T(75, "Mix", 1, 1, 1, 2).Correct(1821, 2878, 2879, 2880).Fake(2876, 388, 122, 1726, 958, 788, 1121, 107, 1641).Always().Add();
            T(76, "Mix", 1, 1, 1, 1).Correct(2853, 2881, 2882, 2883, 2879).Fake(1230, 2880, 1095, 1202, 2773, 2561, 251, 2866, 1059).Always().Add();
            T(77, "Mix", 1, 1, 1, 1).Correct(1787, 64, 248, 2099, 2847, 1299, 2846).Fake(1274, 103, 1675, 794, 796, 127, 162, 2307, 2817, 2848, 569, 233, 2289).Always().Add();
            T(78, "Mix", 1, 1, 1, 1).Correct(2830, 751, 750, 753, 2455, 3081, 752, 585).Fake(2649, 51, 327, 1672, 1662, 1744, 2369, 2574, 1995, 1564, 2132, 1362).Always().Add();
            T(79, "Mix", 0, 0, 1, 1).Correct(1371, 2568, 1301, 2890).Fake(2649, 128, 2470, 2505, 1825, 2819, 176, 923, 1373, 1694).Always().Add();
            T(80, "Mix", 1, 2, 1, 1).Correct(917, 915, 2893, 2891, 2892, 406, 1217).Fake(1884, 746, 2782, 1922, 606, 1173, 1099, 831, 190, 1226, 669, 2667).Always().Add();
            T(81, "Mix", 1, 1, 1, 1).Correct(423, 185, 424, 425, 426, 2786).Fake(128, 2532, 1037, 1564, 313, 378, 379, 381, 686, 2466, 33, 1790, 1584, 2767).Always().Add();
            T(82, "Mix", 1, 1, 1, 1).Correct(228, 1564, 1030, 1032, 1037, 322, 324, 323, 1566).Fake(2464, 128, 2805, 867, 117, 1642, 2015, 2478, 2760, 2790, 863, 230, 130, 172, 2509, 38).Always(1566).Add();
            T(83, "Mix", 1, 1, 1, 1).Correct(2899, 1320, 2901, 2900, 558).Fake(2043, 922, 436, 953, 941, 2647, 956).Always().Add();
            T(84, "Mix", 1, 1, 1, 1).Correct(1364, 2596, 2545, 2897).Fake(2751, 1831, 2776, 1638, 1639, 1640, 1890, 1400, 1253, 1086, 1834, 1169, 111, 1414).Always(1364).Add();
            T(85, "Mix", 1, 1, 1, 1).Correct(1364, 1420, 1891, 1321, 2534, 109, 2545, 2896, 1643, 171, 2841).Fake(206, 1617, 277, 1853, 821, 1586, 11, 1657, 2804, 1366, 1267, 307, 225, 1537).Always().Add();
            T(86, "Mix", 0, 0, 1, 1).Correct(2903, 2904, 2906).Fake(2905, 2072, 1770, 2429, 2426, 2128, 706, 2581, 1110, 2425).Always().Add();
            T(87, "Mix", 0, 0, 1, 1).Correct(2128, 2907).Fake(2905, 2904, 1770, 2074, 2072, 2658, 2425, 2423).Always().Add();
            T(88, "Mix", 1, 1, 1, 1).Correct(747, 2908, 2909, 2713).Fake(2479, 2904, 2905, 2903, 2907, 687, 2581, 2052, 1821, 954, 988).Always().Add();
            T(89, "Mix", 1, 1, 1, 1).Correct(705, 2755, 591, 2464, 339, 128, 1301, 895, 3081).Fake(2769, 1668, 746, 2903, 2909, 687, 688, 1770, 2905, 1349, 2408).Always().Add();
            T(90, "Mix", 1, 1, 1, 1).Correct(743, 744, 746, 745, 128).Fake(2904, 2425, 103, 1884, 2568, 1246, 2709, 2417, 426, 145, 152, 2395, 2435, 695).Always().Add();
            T(91, "Mix", 0, 0, 1, 1).Correct(1423, 230, 1352).Fake(844, 1795, 2812, 1189, 685, 2100, 1811, 1787, 1665, 489, 947, 201).Always().Add();
            // Task 92 mixes bounds: 2, 2 for right photos against 1, 1 for decoys. Task 96 and
            // task 114 below use the same four values.
            T(92, "Mix", 2, 2, 1, 1).Correct(1980, 531, 534, 2910, 2911, 2912, 2913, 14, 1885, 2914, 2941).Fake(1226, 917, 1214, 21, 938, 2561, 1662, 2519, 1946, 627, 686, 643, 398, 914).Always().Add();
            T(93, "Mix", 0, 0, 1, 1).Correct(103, 2426, 2425).Fake(745, 746, 2907, 2072, 692, 2755, 2128, 2906, 2903, 2429).Always().Add();
            T(94, "Mix", 1, 1, 1, 1).Correct(1835, 625, 328, 2257, 2810, 2915, 28, 1352, 553).Fake(796, 2848, 473, 2474, 903, 119, 1297, 103, 1300, 2569).Always().Add();
            T(95, "Mix", 1, 1, 1, 1).Correct(2535, 2536, 2916, 1379, 2917, 2918).Fake(2768, 867, 1226, 1371, 1642, 1804, 2499, 2537, 2573, 1030, 467).Always().Add();
            T(96, "Mix", 2, 2, 1, 1).Correct(2249, 2532, 1829, 2759, 251, 1491).Fake(128, 2568, 1246, 2455, 2232, 2790, 2802, 2508, 78).Always(2249).Add();
            T(97, "Mix", 0, 0, 1, 1).Correct(51, 128, 1514).Fake(2249, 136, 120, 2532, 1491, 1829).Always().Add();
            T(98, "Mix", 1, 1, 1, 1).Correct(386, 2925, 2926, 14).Fake(1474, 2778, 2702, 2521, 508, 536, 808, 616).Always().Add();
            T(99, "Mix", 1, 1, 1, 1).Correct(1926, 2919, 2920, 2921, 2922, 2923, 2924, 177).Fake(751, 1051, 775, 1665, 1520, 1826, 1088, 842, 612, 907, 2371, 1168).Always().Add();
            T(100, "Mix", 0, 0, 1, 1).Correct(1558, 1557, 1135).Fake(1114, 1721, 2836, 2043, 435, 2897, 1791, 2327).Always().Add();
            T(101, "Mix", 0, 0, 1, 1).Correct(2802, 2927).Fake(1246, 856, 251, 2568, 2508, 2563, 565, 1134, 2913).Always().Add();
            T(102, "Mix", 1, 1, 1, 1).Correct(2649, 791, 2928, 2929).Fake(2249, 2455, 2202, 448, 2552, 2853, 2395, 627, 1038, 1624, 1662, 2519, 41).Always().Add();
            T(103, "Mix", 1, 1, 1, 1).Correct(14, 2930, 2931, 1352, 2932, 2933, 2934, 2935).Fake(1642, 251, 2508, 43, 2906, 2778, 2568, 2913, 1624, 62).Always().Add();
            T(104, "Mix", 1, 1, 1, 1).Correct(536, 538, 535, 537, 829, 2936, 2937, 14).Fake(2767, 9, 2913, 1662, 2891, 1718, 794, 1371, 1389, 1202, 2788, 2842, 429, 547, 576).Always().Add();
            T(105, "Mix", 1, 1, 1, 1).Correct(906, 1578, 908, 907, 1179, 674).Fake(2102, 2562, 2493, 263, 1208, 2027, 1946, 334, 1166).Always().Add();
            T(106, "Mix", 1, 1, 1, 1).Correct(221, 219, 1582, 1869, 1933, 1934, 1931).Fake(213, 214, 215, 217, 1481, 31, 306, 1868, 1870, 2325, 1167, 1168).Always().Add();
            // Task 9 is filed under Mix and placed after task 106, even though its id is among the
            // FirstSteps range. With 13 right ids and 18 decoy ids it has the longest lists of the
            // entries at the end of the constructor.
            T(9, "Mix", 1, 1, 1, 2).Correct(2649, 1521, 830, 2586, 2086, 2821, 1875, 2761, 336, 1877, 2822, 2823, 2775).Fake(1000, 2472, 2475, 2488, 2455, 136, 1662, 881, 2794, 2424, 10, 2569, 1503, 2232, 459, 2080, 2199, 1890).Always().Add();
            // Task 3 sets the right-photo bounds to 1, 1 but both decoy bounds to 0. Unlike the
            // all-zero rows, only one side's bounds are zero here. Always gets two ids, 1785 and
            // 2963, that are also in this task's Correct list.
            T(3, "Mix", 1, 1, 0, 0).Correct(2099, 1785, 2963, 2964).Fake(2965, 399, 1274, 2961, 2962, 797).Always(1785, 2963).Add();
            T(107, "Mix", 1, 1, 1, 1).Correct(1747, 1512, 1958, 1514, 2938, 2565).Fake(2211, 1613, 1440, 1979, 1861, 1891, 2804, 57).Always(2565).Add();
            T(109, "Mix", 1, 1, 1, 1).Correct(54, 1892, 1891, 1829).Fake(2568, 2787, 2519, 2776, 1030, 1321, 2898, 1420).Always(1829).Add();
            T(110, "Mix", 1, 1, 1, 1).Correct(1364, 2595, 2898, 2897, 2896).Fake(123, 1643, 1831, 1420, 1030, 251, 128, 1629, 2116, 1639, 1258, 2436).Always().Add();
            T(111, "Mix", 0, 0, 1, 1).Correct(1030, 1320, 2843).Fake(2898, 1894, 450, 1009, 54).Always().Add();
            T(112, "Mix", 1, 1, 1, 1).Correct(251, 252, 253, 254).Fake(2932, 1246, 856, 2289, 1642, 2413, 1217, 260, 432, 883, 2566, 1679, 2491, 2034).Always(251).Add();
            T(113, "Mix", 1, 1, 1, 1).Correct(960, 959, 961, 958, 460, 308).Fake(2483, 2902, 253, 1420, 1129, 2827, 159, 2570).Always().Add();
            // Always gets 2802 and 1246, both from this task's Correct list, while both
            // right-photo bounds are 2.
            T(114, "Mix", 2, 2, 1, 1).Correct(84, 1372, 1374, 954, 2802, 1246, 2939, 2902, 2570).Fake(2785, 2770, 2736, 914, 1272, 2524, 851, 1602, 2748, 460).Always(2802, 1246).Add();
            T(115, "Mix", 1, 1, 1, 1).Correct(561, 2808, 562, 559, 2960, 2942, 2943, 2959, 1980, 14).Fake(322, 230, 251, 1501, 2885, 2611, 1642, 2516, 54, 1008, 2786, 158, 2805, 2791).Always().Add();
            T(116, "Mix", 1, 1, 1, 1).Correct(2488, 210, 1205, 211, 212).Fake(2501, 2455, 895, 1716, 1717, 2867, 1685, 2774, 307).Always(2488, 212).Add();
            // The second entry with an empty Fake call and all-zero bounds. Task 117 passes 5
            // right ids and no decoys.
            T(117, "Mix", 0, 0, 0, 0).Correct(2032, 2948, 2949, 2950, 2951).Fake().Always().Add();
            T(118, "Mix", 1, 1, 1, 1).Correct(1946, 1693, 399, 102, 2952, 1018, 2967, 1155).Fake(149, 797, 192, 415, 234, 1616, 208, 2063, 268, 1686).Always().Add();
            T(119, "Mix", 1, 1, 1, 1).Correct(373, 1308, 64, 1405, 1309, 1408, 2966).Fake(966, 20, 1904, 2826, 2699, 2519, 2806, 257, 1943, 62, 435).Always().Add();
            // Task 120 is the last entry. When it returns, the static constructor ends and
            // ImportedTasks becomes readable to the caller that triggered initialisation.
            T(120, "Mix", 0, 0, 1, 1).Correct(251, 1267, 2953, 2954).Fake(1246, 2769, 260, 2795, 463, 1029, 1028, 1606, 2234, 2663, 2625, 2942).Always().Add();
        }
        /// <summary>
        /// Shared by every caller, because it is static. The setter is public, so any code can
        /// replace the whole list or set it to null after the constructor has filled it. Changes
        /// made through the getter, such as adding or removing tasks, are seen by all readers.
        /// </summary>
        static public List<Task> ImportedTasks { get; set; }
        /// <summary>
        /// Factory that starts each chain. It copies the six arguments unchanged into a new Task
        /// through an object initializer and gives it three new List&lt;int&gt; instances. Because
        /// the lists are created on each call, no two tasks share a photo list. The arguments are
        /// not checked: a negative bound, a min above its max or a null sourceCode is stored as
        /// given. For T(7, "FirstSteps", 1, 2, 2, 2) the result has Id 7, SourceCode "FirstSteps",
        /// CorrectToRemoveMin 1, CorrectToRemoveMax 2, FakeToRemoveMin 2 and FakeToRemoveMax 2. It
        /// is public, so code outside this class can also call it.
        /// </summary>
        static public Task T(int id, string sourceCode, int correctToRemoveMin, int correctToRemoveMax, int fakeToRemoveMin, int fakeToRemoveMax) => new Task
        {
            Id = id,
            SourceCode = sourceCode,
            CorrectToRemoveMin = correctToRemoveMin,
            CorrectToRemoveMax = correctToRemoveMax,
            FakeToRemoveMin = fakeToRemoveMin,
            FakeToRemoveMax = fakeToRemoveMax,
            CorrectPhotoIds = new List<int>(),
            FakePhotoIds = new List<int>(),
            AlwaysPhotoIds = new List<int>(),
        };
    }
}
