/*
 * Stores archive projects as records in an ESENT database table named "Archives", keyed by a Guid
 * "Id" and holding the project bytes in a "Data" column. The constructor opens a session from the
 * store and attaches the database file. Each public call then opens the database through one of
 * two helpers. Read opens it read-only with no transaction. OpenDatabase opens it writable inside
 * a transaction that commits only when the callback returns normally. Every lookup follows the
 * same steps: select the "ById" index, build a key from the Guid, then seek for an exact match.
 */
using System;
using System.Collections.Generic;
using Microsoft.Isam.Esent.Interop;
using Calretec.ExpertEstimation.Domain.Entities.ArchiveProjects;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Infrastructure
{
    /// <summary>
    /// ESENT-backed archive session; one instance owns one ESENT session, so calls on it share that
    /// session's state.
    /// </summary>
    public class EsentArchiveProjectSession : IArchiveProjectSession
    {
        private readonly string _database;
        /// <summary>
        /// Created by the store in the constructor and released only by Dispose.
        /// </summary>
        private readonly Session _session;
        private bool _disposed;

        /// <summary>
        /// The database must be attached to the session before the helpers can call JetOpenDatabase
        /// on the same path.
        /// </summary>
        public EsentArchiveProjectSession(EsentStore store, string database)
        {
            _database = database;
            _session = store.OpenSession();
            Api.JetAttachDatabase(_session, _database, AttachDatabaseGrbit.None);
        }

        /// <summary>
        /// Returns true only when a record with exactly this Guid is found through the "ById"
        /// index.
        /// </summary>
        public bool Exists(Guid id)
        {
            return Read(dbid =>
            {
                using (var table = new Table(_session, dbid, "Archives",
                    OpenTableGrbit.ReadOnly))
                {
                    Api.JetSetCurrentIndex(_session, table, "ById");
                    // NewKey discards any key built earlier, and SeekEQ then finds only a record
                    // whose key equals this Guid.
                    Api.MakeKey(_session, table, id, MakeKeyGrbit.NewKey);
                    return Api.TrySeek(_session, table, SeekGrbit.SeekEQ);
                }
            });
        }

        /// <summary>
        /// Returns a project with its full stored bytes, or null when no record has this Guid.
        /// </summary>
        public ArchiveProject Load(Guid id)
        {
            return Read(dbid =>
            {
                using (var table = new Table(_session, dbid, "Archives",
                    OpenTableGrbit.ReadOnly))
                {
                    Api.JetSetCurrentIndex(_session, table, "ById");
                    Api.MakeKey(_session, table, id, MakeKeyGrbit.NewKey);
                    if (Api.TrySeek(_session, table, SeekGrbit.SeekEQ))
                    {
                        var columns = Api.GetColumnDictionary(_session, table);

                        byte[] data;
                        // The seek left the cursor on the matching record, so the stream reads
                        // that record's "Data" value.
                        using (var columnStream = new ColumnStream(_session, table,
                            columns["Data"]))
                        {
                            data = columnStream.ReadBytes();
                        }

                        return new ArchiveProject(id, data);
                    }

                    return null;
                }
            });
        }

        /// <summary>
        /// Builds lightweight projects that carry only their Guid and a null data array, so stored
        /// project bytes are never read here.
        /// </summary>
        public ArchiveProject[] LoadAllMetadata()
        {
            return Read(dbid =>
            {
                var result = new List<ArchiveProject>();

                using (var table = new Table(_session, dbid, "Archives",
                    OpenTableGrbit.ReadOnly | OpenTableGrbit.Sequential))
                {
                    var columns = Api.GetColumnDictionary(_session, table);

                    // An empty table yields an empty array rather than null.
                    if (!Api.TryMoveFirst(_session, table))
                    {
                        return result.ToArray();
                    }

                    do
                    {
                        // The raw bytes of the Id column are turned back into a Guid; the Guid
                        // constructor needs exactly 16 bytes.
                        var id = new Guid(Api.RetrieveColumn(_session, table,
                            columns["Id"]));
                        result.Add(new ArchiveProject(id, null));
                    } while (Api.TryMoveNext(_session, table));
                }

                return result.ToArray();
            });
        }

        /// <summary>
        /// Inserts a new record; no check is made here for an existing record with the same Id.
        /// </summary>
        public void Add(ArchiveProject project)
        {
            OpenDatabase(dbid =>
            {
                using (var table = new Table(_session, dbid, "Archives", OpenTableGrbit.Updatable))
                {
                    var columns = Api.GetColumnDictionary(_session, table);

                    // The Update object prepares an insert; only Save writes the record, and
                    // disposing it without Save cancels the insert.
                    using (var update = new Update(_session, table, JET_prep.Insert))
                    {
                        Api.SetColumn(_session, table, columns["Id"],
                            project.Id);

                        using (var columnStream = new ColumnStream(_session, table,
                            columns["Data"]))
                        {
                            columnStream.WriteBytes(project.ExportedProjectFile);
                        }

                        update.Save();
                    }
                }

                // The value only satisfies the generic helper's return type and is discarded.
                return true;
            });
        }

        /// <summary>
        /// Replaces the stored bytes of an existing project and returns false, without writing,
        /// when no record has its Id.
        /// </summary>
        public bool Update(ArchiveProject project)
        {
            return OpenDatabase(dbid =>
            {
                using (var table = new Table(_session, dbid, "Archives",
                    OpenTableGrbit.Updatable))
                {
                    Api.JetSetCurrentIndex(_session, table, "ById");
                    Api.MakeKey(_session, table, project.Id, MakeKeyGrbit.NewKey);
                    if (!Api.TrySeek(_session, table, SeekGrbit.SeekEQ))
                    {
                        return false;
                    }

                    var columns = Api.GetColumnDictionary(_session, table);

                    using (var update = new Update(_session, table, JET_prep.Replace))
                    {
                        using (var columnStream = new ColumnStream(_session, table,
                            columns["Data"]))
                        {
                            // Truncating first means shorter new data cannot leave old bytes
                            // behind; for example, writing 3 bytes over 10 without this would keep
                            // the last 7 old bytes.
                            columnStream.SetLength(0);
                            columnStream.WriteBytes(project.ExportedProjectFile);
                        }

                        update.Save();
                    }

                    return true;
                }
            });
        }

        /// <summary>
        /// Same as the project overload, but takes the Guid and bytes directly.
        /// </summary>
        public bool Update(Guid id, byte[] data)
        {
            return OpenDatabase(dbid =>
            {
                using (var table = new Table(_session, dbid, "Archives",
                    OpenTableGrbit.Updatable))
                {
                    Api.JetSetCurrentIndex(_session, table, "ById");
                    Api.MakeKey(_session, table, id, MakeKeyGrbit.NewKey);
                    if (!Api.TrySeek(_session, table, SeekGrbit.SeekEQ))
                    {
                        return false;
                    }

                    var columns = Api.GetColumnDictionary(_session, table);

                    using (var update = new Update(_session, table, JET_prep.Replace))
                    {
                        using (var columnStream = new ColumnStream(_session, table,
                            columns["Data"]))
                        {
                            columnStream.SetLength(0);
                            columnStream.WriteBytes(data);
                        }

                        update.Save();
                    }

                    return true;
                }
            });
        }

        /// <summary>
        /// Returns true after removing the record found by its Guid, false when none matches.
        /// </summary>
        public bool Delete(Guid id)
        {
            return OpenDatabase(dbid =>
            {
                using (var table = new Table(_session, dbid, "Archives",
                    OpenTableGrbit.Updatable))
                {
                    Api.JetSetCurrentIndex(_session, table, "ById");
                    Api.MakeKey(_session, table, id, MakeKeyGrbit.NewKey);
                    if (Api.TrySeek(_session, table, SeekGrbit.SeekEQ))
                    {
                        // JetDelete removes the record the seek positioned the cursor on; it
                        // becomes permanent when OpenDatabase commits.
                        Api.JetDelete(_session, table);
                        return true;
                    }

                    return false;
                }
            });
        }

        /// <summary>
        /// A second call returns early because of the flag, so the session is disposed at most
        /// once.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _session.Dispose();
            _disposed = true;
        }

        /// <summary>
        /// Runs the callback against a read-only database handle and closes the handle afterwards,
        /// whether the callback returns or throws.
        /// </summary>
        private T Read<T>(Func<JET_DBID, T> reader)
        {
            var dbid = JET_DBID.Nil;
            try
            {
                Api.JetOpenDatabase(_session, _database, null, out dbid, OpenDatabaseGrbit.ReadOnly);
                return reader(dbid);
            }
            finally
            {
                // dbid stays Nil if no handle was obtained, so the close is skipped in that case.
                if (dbid != JET_DBID.Nil)
                {
                    Api.JetCloseDatabase(_session, dbid, CloseDatabaseGrbit.None);
                }
            }
        }

        /// <summary>
        /// Runs the callback inside a transaction on a writable handle. A false "not found" result
        /// still commits an empty transaction.
        /// </summary>
        private T OpenDatabase<T>(Func<JET_DBID, T> writer)
        {
            var dbid = JET_DBID.Nil;
            try
            {
                Api.JetOpenDatabase(_session, _database, null, out dbid, OpenDatabaseGrbit.None);
                using (var transaction = new Transaction(_session))
                {
                    var result = writer(dbid);
                    // If the callback throws, Commit is never reached, and disposing the
                    // transaction rolls back all of its changes.
                    transaction.Commit(CommitTransactionGrbit.None);
                    return result;
                }
            }
            finally
            {
                if (dbid != JET_DBID.Nil)
                {
                    Api.JetCloseDatabase(_session, dbid, CloseDatabaseGrbit.None);
                }
            }
        }
    }
}
