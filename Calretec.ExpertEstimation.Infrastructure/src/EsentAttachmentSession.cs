/*
 * Stores attachments as rows of an ESENT "Attachments" table. Each row is found by its Guid
 * through the "ById" index, holds the filename and MIME type as Unicode text, and holds the
 * content in a "Data" column read and written as a ColumnStream. The constructor takes a session
 * from the store and attaches the database file. Each public operation then opens the database for
 * that call alone, through Read (read-only) or OpenDatabase (writable, inside one transaction),
 * and closes it again. Lookups seek an exact key, so a missing id gives false or null rather than
 * an exception.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Isam.Esent.Interop;
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Entities.AttachmentAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Infrastructure
{
    public class EsentAttachmentSession : IAttachmentSession, IDisposable
    {
        private readonly string _database;
        /// <summary>
        /// One ESENT session, owned by this object and released in Dispose; an ESENT session must
        /// not be used by two threads at once, so concurrent callers need separate instances.
        /// </summary>
        private readonly Session _session;
        private bool _disposed;

        public EsentAttachmentSession(EsentStore store, string database)
        {
            _database = database;
            _session = store.OpenSession();

            // Attaching must happen before any JetOpenDatabase in Read or OpenDatabase, which is
            // why it sits in the constructor.
            Api.JetAttachDatabase(_session, _database, AttachDatabaseGrbit.None);
        }

        public bool Exists(Guid id)
        {
            return Read(dbid =>
            {
                using (var table = new Table(_session, dbid, "Attachments", OpenTableGrbit.ReadOnly))
                {
                    // Selects the Guid index and builds a fresh key from the id; TrySeek with
                    // SeekEQ returns false instead of throwing when no row has that key.
                    Api.JetSetCurrentIndex(_session, table, "ById");
                    Api.MakeKey(_session, table, id, MakeKeyGrbit.NewKey);
                    return Api.TrySeek(_session, table, SeekGrbit.SeekEQ);
                }
            });
        }

        public Attachment Load(Guid id)
        {
            return Read(dbid =>
            {
                using (var table = new Table(_session, dbid, "Attachments", OpenTableGrbit.ReadOnly))
                {
                    Api.JetSetCurrentIndex(_session, table, "ById");
                    Api.MakeKey(_session, table, id, MakeKeyGrbit.NewKey);
                    if (Api.TrySeek(_session, table, SeekGrbit.SeekEQ))
                    {
                        // Column ids are looked up by name only after a row has been found, since
                        // the missing-row branch never uses them.
                        var columns = Api.GetColumnDictionary(_session, table);
                        var filename = Api.RetrieveColumnAsString(_session, table, columns["Filename"], Encoding.Unicode);
                        var mimeType = Api.RetrieveColumnAsString(_session, table, columns["MimeType"], Encoding.Unicode);
                        byte[] data;
                        // The content is read through a stream so the whole value comes back as
                        // one array, whatever its length.
                        using (var stream = new ColumnStream(_session, table, columns["Data"]))
                        {
                            data = stream.ReadBytes();
                        }
                        return new Attachment(id, filename, mimeType, data);
                    }

                    // An unknown id yields null, not an exception.
                    return null;
                }
            });
        }

        public Attachment[] LoadAllMetadata()
        {
            return Read(dbid =>
            {
                var list = new List<Attachment>();
                // Sequential tells ESENT this is a full scan; ReadOnly matches the read-only
                // database handle from Read.
                using (var table = new Table(_session, dbid, "Attachments", OpenTableGrbit.Sequential | OpenTableGrbit.ReadOnly))
                {
                    var columns = Api.GetColumnDictionary(_session, table);
                    // On an empty table TryMoveFirst is false; returning here keeps the do-while
                    // from reading a row when there is no current record.
                    if (!Api.TryMoveFirst(_session, table))
                    {
                        return list.ToArray();
                    }
                    do
                    {
                        // The Id column holds the raw Guid bytes, rebuilt with the byte-array Guid
                        // constructor.
                        var id = new Guid(Api.RetrieveColumn(_session, table, columns["Id"]));
                        var filename = Api.RetrieveColumnAsString(_session, table, columns["Filename"], Encoding.Unicode);
                        var mimeType = Api.RetrieveColumnAsString(_session, table, columns["MimeType"], Encoding.Unicode);
                        // Data stays null: this listing returns metadata only and never reads any
                        // row's content.
                        list.Add(new Attachment(id, filename, mimeType, null));
                    }
                    while (Api.TryMoveNext(_session, table));
                }
                return list.ToArray();
            });
        }

        public void Add(Attachment attachment)
        {
            OpenDatabase(dbid =>
            {
                using (var table = new Table(_session, dbid, "Attachments", OpenTableGrbit.Updatable))
                {
                    var columns = Api.GetColumnDictionary(_session, table);
                    // Insert prepares a new row. If anything throws before Save, disposing the
                    // Update cancels it and OpenDatabase's transaction rolls back.
                    using (var update = new Update(_session, table, JET_prep.Insert))
                    {
                        Api.SetColumn(_session, table, columns["Id"], attachment.Id);
                        Api.SetColumn(_session, table, columns["Filename"], attachment.Filename, Encoding.Unicode);
                        Api.SetColumn(_session, table, columns["MimeType"], attachment.MimeType, Encoding.Unicode);
                        // A freshly inserted row has no old content, so unlike the Update methods
                        // nothing is truncated first.
                        using (var streamWriter = new ColumnStream(_session, table, columns["Data"]))
                        {
                            streamWriter.WriteBytes(attachment.Data);
                        }
                        update.Save();
                    }
                }
                // Add has no result of its own; true only fits the generic shape of OpenDatabase.
                return true;
            });
        }

        public bool Update(Attachment attachment)
        {
            return OpenDatabase(dbid =>
            {
                using (var table = new Table(_session, dbid, "Attachments", OpenTableGrbit.Updatable))
                {
                    Api.JetSetCurrentIndex(_session, table, "ById");
                    Api.MakeKey(_session, table, attachment.Id, MakeKeyGrbit.NewKey);

                    if (!Api.TrySeek(_session, table, SeekGrbit.SeekEQ))
                    {
                        // Returning false still reaches the commit in OpenDatabase, which then has
                        // no changes to keep.
                        return false;
                    }

                    var columns = Api.GetColumnDictionary(_session, table);
                    // Replace edits the row the seek landed on; Id is not set because it is the
                    // lookup key and stays the same.
                    using (var update = new Update(_session, table, JET_prep.Replace))
                    {
                        Api.SetColumn(_session, table, columns["Filename"], attachment.Filename, Encoding.Unicode);
                        Api.SetColumn(_session, table, columns["MimeType"], attachment.MimeType, Encoding.Unicode);
                        using (var stream = new ColumnStream(_session, table, columns["Data"]))
                        {
                            // Truncating first matters because writing overwrites in place:
                            // writing 10 bytes over 100 stored bytes without it would leave 90 old
                            // bytes at the end.
                            stream.SetLength(0);
                            stream.WriteBytes(attachment.Data);
                        }
                        update.Save();
                    }

                    return true;
                }
            });
        }

        /// <summary>
        /// Replaces only the content; the stored filename and MIME type stay as they are.
        /// </summary>
        public bool Update(Guid id, byte[] data)
        {
            return OpenDatabase(dbid =>
            {
                using (var table = new Table(_session, dbid, "Attachments", OpenTableGrbit.Updatable))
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
                        using (var stream = new ColumnStream(_session, table, columns["Data"]))
                        {
                            stream.SetLength(0);
                            stream.WriteBytes(data);
                        }
                        update.Save();
                    }

                    return true;
                }
            });
        }

        public bool Delete(Guid id)
        {
            return OpenDatabase(dbid =>
            {
                using (var table = new Table(_session, dbid, "Attachments", OpenTableGrbit.Updatable))
                {
                    Api.JetSetCurrentIndex(_session, table, "ById");
                    Api.MakeKey(_session, table, id, MakeKeyGrbit.NewKey);

                    if (Api.TrySeek(_session, table, SeekGrbit.SeekEQ))
                    {
                        // JetDelete removes the row under the cursor, which is the one the seek
                        // just found.
                        Api.JetDelete(_session, table);
                        return true;
                    }

                    return false;
                }
            });
        }

        public void Dispose()
        {
            // The flag lets Dispose be called more than once without disposing the session twice.
            if (_disposed)
            {
                return;
            }

            _session.Dispose();
            _disposed = true;
        }

        /// <summary>
        /// Opens the database read-only for one callback, with no transaction. If the open throws,
        /// dbid stays Nil, so the finally block closes only a handle that was actually opened.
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
                if (dbid != JET_DBID.Nil)
                {
                    Api.JetCloseDatabase(_session, dbid, CloseDatabaseGrbit.None);
                }
            }
        }

        /// <summary>
        /// Opens the database writable and runs the callback in a transaction. The commit is
        /// reached only when the callback returns normally; an exception skips it, and disposing
        /// the uncommitted Transaction rolls back any partial write.
        /// </summary>
        private T OpenDatabase<T>(Func<JET_DBID, T> writer)
        {
            var dbid = JET_DBID.Nil;
            try
            {
                Api.JetOpenDatabase(_session, _database, null, out dbid, OpenDatabaseGrbit.None);
                using (var tx = new Transaction(_session))
                {
                    var result = writer(dbid);
                    tx.Commit(CommitTransactionGrbit.None);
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
