/*
 * Builds a small FoxPro table and its memo file byte by byte in a temp folder for each test, then
 * reads and writes tables through the Sytarix runtime: DbServer, the VODB work-area functions, the
 * DBFCDX driver used directly, and FlexArea. The constructor writes ITEMS.DBF and ITEMS.FPT and
 * sets the RDD code page to 28591, and Dispose deletes the folder. Tests that open a work area
 * close it in finally, so the next test starts with none open. The collection attribute makes
 * xUnit run this class one test at a time with the other classes that change runtime state.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using LansaLin.FlexFile;
using Sytarix.Internal;
using Sytarix.Runtime;
using Sytarix.VO;
using Xunit;
using Functions = SytarixRTFuncs.Functions;

namespace Sytarix.Tests
{
    /// <summary>
    /// Reads a FoxPro table (DBF with FPT memo file) the way the import program does: shared,
    /// read-only, driver DBFCDX, code page ISO-8859-1.
    /// </summary>
    [Collection("Sytarix runtime state")]
    public class DbServerTests : IDisposable
    {
        /// <summary>
        /// ISO-8859-1 uses one byte per character, so each 38-character record string below fills
        /// exactly 38 bytes, umlauts included.
        /// </summary>
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "sytarix-" + Guid.NewGuid().ToString("N"));
        private readonly string _table;

        public DbServerTests()
        {
            Directory.CreateDirectory(_dir);
            _table = Path.Combine(_dir, "ITEMS.DBF");
            // Fields: name, type, length, decimals.
            var fields = new[] { ("NAME", 'C', 10, 0), ("QTY", 'N', 8, 2), ("DONE", 'L', 1, 0), ("WHEN", 'D', 8, 0), ("NOTES", 'M', 10, 0) };
            // Each string holds the deletion flag (space for live, '*' for deleted), then the
            // fields at their fixed widths: 10 + 8 + 1 + 8 + 10 = 37, so 38 characters in all; the
            // first NOTES holds block number 8 right-aligned, and the second record's date and
            // memo are all spaces.
            var records = new[]
            {
                " Crane        12.50T20200131         8",
                "*Hoist        -3.00F                  ",
            };
            WriteDbf(_table, fields, records);
            // The memo text has non-ASCII letters, so reading it back also checks that it is
            // decoded with the right code page.
            WriteFpt(Path.ChangeExtension(_table, ".FPT"), 64, "Größe über 2 m"); // block 8: the first after the header
            // This is runtime state: WritesAMemoInAMultiByteCodePage switches it to 65001, and
            // running this constructor before each test sets it back.
            Functions.SetRddCodePage(28591);
        }

        public void Dispose() => Directory.Delete(_dir, true);

        // dBase/FoxPro table: 32-byte header, 32-byte field descriptors, 0x0D, records, 0x1A.
        private static void WriteDbf(string path, (string name, char type, int len, int dec)[] fields, string[] records)
        {
            // For the five fields: headerLen = 32 + 32 * 5 + 1 = 193 (the 1 is the 0x0D
            // terminator), and recLen = 1 + 37 = 38, where the 1 is the deletion-flag byte.
            int headerLen = 32 + 32 * fields.Length + 1, recLen = 1 + fields.Sum(f => f.len);
            // 193 + 38 * 2 + 1 = 270 bytes; the last byte is the 0x1A end-of-file marker.
            var b = new byte[headerLen + recLen * records.Length + 1];
            b[0] = 0xF5; b[1] = 120; b[2] = 1; b[3] = 1;
            // Record count goes at offset 4, header length at 8 and record length at 10, in
            // BitConverter's byte order.
            BitConverter.GetBytes(records.Length).CopyTo(b, 4);
            BitConverter.GetBytes((ushort)headerLen).CopyTo(b, 8);
            BitConverter.GetBytes((ushort)recLen).CopyTo(b, 10);
            for (int i = 0; i < fields.Length; i++)
            {
                // Descriptor i starts after the 32-byte header. The name is at offset 0 and is
                // zero-padded because the array starts zeroed, the type is at 11, the length at 16
                // and the decimals at 17.
                int o = 32 + 32 * i;
                Encoding.ASCII.GetBytes(fields[i].name).CopyTo(b, o);
                b[o + 11] = (byte)fields[i].type;
                b[o + 16] = (byte)fields[i].len;
                b[o + 17] = (byte)fields[i].dec;
            }
            b[headerLen - 1] = 0x0D;
            // Record r starts at headerLen + r * recLen, so the records follow one another with no
            // gap.
            for (int r = 0; r < records.Length; r++) Latin1.GetBytes(records[r]).CopyTo(b, headerLen + r * recLen);
            b[b.Length - 1] = 0x1A;
            File.WriteAllBytes(path, b);
        }

        // FoxPro memo file: 512-byte header (next free block, block size, big-endian), then memo
        // blocks after it: type 1 (text) and length, big-endian, then the text.
        private static void WriteFpt(string path, int blockSize, string memo)
        {
            var text = Latin1.GetBytes(memo);
            // Header plus one block: the memo needs 8 + text bytes to fit in it, and 8 + 14 = 22
            // fits in 64.
            var b = new byte[512 + blockSize];
            // Next free block = 512 / 64 + 1 = 9: the header fills blocks 0 to 7, and the one memo
            // takes block 8.
            BigEndian(512 / blockSize + 1, b, 0);
            b[6] = (byte)(blockSize >> 8); b[7] = (byte)blockSize;
            // Offset 512 is block 8 times 64 bytes; the type sits at 512, the length at 516 and
            // the text from 520.
            BigEndian(1, b, 512);
            BigEndian(text.Length, b, 516);
            text.CopyTo(b, 520);
            File.WriteAllBytes(path, b);
        }

        /// <summary>
        /// Writes the most significant byte first, whatever the machine's byte order.
        /// </summary>
        private static void BigEndian(int v, byte[] b, int o)
        {
            b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v;
        }

        /// <summary>
        /// The invariant culture keeps number and date conversion independent of the test machine's
        /// culture.
        /// </summary>
        private static object Get(DbServer db, string field, Type type) => db.FIELDGET(field).ToType(type, CultureInfo.InvariantCulture);

        [Fact]
        public void ReadsRecordsFieldsAndMemosOfAFoxProTable()
        {
            var db = new DbServer(_table, true, true, "DBFCDX");
            try
            {
                Assert.Equal(2, (int)db.RecCount);

                // Record numbers start at 1.
                db.GoTo(1);
                Assert.False(db.Deleted.ToBoolean(CultureInfo.InvariantCulture));
                // Character fields keep their padding: "Crane" plus five spaces.
                Assert.Equal("Crane     ", Get(db, "NAME", typeof(string)));
                Assert.Equal(12.5m, Get(db, "QTY", typeof(decimal)));
                Assert.Equal(true, Get(db, "DONE", typeof(bool)));
                Assert.Equal(new DateTime(2020, 1, 31), Get(db, "WHEN", typeof(DateTime)));
                // The driver reads block 8 of the FPT and decodes it with the code page set in the
                // constructor.
                Assert.Equal("Größe über 2 m", Get(db, "NOTES", typeof(string)));

                db.GoTo(2);
                // GoTo still reaches the '*' record; only Deleted shows that it is deleted.
                Assert.True(db.Deleted.ToBoolean(CultureInfo.InvariantCulture));
                Assert.Equal(-3, Get(db, "QTY", typeof(int)));
                // An all-space date comes back as null when asked for as DateTime?.
                Assert.Null(Get(db, "WHEN", typeof(DateTime?)));
                // An all-space memo pointer reads as an empty string, not null.
                Assert.Equal("", Get(db, "NOTES", typeof(string)));
            }
            finally
            {
                // Closing in finally keeps the table from staying open when an assert fails,
                // before Dispose deletes the folder.
                db.Close();
            }
        }

        [Fact]
        public void UnknownFieldRaisesDbError()
        {
            var db = new DbServer(_table, true, true, "DBFCDX");
            try
            {
                db.GoTo(1);
                Assert.Throws<DbError>(() => db.FIELDGET("MISSING"));
            }
            finally
            {
                db.Close();
            }
        }

        /// <summary>
        /// Each row lists name, type, length and decimals; the M field makes every created table
        /// get a memo file.
        /// </summary>
        private static readonly __Array MemoStruct = new __Array(new __Usual[]
        {
            new __Usual((object)new __Array(new __Usual[] { "NAME", "C", 10u, 0u })),
            new __Usual((object)new __Array(new __Usual[] { "NOTES", "M", 10u, 0u })),
        });

        private string CreateMemoTable(string name, string driver)
        {
            string table = Path.Combine(_dir, name);
            Assert.True(Functions.VODBCreate(table, MemoStruct, Functions.__AllocRddList(new __Array(new __Usual[] { driver })), true, null, null, false, false));
            return table;
        }

        /// <summary>
        /// Opens the table, appends a blank record, writes the memo to field 2 (NOTES, counted from
        /// 1) and reads it back through the same open area. The area is closed even when a step
        /// fails.
        /// </summary>
        private static string PutAndGetMemo(string table, string driver, string memo)
        {
            Assert.True(Functions.VODBUseArea(true, Functions.__AllocRddList(new __Array(new __Usual[] { driver })), table, null, false, false));
            try
            {
                Assert.True(Functions.VODBAppend(true));
                Assert.True(Functions.VODBFieldPut(2, memo));
                __Usual value = default(__Usual);
                Assert.True(Functions.VODBFieldGet(2, ref value));
                return value.ToString();
            }
            finally
            {
                Functions.VODBCloseArea();
            }
        }

        [Fact]
        public void CreatesADbfTableWithAMemoFieldNamedWithItsExtension()
        {
            // With DBFNTX the memo file takes the table's name with a .dbt extension.
            string table = CreateMemoTable("notes.dbf", "DBFNTX");
            Assert.True(File.Exists(Path.Combine(_dir, "notes.dbt")));
            Assert.Equal("hello", PutAndGetMemo(table, "DBFNTX", "hello"));
        }

        [Fact]
        public void ZapEmptiesTheFptMemoFile()
        {
            // A freshly created table serves as reference, so after Zap the memo file must be byte
            // for byte the same as a new one.
            string empty = CreateMemoTable("empty.dbf", "DBFCDX");
            string table = CreateMemoTable("zapped.dbf", "DBFCDX");
            PutAndGetMemo(table, "DBFCDX", "Crane");
            // The driver is used without a work area: Open, Zap, Close, and Dispose in finally.
            var rdd = new LansaLin.DBFCDX();
            try
            {
                Assert.True(rdd.Open(new LansaLin.DBOPENINFO { sName = table, sAlias = "ZAPPED" }));
                Assert.True(rdd.Zap());
                rdd.Close();
            }
            finally
            {
                rdd.Dispose();
            }
            Assert.Equal(File.ReadAllBytes(Path.ChangeExtension(empty, ".FPT")), File.ReadAllBytes(Path.ChangeExtension(table, ".FPT")));
        }

        [Fact]
        public void WritesAMemoInAMultiByteCodePage()
        {
            // In UTF-8 each of ö, ß and ü takes two bytes, so the 14-character memo becomes 17
            // bytes and its byte length differs from its character length.
            Functions.SetRddCodePage(65001);
            string table = CreateMemoTable("utf8.dbf", "DBFCDX");
            Assert.Equal("Größe über 2 m", PutAndGetMemo(table, "DBFCDX", "Größe über 2 m"));
        }

        [Fact]
        public void TotalEndsAtEndOfFileWhenTheLastKeyMatchesABlankRecord()
        {
            // Grouped by DONE: the last group (.F.) has the key a blank record at end of file has too.
            var target = Path.Combine(_dir, "totals.dbf");
            var structure = new __Array(new __Usual[] { new __Array(new __Usual[] { "DONE", "L", 1, 0 }), new __Array(new __Usual[] { "QTY", "N", 8, 2 }) });
            // ITEMS becomes the current area, which TOTAL reads.
            Assert.True(Functions.VODBUseArea(true, Functions.__AllocRddList(Functions.__RddList("DBFCDX")), _table, "ITEMS", true, true));
            try
            {
                // Runs TOTAL on a worker task with DONE as the key and QTY as the summed field, so
                // a loop that never ends makes the wait below fail instead of hanging the run.
                var total = System.Threading.Tasks.Task.Run(() => SytarixVORDDClasses.Functions.__DBSDBTOTAL(target, Functions.MCompile("{|| DONE}"),
                    new __Array(new __Usual[] { "QTY" }), Functions.MCompile("{|| .T.}"), Functions.MCompile("{|| .T.}"), __Usual._NIL, __Usual._NIL, false, structure, "DBFCDX"));
                Assert.True(total.Wait(TimeSpan.FromSeconds(20)), "TOTAL did not end");
                Assert.True(total.Result);
            }
            finally
            {
                Functions.VODBCloseArea();
            }
            Assert.True(Functions.VODBUseArea(true, Functions.__AllocRddList(Functions.__RddList("DBFCDX")), target, "TOTALS", true, true));
            try
            {
                // Two records, one for each DONE value (.T. from Crane, .F. from Hoist), with no
                // extra group for the blank record at end of file.
                Assert.Equal(2u, Functions.VODBLastRec());
            }
            finally
            {
                Functions.VODBCloseArea();
            }
        }

        [Fact]
        public void NewTableHeaderKeepsTheCurrentYear()
        {
            var file = Path.Combine(_dir, "new.dbf");
            var field = new __Array();
            foreach (var u in new __Usual[] { "NAME", "C", 10, 0 }) field.Add(u);
            var fields = new __Array();
            fields.Add(new __Usual(field));
            var rdds = Functions.__AllocRddList(Functions.__RddList("DBF"));
            // The new table stays open in the current work area; VODBInfo reads it and the finally
            // closes it.
            Assert.True(Functions.VODBCreate(file, fields, rdds, true, "NEWTAB", "", true, false));
            try
            {
                __Usual lastUpdate = __Usual._NIL;
                Assert.True(Functions.VODBInfo(4, ref lastUpdate)); // DBI_LASTUPDATE
                // The header's update date must give back the full current year.
                Assert.Equal(DateTime.Now.Year, ((DateTime)lastUpdate.ToType(typeof(DateTime), CultureInfo.InvariantCulture)).Year);
            }
            finally
            {
                Functions.VODBCloseArea();
            }
        }

        [Fact]
        public void MemoReadFromAStartPositionReturnsTheMemoText()
        {
            var file = Path.Combine(_dir, "NOTES.FPT");
            var area = new FlexArea(new ErrorInfo());
            Assert.True(area.Create(file, 64));
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Assert.True(area.Open(stream, file, "NOTES", false, false));
                uint block = 0;
                // block comes back holding the block number the data was written to.
                area.FlexPutMemoData(Encoding.ASCII.GetBytes("Hello world"), new DBFMemoInfo(), ref block, COMPTYPE.COMP_DEFAULT, false);
                object part = null;
                // Counted from 1, start 7 is the 'w', and the result runs to the end of the text:
                // "world".
                Assert.True(area.FlexGetMemoData(block, ref part, 7, 0));
                Assert.Equal("world", Encoding.ASCII.GetString((byte[])part));
                area.Close();
            }
        }

        [Fact]
        public void SmallBlockSizeAndRootPointerKeepTheirOwnHeaderBytes()
        {
            var file = Path.Combine(_dir, "SMALL.FPT");
            var area = new FlexArea(new ErrorInfo());
            // The test checks that the block size and the root pointer live in separate header
            // bytes: after reopening, each must still hold its own value.
            Assert.True(area.Create(file, 16));
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Assert.True(area.Open(stream, file, "SMALL", false, false));
                // A new memo file starts with root 0.
                Assert.Equal(0u, area.Root);
                Assert.True(area.RootPut(1234));
                area.Close();
            }
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Assert.True(area.Open(stream, file, "SMALL", false, false));
                Assert.Equal(16, area.BlockSize);
                Assert.Equal(1234u, area.Root);
                area.Close();
            }
        }

        [Fact]
        public void TableThatCannotBeOpenedRaisesWrappedError()
        {
            // The DbServer constructor wraps the open failure, and the inner exception's message
            // names the file.
            var e = Assert.Throws<SytarixWrappedException>(() => new DbServer(Path.Combine(_dir, "NONE.DBF"), true, true, "DBFCDX"));
            Assert.Contains("NONE.DBF", e.InnerException.Message);
        }
    }
}
