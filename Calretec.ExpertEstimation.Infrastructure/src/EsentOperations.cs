/*
 * Runs offline maintenance on a database file. Each call uses its own short-lived ESENT instance,
 * configured through EsentConfiguration at the file's directory, so logs and temp files end up
 * beside the database. For a bare file name that directory is empty, so the subfolders resolve
 * against the current directory. Every exception is caught, and callers learn only true or false.
 */
using System;
using System.IO;
using Microsoft.Isam.Esent.Interop;

namespace Calretec.ExpertEstimation.Infrastructure
{
    public static class EsentOperations
    {
        /// <summary>
        /// Writes a compacted copy of the source database to the destination path, leaving the
        /// source file in place.
        /// </summary>
        public static bool Compact(String sourceDatabase, String destinationDatabase)
        {
            try
            {
                using (var instance = new Instance("Compaction"))
                {
                    EsentConfiguration.Apply(instance, Path.GetDirectoryName(sourceDatabase));
                    instance.Parameters.EnableIndexChecking = false;
                    instance.Init();

                    using (var session = new Session(instance))
                    {
                        Api.JetAttachDatabase(session, sourceDatabase, AttachDatabaseGrbit.None);
                        try
                        {
                            Api.JetCompact(session, sourceDatabase, destinationDatabase, null, null, CompactGrbit.None);
                        }
                        finally
                        {
                            // Detaching in finally releases the source even when compaction
                            // throws; the exception then reaches the outer catch and becomes
                            // false.
                            Api.JetDetachDatabase(session, sourceDatabase);
                        }
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Initialising the instance replays any logs in the database's directory. Attaching with
        /// DeleteCorruptIndexes lets ESENT drop indexes it finds corrupt, and the immediate detach
        /// leaves the file closed on disk.
        /// </summary>
        public static bool Recover(String sourceDatabase)
        {
            try
            {
                using (var instance = new Instance("Recovery"))
                {
                    EsentConfiguration.Apply(instance, Path.GetDirectoryName(sourceDatabase));
                    instance.Init();

                    using (var session = new Session(instance))
                    {
                        Api.JetAttachDatabase(session, sourceDatabase, AttachDatabaseGrbit.DeleteCorruptIndexes);
                        Api.JetDetachDatabase(session, sourceDatabase);
                    }
                }

                return true;
            }
            catch
            {
                // Any failure, whether in Init, attach or detach, is reported as false with no
                // detail.
                return false;
            }
        }
    }
}
