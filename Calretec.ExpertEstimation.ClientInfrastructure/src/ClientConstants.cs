/*
 * Holds shared client-side constants: log file name templates, sheet and caption texts, a name
 * length limit, a default grid font size and one settable, application-wide flag for copying grid
 * data.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure
{
    public static class ClientConstants
    {
        private const string ClientLogFilePrefix = "EEClient";
        private const string ClientLogFileSuffix = ".eelog";

        public const string DebugLogComponent = "Debug";
        public const string ErrorLogComponent = "Error";

        /// <summary>
        /// Format templates with one {0} placeholder, e.g. string.Format(ClientErrorLogFileName,
        /// "x") gives "EEClient_Error_x-.eelog".
        /// </summary>
        public const string ClientFullLogFileName = ClientLogFilePrefix + "_{0}-" + ClientLogFileSuffix;
        public const string ClientErrorLogFileName = ClientLogFilePrefix + "_" + ErrorLogComponent + "_{0}-" + ClientLogFileSuffix;
        public const string ClientDebugLogFileName = ClientLogFilePrefix + "_" + DebugLogComponent + "_{0}-" + ClientLogFileSuffix;
        public const string ResourceCarbonProfileAssignmentSheetName = "Assignments";
        public const string CarbonProfileAssignments = "Carbon Profile Assignments";
        public const string QuotationComparisionRfqSheetName = "QuoterRFQ";
        public const string QuoteDetails = "Quote Details";
        public const string ExportRfq = "Export RFQ";
        public const string UpdateFromRfq = "Update from RFQ";
        public const string InheritAllocations = "Inherited";
        public const int ProjectMarginNameMaxLength = 15;

        public static readonly DisplayTitles PropertyDisplayTitles = new DisplayTitles();

        public static readonly double DefaultGridFontSize = 12d;
        /// <summary>
        /// Mutable static state shared by the whole process.
        /// </summary>
        public static bool IncludeColumnHeadingsInCopiedData { get; set; } = true;
    }
}
