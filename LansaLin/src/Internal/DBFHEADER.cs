/*
 * Keeps the 32-byte header of a dBASE-style table file in one buffer and gives typed access to its
 * bytes. Read loads the buffer from the start of a stream. The properties decode single bytes and
 * fields or patch them, and every setter marks the header as changed through a flag that Write
 * clears. WriteNew rebuilds the buffer from scratch for a new file and then calls Write, which
 * stamps today's date and the record count before writing all 32 bytes back at offset 0. The code
 * page byte is translated both ways between header codes and code page numbers, and on reading the
 * constructor's code page is the fallback.
 */
using System;
using System.Text;
using System.IO;

namespace LansaLin.Internal
{
    public class DBFHEADER
    {
        /// <summary>
        /// Values for the first header byte; WriteNew starts from DBF_VER and ORs in DBF_MEMO when
        /// memo fields exist, giving 0x83.
        /// </summary>
        public enum HdrSignature : byte
        {
            DBF_VER = 0x03,
            DBF_ANSI = 0x04,
            DBF_MEMO = 0x80,
            DBF_DB4MEMO = 0x88,
        }

        /// <summary>
        /// Byte positions inside the header; most properties below use the same positions as
        /// literal numbers, so changing a value here does not move them.
        /// </summary>
        public enum HdrOffsets : int
        {
            DBFHEADER_SIGNATURE = 0,
            DBFHEADER_YEAR = 1,
            DBFHEADER_MONTH = 2,
            DBFHEADER_DAY = 3,
            DBFHEADER_RECCOUNT = 4,
            DBFHEADER_DATAOFFSET = 8,
            DBFHEADER_RECSIZE = 10,
            DBFHEADER_TRANSACTION = 14,
            DBFHEADER_ENCRYPTION = 15,
            DBFHEADER_DBASELAN = 16,
            DBFHEADER_MULTIUSER = 20,
            DBFHEADER_PRODBYTE = 28,
            DBFHEADER_CODEPAGE = 29,
            DBFHEADER_RESERVED = 30,
            DBFHEADER_SIZE = 32
        }

        /// <summary>
        /// Bit masks for the byte at offset 28; ProdIndex works on the 0x01 bit through a literal
        /// mask.
        /// </summary>
        [Flags]
        public enum PRODBYTE : byte
        {
            bitProduction = 0x01,
            bitMemo = 0x02,
            bitDatabase = 0x04,
            bitRes1 = 0x08,
            bitRes2 = 0x10,
            bitRes3 = 0x20,
            bitRes4 = 0x40,
            bitOLE = 0x80,
        }

        /// <summary>
        /// Codes kept in header byte 29 to name the text encoding; DbfID2CodePage and
        /// CodePage2DbfID translate between these and DOSCodepage numbers.
        /// </summary>
        public enum DbfHeaderCodepage : byte
        {
            CP_DBF_DOS_OLD = 0x00, //was =  0;
            CP_DBF_DOS_US = 0x01, //was =  1;
            CP_DBF_DOS_INTL = 0x02, //was =  2;
            CP_DBF_WIN_ANSI = 0x03, //was =  3;
            CP_DBF_MAC_STANDARD = 0x04, //was =  4;

            CP_DBF_DOS_EEUROPEAN = 0x64, //was = 100;
            CP_DBF_DOS_RUSSIAN = 0x65, //was = 101;
            CP_DBF_DOS_NORDIC = 0x66, //was = 102;
            CP_DBF_DOS_ICELANDIC = 0x67, //was = 103;
            CP_DBF_DOS_KAMENICKY = 0x68, //was = 104;
            CP_DBF_DOS_MAZOVIA = 0x69, //was = 105;
            CP_DBF_DOS_GREEK = 0x6a, //was = 106;
            CP_DBF_DOS_TURKISH = 0x6b, //was = 107;
            CP_DBF_DOS_CANADIAN = 0x6c, //was = 108;

            CP_DBF_WIN_CHINESE_1 = 0x78, //was =  120;
            CP_DBF_WIN_CHINESE_2 = 0x7a, //was =  122;
            CP_DBF_WIN_KOREAN = 0x79, //was =  121;
            CP_DBF_WIN_JAPANESE = 0x7b, //was =  123;
            CP_DBF_WIN_THAI = 0x7c, //was =  124;
            CP_DBF_WIN_HEBREW = 0x7d, //was =  125;
            CP_DBF_WIN_ARABIC = 0x7e, //was =  126;
            CP_DBF_WIN_EEUROPEAN = 0xc8, //was =  200;
            CP_DBF_WIN_RUSSIAN = 0xc9, //was =  201;
            CP_DBF_WIN_GREEK = 0xcb, //was =  203;
            CP_DBF_WIN_TURKISH = 0xca, //was =  202;

            CP_DBF_MAC_RUSSIAN = 0x96, //was =  150;
            CP_DBF_MAC_EEUROPEAN = 0x97, //was =  151;
            CP_DBF_MAC_GREEK = 0x98, //was =  152;
        };

        // http://msdn.microsoft.com/library/default.asp?url=/library/en-us/odbc/htm/odch3f16.asp

        // Field Subrecord Offset values
        public const int DBFFIELD_NAMEOFFSET = 0x00;
        /// <summary>
        /// Layout of each 32-byte field descriptor: the name fills the first 10 bytes, the type is
        /// at 0x0B, the length at 0x10 and the decimal count at 0x11.
        /// </summary>
        public const int DBFFIELD_NAMELEN = 0x0A;
        public const int DBFFIELD_TYPEOFFSET = 0x0B;
        public const int DBFFIELD_SIZEOFFSET = 0x10;
        public const int DBFFIELD_DECOFFSET = 0x11;
        public const int DBFFIELD_SIZE = 32;
        /// <summary>
        /// Same value as HdrOffsets.DBFHEADER_SIZE but usable as an int without a cast; the buffer
        /// allocation and the read length use the literal 32.
        /// </summary>
        public const int DBFHEADER_SIZE = 32;

        //http://en.wikipedia.org/wiki/DOS_Code_page for code page names
        public enum DOSCodepage
        {
            /// <summary>
            /// Code page numbers covering Windows and Mac pages as well as DOS ones; a value of
            /// this enum is the constructor's fallback, and CodePage2DbfID switches on it.
            /// </summary>
            CP_INI_DOS_US = 437,
            CP_INI_DOS_MAZOVIA = 620,
            CP_INI_DOS_GREEK = 737,
            CP_INI_DOS_INTL = 850,
            CP_INI_DOS_EEUROPEAN = 852,
            CP_INI_DOS_TURKISH = 857,
            CP_INI_DOS_ICELANDIC = 861,
            CP_INI_DOS_CANADIAN = 863,
            CP_INI_DOS_NORDIC = 865,
            CP_INI_DOS_RUSSIAN = 866,
            CP_INI_DOS_KAMENICKY = 895, // http://support.microsoft.com/kb/162743/en-us
            CP_INI_WIN_THAI = 874,
            CP_INI_WIN_JAPANESE = 932,
            CP_INI_WIN_CHINESE1 = 936,
            CP_INI_WIN_KOREAN = 949,
            CP_INI_WIN_CHINESE2 = 950,
            CP_INI_WIN_EEUROPEAN = 1250,
            CP_INI_WIN_RUSSIAN = 1251,
            CP_INI_WIN_ANSI = 1252,
            CP_INI_WIN_GREEK = 1253,
            CP_INI_WIN_TURKISH = 1254,
            CP_INI_WIN_HEBREW = 1255,
            CP_INI_WIN_ARABIC = 1256,

            CP_INI_MAC_STANDARD = 10000, //MacRoman
            CP_INI_MAC_GREEK = 10006, //MacGreek
            CP_INI_MAC_RUSSIAN = 10007, //MacCyrillic
            CP_INI_MAC_EEUROPEAN = 10029,	//MacCentral Eastern Europe
        };
     

        /// <summary>
        /// The raw 32 header bytes; every property reads and writes this array directly, and Read
        /// and Write move it to and from the file as a whole.
        /// </summary>
        private byte[] m_hdrbytes;
        /// <summary>
        /// Set by every property setter and by SetHot, and cleared by Write; nothing in this class
        /// acts on it, and IsHot exposes it to callers.
        /// </summary>
        private bool m_isHot;

        /// <summary>
        /// Fallback returned by the CodePage property when byte 29 holds a code DbfID2CodePage does
        /// not map, 0x00 included.
        /// </summary>
        private DOSCodepage m_CodePage;

        /// <summary>
        /// Starts with an all-zero buffer, so values read before Read or WriteNew come from zeros,
        /// and LastUpdate would then throw because month 0 is out of range for DateTime. Any uint
        /// is accepted as the fallback code page, since the enum cast does not check it.
        /// </summary>
        internal DBFHEADER(uint uiCodePage)
        {
            m_hdrbytes = new byte[32];
            m_CodePage = (DOSCodepage)uiCodePage;

        }

        /// <summary>
        /// Marks the header as changed without touching any byte.
        /// </summary>
        public void SetHot()
        {
            m_isHot = true;
        }

        public bool IsHot
        {
            get { return m_isHot; }
        }

        /// <summary>
        /// Byte 16, addressed through HdrOffsets, unlike the properties below.
        /// </summary>
        public byte DbaseLan
        {
            get { return m_hdrbytes[(int)HdrOffsets.DBFHEADER_DBASELAN]; }
            set { m_hdrbytes[(int)HdrOffsets.DBFHEADER_DBASELAN] = value; m_isHot = true; }
        }

        /// <summary>
        /// Returns the live buffer, not a copy, so writes through it change the header without
        /// setting IsHot.
        /// </summary>
        public byte[] Header
        {
            get { return m_hdrbytes; }
        }

        public byte Encryption
        {
            get { return m_hdrbytes[15]; }
            set { m_hdrbytes[15] = value; m_isHot = true; }
        }
        /// <summary>
        /// Setting this also changes HasMemoFields, which reads bit 0x80 of the same byte.
        /// </summary>
        public byte Signature
        {
            get { return m_hdrbytes[0]; }
            set { m_hdrbytes[0] = value; m_isHot = true; }
        }
        public byte Transaction
        {
            get { return m_hdrbytes[14]; }
            set { m_hdrbytes[14] = value; m_isHot = true; }
        }
        /// <summary>
        /// Four bytes from offset 4 in the machine's byte order; there is no setter, and the count
        /// changes through Write.
        /// </summary>
        public uint RecCount
        {
            get { return BitConverter.ToUInt32(m_hdrbytes, 4); }
        }
        /// <summary>
        /// Bytes 8 and 9, so 0x41 0x00 reads as 65 on a little-endian machine; WriteNew fills them.
        /// </summary>
        public ushort DataOffset
        {
            get { return BitConverter.ToUInt16(m_hdrbytes, 8); }
        }
        /// <summary>
        /// Bytes 10 and 11, filled by WriteNew.
        /// </summary>
        public ushort RecSize
        {
            get { return BitConverter.ToUInt16(m_hdrbytes, 10); }
        }

        /// <summary>
        /// Decoded from byte 29 on each get, so it follows whatever Read last loaded.
        /// </summary>
        public Int32 CodePage
        {
            get
            {
                return DbfID2CodePage();
            }
        }

        /// <summary>
        /// True for any signature with bit 0x80 set, such as 0x83 from WriteNew or 0x88.
        /// </summary>
        public bool HasMemoFields
        {
            get { return ((m_hdrbytes[0] & 128) != 0); }
        }

        /// <summary>
        /// Byte 1 counts years from 1900, so 124 gives 2024; a zero or out-of-range month or day
        /// makes the DateTime constructor throw.
        /// </summary>
        public DateTime LastUpdate
        {
            get { return new DateTime(m_hdrbytes[1] + 1900, m_hdrbytes[2], m_hdrbytes[3]); }
        }

        /// <summary>
        /// True only for the codes 0x03, 0xc8, 0xc9, 0xca and 0xcb; other Windows codes such as
        /// Japanese or Hebrew give false.
        /// </summary>
        public bool IsANSI
        {
            get
            {
                bool isAnsi = false;
                switch ((DbfHeaderCodepage)m_hdrbytes[29])
                {
                    case DbfHeaderCodepage.CP_DBF_WIN_ANSI:
                    case DbfHeaderCodepage.CP_DBF_WIN_EEUROPEAN:
                    case DbfHeaderCodepage.CP_DBF_WIN_RUSSIAN:
                    case DbfHeaderCodepage.CP_DBF_WIN_TURKISH:
                    case DbfHeaderCodepage.CP_DBF_WIN_GREEK:
                        {
                            isAnsi = true;
                            break;
                        }
                }
                return isAnsi;
            }
        }

        // this reads/writes the "production" bit in the prodbyte
        public bool ProdIndex
        {
            get { return ((m_hdrbytes[28] & 1) != 0); }
            set
            {
                // Masking with 0xFE clears only bit 0 and keeps the other flag bits of byte 28.
                if (value) { m_hdrbytes[28] |= 1; }
                else { m_hdrbytes[28] &= 0xFE; }
                m_isHot = true;
            }
        }

        /// <summary>
        /// Stamps the current local date into bytes 1 to 3 and recCount into bytes 4 to 7, then
        /// writes all 32 bytes at the start of the stream, leaving the stream positioned just after
        /// the header. All other bytes go out as they stand in the buffer.
        /// </summary>
        internal void Write(FileStream pStream, int recCount)
        {
            DateTime now = DateTime.Now;

            // The year is stored as years since 1900, so 2024 is stored as 124.
            m_hdrbytes[1] = (byte)(now.Year - 1900);
            m_hdrbytes[2] = (byte)now.Month;
            m_hdrbytes[3] = (byte)now.Day;

            // BitConverter gives the four bytes in the machine's byte order, the same order
            // RecCount reads them back in.
            Array.Copy(BitConverter.GetBytes(recCount), 0, m_hdrbytes, 4, 4);

            // Seeking first is needed because the caller's stream may be positioned after the
            // records.
            pStream.Seek(0, SeekOrigin.Begin);
            pStream.Write(m_hdrbytes, 0, m_hdrbytes.Length);
            m_isHot = false;
        }


        /// <summary>
        /// Builds a fresh header for a new file. The buffer is zeroed first, so anything set
        /// earlier through DbaseLan, Encryption, Transaction or ProdIndex is lost. The signature,
        /// code page byte, data offset and record size are then filled in, and Write adds the date
        /// and count. The record count arrives as UInt32 and is cast to int for Write.
        /// </summary>
        internal void WriteNew(FileStream pStream, bool hasMemos, UInt32 codepage, UInt32 recCount, UInt16 dataOffset, UInt16 recordSize)
        {
            Array.Clear(m_hdrbytes, 0, 32);

            m_hdrbytes[0] = (byte)HdrSignature.DBF_VER;

            if (hasMemos)
            {
                m_hdrbytes[0] |= (byte)HdrSignature.DBF_MEMO;
            }

            // Code pages with no case in CodePage2DbfID, such as 932, are stored as 0x00, which
            // CodePage later maps back to the constructor's fallback rather than to 932.
            m_hdrbytes[29] = CodePage2DbfID(codepage);

            Array.Copy(BitConverter.GetBytes(dataOffset), 0, m_hdrbytes, 8, 2);
            Array.Copy(BitConverter.GetBytes(recordSize), 0, m_hdrbytes, 10, 2);

            Write(pStream, (int)recCount);
            m_isHot = false;
         }

        #region MAIN Reader

        /// <summary>
        /// Loads the header from offset 0 with a single read. It returns false when fewer than 32
        /// bytes come back, such as for a file shorter than a header, and the buffer may then hold
        /// a mix of new and earlier bytes.
        /// </summary>
        internal bool Read(FileStream pStream)
        {
            // read the header's byte-array
            bool bRet = false;

            pStream.Seek(0, SeekOrigin.Begin);

            if (pStream.Read(m_hdrbytes, 0, 32) == 32)
            {
                bRet = true;
            }

            return bRet;

        }
        /// <summary>
        /// Maps byte 29 to a code page number, so 0x65 gives 866 and 0xc8 gives 1250; 0x00 and any
        /// unlisted code leave the constructor's fallback.
        /// </summary>
        private int DbfID2CodePage()
        {
            DOSCodepage dcdp = m_CodePage;

            switch ((DbfHeaderCodepage)m_hdrbytes[29])
            {
                case DbfHeaderCodepage.CP_DBF_DOS_US: { dcdp = DOSCodepage.CP_INI_DOS_US; break; }
                case DbfHeaderCodepage.CP_DBF_DOS_MAZOVIA: { dcdp = DOSCodepage.CP_INI_DOS_MAZOVIA; break; }
                case DbfHeaderCodepage.CP_DBF_DOS_GREEK: { dcdp = DOSCodepage.CP_INI_DOS_GREEK; break; }
                case DbfHeaderCodepage.CP_DBF_DOS_INTL: { dcdp = DOSCodepage.CP_INI_DOS_INTL; break; }
                case DbfHeaderCodepage.CP_DBF_DOS_EEUROPEAN: { dcdp = DOSCodepage.CP_INI_DOS_EEUROPEAN; break; }
                case DbfHeaderCodepage.CP_DBF_DOS_ICELANDIC: { dcdp = DOSCodepage.CP_INI_DOS_ICELANDIC; break; }
                case DbfHeaderCodepage.CP_DBF_DOS_NORDIC: { dcdp = DOSCodepage.CP_INI_DOS_NORDIC; break; }
                case DbfHeaderCodepage.CP_DBF_DOS_RUSSIAN: { dcdp = DOSCodepage.CP_INI_DOS_RUSSIAN; break; }
                case DbfHeaderCodepage.CP_DBF_DOS_KAMENICKY: { dcdp = DOSCodepage.CP_INI_DOS_KAMENICKY; break; }
                case DbfHeaderCodepage.CP_DBF_DOS_TURKISH: { dcdp = DOSCodepage.CP_INI_DOS_TURKISH; break; }
                case DbfHeaderCodepage.CP_DBF_DOS_CANADIAN: { dcdp = DOSCodepage.CP_INI_DOS_CANADIAN; break; }
                case DbfHeaderCodepage.CP_DBF_WIN_THAI: { dcdp = DOSCodepage.CP_INI_WIN_THAI; break; }
                case DbfHeaderCodepage.CP_DBF_WIN_JAPANESE: { dcdp = DOSCodepage.CP_INI_WIN_JAPANESE; break; }
                // 0x78 maps to 950 and 0x7a to 936, crossing over the CHINESE1 and CHINESE2 names.
                case DbfHeaderCodepage.CP_DBF_WIN_CHINESE_1: { dcdp = DOSCodepage.CP_INI_WIN_CHINESE2; break; }
                case DbfHeaderCodepage.CP_DBF_WIN_KOREAN: { dcdp = DOSCodepage.CP_INI_WIN_KOREAN; break; }
                case DbfHeaderCodepage.CP_DBF_WIN_CHINESE_2: { dcdp = DOSCodepage.CP_INI_WIN_CHINESE1; break; }
                case DbfHeaderCodepage.CP_DBF_WIN_EEUROPEAN: { dcdp = DOSCodepage.CP_INI_WIN_EEUROPEAN; break; }
                case DbfHeaderCodepage.CP_DBF_WIN_RUSSIAN: { dcdp = DOSCodepage.CP_INI_WIN_RUSSIAN; break; }
                case DbfHeaderCodepage.CP_DBF_WIN_ANSI : { dcdp = DOSCodepage.CP_INI_WIN_ANSI; break; }
                case DbfHeaderCodepage.CP_DBF_WIN_GREEK: { dcdp = DOSCodepage.CP_INI_WIN_GREEK; break; }
                case DbfHeaderCodepage.CP_DBF_WIN_TURKISH: { dcdp = DOSCodepage.CP_INI_WIN_TURKISH; break; }
                case DbfHeaderCodepage.CP_DBF_WIN_HEBREW: { dcdp = DOSCodepage.CP_INI_WIN_HEBREW; break; }
                case DbfHeaderCodepage.CP_DBF_WIN_ARABIC: { dcdp = DOSCodepage.CP_INI_WIN_ARABIC; break; }
                case DbfHeaderCodepage.CP_DBF_MAC_STANDARD: { dcdp = DOSCodepage.CP_INI_MAC_STANDARD; break; }
                case DbfHeaderCodepage.CP_DBF_MAC_GREEK: { dcdp = DOSCodepage.CP_INI_MAC_GREEK; break; }
                case DbfHeaderCodepage.CP_DBF_MAC_RUSSIAN: { dcdp = DOSCodepage.CP_INI_MAC_RUSSIAN; break; }
                case DbfHeaderCodepage.CP_DBF_MAC_EEUROPEAN: { dcdp = DOSCodepage.CP_INI_MAC_EEUROPEAN; break; }
            }

            return (int)dcdp;
        }

        /// <summary>
        /// Reverse mapping used by WriteNew, so 1252 gives 0x03. It has cases for fewer pages than
        /// DbfID2CodePage reads, so Thai, Japanese, Chinese, Korean, Hebrew and Arabic pages all
        /// become 0x00.
        /// </summary>
        byte CodePage2DbfID(uint uiCP)
        {
            DbfHeaderCodepage dbfCP = DbfHeaderCodepage.CP_DBF_DOS_OLD;

            switch ((DOSCodepage)uiCP)
            {
                case DOSCodepage.CP_INI_DOS_US: { dbfCP = DbfHeaderCodepage.CP_DBF_DOS_US; break; }
                case DOSCodepage.CP_INI_DOS_MAZOVIA: { dbfCP = DbfHeaderCodepage.CP_DBF_DOS_MAZOVIA; break; }
                case DOSCodepage.CP_INI_DOS_GREEK: { dbfCP = DbfHeaderCodepage.CP_DBF_DOS_GREEK; break; }
                case DOSCodepage.CP_INI_DOS_INTL: { dbfCP = DbfHeaderCodepage.CP_DBF_DOS_INTL; break; }
                case DOSCodepage.CP_INI_DOS_EEUROPEAN: { dbfCP = DbfHeaderCodepage.CP_DBF_DOS_EEUROPEAN; break; }
                case DOSCodepage.CP_INI_DOS_ICELANDIC: { dbfCP = DbfHeaderCodepage.CP_DBF_DOS_ICELANDIC; break; }
                case DOSCodepage.CP_INI_DOS_NORDIC: { dbfCP = DbfHeaderCodepage.CP_DBF_DOS_NORDIC; break; }
                case DOSCodepage.CP_INI_DOS_RUSSIAN: { dbfCP = DbfHeaderCodepage.CP_DBF_DOS_RUSSIAN; break; }
                case DOSCodepage.CP_INI_DOS_KAMENICKY: { dbfCP = DbfHeaderCodepage.CP_DBF_DOS_KAMENICKY; break; }
                case DOSCodepage.CP_INI_DOS_TURKISH: { dbfCP = DbfHeaderCodepage.CP_DBF_DOS_TURKISH; break; }
                case DOSCodepage.CP_INI_DOS_CANADIAN: { dbfCP = DbfHeaderCodepage.CP_DBF_DOS_CANADIAN; break; }
                case DOSCodepage.CP_INI_WIN_EEUROPEAN: { dbfCP = DbfHeaderCodepage.CP_DBF_WIN_EEUROPEAN; break; }
                case DOSCodepage.CP_INI_WIN_RUSSIAN: { dbfCP = DbfHeaderCodepage.CP_DBF_WIN_RUSSIAN; break; }
                case DOSCodepage.CP_INI_WIN_ANSI: { dbfCP = DbfHeaderCodepage.CP_DBF_WIN_ANSI; break; }
                case DOSCodepage.CP_INI_WIN_GREEK: { dbfCP = DbfHeaderCodepage.CP_DBF_WIN_GREEK; break; }
                case DOSCodepage.CP_INI_WIN_TURKISH: { dbfCP = DbfHeaderCodepage.CP_DBF_WIN_TURKISH; break; }
                case DOSCodepage.CP_INI_MAC_STANDARD: { dbfCP = DbfHeaderCodepage.CP_DBF_MAC_STANDARD; break; }
                case DOSCodepage.CP_INI_MAC_GREEK: { dbfCP = DbfHeaderCodepage.CP_DBF_MAC_GREEK; break; }
                case DOSCodepage.CP_INI_MAC_RUSSIAN: { dbfCP = DbfHeaderCodepage.CP_DBF_MAC_RUSSIAN; break; }
                case DOSCodepage.CP_INI_MAC_EEUROPEAN: { dbfCP = DbfHeaderCodepage.CP_DBF_MAC_EEUROPEAN; break; }
                default: { break; } // unknown codepage, default to OLD;
            }

            return (byte)dbfCP;
        }
               
        #endregion

    }
}
