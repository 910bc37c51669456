/*
 * Answers diagnostic queries: it reports the version of the server assembly and gathers recent
 * server log files into one serialized payload. GetLogFiles first writes extended system
 * diagnostics to the log at warning level. It then finds the *.eelog files beside the executing
 * assembly and reads each one through the lazy CreateLogFileData iterator. Finally it packs the
 * resulting array with BinaryFormatter into a memory stream that the response carries.
 * GetSystemDiagnosticLoggingInformation passes the base folder drive label to
 * SystemInformationDiagnostics.
 */
using Calretec.ExpertEstimation.Diagnostics;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Diagnostics.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel;
using System.Text;
using Serilog;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    /// <summary>
    /// Service implementation of the diagnostics service.
    /// </summary>
    public class DiagnosticsQueryService : IDiagnosticsQueryService
    {
        /// <summary>
        /// Gets the application version.
        /// </summary>
        public GetVersionResponse GetVersion(GetVersionRequest request)
        {
            // GetExecutingAssembly is the assembly containing this service, so this is the
            // server's version, not the client's or the host entry assembly's.
            return new GetVersionResponse { VersionInformation = Assembly.GetExecutingAssembly().GetName().Version };
        }

        /// <summary>
        /// Gets the log file info.
        /// </summary>
        [OperationBehavior(AutoDisposeParameters = true)]
        public GetLogFilesResponse GetLogFiles(GetLogFilesRequest request)
        {
            // Passing true asks for the extended memory details.
            Log.Warning(GetSystemDiagnosticLoggingInformation(true));
            // CodeBase is a file URI, so its path may hold escapes such as %20; UnescapeDataString
            // restores them before GetDirectoryName takes the folder.
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            string[] logFiles = Directory.GetFiles(Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path)), "*.eelog", SearchOption.TopDirectoryOnly);
            // This is lazy: no file is opened until ToArray runs the iterator during
            // serialization.
            IEnumerable<LogFileDto> logFileData = CreateLogFileData(logFiles);

            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream fileStream = new MemoryStream();

            // If no log file qualifies, an empty array is still serialized, so the caller always
            // gets a readable payload.
            formatter.Serialize(fileStream, logFileData.ToArray());
            // Rewinds the stream so the receiver reads from the first byte instead of from the end
            // left by Serialize.
            fileStream.Position = 0;

            // The stream is not disposed here; it is handed to the response still open.
            return new GetLogFilesResponse { LogFiles = fileStream };
        }

        /// <summary>
        /// Yields one DTO per log file whose creation time is within the last seven days, measured
        /// in local time. For example, a file created eight days ago is skipped. An IOException
        /// yields an entry whose data is an error message, so the client still sees the file name.
        /// Any other exception drops the file from the result.
        /// </summary>
        private IEnumerable<LogFileDto> CreateLogFileData(IEnumerable<string> logFilePaths)
        {
            foreach (string logFileName in logFilePaths)
            {
                // Skip log files older than a week.
                if (File.GetCreationTime(logFileName) < DateTime.Now.AddDays(-7))
                {
                    continue;
                }

                byte[] fileBytes;
                try
                {
                    // FileShare.ReadWrite lets the file open even while another handle, such as
                    // the active logger, still has it open for writing.
                    using (var fileStream = File.Open(logFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (var memoryStream = new MemoryStream())
                    {
                        fileStream.CopyTo(memoryStream);
                        fileBytes = memoryStream.ToArray();
                    }
                }
                catch (IOException ex)
                {
                    Log.Error(ex, "Error reading log file {logFileName}", logFileName);
                    // The file name is kept and only its contents are replaced by this ASCII text.
                    fileBytes = Encoding.ASCII.GetBytes("Failed to read server log file. " + ex.Message);
                }
                catch (Exception ex)
                {
                    Log.Error(ex, "Error reading log file {logFileName}", logFileName);
                    // Unlike the IOException case, no entry is produced for this file.
                    continue;
                }

                var fileName = Path.GetFileName(logFileName);

                yield return new LogFileDto { FileName = fileName, Data = fileBytes };
            }
        }

        /// <summary>
        /// Gets the system diagnostic logging information.
        /// </summary>
        /// <returns>The system diagnostic data as text.</returns>
        public string GetSystemDiagnosticLoggingInformation(bool getExtendedServerMemoryInformation = false)
        {
            // The optional flag defaults to false, so callers get the shorter report unless they
            // ask for the extended memory information.
            return SystemInformationDiagnostics.GetSystemDiagnosticData(FolderPaths.BaseFolderDriveLabel, 
                getExtendedServerMemoryInformation);
        }
    }
}
