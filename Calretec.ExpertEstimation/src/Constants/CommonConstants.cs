using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Media;
using Calretec.ExpertEstimation.Enums;
using Serilog.Core;
using Serilog.Events;

namespace Calretec.ExpertEstimation.Constants
{
    /// <summary>
    /// Values shared by the server, the client and the import/export tools.
    /// </summary>
    public static class CommonConstants
    {
        private static string _currentVersion;

        /// <summary>
        /// Every resource type, Group included.
        /// </summary>
        public static readonly ResourceType[] ResourceTypes = (ResourceType[])Enum.GetValues(typeof(ResourceType));

        /// <summary>
        /// The resource types that hold usage of their own; a group only sums its members.
        /// </summary>
        public static readonly ResourceType[] NonGroupResourceTypes = ResourceTypes.Where(i => i != ResourceType.Group).ToArray();

        /// <summary>
        /// The elements whose colours can be configured.
        /// </summary>
        public static readonly FormattingElement[] FormattingElements = (FormattingElement[])Enum.GetValues(typeof(FormattingElement));

        /// <summary>
        /// The switch that sets the minimum log level while the program runs.
        /// </summary>
        public static readonly LoggingLevelSwitch LogAdjuster = new LoggingLevelSwitch(LogEventLevel.Information);

        /// <summary>
        /// Line referencing variables: LQ (quantity), LP (production), LN (line number) or LR
        /// (resource quantity) followed by the line number, e.g. LQ12. Group 1 is the prefix and
        /// group 2 the line number.
        /// </summary>
        public static readonly Regex LineReferencingVariableRegex = new Regex(@"^(LQ|LP|LN|LR)(\d+)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Matches a define name holding a character the formula language reserves (#, [ or ]).
        /// </summary>
        public static readonly Regex InvalidVariableRegex = new Regex(@"[#\[\]]", RegexOptions.Compiled);

        /// <summary>
        /// An activity predecessor: the activity number (group Task) followed by the two letter
        /// relationship (group Relationship), e.g. 12FS.
        /// </summary>
        public const string ActivityPredecessorRegex = @"^\s*(?<Task>\d+)\s*(?<Relationship>[A-Za-z]{2})\s*$";

        /// <summary>
        /// Difference lines as prefix, property name, a null character and the value, so the value
        /// can be split off the name.
        /// </summary>
        public const string DifferenceFormatStringUsingNullDeliminator = "{0}{1}\0{2}";

        public const string ThisProject = "This Project";

        public const string ExcelFileTypeFilterTemplate = "Excel Files (*.xlsx)|*.xlsx";

        public static readonly Guid TreeRootId = new Guid("d5dff317-6ce8-4ca4-a331-16574bf1a21c");

        public static readonly Guid ResourceSearchAllResourcesFolderId = new Guid("b9e51301-124b-465d-80de-e5ec06977d12");

        public static readonly Guid HighestRateSourceId = new Guid("d64c5dcc-dfae-4b60-a175-6be0d0c214e6");

        public static readonly Guid LowestRateSourceId = new Guid("0300b4a6-a4f7-4e31-aec1-2793d14657b4");

        /// <summary>
        /// The user token of the conversation bot.
        /// </summary>
        public static readonly Guid SavvyUserToken = new Guid("654d2168-7a82-42e5-86bd-f3620b6c3742");

        /// <summary>
        /// Header bytes of an exported project: version 1 (configurable key) and version 2 (AES 256).
        /// </summary>
        public static readonly byte[] Version1EncryptionBytes = { 0x45, 0x45, 0x01 };

        public static readonly byte[] Version2EncryptionBytes = { 0x45, 0x45, 0x02 };

        public static readonly Color DefaultTransparent = Color.FromArgb(0, 255, 255, 255);

        public static readonly Color Highlight = Color.FromArgb(255, 255, 255, 0);

        public static readonly string ApplicationDataPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Calretec", "Expert Estimation");

        public static readonly string BaseUserDataPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Calretec", "Expert Estimation");

        public static readonly string UserDataPath = Path.Combine(BaseUserDataPath, CurrentVersion);

        public static readonly string UserLogsPath = Path.Combine(BaseUserDataPath, "Logs");

        public static readonly string ReportCache = Path.Combine(UserDataPath, "ReportCache");

        /// <summary>
        /// Set from configuration at start up; caches are bypassed when true.
        /// </summary>
        public static bool DisableCache;

        /// <summary>
        /// Set while a mass import runs.
        /// </summary>
        public static bool MassImport;

        /// <summary>
        /// The version of this assembly, read once.
        /// </summary>
        public static string CurrentVersion =>
            _currentVersion ?? (_currentVersion = typeof(CommonConstants).Assembly.GetName().Version.ToString());
    }
}
