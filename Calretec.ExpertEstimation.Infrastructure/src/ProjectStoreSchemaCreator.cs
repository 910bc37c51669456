/*
 * Builds the ESENT schema for a project store when the SchemaCreator base calls Create. It makes
 * an Information table, whose single row records creation time, server version and schema version,
 * and a Documents table that holds text under an auto-increment Id and a unique Key. Both tables
 * are created before the Information row is inserted, because the insert opens that table by name.
 * The clock is an injected delegate, so DateCreated is whatever _now returns at insert time.
 */
using System;
using System.Text;

using Microsoft.Isam.Esent.Interop;
using Microsoft.Isam.Esent.Interop.Windows7;

namespace Calretec.ExpertEstimation.Infrastructure
{
  public class ProjectStoreSchemaCreator : SchemaCreator
  {
    private readonly Func<DateTime> _now;
    private readonly Version _serverVersion;
    private readonly string _schemaVersion;

    public ProjectStoreSchemaCreator(Func<DateTime> now, Version serverVersion, string schemaVersion)
    {
      _now = now;
      _serverVersion = serverVersion;
      _schemaVersion = schemaVersion;
    }

    protected override void Create(Session session, JET_DBID dbid)
    {
      CreateInformationTable(session, dbid);
      CreateDocumentsTable(session, dbid);
      InsertInformationRecord(session, dbid);
    }

    private void CreateDocumentsTable(Session session, JET_DBID dbid)
    {
      // Creates the table with 1 initial page and 80 percent density.
      Api.JetCreateTable(session, dbid, "Documents", 1, 80, out var tableid);
      var tableDefinition = new JET_COLUMNDEF
      {
        coltyp = JET_coltyp.Long,
        grbit = ColumndefGrbit.ColumnAutoincrement | ColumndefGrbit.ColumnFixed |
                ColumndefGrbit.ColumnNotNULL
      };
      // An auto-increment, fixed, non-null Long column, so ESENT assigns each row's Id itself.
      Api.JetAddColumn(session, tableid, "Id", tableDefinition, null, 0, out _);

      tableDefinition = new JET_COLUMNDEF
      {
        coltyp = JET_coltyp.Text,
        cp = JET_CP.Unicode,
        grbit = ColumndefGrbit.ColumnNotNULL
      };
      Api.JetAddColumn(session, tableid, "Key", tableDefinition, null, 0, out _);

      tableDefinition = new JET_COLUMNDEF
      {
        coltyp = JET_coltyp.LongText,
        cp = JET_CP.Unicode,
        grbit = ColumndefGrbit.ColumnTagged |
                  (IsAtLeastWindows7() ? Windows7Grbits.ColumnCompressed : 0)
      };
      Api.JetAddColumn(session, tableid, "Data", tableDefinition, null, 0, out _);

      // An ESENT index key is "+" for ascending, then the column name, ending in a double null.
      // "+Id\0\0" is 5 characters, and its Length is passed as the key length.
      var indexDef = $"+Id{"\0"}{"\0"}";
      // The primary index orders records by Id and fills pages to 90 percent density.
      Api.JetCreateIndex(session, tableid, "ById",
                         CreateIndexGrbit.IndexPrimary, indexDef, indexDef.Length, 90);

      indexDef = $"+Key{"\0"}{"\0"}";
      // Unique and null-disallowing, so inserting a second document with an existing Key fails.
      Api.JetCreateIndex(session, tableid, "ByKey",
                         CreateIndexGrbit.IndexDisallowNull | CreateIndexGrbit.IndexUnique, indexDef, indexDef.Length, 90);

      Api.JetCloseTable(session, tableid);
    }

    private void CreateInformationTable(Session session, JET_DBID dbid)
    {
      Api.JetCreateTable(session, dbid, "Information", 1, 80, out var tableid);
      var tableDefinition = new JET_COLUMNDEF
      {
        coltyp = JET_coltyp.DateTime,
        grbit = ColumndefGrbit.ColumnNotNULL
      };
      Api.JetAddColumn(session, tableid, "DateCreated", tableDefinition, null, 0, out _);

      tableDefinition = new JET_COLUMNDEF
      {
        coltyp = JET_coltyp.Text,
        cp = JET_CP.Unicode,
        grbit = ColumndefGrbit.ColumnNotNULL
      };
      Api.JetAddColumn(session, tableid, "ServerVersion", tableDefinition, null, 0, out _);

      tableDefinition = new JET_COLUMNDEF
      {
        coltyp = JET_coltyp.Text,
        cp = JET_CP.Unicode,
        grbit = ColumndefGrbit.ColumnNotNULL
      };
      Api.JetAddColumn(session, tableid, "SchemaVersion", tableDefinition, null, 0, out _);

      Api.JetCloseTable(session, tableid);
    }

    private void InsertInformationRecord(Session session, JET_DBID dbid)
    {
      using (var table = new Table(session, dbid, "Information", OpenTableGrbit.Updatable))
      {
        // Maps column names to column ids so that the SetColumn calls below can address them by
        // name.
        var informationColumnIds = Api.GetColumnDictionary(session, table);

        // JET_prep.Insert prepares a new row, and Save commits it; disposing the Update without
        // Save cancels the insert.
        using (var entry = new Update(session, table, JET_prep.Insert))
        {
          // Text is written as Encoding.Unicode to match the JET_CP.Unicode code page of the
          // column.
          Api.SetColumn(session, table, informationColumnIds["ServerVersion"], _serverVersion.ToString(), Encoding.Unicode);
          Api.SetColumn(session, table, informationColumnIds["DateCreated"], _now());
          Api.SetColumn(session, table, informationColumnIds["SchemaVersion"], _schemaVersion, Encoding.Unicode);

          entry.Save();
        }
      }
    }
  }
}
