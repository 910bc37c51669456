using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace Calretec.ExpertEstimation.Diagnostics
{
    /// <summary>
    /// Describes the machine the program runs on (operating system, processors, memory and the
    /// drive holding the program's data) as text for the logs and the diagnostics query.
    /// </summary>
    public static class SystemInformationDiagnostics
    {
        private const decimal BytesPerGigabyte = 1024m * 1024m * 1024m;

        /// <summary>
        /// The process's processor time and the clock when the application started
        /// (PrefetchCountersOnApplicationStart), the base that later readings are compared with.
        /// </summary>
        public static TimeSpan StartProcessorTime { get; private set; }

        public static DateTime StartTime { get; private set; }

        /// <summary>
        /// Takes the starting counters at application start, so the difference measured at close
        /// is taken from the start and not from the first reading.
        /// </summary>
        public static void PrefetchCountersOnApplicationStart()
        {
            using (var process = Process.GetCurrentProcess())
            {
                StartProcessorTime = process.TotalProcessorTime;
                StartTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Gives the operating system name and version, and whether it is 64-bit.
        /// </summary>
        public static string GetWindowsVersion()
        {
            return $"{Environment.OSVersion.VersionString} ({(Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit")})";
        }

        /// <summary>
        /// Converts a byte count to gigabytes (1024^3 bytes), rounded to two decimal places.
        /// </summary>
        public static decimal ConvertBytesToGigabytes(long bytes)
        {
            return Math.Round(bytes / BytesPerGigabyte, 2);
        }

        /// <summary>
        /// One line per fact. The drive is looked up by its root name (e.g. "C:\"); a null or
        /// unknown drive label is reported as not found. The extended memory information adds
        /// the process's private, paged and managed memory.
        /// </summary>
        public static string GetSystemDiagnosticData(string driveLabel, bool getExtendedServerMemoryInformation = false)
        {
            var builder = new StringBuilder();
            builder.AppendLine("System information:");
            builder.AppendLine($"  Machine name: {Environment.MachineName}");
            builder.AppendLine($"  Operating system: {GetWindowsVersion()}");
            builder.AppendLine($"  Runtime version: {Environment.Version}");
            builder.AppendLine($"  64-bit process: {Environment.Is64BitProcess}");
            builder.AppendLine($"  Processor count: {Environment.ProcessorCount}");

            using (var process = Process.GetCurrentProcess())
            {
                builder.AppendLine($"  Process working set: {ConvertBytesToGigabytes(process.WorkingSet64)} GB");
                if (getExtendedServerMemoryInformation)
                {
                    builder.AppendLine($"  Process private memory: {ConvertBytesToGigabytes(process.PrivateMemorySize64)} GB");
                    builder.AppendLine($"  Process paged memory: {ConvertBytesToGigabytes(process.PagedMemorySize64)} GB");
                    builder.AppendLine($"  Process peak working set: {ConvertBytesToGigabytes(process.PeakWorkingSet64)} GB");
                    builder.AppendLine($"  Managed memory: {ConvertBytesToGigabytes(GC.GetTotalMemory(false))} GB");
                }
            }

            var drive = string.IsNullOrEmpty(driveLabel)
                ? null
                : DriveInfo.GetDrives().FirstOrDefault(d => d.Name.Equals(driveLabel, StringComparison.CurrentCultureIgnoreCase));
            if (drive == null || !drive.IsReady)
            {
                builder.AppendLine($"  Drive {driveLabel}: not found");
            }
            else
            {
                builder.AppendLine($"  Drive {drive.Name}: {ConvertBytesToGigabytes(drive.AvailableFreeSpace)} GB free of {ConvertBytesToGigabytes(drive.TotalSize)} GB ({drive.DriveFormat})");
            }

            return builder.ToString();
        }
    }
}
