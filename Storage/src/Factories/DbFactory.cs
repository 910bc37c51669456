/*
 * Opens a LiteDatabase from either the stored Constants.ConnectionString or a given string, with
 * the same checkpoint size in both cases; callers dispose Database themselves.
 */
using LiteDB;

namespace Storage.Factories
{
    public class DbFactory
    {
        public DbFactory()
        {
            Database = new LiteDatabase(Storage.Constants.ConnectionString) { CheckpointSize = 500 };
        }

        public DbFactory(string connectionString)
        {
            Database = new LiteDatabase(connectionString) { CheckpointSize = 500 };
        }

        public LiteDatabase Database { get; set; }
    }
}
