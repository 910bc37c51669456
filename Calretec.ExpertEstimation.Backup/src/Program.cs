/*
 * Runs the backup from the command line. Main binds /host, /port, /file and /includeattachments to
 * locals. Run then logs them, checks host and file, and moves the target to a free file name. It
 * builds a container from BackupModule and a ServiceModule pointed at a net.tcp uri, and returns
 * BackupEngine's StatusCode as the exit code. Missing arguments print usage and return 1.
 */
using Calretec.ExpertEstimation.Backup.Infrastructure;
using Calretec.ExpertEstimation.Backup.Modules;
using System;
using System.IO;
using System.Linq;
using Autofac;
using Mono.Options;
using Serilog;

namespace Calretec.ExpertEstimation.Backup
{
    public class Program
    {
        private const int DefaultPort = 5001;

        public int Run(string host, int port, string file, bool includeAttachments)
        {
            BackupLogBootstrapper.Bootstrap();
            Log.Information("==========================================");
            Log.Information("Calretec Expert Estimation Backup Utility" + Environment.NewLine);
            if (!ValidateArguments(host, file))
            {
                Log.Information("==========================================" + Environment.NewLine);
                DisplayUsage();
                return 1;
            }
            Log.Information("Server: " + host + ":" + port);
            Log.Information("Backup Location: " + file);
            // The logged location is the path requested, while the engine writes to the renamed
            // one.
            if (GetUniqueFile(ref file))
            {
                Log.Warning($"File already exists at backup location. Backup location has been modified.");
            }
            Log.Information("==========================================" + Environment.NewLine);

            var container = BuildContainer(host, port);
            var engine = container.Resolve<BackupEngine>();
            engine.Run(file, includeAttachments);
            return (int) engine.StatusCode;
        }

        private void DisplayUsage()
        {
            Log.Information("Usage: /host <host_name> [/port <port>] /file <backup_file>" + Environment.NewLine);
            Log.Information("    /h[ost]    The Expert Estimation server host name (required)");
            Log.Information("    /p[ort]    The Expert Estimation server port (optional)");
            Log.Information("    /f[ile]    The path where the backup file will be written (required)");
        }

        private static IContainer BuildContainer(string host, int port)
        {
            var uri = $"net.tcp://{host}:{port}";
            var builder = new ContainerBuilder();
            builder.RegisterModule(new BackupModule());
            builder.RegisterModule(new ServiceModule(uri));
            return builder.Build();
        }

        private static bool ValidateArguments(string host, string file)
        {
            var valid = true;
            if (string.IsNullOrWhiteSpace(host))
            {
                Log.Error("Error: \"host\" argument is missing");
                valid = false;
            }
            if (string.IsNullOrWhiteSpace(file))
            {
                Log.Error("Error: \"file\" argument is missing");
                valid = false;
            }
            return valid;
        }

        private static int ParsePort(string port)
        {
            // An empty or non-numeric value falls back to 5001, so "abc" gives 5001 and "8080"
            // gives 8080.
            if (string.IsNullOrWhiteSpace(port) || !int.TryParse(port, out int result))
            {
                return DefaultPort;
            }
            return result;
        }

        private static string ParseFile(string file)
        {
            // A relative path is resolved against the executable's directory, not the working
            // directory.
            if (!Path.IsPathRooted(file))
            {
                file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
            }
            return file;
        }

        private static bool ParseIncludeAttachments(string includeAttachments)
        {
            var booleanStrings = new[] { "YES", "TRUE", "ON" };
            // Case and surrounding spaces are ignored, so " yes " and "On" give true, and any
            // other text, "1" included, gives false.
            return booleanStrings.Contains(includeAttachments.Trim().ToUpper());
        }

        private static bool GetUniqueFile(ref string file)
        {
            var filenameWithoutExt = Path.GetFileNameWithoutExtension(file);
            var ext = Path.GetExtension(file);
            var directory = Path.GetDirectoryName(file);
            int fileIndex = 1;
            // For x.bak, when x.bak and "x (1).bak" exist, the loop tries "x (1).bak" and then "x
            // (2).bak", and stops at the first missing name with fileIndex at 3.
            while (File.Exists(file))
            {
                file = Path.Combine(directory, $"{filenameWithoutExt} ({fileIndex}){ext}");
                fileIndex++;
            }
            return fileIndex > 1;
        }

        private static int Main(string[] args)
        {
            Calretec.ExpertEstimation.Serialization.ClientProtobufInit.Init();
            string host = string.Empty, file = string.Empty;
            var port = 0;
            var includeAttachments = false;
            var program = new Program();
            var options = new OptionSet()
            {
                { "h|host=", h => host = h },
                { "p|port=", p => port = ParsePort(p) },
                { "f|file=", f => file = ParseFile(f) },
                { "a|includeattachments=", a => includeAttachments = ParseIncludeAttachments(a) }
            };
            // A malformed option, such as /host with no value, stops parsing. Values bound before
            // it are kept, and Run reports what is still missing.
            try
            {
                options.Parse(args);
            }
            catch (OptionException)
            {
                // No usage output required here. Argument validation happens in Run.
            }
            // Port stays 0 when /port is absent, and ParsePort returns 0 for an explicit "0". Both
            // cases fall back to 5001.
            if (port == 0) port = DefaultPort;
            return program.Run(host, port, file, includeAttachments);
        }
    }
}
