/*
 * Holds image file names for client icons as string constants, so code refers to an icon by name
 * instead of repeating a literal. Each value is a bare file name with a .png extension and no
 * folder. Turning the name into an image is left to the code that uses it. Several constants point
 * at the same file, so replacing that file changes every icon that uses it.
 */
namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    /// <summary>
    /// The values are const, so each one is copied into calling assemblies at compile time. A
    /// changed file name reaches those callers only after they are rebuilt.
    /// </summary>
    public static class Icons
    {
        public const string ServerDisonnected = "ServerDisconnected.png";
        public const string ServerConnected = "ServerConnected.png";
        public const string ProjectLocked = "ProjectLocked.png";
        public const string ProjectUnlocked = "ProjectUnlocked.png";
        public const string AddItem = "AddItem.png";
        public const string InsertItem = "InsertItem.png";
        public const string RemoveItem = "RemoveItem.png";
        public const string Finish = "Finish.png";
        public const string Unfinish = "Unfinish.png";
        public const string Check = "Check.png";
        /// <summary>
        /// Messages points at WindowWarning.png, so searching the images by the constant's name
        /// will not find this file.
        /// </summary>
        public const string Messages = "WindowWarning.png";
        public const string AddMatrixItem = "wheelbarrow_full_Add.png";
        public const string AddMatrixItems = "text_list_numbers.png";
        public const string Indent = "Indent.png";
        public const string Highlight = "Highlight.png";
        public const string Underline = "Underline.png";
        public const string Italics = "Italicize.png";
        public const string Bold = "Bold.png";
        public const string Yes = "Yes.png";
        public const string Outdent = "Outdent.png";
        public const string EditResource = "EditResource.png";
        public const string CloneResource = "CloneResource.png";
        public const string Copy = "Copy.png";
        public const string ViewSubcontractorComparisonDetails = "ViewSubcontractorComparisonDetails.png";
        public const string ViewSubcontractorDetails = "ViewSubcontractorDetails.png";
        /// <summary>
        /// AnalyseSubcontractorComparison reuses ViewSubcontractorDetails.png, so both commands
        /// show the same image. Giving one its own icon means adding a file and changing only this
        /// value.
        /// </summary>
        public const string AnalyseSubcontractorComparison = "ViewSubcontractorDetails.png";
        /// <summary>
        /// The file name here is ViewQuotationDetails.png, which lacks the word Comparison that the
        /// constant has.
        /// </summary>
        public const string ViewQuotationComparisonDetails = "ViewQuotationDetails.png";
        public const string ViewCostEstimate = "ViewCostEstimate.png";
        public const string AddUnitColumn = "AddUnitColumn.png";
        public const string ProjectSavePoints = "ProjectSavePoints.png";
        public const string ViewAnalysisResults = "ViewAnalysisResults.png";
        public const string ExpandAll = "ExpandAll.png";
        public const string CollapseAll = "CollapseAll.png";
        public const string ViewQuotationComparisonResources = "QuotationComparisonResources.png";
        public const string ViewQuotationComparisonQuoters = "Handshake.png";
        /// <summary>
        /// ViewQuoteDetails shares ViewCostEstimate.png with the ViewCostEstimate constant above.
        /// </summary>
        public const string ViewQuoteDetails = "ViewCostEstimate.png";
        public const string MoveUp = "MoveUp.png";
        public const string MoveDown = "MoveDown.png";
        public const string UsageTree = "UsageTree.png";
        public const string Confirm = "ConfirmSelected.png";
        public const string EstimateAsRate = "EstimateAsRate.png";
        public const string EstimateAsTotal = "EstimateAsTotal.png";
        public const string ResourceCalculationTemplates = "LabourCalc.png";
        public const string Previous = "navigate_left.png";
        public const string Next = "navigate_right.png";
        public const string RemoveCodeAllocations = "RemoveCodeAllocations.png";
        public const string AutomaticProportioning = "automaticProportioning.png";
        public const string AddSpreadsheet = "AddSpreadsheet.png";
        /// <summary>
        /// OpenSpreadsheet uses save.png rather than a spreadsheet-named file.
        /// </summary>
        public const string OpenSpreadsheet = "save.png";
        public const string RemoveSpreadsheet = "RemoveSpreadsheet.png";
        public const string SyncSpreadsheetDefines = "SyncSpreadsheetDefines.png";
        public const string Paste = "Paste.png";
        public const string PasteCostEstimate = "PasteCostEstimate.png";
        public const string QuestionDefines = "QuestionDefines.png";
        public const string ResourceFlowAnalysis = "ResourceFlowAnalysis.png";
        public const string UserColumnAnalysis = "UserColumnAnalysis.png";
        public const string ProjectAnalysis = "ProjectAnalysis.png";
        public const string CostFlow = "CostFlow.png";
        public const string CodeIntersection = "CodeIntersection.png";
        /// <summary>
        /// From here on most file names are lower case, while earlier ones are Pascal case. Keep
        /// the casing exactly as written when adding or renaming entries.
        /// </summary>
        public const string CodeFlow = "codeflow.png";
        public const string ModifyProtection = "modifyprotection.png";
        public const string ProtectProject = "protectproject.png";
        public const string UnprotectProject = "unprotectproject.png";
        public const string ValidateAccess = "validateaccess.png";
        public const string Encrypted = "encrypted.png";
        public const string Pencil = "pencil.png";
        /// <summary>
        /// The three maintenance states map to okInCircle.png, delete.png and warning.png.
        /// </summary>
        public const string GoodMaintenance = "okInCircle.png";
        public const string ExpiredMaintenance = "delete.png";
        public const string NearlyExpiredMaintenance = "warning.png";
        public const string Print = "print.png";
    }
}
