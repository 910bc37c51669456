/*
 * Builds the ESENT schema of the attachment store: an Attachments table with a 16-byte Id, a
 * required Unicode file name, an optional Unicode MIME type and a long-binary Data column,
 * clustered by Id.
 */
using Microsoft.Isam.Esent.Interop;
using Microsoft.Isam.Esent.Interop.Windows7;

namespace Calretec.ExpertEstimation.Infrastructure
{
    public class AttachmentStoreSchemaCreator : SchemaCreator
    {
        protected override void Create(Session session, JET_DBID dbid)
        {
            CreateAttachmentsTable(session, dbid);
        }
        
        private void CreateAttachmentsTable(Session session, JET_DBID dbid)
        {
            JET_TABLEID tableId;
            Api.JetCreateTable(session, dbid, "Attachments", 1, 80, out tableId);

            Api.JetAddColumn(session, tableId, "Id", new JET_COLUMNDEF
            {
                coltyp = JET_coltyp.Binary,
                cbMax = 16,
                grbit = ColumndefGrbit.ColumnNotNULL | ColumndefGrbit.ColumnFixed
            }, null, 0, out _);
            
            Api.JetAddColumn(session, tableId, "Filename", new JET_COLUMNDEF
            {
                coltyp = JET_coltyp.Text,
                cp = JET_CP.Unicode,
                grbit = ColumndefGrbit.ColumnNotNULL
            }, null, 0, out _);
            
            // Without ColumnNotNULL, a row may be stored with no MIME type.
            Api.JetAddColumn(session, tableId, "MimeType", new JET_COLUMNDEF
            {
                coltyp = JET_coltyp.Text,
                cp = JET_CP.Unicode,
            }, null, 0, out _);
            
            // Being tagged, a row with no data takes no space for this column; it is compressed
            // only when IsAtLeastWindows7 returns true.
            Api.JetAddColumn(session, tableId, "Data", new JET_COLUMNDEF
            {
                coltyp = JET_coltyp.LongBinary,
                grbit = ColumndefGrbit.ColumnTagged | (IsAtLeastWindows7() ? Windows7Grbits.ColumnCompressed : ColumndefGrbit.None)
            }, null, 0, out _);

            // The double-null-terminated key makes Id the clustered, unique key, and the density
            // of 90 leaves about 10 percent of each page free.
            Api.JetCreateIndex(session, tableId, "ById", CreateIndexGrbit.IndexPrimary, "+Id\0\0", "+Id\0\0".Length, 90);

            Api.JetCloseTable(session, tableId);
        }
    }
}
