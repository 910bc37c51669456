using System;
using System.Globalization;
using System.IO;
using System.Text;
using LansaLin.FlexFile;
using Sytarix;
using Sytarix.Runtime;
using Xunit;
using Functions = SytarixRTFuncs.Functions;

namespace Sytarix.Tests
{
    /// <summary>
    /// Writes and reads back the driver files themselves: the table header and the memo file.
    /// </summary>
    [Collection("Sytarix runtime state")]
    public class XBaseFileTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "sytarix-" + Guid.NewGuid().ToString("N"));

        public XBaseFileTests() => Directory.CreateDirectory(_dir);

        public void Dispose() => Directory.Delete(_dir, true);

        [Fact]
        public void NewTableHeaderKeepsTheCurrentYear()
        {
            var file = Path.Combine(_dir, "new.dbf");
            var field = new __Array();
            foreach (var u in new __Usual[] { "NAME", "C", 10, 0 }) field.Add(u);
            var fields = new __Array();
            fields.Add(new __Usual(field));
            var rdds = Functions.__AllocRddList(Functions.__RddList("DBF"));
            Assert.True(Functions.VODBCreate(file, fields, rdds, true, "NEWTAB", "", true, false));
            try
            {
                __Usual lastUpdate = __Usual._NIL;
                Assert.True(Functions.VODBInfo(4, ref lastUpdate)); // DBI_LASTUPDATE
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
                area.FlexPutMemoData(Encoding.ASCII.GetBytes("Hello world"), new DBFMemoInfo(), ref block, COMPTYPE.COMP_DEFAULT, false);
                object part = null;
                Assert.True(area.FlexGetMemoData(block, ref part, 7, 0));
                Assert.Equal("world", Encoding.ASCII.GetString((byte[])part));
                area.Close();
            }
        }
    }
}
