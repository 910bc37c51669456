/*
 * A plain summary of hardware and operating system: a DisplayResolution pixel pair and a
 * ComputerSystem whose counts and sizes are nullable, so an unset value stays null instead of
 * reading as zero. The video, display and CPU properties describe only the first device, index 0,
 * next to a total count.
 */
using System;

namespace Calretec.InterApp.SystemInformation
{
    public class DisplayResolution
    {
        public int HorizontalPixels { get; set; }

        public int VerticalPixels { get; set; }
    }

    public class ComputerSystem
    {
        #region Operating system
        public string OperatingSystem { get; set; }
        #endregion

        #region RAM
        public int? RamMB { get; set; }
        #endregion

        #region Video
        public string VideoCard0Description { get; set; }

        public int? VideoCardCount { get; set; }
        #endregion

        #region Display
        public DisplayResolution Display0Resolution { get; set; }

        public int? DisplayCount { get; set; }
        #endregion

        #region Disk
        public int? FreeLocalDiskSpaceGB { get; set; }

        public int? TotalLocalDiskSpaceGB { get; set; }
        #endregion
        
        #region Processor
        public int? CpuCount { get; set; }

        public int? Cpu0SpeedMHz { get; set; }

        public int? Cpu0PhysicalCores { get; set; }

        public string Cpu0Description { get; set; }
        #endregion
    }
}
