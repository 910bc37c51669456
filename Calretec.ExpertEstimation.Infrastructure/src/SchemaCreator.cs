/*
 * Checks for an ESENT database file and creates it when it is missing. Ensure probes for the file
 * by attaching and then detaching it in a short-lived instance. Only a FileNotFound error leads to
 * Create(string). That method makes the file and runs the subclass's Create(Session, JET_DBID)
 * inside one transaction. Both paths apply EsentConfiguration for the file's directory before
 * Init.
 */
using System;
using Microsoft.Isam.Esent.Interop;

namespace Calretec.ExpertEstimation.Infrastructure
{
    /// <summary>
    /// Acts as the base class for schema creation. 
    /// </summary>
    /// <remarks>Our database is stored as an ESENT database and as such all DDL must take place within a transactional context</remarks>
    public abstract class SchemaCreator
    {
        /// <summary>
        /// Subclasses build the schema here. It runs inside an open transaction on the new
        /// database, so if it throws, the transaction is disposed without a commit and the DDL is
        /// rolled back.
        /// </summary>
        protected abstract void Create(Session session, JET_DBID dbid);

        protected static readonly Version Windows7Version = new Version(6, 1);

        protected static bool IsAtLeastWindows7()
        {
            // For example, 6.1 or 6.2 gives true and 6.0 gives false.
            return Environment.OSVersion.Version >= Windows7Version;
        }

        public void Ensure(String database)
        {
            try
            {
                using (var instance = new Instance("Ensure"))
                {
                    // Configuration has to be applied before Init, and it uses the folder that
                    // holds the database file.
                    EsentConfiguration.Apply(instance, System.IO.Path.GetDirectoryName(database));
                    instance.Init();
                    using(var session = new Session(instance))
                    {
                        Api.JetAttachDatabase(session, database, AttachDatabaseGrbit.None);
                        // The attach only tests that the file exists, so the database is detached
                        // again at once.
                        Api.JetDetachDatabase(session, database);
                    }
                }
            }
            catch (EsentErrorException ex)
            {
                // Any other ESENT error is rethrown rather than treated as a missing file.
                if (ex.Error == JET_err.FileNotFound)
                {
                    this.Create(database);
                    return;
                }
                throw;
            }
        }

        public void Create(String database)
        {
            using (var instance = new Instance("Creation"))
            {
                EsentConfiguration.Apply(instance, System.IO.Path.GetDirectoryName(database));
                instance.Init();
                using (var session = new Session(instance))
                {
                    JET_DBID dbid;
                    Api.JetCreateDatabase(session, database, null, out dbid, CreateDatabaseGrbit.None);
                    try
                    {
                        using (var tx = new Transaction(session))
                        {
                            this.Create(session, dbid);

                            // The commit is reached only when Create(session, dbid) returns
                            // normally.
                            tx.Commit(CommitTransactionGrbit.None);
                        }
                    }
                    finally
                    {
                        // The database handle is closed even when the schema step or the commit
                        // throws.
                        Api.JetCloseDatabase(session, dbid, CloseDatabaseGrbit.None);
                    }
                }
            }
        }
    }
}
