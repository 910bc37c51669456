/*
 * Builds the ESENT schema of the project archive store: Create, run through the SchemaCreator
 * base, adds an Archives table with a fixed 16-byte binary Id and a tagged long-binary Data
 * column.
 */
using System.Runtime.InteropServices;
using Microsoft.Isam.Esent.Interop;
using Microsoft.Isam.Esent.Interop.Windows7;

namespace Calretec.ExpertEstimation.Infrastructure
{
    public class ArchiveProjectStoreSchemaCreator : SchemaCreator
    {
        protected override void Create(Session session, JET_DBID dbid)
        {
            CreateProjectArchiveTable(session, dbid);
        }

        private void CreateProjectArchiveTable(Session session, JET_DBID dbid)
        {
            JET_TABLEID tableId;
            // The table starts with 1 page at 80 percent density, and its handle stays open for
            // the column and index calls below.
            Api.JetCreateTable(session, dbid, "Archives", 1, 80, out tableId);

            Api.JetAddColumn(session, tableId, "Id", new JET_COLUMNDEF
            {
                coltyp = JET_coltyp.Binary,
                cbMax = 16,
                grbit = ColumndefGrbit.ColumnNotNULL | ColumndefGrbit.ColumnFixed
            }, null, 0, out _);

            Api.JetAddColumn(session, tableId, "Data", new JET_COLUMNDEF
            {
                coltyp = JET_coltyp.LongBinary,
                cp = JET_CP.None,
                grbit = ColumndefGrbit.ColumnTagged | (IsAtLeastWindows7() ? Windows7Grbits.ColumnCompressed : ColumndefGrbit.None)
            }, null, 0, out _);

            // The key description ends in two nulls and its length counts both; as the primary
            // index it orders rows by Id and rejects duplicate Ids.
            Api.JetCreateIndex(session, tableId, "ById", CreateIndexGrbit.IndexPrimary, "+Id\0\0", "+Id\0\0".Length, 90);

            Api.JetCloseTable(session, tableId);
        }
    }
}
