// Stand-in for ManagedEsent's Table: opens a table of an open database; converts to JET_TABLEID.
using System;

namespace Microsoft.Isam.Esent.Interop
{
    public class Table : IDisposable
    {
        private readonly JET_SESID _sesid;
        private bool _closed;

        public Table(JET_SESID sesid, JET_DBID dbid, string name, OpenTableGrbit grbit)
        {
            _sesid = sesid;
            Name = name;
            JetTableid = Api.OpenTable(sesid, dbid, name, grbit);
        }

        public string Name { get; }

        public JET_TABLEID JetTableid { get; }

        public static implicit operator JET_TABLEID(Table table) => table.JetTableid;

        public void Close()
        {
            if (_closed)
            {
                return;
            }
            _closed = true;
            Api.CloseTableIfOpen(_sesid, JetTableid);
        }

        public void Dispose()
        {
            Close();
        }
    }
}
