/*
 * Builds LiteDB connection strings from a file path, a connection mode and a password read from
 * the host's appSettings, and creates the file's folder if it is missing. CreateConnectionString
 * stores the result in the shared ConnectionString field. The parameterless DbFactory reads that
 * field, so CreateConnectionString must run before any DataContext call. GetConnectionString
 * returns the same string without storing it.
 */
using System;
using System.Configuration;
using System.IO;

namespace Storage
{
    public static class Constants
    {
        /// <summary>
        /// Stays null until CreateConnectionString is called.
        /// </summary>
        public static string ConnectionString;
        private const string FileName           = "Filename=";
        private const string Password           = "Password=";
        /// <summary>
        /// The database password comes from the host program's appSettings key "DbEncryptionKey".
        /// </summary>
        private static string DbEncryptionKey  => ConfigurationManager.AppSettings["DbEncryptionKey"];
        private const string Connection         = "Connection=";
        private const string Separator          = ";";
        private const string DirectConnectionMode = "direct";
        private const string SharedConnectionMode = "shared";

        public static void CreateConnectionString(string location, LiteDbConnectionMode connectionMode)
        {
            ConnectionString = CreateConnectionStringInternal(location, connectionMode);
        }

        public static string GetConnectionString(string location, LiteDbConnectionMode connectionMode)
        {
            return CreateConnectionStringInternal(location, connectionMode);
        }

        private static string CreateConnectionStringInternal(string location, LiteDbConnectionMode liteDbConnectionMode)
        {
            if (string.IsNullOrEmpty(location))
            {
                throw new ArgumentNullException(nameof(location), "Database requires a valid connection string");
            }
            else
            {
                var directoryName = Path.GetDirectoryName(location);

                // A bare file name such as "app.db" gives an empty directory name, so no folder is
                // created.
                if (string.IsNullOrEmpty(directoryName) == false && Directory.Exists(directoryName) == false)
                {
                    Directory.CreateDirectory(directoryName);
                }

                // Direct and Exclusive map to direct mode (LiteDB 5 opens the file exclusively
                // there); Shared maps to shared mode.
                var connectionModeString = liteDbConnectionMode == LiteDbConnectionMode.Shared ? SharedConnectionMode : DirectConnectionMode;
                // For example, "data/app.db" in Shared mode gives
                // "Filename=data/app.db;Password=<key>;Connection=shared".
                return $"{FileName}{location}{Separator}{Password}{DbEncryptionKey}{Separator}{Connection}{connectionModeString}";
            }
        }
    }
}
