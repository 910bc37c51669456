/*
 * Decides whether the drive holding the base folder has room for an export or an import.
 * HardDriveSpaceCheck sums the size of every file under the databases folder, multiplies it by a
 * factor read from application configuration, and compares the product with the drive's free
 * space. HardDriveSpace holds both numbers and derives Passed and the error text from them.
 */
using System;
using System.IO;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Diagnostics;
using Serilog;
using FolderPath = Calretec.ExpertEstimation.Server.Common.FolderPaths;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions.PreExportImportCheckModels
{
    public class HardDriveSpace : IExportImportCheckResult
    {
        public decimal RequiredHardDriveSpace { get; set; }

        public decimal AvailableHardDriveSpace { get; set; }

        /// <summary>
        /// The comparison is strictly greater-than, so equal required and available space passes.
        /// </summary>
        public bool InsufficientSpaceAvailable => RequiredHardDriveSpace > AvailableHardDriveSpace;

        public bool Passed => InsufficientSpaceAvailable == false;

        public string ErrorMessage =>
            this.Passed == false
                ? $"Insufficient Hard Drive Space to complete the {this._operation}. Required: {this.RequiredHardDriveSpace}, Available: {this.AvailableHardDriveSpace}" 
                : string.Empty;

        public bool IsExport { get; set; }

        private string _operation => this.IsExport ? "export" : "import";
    }

    public static class HardDriveSpaceCheck
    {
        // Using a multiplier of 3 for Export to account for double the space needed for database archive
        // and additional yet to be determined space needed for the backup operations
        private static readonly decimal DefaultExportDiskSpaceFactor = 3;
        /// <summary>
        /// Used for imports when ImportDiskSpaceFactor is not configured; exports fall back to the
        /// factor above instead.
        /// </summary>
        private static readonly decimal DefaultImportDiskSpaceFactor = 2;

        public static IExportImportCheckResult CheckHardDriveSpace(bool isExport)
        {
            var driveInformation = DriveInfo
                .GetDrives()
                .FirstOrDefault(i => i.Name.Equals(FolderPath.BaseFolderDriveLabel, StringComparison.CurrentCultureIgnoreCase));
            if (driveInformation == null)
            {
                Log.Error($"Primary Drive with label {FolderPath.BaseFolderDriveLabel} was not found.");
                Log.Error("Drive space check skipped.");
                // When the drive is not found, the check is skipped by returning 1 available
                // against 0 required, which passes.
                return new HardDriveSpace
                {
                    AvailableHardDriveSpace = 1,
                    RequiredHardDriveSpace = 0,
                    IsExport = isExport
                };
            }

            var directoryInfo = Directory.Exists(FolderPath.Databases) ? new DirectoryInfo(FolderPath.Databases) : null;

            // All files in all subfolders are summed; a missing databases folder gives 0, and so a
            // required space of 0.
            long dataBaseSizeInBytes = directoryInfo?.EnumerateFiles("*", SearchOption.AllDirectories).Sum(fi => fi.Length) ?? 0;
            decimal database = SystemInformationDiagnostics.ConvertBytesToGigabytes(dataBaseSizeInBytes);
            var availableDriveSpace = SystemInformationDiagnostics.ConvertBytesToGigabytes(driveInformation?.AvailableFreeSpace ?? 0);
            var multiplier = isExport 
                ? ApplicationConfigurationHelper.GetValueOrDefault("ExportDiskSpaceFactor", DefaultExportDiskSpaceFactor)
                : ApplicationConfigurationHelper.GetValueOrDefault("ImportDiskSpaceFactor", DefaultImportDiskSpaceFactor);
            // For example, databases totalling 10 after conversion, with an export factor of 3,
            // need 30. With 25 available the result fails, and ErrorMessage names the export.
            decimal requiredDriveSpace = database * multiplier;

            return new HardDriveSpace
            {
                RequiredHardDriveSpace = requiredDriveSpace,
                AvailableHardDriveSpace = availableDriveSpace,
                IsExport = isExport
            };
        }
    }
}
