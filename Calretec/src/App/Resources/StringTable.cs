/*
 * Turns a fixed byte table into 52 strings on demand. The static constructor fills EncodedData and
 * reverses a per-byte XOR in place, so later reads see UTF-8 bytes. Each GetStringNN accessor
 * names one fixed slice of that buffer by offset and length. It decodes the slice through
 * CacheString the first time it is asked for, then returns the stored copy from CachedStrings. The
 * slices lie end to end in accessor order: each offset is the previous offset plus the previous
 * length, and each cache slot number equals the accessor's number.
 */
using System.Runtime.InteropServices;
using System.Text;
namespace App.Resources {
    /// <summary>
    /// The class declares no instance fields, so these layout and character-set settings have no
    /// field layout to act on.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal class StringTable {
        /// <summary>
        /// Holds the raw table until the static constructor's loop finishes, and the restored bytes
        /// after that. Every accessor reads slices of it by byte offset, so the bounds below rely
        /// on its length reaching at least 1172.
        /// </summary>
        internal static byte[] EncodedData;
        /// <summary>
        /// One slot per accessor, indexed by the number in the accessor's name, and a null slot
        /// means not yet decoded. Adding an accessor numbered 52 or higher needs a longer array, or
        /// CacheString throws IndexOutOfRangeException when it stores.
        /// </summary>
        internal static string[] CachedStrings = new string[52];

        /// <summary>
        /// Decodes length bytes starting at offset as UTF-8, stores the result at index and returns
        /// it. Because length counts bytes rather than characters, a slice holding multi-byte
        /// characters yields a shorter string. An offset or length outside EncodedData makes
        /// GetString throw ArgumentOutOfRangeException before anything is stored, so the next call
        /// tries again.
        /// </summary>
        private static string CacheString(int index, int offset, int length) {
            string value = Encoding.UTF8.GetString(EncodedData, offset, length);
            // Two threads asking for the same uncached string can both decode it, and each then
            // writes an equal string to the slot.
            CachedStrings[index] = value;
            return value;
        }

        /// <summary>
        /// The null-coalescing check makes the first call decode and later calls a plain array
        /// read. The stored value is never null, even for an empty slice, so a filled slot is not
        /// decoded again.
        /// </summary>
        public static string GetString00() {
            return CachedStrings[0] ?? (CacheString(0, 0, 11));
        }
        public static string GetString01() {
            // Offset 11 is where GetString00's slice, 0 plus 11, ends, so this slice covers bytes
            // 11 to 23 and the next one starts at 24.
            return CachedStrings[1] ?? (CacheString(1, 11, 13));
        }
        public static string GetString02() {
            return CachedStrings[2] ?? (CacheString(2, 24, 4));
        }
        public static string GetString03() {
            return CachedStrings[3] ?? (CacheString(3, 28, 11));
        }
        public static string GetString04() {
            return CachedStrings[4] ?? (CacheString(4, 39, 35));
        }
        public static string GetString05() {
            return CachedStrings[5] ?? (CacheString(5, 74, 11));
        }
        public static string GetString06() {
            return CachedStrings[6] ?? (CacheString(6, 85, 35));
        }
        public static string GetString07() {
            return CachedStrings[7] ?? (CacheString(7, 120, 12));
        }
        public static string GetString08() {
            return CachedStrings[8] ?? (CacheString(8, 132, 15));
        }
        public static string GetString09() {
            return CachedStrings[9] ?? (CacheString(9, 147, 15));
        }
        public static string GetString10() {
            return CachedStrings[10] ?? (CacheString(10, 162, 11));
        }
        public static string GetString11() {
            return CachedStrings[11] ?? (CacheString(11, 173, 15));
        }
        public static string GetString12() {
            return CachedStrings[12] ?? (CacheString(12, 188, 44));
        }
        public static string GetString13() {
            return CachedStrings[13] ?? (CacheString(13, 232, 9));
        }
        public static string GetString14() {
            return CachedStrings[14] ?? (CacheString(14, 241, 7));
        }
        public static string GetString15() {
            return CachedStrings[15] ?? (CacheString(15, 248, 6));
        }
        public static string GetString16() {
            return CachedStrings[16] ?? (CacheString(16, 254, 25));
        }
        public static string GetString17() {
            return CachedStrings[17] ?? (CacheString(17, 279, 20));
        }
        public static string GetString18() {
            return CachedStrings[18] ?? (CacheString(18, 299, 11));
        }
        public static string GetString19() {
            return CachedStrings[19] ?? (CacheString(19, 310, 12));
        }
        public static string GetString20() {
            return CachedStrings[20] ?? (CacheString(20, 322, 11));
        }
        public static string GetString21() {
            return CachedStrings[21] ?? (CacheString(21, 333, 21));
        }
        public static string GetString22() {
            return CachedStrings[22] ?? (CacheString(22, 354, 15));
        }
        public static string GetString23() {
            return CachedStrings[23] ?? (CacheString(23, 369, 17));
        }
        public static string GetString24() {
            return CachedStrings[24] ?? (CacheString(24, 386, 4));
        }
        public static string GetString25() {
            return CachedStrings[25] ?? (CacheString(25, 390, 9));
        }
        public static string GetString26() {
            return CachedStrings[26] ?? (CacheString(26, 399, 31));
        }
        public static string GetString27() {
            return CachedStrings[27] ?? (CacheString(27, 430, 21));
        }
        public static string GetString28() {
            return CachedStrings[28] ?? (CacheString(28, 451, 22));
        }
        public static string GetString29() {
            return CachedStrings[29] ?? (CacheString(29, 473, 7));
        }
        public static string GetString30() {
            return CachedStrings[30] ?? (CacheString(30, 480, 34));
        }
        public static string GetString31() {
            return CachedStrings[31] ?? (CacheString(31, 514, 13));
        }
        public static string GetString32() {
            return CachedStrings[32] ?? (CacheString(32, 527, 4));
        }
        public static string GetString33() {
            return CachedStrings[33] ?? (CacheString(33, 531, 13));
        }
        public static string GetString34() {
            // A one-byte slice at 544, so the next accessor starts at 545.
            return CachedStrings[34] ?? (CacheString(34, 544, 1));
        }
        public static string GetString35() {
            // A zero-length slice yields the empty string, which is not null, so it is cached like
            // any other. It also lets this accessor and GetString36 share offset 545 without
            // overlapping.
            return CachedStrings[35] ?? (CacheString(35, 545, 0));
        }
        public static string GetString36() {
            return CachedStrings[36] ?? (CacheString(36, 545, 1));
        }
        public static string GetString37() {
            return CachedStrings[37] ?? (CacheString(37, 546, 17));
        }
        public static string GetString38() {
            // The longest slice, 200 bytes from 563, so the next one starts at 763.
            return CachedStrings[38] ?? (CacheString(38, 563, 200));
        }
        public static string GetString39() {
            return CachedStrings[39] ?? (CacheString(39, 763, 108));
        }
        public static string GetString40() {
            return CachedStrings[40] ?? (CacheString(40, 871, 110));
        }
        public static string GetString41() {
            return CachedStrings[41] ?? (CacheString(41, 981, 17));
        }
        public static string GetString42() {
            return CachedStrings[42] ?? (CacheString(42, 998, 11));
        }
        public static string GetString43() {
            return CachedStrings[43] ?? (CacheString(43, 1009, 25));
        }
        public static string GetString44() {
            return CachedStrings[44] ?? (CacheString(44, 1034, 23));
        }
        public static string GetString45() {
            return CachedStrings[45] ?? (CacheString(45, 1057, 17));
        }
        public static string GetString46() {
            return CachedStrings[46] ?? (CacheString(46, 1074, 16));
        }
        public static string GetString47() {
            return CachedStrings[47] ?? (CacheString(47, 1090, 7));
        }
        public static string GetString48() {
            return CachedStrings[48] ?? (CacheString(48, 1097, 17));
        }
        public static string GetString49() {
            return CachedStrings[49] ?? (CacheString(49, 1114, 19));
        }
        public static string GetString50() {
            return CachedStrings[50] ?? (CacheString(50, 1133, 11));
        }
        public static string GetString51() {
            // The last slice ends at 1144 plus 28, byte 1172, the highest end of any accessor.
            return CachedStrings[51] ?? (CacheString(51, 1144, 28));
        }

        /// <summary>
        /// Runs once, before the first access to any static member of StringTable, and after the
        /// CachedStrings initializer has run. No accessor can therefore read EncodedData before the
        /// loop below has restored it.
        /// </summary>
        static StringTable() {
            EncodedData = new byte[]{207, 217, 218, 198, 220, 221, 201, 221, 205, 209, 212, 200, 200, 227, 193, 211, 223, 215, 215, 201, 211, 218, 210, 201, 198, 193, 197, 212, 211, 207, 192, 199, 235, 229, 237, 253, 219, 253, 229, 229, 246, 247, 240, 242, 188, 168, 171, 224, 226, 239, 234, 248, 240, 250, 232, 179, 226, 225, 255, 255, 247, 250, 253, 246, 153, 197, 139, 134, 131, 192, 141, 157, 139, 204, 147, 132, 148, 145, 141, 134, 159, 136, 173, 139, 151, 151, 136, 137, 130, 128, 202, 222, 217, 132, 145, 135, 188, 162, 171, 172, 189, 225, 188, 191, 173, 173, 161, 172, 175, 164, 183, 235, 185, 180, 181, 246, 191, 175, 181, 242, 129, 182, 162, 184, 183, 187, 154, 160, 71, 73, 77, 91, 121, 70, 66, 30, 16, 124, 98, 64, 85, 66, 102, 74, 91, 73, 92, 110, 87, 81, 15, 15, 109, 119, 89, 66, 93, 115, 70, 92, 124, 110, 88, 123, 97, 108, 105, 126, 113, 108, 114, 72, 98, 80, 109, 107, 41, 41, 71, 73, 108, 112, 127, 120, 97, 96, 127, 99, 69, 120, 114, 97, 29, 10, 26, 12, 50, 34, 5, 14, 16, 12, 19, 14, 0, 19, 56, 50, 19, 21, 28, 22, 9, 12, 92, 51, 38, 47, 51, 4, 4, 5, 17, 27, 62, 29, 45, 59, 61, 38, 35, 35, 18, 49, 47, 37, 51, 36, 48, 12, 62, 8, 29, 21, 27, 28, 8, 125, 114, 21, 2, 30, 27, 119, 7, 54, 216, 206, 205, 199, 249, 198, 200, 217, 202, 143, 128, 242, 197, 213, 193, 192, 212, 243, 221, 208, 217, 215, 200, 234, 219, 221, 131, 131, 233, 243, 209, 198, 225, 255, 231, 249, 195, 224, 226, 228, 246, 236, 242, 210, 229, 245, 225, 224, 244, 204, 241, 253, 234, 247, 207, 254, 224, 246, 245, 255, 222, 242, 253, 242, 130, 159, 172, 140, 157, 140, 158, 132, 146, 151, 137, 142, 136, 176, 141, 139, 201, 201, 167, 175, 151, 155, 153, 146, 177, 156, 158, 133, 132, 152, 152, 153, 175, 185, 155, 160, 180, 170, 224, 237, 132, 177, 165, 164, 149, 183, 165, 166, 191, 140, 177, 183, 237, 237, 131, 145, 189, 180, 185, 178, 183, 187, 144, 188, 89, 64, 123, 64, 84, 74, 106, 95, 71, 70, 115, 81, 71, 68, 65, 113, 85, 79, 89, 85, 104, 86, 79, 84, 80, 95, 85, 124, 83, 90, 91, 71, 115, 88, 97, 115, 107, 35, 44, 78, 99, 115, 116, 104, 105, 105, 83, 108, 116, 40, 42, 70, 81, 111, 121, 111, 115, 103, 121, 127, 113, 68, 109, 102, 30, 14, 5, 61, 1, 27, 13, 1, 52, 10, 19, 8, 4, 11, 1, 40, 31, 22, 23, 11, 7, 44, 21, 7, 23, 48, 17, 1, 2, 30, 27, 27, 7, 42, 48, 10, 34, 32, 47, 38, 17, 51, 37, 36, 34, 107, 100, 11, 59, 54, 61, 117, 126, 17, 41, 48, 48, 54, 34, 30, 48, 20, 59, 39, 207, 216, 229, 200, 214, 236, 192, 194, 193, 200, 243, 209, 195, 194, 192, 235, 219, 214, 221, 247, 203, 210, 222, 216, 192, 252, 214, 242, 217, 197, 209, 198, 160, 166, 214, 210, 190, 162, 181, 204, 175, 217, 225, 172, 252, 218, 255, 180, 162, 230, 188, 219, 249, 214, 221, 220, 211, 208, 251, 208, 215, 213, 199, 192, 218, 174, 144, 168, 175, 190, 173, 172, 163, 166, 161, 160, 183, 165, 138, 132, 138, 181, 159, 141, 172, 158, 185, 190, 197, 156, 155, 135, 162, 132, 186, 156, 143, 145, 142, 156, 253, 131, 136, 139, 140, 137, 170, 170, 245, 180, 190, 151, 151, 139, 174, 182, 147, 169, 191, 151, 226, 227, 168, 254, 185, 224, 155, 191, 107, 105, 79, 81, 23, 67, 98, 126, 84, 121, 67, 111, 103, 18, 18, 64, 99, 79, 10, 72, 117, 79, 4, 68, 10, 100, 90, 88, 3, 77, 76, 90, 51, 97, 48, 112, 91, 97, 116, 69, 103, 115, 84, 75, 52, 55, 126, 93, 98, 83, 32, 83, 119, 46, 119, 54, 43, 125, 69, 103, 96, 125, 59, 96, 51, 82, 33, 66, 55, 60, 91, 59, 43, 91, 33, 37, 50, 35, 84, 34, 11, 54, 8, 31, 48, 21, 26, 41, 74, 9, 63, 58, 34, 16, 46, 37, 14, 13, 57, 48, 11, 119, 46, 8, 122, 52, 35, 25, 45, 5, 3, 39, 16, 3, 96, 31, 36, 44, 111, 44, 53, 110, 109, 24, 56, 33, 53, 57, 195, 207, 136, 219, 203, 220, 220, 194, 204, 208, 197, 129, 212, 194, 199, 192, 211, 205, 221, 221, 158, 217, 211, 207, 146, 210, 220, 221, 217, 212, 213, 193, 227, 228, 230, 169, 225, 233, 172, 225, 235, 224, 229, 239, 229, 226, 164, 227, 245, 233, 184, 218, 242, 246, 249, 243, 230, 218, 244, 177, 177, 236, 164, 232, 205, 197, 200, 161, 154, 155, 156, 205, 177, 151, 129, 149, 147, 148, 196, 166, 149, 159, 157, 217, 172, 154, 159, 152, 155, 133, 149, 149, 214, 128, 149, 134, 234, 236, 179, 248, 179, 232, 226, 132, 172, 181, 161, 173, 175, 163, 228, 183, 191, 168, 168, 182, 176, 172, 185, 253, 160, 182, 179, 180, 191, 161, 177, 177, 10, 77, 71, 91, 14, 75, 73, 76, 78, 79, 79, 66, 71, 83, 77, 74, 84, 27, 87, 95, 30, 83, 85, 94, 87, 93, 83, 84, 22, 81, 91, 71, 42, 72, 100, 96, 107, 97, 120, 68, 102, 35, 39, 122, 54, 122, 35, 43, 58, 83, 108, 109, 110, 63, 79, 105, 115, 103, 101, 98, 54, 84, 123, 113, 15, 75, 58, 12, 13, 10, 5, 27, 7, 7, 64, 22, 7, 20, 68, 66, 1, 74, 5, 94, 80, 10, 15, 28, 21, 22, 34, 20, 6, 24, 6, 1, 35, 37, 47, 8, 62, 63, 45, 61, 50, 5, 53, 47, 37, 51, 45, 42, 52, 118, 117, 116, 126, 29, 25, 26, 27, 29, 112, 29, 31, 20, 17, 27, 249, 238, 136, 226, 235, 246, 140, 128, 143, 142, 141, 140, 139, 135, 225, 235, 254, 155, 244, 240, 253, 250, 242, 238, 247, 147, 251, 244, 239, 151, 153, 152, 167, 194, 230, 255, 239, 227, 229, 233, 162, 208, 233, 230, 232, 230, 240, 240, 232, 254, 249, 233, 238, 243, 245, 254, 243, 231, 249, 254, 248, 184, 254, 230, 133, 133, 154, 140, 159, 154, 137, 158, 150, 143, 137, 130, 131, 137, 135, 128, 155, 151, 148, 150, 157, 158, 136, 148, 157, 157, 156, 152, 149, 146, 154, 150, 175, 175, 173, 168, 162, 163, 163, 174, 163, 183, 169, 174, 168, 178, 183, 164, 189, 190, 170, 188, 174, 176, 174, 169, 135, 189, 177, 179, 186, 178, 244, 161, 69, 11, 91, 76, 64, 75, 12, 88, 81, 66, 71, 68, 6, 85, 65, 85, 85, 73, 76, 23};

            // Rewrites the buffer in place, so the table must be restored exactly once. Running
            // this loop a second time would apply the XOR again and give back the raw bytes.
            for (int i = 0; (i < EncodedData.Length); i++) {
                // XOR with i and then with 170 equals XOR with i ^ 170, because XOR is
                // associative. i is an int, but the cast to byte keeps only the low eight bits. So
                // index 300 (0x12C) acts as 0x2C, and its byte is XORed with 0x2C ^ 0xAA, which is
                // 0x86.
                EncodedData[i] = ((byte)((((EncodedData[i] ^ i) 
                                ^ 170))));
            }
        }
    }
}
