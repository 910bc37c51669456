/*
 * Tracks whether an export finished by means of a marker file, evf.dat, in the exports folder. The
 * file is written when an export starts and deleted when it completes, so finding it at import
 * time means the previous export stopped partway.
 */
using System;
using System.IO;
using System.Text;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Server.Common;
using Serilog;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.PreExportImportCheckModels
{
    public static class UpgradeVerificationCheck
    {
        /// <summary>
        /// Read once, when the class is first used, so all three methods share the same folder.
        /// </summary>
        private static readonly string ExportPath = FolderPaths.Exports;

        public static void WriteExportInProgressFile()
        {
            //set destination path
            if (!Directory.Exists (ExportPath))
            {
                Directory.CreateDirectory(ExportPath);
            }

            var filePath = Path.Combine(ExportPath, "evf.dat");

            var sb = new StringBuilder();
            sb.AppendLine("Calretec Expert Estimation");
            sb.AppendLine(string.Format("Started Export at {0}", DateTime.Now));
            sb.AppendLine("Server Version "+CommonConstants.CurrentVersion);
            sb.AppendLine("Export Path " + ExportPath);

            // Overwrites any earlier marker; only the file's presence is checked later, and its
            // text is informational.
            File.WriteAllText(filePath, sb.ToString());

            Log.Information("[UVC]: Export Verification File Created");
        }

        public static void RemoveExportInProgressFile()
        {
            var filePath = Path.Combine(ExportPath, "evf.dat");
            // Deleting a marker that is already gone does nothing, though the removal is still
            // logged.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            Log.Information("[UVC]: Export Verification File Removed on Export Complete");
        }

        public static bool VerifyExportCompleted()
        {
            var filePath = Path.Combine(ExportPath, "evf.dat");
            // With no exports folder there can be no leftover marker, so the check passes.
            if (!Directory.Exists(ExportPath))
            {
                Log.Information("[UVC]: No Exports folder was found. Install process can continue.");
                return true;
            }

            if (File.Exists(filePath))
            {
                Log.Information("[UVC]: Previous Export failed.");
                return false;
            }

            Log.Information("[UVC]: Previous export completed successfully");
            return true;
        }
    }
}
