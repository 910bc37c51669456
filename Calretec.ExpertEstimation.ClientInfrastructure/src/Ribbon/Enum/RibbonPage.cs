/*
 * Defines every ribbon page as an enum member and attaches its display metadata through three
 * attributes: a caption, a key tip and a category. Attributes on enum fields can only be read by
 * reflection on the enum's fields, so any code that shows a page's text or groups pages has to
 * look them up per member. Values are explicit and run from 0 to 143 with no gaps. Home, Manage,
 * Analysis, Reports and Debug are in the Default category, Unknown is in the Unknown category, and
 * every other member is Contextual. Captions and key tips repeat across members, so only the enum
 * value identifies a page.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum RibbonPage
    {
        /// <summary>
        /// Has value 0, so default(RibbonPage) and any RibbonPage field that was never assigned
        /// hold this member. It is the only member in the Unknown category and the only one with no
        /// RibbonKeyTip attribute, so a key tip lookup has to cope with a missing attribute here.
        /// </summary>
        [RibbonCaption("Unknown")]
        [RibbonCategory(RibbonCategory.Unknown)]
        Unknown = 0, 

        /// <summary>
        /// First of the five Default-category pages. Home, Manage, Analysis, Reports and Debug all
        /// have single-letter key tips (H, M, A, R, D), and no two of these five share a letter.
        /// </summary>
        [RibbonCaption("Home")]
        [RibbonKeyTip("H")]
        [RibbonCategory(RibbonCategory.Default)]
        Home = 1,

        [RibbonCaption("Manage")]
        [RibbonKeyTip("M")]
        [RibbonCategory(RibbonCategory.Default)]
        Manage = 2,

        [RibbonCaption("Analysis")]
        [RibbonKeyTip("A")]
        [RibbonCategory(RibbonCategory.Default)]
        Analysis = 3,

        [RibbonCaption("Reports")]
        [RibbonKeyTip("R")]
        [RibbonCategory(RibbonCategory.Default)]
        Reports = 4,

        /// <summary>
        /// First Contextual page. Its key tip E is also used by
        /// AnalysisEscalationScheduleItemAnalysis at 75. Many key tips below repeat in the same
        /// way, among them P, C, S, I, CS, MA, MD, MR, CA, CE, QD and RFG, so a key tip never
        /// identifies a single page on its own.
        /// </summary>
        [RibbonCaption("Resource Explorer")]
        [RibbonKeyTip("E")]
        [RibbonCategory(RibbonCategory.Contextual)]
        ResourceExplorer = 5,

        /// <summary>
        /// Key tip P is shared with ProjectItemNotes, ProjectNotes, AnalysisProjectAnaylsis and
        /// AnalysisProjectSavePointsComparison.
        /// </summary>
        [RibbonCaption("Project Properties")]
        [RibbonKeyTip("P")]
        [RibbonCategory(RibbonCategory.Contextual)]
        ProjectProperties = 6,

        /// <summary>
        /// Debug is value 7 and follows two Contextual pages, so the Default pages do not form a
        /// contiguous block of values. To find them, test the category attribute rather than a
        /// value range.
        /// </summary>
        [RibbonCaption("Debug")]
        [RibbonKeyTip("D")]
        [RibbonCategory(RibbonCategory.Default)]
        Debug = 7,

        /// <summary>
        /// Opens the first block of report pages, values 8 to 41, all of them Contextual. Most key
        /// tips are the initials of the caption, so Cash Flow Results Report gives CFRR. Some
        /// instead follow the member name, as the entries at 12 and 13 show.
        /// </summary>
        [RibbonCaption("Cash Flow Results Report")]
        [RibbonKeyTip("CFRR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        CashFlowResultsReport = 8,

        [RibbonCaption("Code Set Item Summary Report")]
        [RibbonKeyTip("CSISR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        CodeSetItemSummaryReport = 9,

        [RibbonCaption("Code Set Resources Report")]
        [RibbonKeyTip("CSRR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        CodeSetResourcesReport = 10,

        /// <summary>
        /// The caption reads Code Set Values Report although the member is CodeSetReport, so the
        /// text users see comes from the attribute and not from the name. Key tip CSR is identical
        /// to CurrencySummaryReport's at 17.
        /// </summary>
        [RibbonCaption("Code Set Values Report")]
        [RibbonKeyTip("CSR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        CodeSetReport = 11,

        /// <summary>
        /// Key tip DCCER matches the initials of the member name DirectCostCostEstimatesReport. The
        /// shorter caption, Direct Cost Estimates Report, would give different initials.
        /// </summary>
        [RibbonCaption("Direct Cost Estimates Report")]
        [RibbonKeyTip("DCCER")]
        [RibbonCategory(RibbonCategory.Contextual)]
        DirectCostCostEstimatesReport = 12,

        /// <summary>
        /// Overhead counterpart of the entry above. Its key tip OCCER comes from the member name in
        /// the same way.
        /// </summary>
        [RibbonCaption("Overhead Cost Estimates Report")]
        [RibbonKeyTip("OCCER")]
        [RibbonCategory(RibbonCategory.Contextual)]
        OverheadCostCostEstimatesReport = 13,

        [RibbonCaption("Direct Cost Summary Report")]
        [RibbonKeyTip("DCSR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        DirectCostSummaryReport = 14,

        [RibbonCaption("Overhead Cost Summary Report")]
        [RibbonKeyTip("OCSR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        OverheadCostSummaryReport = 15,

        [RibbonCaption("Currency Analysis Report")]
        [RibbonKeyTip("CAR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        CurrencyAnalysisReport = 16,

        [RibbonCaption("Currency Summary Report")]
        [RibbonKeyTip("CSR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        CurrencySummaryReport = 17,

        [RibbonCaption("Metric Summary Report")]
        [RibbonKeyTip("MSR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        MetricSummaryReport = 18,

        [RibbonCaption("Metric Details Report")]
        [RibbonKeyTip("MDR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        MetricDetailsReport = 19,

        /// <summary>
        /// The caption adds Cost Estimates to what the member name says. The key tip GRR follows
        /// the shorter member name, not the caption.
        /// </summary>
        [RibbonCaption("Group Resource Cost Estimates Report")]
        [RibbonKeyTip("GRR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        GroupResourceReport = 20,

        [RibbonCaption("Project Analysis Report")]
        [RibbonKeyTip("PAR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        ProjectAnalysisReport = 21,

        [RibbonCaption("Item Resource Unit Analysis Report")]
        [RibbonKeyTip("IRURR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        ItemResourceUnitAnalysisReport = 22,

        [RibbonCaption("Project Notes Report")]
        [RibbonKeyTip("PNR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        ProjectNotesReport = 23,

        [RibbonCaption("Project Summary Report")]
        [RibbonKeyTip("PSR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        ProjectSummaryReport = 24,

        [RibbonCaption("Quotation Comparison Details Report")]
        [RibbonKeyTip("QCDR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        QuotationComparionsDetailsReport = 25,

        [RibbonCaption("Quotation Comparison Quote Details Report")]
        [RibbonKeyTip("QCQDR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        QuotationComparisonQuoterDetailsReport = 26,

        [RibbonCaption("Quotation Comparison Independent Cost Estimate Report")]
        [RibbonKeyTip("QCICER")]
        [RibbonCategory(RibbonCategory.Contextual)]
        QuotationComparisonIndependentCostEstimateReport = 27,

        [RibbonCaption("Quotation Comparisons Report")]
        [RibbonKeyTip("QCR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        QuotationComparisonsReport = 28,

        [RibbonCaption("Resources Report")]
        [RibbonKeyTip("RR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        ResourceReport = 29,

        /// <summary>
        /// The caption includes Tree, while the key tip RUR matches the member name
        /// ResourceUsageReport.
        /// </summary>
        [RibbonCaption("Resource Usage Tree Report")]
        [RibbonKeyTip("RUR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        ResourceUsageReport = 30,

        [RibbonCaption("Risk and Opportunities Report")]
        [RibbonKeyTip("RAOR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        RiskAndOpportunitiesReport = 31,

        [RibbonCaption("Spread Allocations Report")]
        [RibbonKeyTip("SAR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SpreadAllocationReport = 32,

        [RibbonCaption("Spread Nominations Report")]
        [RibbonKeyTip("SNR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SpreadNominationsReport = 33,

        [RibbonCaption("Spread Results Report")]
        [RibbonKeyTip("SRR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SpreadResultsReport = 34,

        [RibbonCaption("Subcontractor Comparison Details Report")]
        [RibbonKeyTip("SCDR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SubcontractorComparisonDetailsReport = 35,

        [RibbonCaption("Subcontractor Comparisons Report")]
        [RibbonKeyTip("SCR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SubcontractorComparisonsReport = 36,

        [RibbonCaption("Subcontractor Comparison Subcontractor Details Report")]
        [RibbonKeyTip("SCSDR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SubcontractorComparisonSubcontractorDetailsReport = 37,

        [RibbonCaption("Submission Schedule Report")]
        [RibbonKeyTip("SSR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SubmissionScheduleReport = 38,

        [RibbonCaption("Take Off Calculations Report")]
        [RibbonKeyTip("TOCR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        TakeOffCalculationsReport = 39,

        [RibbonCaption("To Do List Report")]
        [RibbonKeyTip("TDR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        ToDoListReport = 40,

        /// <summary>
        /// Last member of the first report block. From here to 137, no caption ends in Report.
        /// </summary>
        [RibbonCaption("User Defined Column Report")]
        [RibbonKeyTip("UDCR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        UserDefinedColumnsReport = 41,

        /// <summary>
        /// Starts the run of non-report Contextual pages, which continues up to 137. Key tip GD is
        /// used only by this member, while GlobalDefinesUsageTree at 103 has its own GDUT.
        /// </summary>
        [RibbonCaption("Global Defines")]
        [RibbonKeyTip("GD")]
        [RibbonCategory(RibbonCategory.Contextual)]
        GlobalDefines = 42,

        [RibbonCaption("Take Off Sets")]
        [RibbonKeyTip("T")]
        [RibbonCategory(RibbonCategory.Contextual)]
        TakeOffSets = 43,

        /// <summary>
        /// This member and TakeOffSetAttributes below both use key tip I, and both belong to the
        /// take-off set pages that begin with TakeOffSets at 43.
        /// </summary>
        [RibbonCaption("Take Off Set Calculations")]
        [RibbonKeyTip("I")]
        [RibbonCategory(RibbonCategory.Contextual)]
        TakeOffSetCalculations = 44,

        [RibbonCaption("Take Off Set Attributes")]
        [RibbonKeyTip("I")]
        [RibbonCategory(RibbonCategory.Contextual)]
        TakeOffSetAttributes = 45,

        /// <summary>
        /// Key tip S is shared with SpreadsheetDefines at 48 and Search at 124.
        /// </summary>
        [RibbonCaption("Spreadsheets")]
        [RibbonKeyTip("S")]
        [RibbonCategory(RibbonCategory.Contextual)]
        Spreadsheets = 46,

        /// <summary>
        /// Uses the two-letter key tip ES, so it does not collide with the single S used by the
        /// neighbouring spreadsheet pages.
        /// </summary>
        [RibbonCaption("Edit Spreadsheet")]
        [RibbonKeyTip("ES")]
        [RibbonCategory(RibbonCategory.Contextual)]
        EditSpreadsheet = 47,

        [RibbonCaption("Spreadsheet Defines")]
        [RibbonKeyTip("S")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SpreadsheetDefines = 48,

        [RibbonCaption("To Do List")]
        [RibbonKeyTip("O")]
        [RibbonCategory(RibbonCategory.Contextual)]
        ToDoList = 49,

        [RibbonCaption("Project Item Notes")]
        [RibbonKeyTip("P")]
        [RibbonCategory(RibbonCategory.Contextual)]
        ProjectItemNotes = 50,

        [RibbonCaption("Project Notes")]
        [RibbonKeyTip("P")]
        [RibbonCategory(RibbonCategory.Contextual)]
        ProjectNotes = 51,

        [RibbonCaption("Resource Usage Tree")]
        [RibbonKeyTip("RUT")]
        [RibbonCategory(RibbonCategory.Contextual)]
        ResourceUsageTree = 52,

        /// <summary>
        /// Key tip CS is also used by CodeSets at 90.
        /// </summary>
        [RibbonCaption("Calculation Sheet")]
        [RibbonKeyTip("CS")]
        [RibbonCategory(RibbonCategory.Contextual)]
        CalculationSheet = 53,

        [RibbonCaption("Resource Calculation Templates")]
        [RibbonKeyTip("RCT")]
        [RibbonCategory(RibbonCategory.Contextual)]
        ResourceCalculationTemplates = 54,

        [RibbonCaption("Template Calendar")]
        [RibbonKeyTip("TC")]
        [RibbonCategory(RibbonCategory.Contextual)]
        TemplateCalendar = 55,

        [RibbonCaption("Direct Cost Schedule")]
        [RibbonKeyTip("DCS")]
        [RibbonCategory(RibbonCategory.Contextual)]
        DirectCostSchedule = 56,

        [RibbonCaption("Overhead Cost Schedule")]
        [RibbonKeyTip("OCS")]
        [RibbonCategory(RibbonCategory.Contextual)]
        OverheadCostSchedule = 57,

        [RibbonCaption("Penalty Rate Classifications")]
        [RibbonKeyTip("PRC")]
        [RibbonCategory(RibbonCategory.Contextual)]
        PenaltyRateClassifications = 58,

        /// <summary>
        /// Begins the quotation comparison pages, 59 to 63. Each caption spells out the full name
        /// except ManageResources, whose caption is only Manage Resources.
        /// </summary>
        [RibbonCaption("Quotation Comparisons")]
        [RibbonKeyTip("QC")]
        [RibbonCategory(RibbonCategory.Contextual)]
        QuotationComparisons = 59,

        [RibbonCaption("Quotation Comparison Details")]
        [RibbonKeyTip("QCD")]
        [RibbonCategory(RibbonCategory.Contextual)]
        QuotationComparisonDetails = 60,

        [RibbonCaption("Quotation Comparison Quote Details")]
        [RibbonKeyTip("QCQD")]
        [RibbonCategory(RibbonCategory.Contextual)]
        QuotationComparisonQuoteDetails = 61,

        /// <summary>
        /// Key tip MR is shared with QuotationComparisonAnalysis at 63, even though that member's
        /// caption has different initials.
        /// </summary>
        [RibbonCaption("Manage Resources")]
        [RibbonKeyTip("MR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        QuotationComparisonManageResources = 62,

        [RibbonCaption("Quotation Comparison Analysis")]
        [RibbonKeyTip("MR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        QuotationComparisonAnalysis = 63,

        /// <summary>
        /// Seven members, 64 to 70, have the same caption, Cost Estimate, and the same key tip, CE.
        /// They differ only by value, so anything that maps a caption or key tip back to a page
        /// cannot single out one of them.
        /// </summary>
        [RibbonCaption("Cost Estimate")]
        [RibbonKeyTip("CE")]
        [RibbonCategory(RibbonCategory.Contextual)]
        DirectCostCostEstimate = 64,

        [RibbonCaption("Cost Estimate")]
        [RibbonKeyTip("CE")]
        [RibbonCategory(RibbonCategory.Contextual)]
        OverheadCostCostEstimate = 65,

        [RibbonCaption("Cost Estimate")]
        [RibbonKeyTip("CE")]
        [RibbonCategory(RibbonCategory.Contextual)]
        MatrixCostEstimateTemplateCostEstimate = 66,

        [RibbonCaption("Cost Estimate")]
        [RibbonKeyTip("CE")]
        [RibbonCategory(RibbonCategory.Contextual)]
        GroupResourceCostEstimate = 67,

        [RibbonCaption("Cost Estimate")]
        [RibbonKeyTip("CE")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SubcontractorItemCostEstimate = 68,

        [RibbonCaption("Cost Estimate")]
        [RibbonKeyTip("CE")]
        [RibbonCategory(RibbonCategory.Contextual)]
        QuotationIndependentCostEstimate = 69,

        [RibbonCaption("Cost Estimate")]
        [RibbonKeyTip("CE")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SubcontractorComparisonIndependentCostEstimate = 70,

        /// <summary>
        /// Begins the analysis pages, 71 to 83, whose members all carry the Analysis prefix. The
        /// first four all use key tip C, and their captions drop the prefix.
        /// </summary>
        [RibbonCaption("Code Flow")]
        [RibbonKeyTip("C")]
        [RibbonCategory(RibbonCategory.Contextual)]
        AnalysisCodeFlow = 71,

        [RibbonCaption("Code Intersection")]
        [RibbonKeyTip("C")]
        [RibbonCategory(RibbonCategory.Contextual)]
        AnalysisCodeIntersection = 72,

        [RibbonCaption("Cost Flow")]
        [RibbonKeyTip("C")]
        [RibbonCategory(RibbonCategory.Contextual)]
        AnalysisCostFlow = 73,

        [RibbonCaption("Currency Analysis")]
        [RibbonKeyTip("C")]
        [RibbonCategory(RibbonCategory.Contextual)]
        AnalysisCurrencyAnalysis = 74,

        [RibbonCaption("Escalation Schedule Item Analysis")]
        [RibbonKeyTip("E")]
        [RibbonCategory(RibbonCategory.Contextual)]
        AnalysisEscalationScheduleItemAnalysis = 75,

        [RibbonCaption("Anticipated Value Analysis")]
        [RibbonKeyTip("V")]
        [RibbonCategory(RibbonCategory.Contextual)]
        AnalysisAnticipatedValueAnalysis = 76,

        /// <summary>
        /// Key tip P is shared with the next member, with ProjectProperties and with both project
        /// notes pages.
        /// </summary>
        [RibbonCaption("Project Analysis")]
        [RibbonKeyTip("P")]
        [RibbonCategory(RibbonCategory.Contextual)]
        AnalysisProjectAnaylsis = 77,

        [RibbonCaption("Project SavePoints Comparison")]
        [RibbonKeyTip("P")]
        [RibbonCategory(RibbonCategory.Contextual)]
        AnalysisProjectSavePointsComparison = 78,

        [RibbonCaption("Resource Flow")]
        [RibbonKeyTip("RF")]
        [RibbonCategory(RibbonCategory.Contextual)]
        AnalysisResourceFlow = 79,

        [RibbonCaption("User Defined Column Analysis")]
        [RibbonKeyTip("UC")]
        [RibbonCategory(RibbonCategory.Contextual)]
        AnalysisUserColumnAnalysis = 80,

        /// <summary>
        /// This member and the summarised variant at 82 share the caption Resource Flow Graph and
        /// the key tip RFG, so only the value tells the two graphs apart.
        /// </summary>
        [RibbonCaption("Resource Flow Graph")]
        [RibbonKeyTip("RFG")]
        [RibbonCategory(RibbonCategory.Contextual)]
        AnalysisResourceFlowIndividualGraph = 81,

        [RibbonCaption("Resource Flow Graph")]
        [RibbonKeyTip("RFG")]
        [RibbonCategory(RibbonCategory.Contextual)]
        AnalysisResourceFlowSummarisedGraph = 82,

        [RibbonCaption("User Defined Column Pie Chart")]
        [RibbonKeyTip("UDCPC")]
        [RibbonCategory(RibbonCategory.Contextual)]
        AnalysisUserColumnAnalysisPieChart = 83,

        /// <summary>
        /// Begins the cash flow pages, 84 to 87. Their key tips CFR, CFRG, CFSO and CFS are
        /// distinct from one another and from CFRR used by the report at 8.
        /// </summary>
        [RibbonCaption("Cash Flow Results")]
        [RibbonKeyTip("CFR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        CashFlowResults = 84,

        [RibbonCaption("Cash Flow Results Graph")]
        [RibbonKeyTip("CFRG")]
        [RibbonCategory(RibbonCategory.Contextual)]
        CashFlowResultsGraph = 85,

        [RibbonCaption("Cash Flow Scenario Options")]
        [RibbonKeyTip("CFSO")]
        [RibbonCategory(RibbonCategory.Contextual)]
        CashFlowScenarioOptions = 86,

        /// <summary>
        /// The caption is Cash Flow Scenarios although the member name ends in List. The key tip
        /// CFS follows the caption.
        /// </summary>
        [RibbonCaption("Cash Flow Scenarios")]
        [RibbonKeyTip("CFS")]
        [RibbonCategory(RibbonCategory.Contextual)]
        CashFlowScenarioList = 87,

        [RibbonCaption("Direct Cost Quantities over Time")]
        [RibbonKeyTip("DCQOT")]
        [RibbonCategory(RibbonCategory.Contextual)]
        DirectCostQuantitiesOverTime = 88,

        [RibbonCaption("Overhead Cost Quantities over Time")]
        [RibbonKeyTip("OCQOT")]
        [RibbonCategory(RibbonCategory.Contextual)]
        OverheadCostQuantitiesOverTime = 89,

        [RibbonCaption("Code Sets")]
        [RibbonKeyTip("CS")]
        [RibbonCategory(RibbonCategory.Contextual)]
        CodeSets = 90,

        /// <summary>
        /// Begins the code allocation pages, 91 to 98. Together with CodeDetail at 99, all nine use
        /// key tip CA.
        /// </summary>
        [RibbonCaption("Direct Cost Estimate Code Allocation")]
        [RibbonKeyTip("CA")]
        [RibbonCategory(RibbonCategory.Contextual)]
        DirectCostEstimateCodeAllocation = 91,

        [RibbonCaption("Overhead Cost Estimate Code Allocation")]
        [RibbonKeyTip("CA")]
        [RibbonCategory(RibbonCategory.Contextual)]
        OverheadCostEstimateCodeAllocation = 92,

        [RibbonCaption("Group Resource Cost Estimate Code Allocation")]
        [RibbonKeyTip("CA")]
        [RibbonCategory(RibbonCategory.Contextual)]
        GroupResourceCostEstimateCodeAllocation = 93,

        [RibbonCaption("Matrix Template Cost Estimate Code Allocation")]
        [RibbonKeyTip("CA")]
        [RibbonCategory(RibbonCategory.Contextual)]
        MatrixTemplateCostEstimateCodeAllocation = 94,

        [RibbonCaption("Direct Cost Schedule Item Code Allocation")]
        [RibbonKeyTip("CA")]
        [RibbonCategory(RibbonCategory.Contextual)]
        DirectCostScheduleItemCodeAllocation = 95,

        [RibbonCaption("Overhead Cost Schedule Item Code Allocation")]
        [RibbonKeyTip("CA")]
        [RibbonCategory(RibbonCategory.Contextual)]
        OverheadCostScheduleItemCodeAllocation = 96,

        [RibbonCaption("Resource Code Allocation")]
        [RibbonKeyTip("CA")]
        [RibbonCategory(RibbonCategory.Contextual)]
        ResourceCodeAllocation = 97,

        [RibbonCaption("Matrix Template Code Allocation")]
        [RibbonKeyTip("CA")]
        [RibbonCategory(RibbonCategory.Contextual)]
        MatrixTemplateCodeAllocation = 98,

        /// <summary>
        /// The caption is only Codes and the member is CodeDetail, yet the key tip is CA, the same
        /// as the code allocation pages above.
        /// </summary>
        [RibbonCaption("Codes")]
        [RibbonKeyTip("CA")]
        [RibbonCategory(RibbonCategory.Contextual)]
        CodeDetail = 99,

        /// <summary>
        /// This member and QuestionDefinesScheduleItems share the caption Question Defines and the
        /// key tip QD. Only the member name and value separate them.
        /// </summary>
        [RibbonCaption("Question Defines")]
        [RibbonKeyTip("QD")]
        [RibbonCategory(RibbonCategory.Contextual)]
        QuestionDefinesGroupResources = 100,

        [RibbonCaption("Question Defines")]
        [RibbonKeyTip("QD")]
        [RibbonCategory(RibbonCategory.Contextual)]
        QuestionDefinesScheduleItems = 101,

        /// <summary>
        /// The caption is the short Data Relay, while the member name carries more words. Its key
        /// tip DR is not used by any other member.
        /// </summary>
        [RibbonCaption("Data Relay")]
        [RibbonKeyTip("DR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        DataRelayAnalyseProjectPopup = 102,

        [RibbonCaption("Global Defines Usage Tree")]
        [RibbonKeyTip("GDUT")]
        [RibbonCategory(RibbonCategory.Contextual)]
        GlobalDefinesUsageTree = 103,

        [RibbonCaption("Item Notes")]
        [RibbonKeyTip("IN")]
        [RibbonCategory(RibbonCategory.Contextual)]
        ItemNotes = 104,

        [RibbonCaption("Project Save Points")]
        [RibbonKeyTip("PSP")]
        [RibbonCategory(RibbonCategory.Contextual)]
        ProjectSavePoints = 105,

        [RibbonCaption("Activities")]
        [RibbonKeyTip("AC")]
        [RibbonCategory(RibbonCategory.Contextual)]
        Activities = 106,

        /// <summary>
        /// Seven members, 107 to 113, all have the caption Managed Defines and the key tip MD.
        /// MatrixDefines at 117 also uses MD, so eight members share this key tip.
        /// </summary>
        [RibbonCaption("Managed Defines")]
        [RibbonKeyTip("MD")]
        [RibbonCategory(RibbonCategory.Contextual)]
        DirectCostManagedDefines = 107,

        [RibbonCaption("Managed Defines")]
        [RibbonKeyTip("MD")]
        [RibbonCategory(RibbonCategory.Contextual)]
        OverheadCostManagedDefines = 108,

        [RibbonCaption("Managed Defines")]
        [RibbonKeyTip("MD")]
        [RibbonCategory(RibbonCategory.Contextual)]
        GroupResourceManagedDefines = 109,

        [RibbonCaption("Managed Defines")]
        [RibbonKeyTip("MD")]
        [RibbonCategory(RibbonCategory.Contextual)]
        MatrixItemManagedDefines = 110,

        [RibbonCaption("Managed Defines")]
        [RibbonKeyTip("MD")]
        [RibbonCategory(RibbonCategory.Contextual)]
        QuotationComparisonManagedDefines = 111,

        [RibbonCaption("Managed Defines")]
        [RibbonKeyTip("MD")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SubcontractorComparisonIndependentManagedDefines = 112,

        [RibbonCaption("Managed Defines")]
        [RibbonKeyTip("MD")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SubcontractorComparisonItemManagedDefines = 113,

        /// <summary>
        /// Matrices, MatrixAttributes and MatrixCostEstimateTemplates all use key tip MA, although
        /// their captions differ.
        /// </summary>
        [RibbonCaption("Matrices")]
        [RibbonKeyTip("MA")]
        [RibbonCategory(RibbonCategory.Contextual)]
        Matrices = 114,

        [RibbonCaption("Matrix Attributes")]
        [RibbonKeyTip("MA")]
        [RibbonCategory(RibbonCategory.Contextual)]
        MatrixAttributes = 115,

        [RibbonCaption("Matrix Cost Estimate Templates")]
        [RibbonKeyTip("MA")]
        [RibbonCategory(RibbonCategory.Contextual)]
        MatrixCostEstimateTemplates = 116,

        [RibbonCaption("Matrix Defines")]
        [RibbonKeyTip("MD")]
        [RibbonCategory(RibbonCategory.Contextual)]
        MatrixDefines = 117,

        /// <summary>
        /// The caption Matrix Items and the key tip MI follow the caption rather than the member
        /// name MatrixDetail.
        /// </summary>
        [RibbonCaption("Matrix Items")]
        [RibbonKeyTip("MI")]
        [RibbonCategory(RibbonCategory.Contextual)]
        MatrixDetail = 118,

        [RibbonCaption("Matrix Item Usage Tree")]
        [RibbonKeyTip("MU")]
        [RibbonCategory(RibbonCategory.Contextual)]
        MatrixItemUsageTree = 119,

        [RibbonCaption("Metric Calculation Sheet")]
        [RibbonKeyTip("MC")]
        [RibbonCategory(RibbonCategory.Contextual)]
        MetricCalculationSheet = 120,

        [RibbonCaption("Metrics")]
        [RibbonKeyTip("ME")]
        [RibbonCategory(RibbonCategory.Contextual)]
        Metrics = 121,

        [RibbonCaption("Project Messages")]
        [RibbonKeyTip("PM")]
        [RibbonCategory(RibbonCategory.Contextual)]
        ProjectMessages = 122,

        [RibbonCaption("Project Summary")]
        [RibbonKeyTip("PS")]
        [RibbonCategory(RibbonCategory.Contextual)]
        ProjectSummary = 123,

        /// <summary>
        /// A single S key tip, the same as Spreadsheets and SpreadsheetDefines.
        /// </summary>
        [RibbonCaption("Search")]
        [RibbonKeyTip("S")]
        [RibbonCategory(RibbonCategory.Contextual)]
        Search = 124,

        [RibbonCaption("Subcontractor Details")]
        [RibbonKeyTip("SD")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SubcontractorDetails = 125,

        /// <summary>
        /// Begins the subcontractor comparison pages, 126 to 129. Their key tips SCI, SCD, SC and
        /// SCA are each used once.
        /// </summary>
        [RibbonCaption("Subcontractor Comparison Items")]
        [RibbonKeyTip("SCI")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SubcontractorComparisonItems = 126,

        [RibbonCaption("Subcontractor Comparison Details")]
        [RibbonKeyTip("SCD")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SubcontractorComparisonDetails = 127,

        [RibbonCaption("Subcontractor Comparisons")]
        [RibbonKeyTip("SC")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SubcontractorComparisons = 128,

        [RibbonCaption("Subcontractor Comparison Analysis")]
        [RibbonKeyTip("SCA")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SubcontractorComparisonAnalysis = 129,

        /// <summary>
        /// Begins the spread pages, 130 to 135. Each key tip here is distinct from the others,
        /// unlike SR used nowhere else and SRR used by the report at 34.
        /// </summary>
        [RibbonCaption("Spread Nominations")]
        [RibbonKeyTip("SN")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SpreadNominations = 130,

        [RibbonCaption("Spread Results")]
        [RibbonKeyTip("SR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SpreadResults = 131,

        [RibbonCaption("Spread Group Allocation")]
        [RibbonKeyTip("SGA")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SpreadGroupAllocation = 132,

        [RibbonCaption("Spread Groups")]
        [RibbonKeyTip("SG")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SpreadGroups = 133,

        [RibbonCaption("Spread Allocations")]
        [RibbonKeyTip("SA")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SpreadAllocations = 134,

        [RibbonCaption("Direct Cost Spread Allocations")]
        [RibbonKeyTip("DCSA")]
        [RibbonCategory(RibbonCategory.Contextual)]
        DirectCostSpreadAllocations = 135,

        /// <summary>
        /// Unlike the seven Managed Defines pages at 107 to 113, this page has its own caption and
        /// key tip, RCSMD.
        /// </summary>
        [RibbonCaption("Resource Calculation Sheet Managed Defines")]
        [RibbonKeyTip("RCSMD")]
        [RibbonCategory(RibbonCategory.Contextual)]
        ResourceCalculationSheetManagedDefines = 136,

        [RibbonCaption("Spreadsheet Properties")]
        [RibbonKeyTip("SSP")]
        [RibbonCategory(RibbonCategory.Contextual)]
        SpreadsheetProperties = 137,

        /// <summary>
        /// Begins a second block of report pages, 138 to 141, that sits apart from the block at 8
        /// to 41. A range test on 8 to 41 therefore misses these four reports.
        /// </summary>
        [RibbonCaption("Direct Cost Code Allocations Report")]
        [RibbonKeyTip("DCSAR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        DirectCostCodeAllocationsReport = 138,

        [RibbonCaption("Overhead Cost Code Allocations Report")]
        [RibbonKeyTip("OCSAR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        OverheadCostCodeAllocationsReport = 139,

        [RibbonCaption("Resource Code Allocations Report")]
        [RibbonKeyTip("RCAR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        ResourceCodeAllocationsReport = 140,

        [RibbonCaption("Group Resource Code Allocations Report")]
        [RibbonKeyTip("GRCAR")]
        [RibbonCategory(RibbonCategory.Contextual)]
        GroupResourceCodeAllocationsReport = 141,

        /// <summary>
        /// CarbonProfiles and CarbonFactors hold the two highest values. A new page needs an unused
        /// number such as 144. Reusing a number would give two names the same value, and
        /// Enum.GetName or ToString on that value would return only one of them.
        /// </summary>
        [RibbonCaption("Carbon Emission Profiles")]
        [RibbonKeyTip("CEP")]
        [RibbonCategory(RibbonCategory.Contextual)]
        CarbonProfiles = 142,

        [RibbonCaption("Carbon Emission Factors")]
        [RibbonKeyTip("CEF")]
        [RibbonCategory(RibbonCategory.Contextual)]
        CarbonFactors = 143,
    }
}
