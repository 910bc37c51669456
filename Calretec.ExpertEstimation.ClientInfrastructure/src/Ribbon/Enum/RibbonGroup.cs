/*
 * Enumerates ribbon groups, one member per group, and gives each member two attributes: the
 * RibbonPage value of the page it sits on and its caption text. Nothing here executes. Page and
 * caption are metadata on each field, so they are reachable only through reflection by code that
 * reads them, while each member's number comes solely from its position. The upper part runs page
 * by page, with short captions such as General and Grid reused across pages, so a group is
 * identified either by page and caption together or by the member itself. The closing run of
 * action-named members is sorted by name and carries long captions spelled out from those names.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum
{
   /// <summary>
   /// Each member names one ribbon group. RibbonPage ties it to a page and RibbonCaption gives its
   /// on-screen text. No member sets an explicit value, so each one takes its position in this list
   /// (Unknown is 0, HomeGeneral is 1, and so on). Inserting, removing or reordering a member
   /// shifts the number of every member after it. Anything that stores or compares these as
   /// integers would then point at a different group.
   /// </summary>
   public enum RibbonGroup
    {
        /// <summary>
        /// Unknown comes first, so it is 0 and therefore default(RibbonGroup). A field that is
        /// never assigned reads as Unknown, and so does a zero read back as this enum. It is tied
        /// to RibbonPage.Unknown so the same fallback holds at the page level.
        /// </summary>
        [RibbonPage(RibbonPage.Unknown), RibbonCaption("Unknown")] Unknown,

        /// <summary>
        /// Captions repeat across pages ("General", "Help" and others). A caption is only
        /// meaningful together with its page.
        /// </summary>
        [RibbonPage(RibbonPage.Home), RibbonCaption("General")] HomeGeneral,
        /// <summary>
        /// Counting from Unknown at 0 and HomeGeneral at 1, HomeProjectDetails is 2, HomeResources
        /// is 3, and so on up to HomeHelp at 9. A stored 2 reads back as HomeProjectDetails only
        /// while nothing is inserted or removed above this line.
        /// </summary>
        [RibbonPage(RibbonPage.Home), RibbonCaption("Project Details")] HomeProjectDetails,
        [RibbonPage(RibbonPage.Home), RibbonCaption("Resources")] HomeResources,
        [RibbonPage(RibbonPage.Home), RibbonCaption("Project Data")] HomeProjectData,
        [RibbonPage(RibbonPage.Home), RibbonCaption("Spreading")] HomeSpreading,
        [RibbonPage(RibbonPage.Home), RibbonCaption("Matrix")] HomeMatrix,
        /// <summary>
        /// The Home page also collects action-named members near the end of the enum, among them
        /// Home, HomeClipboard, CopyPasteNominationSpread, Quotation and Size3. Code that gathers
        /// Home's groups by reading the attribute picks those up as well, even though they are not
        /// next to these.
        /// </summary>
        [RibbonPage(RibbonPage.Home), RibbonCaption("Coding")] HomeCoding,
        [RibbonPage(RibbonPage.Home), RibbonCaption("Cash Flow")] HomeCashFlow,
        /// <summary>
        /// HomeHelp ends this run of Home groups at 9, which leaves ManageGeneral at 10. One more
        /// Home group added here would move ManageGeneral to 11 and push every later member up by
        /// one, changing what each stored integer means.
        /// </summary>
        [RibbonPage(RibbonPage.Home), RibbonCaption("Help")] HomeHelp,

        /// <summary>
        /// The Manage page has one group, General.
        /// </summary>
        [RibbonPage(RibbonPage.Manage), RibbonCaption("General")] ManageGeneral,

        /// <summary>
        /// AnalysisCostFlow is worth 11 and belongs to the Analysis page. Further down,
        /// AnalysisCostFlowGeneral and AnalysisCostFlowDisplay sit on a separate AnalysisCostFlow
        /// page. A member whose name matches a page name is therefore not on that page; only the
        /// attribute places it.
        /// </summary>
        [RibbonPage(RibbonPage.Analysis), RibbonCaption("Cost Flow")] AnalysisCostFlow,
        [RibbonPage(RibbonPage.Analysis), RibbonCaption("Code Analysis")] AnalysisCodeAnalysis,
        [RibbonPage(RibbonPage.Analysis), RibbonCaption("Currencies")] AnalysisCurrencies,
        [RibbonPage(RibbonPage.Analysis), RibbonCaption("Escalation")] AnalysisEscalation,
        [RibbonPage(RibbonPage.Analysis), RibbonCaption("Schedule Analysis")] AnalysisScheduleAnalysis,
        /// <summary>
        /// AnalysisProjectAnalysis, at 16, is the last group of the Analysis page. The members
        /// lower down whose names start with AnalysisProjectAnalysis sit on a different page, so
        /// grouping by name prefix would wrongly pull this one in with them.
        /// </summary>
        [RibbonPage(RibbonPage.Analysis), RibbonCaption("Project Analysis")] AnalysisProjectAnalysis,

        /// <summary>
        /// The attribute and the member are on separate lines here. The attribute still applies to
        /// the member that follows it.
        /// </summary>
        [RibbonPage(RibbonPage.ResourceExplorer), RibbonCaption("General")]
        ResourceExplorerGeneral,
        /// <summary>
        /// With ResourceExplorerGeneral at 17, Update is 18, and this run ends at
        /// ResourceExplorerHelp, 26. Clipboard, CreationCloning and Sync among the action-named
        /// members also name ResourceExplorer, so this page's groups are not all contiguous.
        /// </summary>
        [RibbonPage(RibbonPage.ResourceExplorer), RibbonCaption("Update")] ResourceExplorerUpdate,
        [RibbonPage(RibbonPage.ResourceExplorer), RibbonCaption("Editing")] ResourceExplorerEditing,
        [RibbonPage(RibbonPage.ResourceExplorer), RibbonCaption("Properties")] ResourceExplorerProperties,
        /// <summary>
        /// This Carbon caption is a group on ResourceExplorer. The CarbonProfiles and CarbonFactors
        /// pages near the end are distinct RibbonPage values with their own groups, so a caption
        /// that mentions a topic does not point to the page of that name.
        /// </summary>
        [RibbonPage(RibbonPage.ResourceExplorer), RibbonCaption("Carbon")] ResourceExplorerCarbon,
        [RibbonPage(RibbonPage.ResourceExplorer), RibbonCaption("Excel Links")] ResourceExplorerExcelLinks,
        [RibbonPage(RibbonPage.ResourceExplorer), RibbonCaption("Display")] ResourceExplorerDisplay,
        [RibbonPage(RibbonPage.ResourceExplorer), RibbonCaption("Grid")] ResourceExplorerGrid,
        [RibbonPage(RibbonPage.ResourceExplorer), RibbonCaption("Reports")] ResourceExplorerReports,
        [RibbonPage(RibbonPage.ResourceExplorer), RibbonCaption("Help")] ResourceExplorerHelp,

        /// <summary>
        /// ProjectPropertiesGeneral is 27 and ProjectPropertiesHelp is 31. FormatProperties,
        /// ProjectPassword and ProjectProtection near the end of the enum also name
        /// ProjectProperties, so gathering this page's groups by attribute returns those as well as
        /// these five.
        /// </summary>
        [RibbonPage(RibbonPage.ProjectProperties), RibbonCaption("General")] ProjectPropertiesGeneral,
        [RibbonPage(RibbonPage.ProjectProperties), RibbonCaption("Editing")] ProjectPropertiesEditing,
        /// <summary>
        /// Protect Project here and the later ProjectProtection member are separate members on the
        /// same page with different captions. No attribute relates the two, so code treats them as
        /// unrelated groups.
        /// </summary>
        [RibbonPage(RibbonPage.ProjectProperties), RibbonCaption("Protect Project")] ProjectPropertiesProtectProject,
        [RibbonPage(RibbonPage.ProjectProperties), RibbonCaption("Linked Project")] ProjectPropertiesLinkedProject,
        [RibbonPage(RibbonPage.ProjectProperties), RibbonCaption("Help")] ProjectPropertiesHelp,

        /// <summary>
        /// The Debug page has a single group with the caption "Default".
        /// </summary>
        [RibbonPage(RibbonPage.Debug), RibbonCaption("Default")] DebugDefault,

        /// <summary>
        /// The Reports page has a single group with the caption "All".
        /// </summary>
        [RibbonPage(RibbonPage.Reports), RibbonCaption("All")] ReportsAll,

        /// <summary>
        /// From here each report has its own page, usually with one General group. Some also have
        /// an Export group.
        /// </summary>
        [RibbonPage(RibbonPage.CashFlowResultsReport), RibbonCaption("General")]
        CashFlowResultsReportGeneral,

        /// <summary>
        /// DebugDefault is 32, ReportsAll is 33 and CashFlowResultsReportGeneral is 34, so this
        /// member is 35. From here each report page is its own RibbonPage value. That lets the
        /// caption General repeat on every one of them without two members sharing both page and
        /// caption.
        /// </summary>
        [RibbonPage(RibbonPage.CodeSetItemSummaryReport), RibbonCaption("General")]
        CodeSetItemSummaryReportGeneral,

        /// <summary>
        /// CodeSetResourcesReportGeneral is 36 and the Export group after it is 37.
        /// SettingsActions, declared near the end, also names CodeSetResourcesReport.
        /// </summary>
        [RibbonPage(RibbonPage.CodeSetResourcesReport), RibbonCaption("General")]
        CodeSetResourcesReportGeneral,
        /// <summary>
        /// The action-named member Export near the end names this same page with this same caption.
        /// Page plus caption therefore does not single out either one, and code that needs one of
        /// them has to use the member itself.
        /// </summary>
        [RibbonPage(RibbonPage.CodeSetResourcesReport), RibbonCaption("Export")]
        CodeSetResourcesReportExport,

        /// <summary>
        /// CodeSetReportGeneral is 38. The three CodeSet report pages are separate RibbonPage
        /// values even though their member names share the CodeSet prefix, and each has its own
        /// General group.
        /// </summary>
        [RibbonPage(RibbonPage.CodeSetReport), RibbonCaption("General")] CodeSetReportGeneral,

        /// <summary>
        /// DirectCostCostEstimatesReport also receives ReportCostEstimate and ReportGroup from the
        /// action-named members. Its groups are therefore split between this spot and the end of
        /// the enum, with values far apart.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostCostEstimatesReport), RibbonCaption("General")]
        DirectCostCostEstimatesReportGeneral,
        [RibbonPage(RibbonPage.DirectCostCostEstimatesReport), RibbonCaption("Export")]
        DirectCostCostEstimatesReportExport,

        /// <summary>
        /// The overhead report mirrors the direct one with General and Export.
        /// CostEstimateReportActions and ExportGroup join it from the end of the list.
        /// ExportGroup's caption is Export Group, which differs from the plain Export caption here,
        /// so the two do not share a page and caption pair.
        /// </summary>
        [RibbonPage(RibbonPage.OverheadCostCostEstimatesReport), RibbonCaption("General")]
        OverheadCostCostEstimatesReportGeneral,
        [RibbonPage(RibbonPage.OverheadCostCostEstimatesReport), RibbonCaption("Export")]
        OverheadCostCostEstimatesReportExport,

        /// <summary>
        /// ReportsDefault, with caption Reports Default, also names DirectCostSummaryReport. That
        /// gives this page a second group declared far from its first, with a much higher value.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostSummaryReport), RibbonCaption("General")]
        DirectCostSummaryReportGeneral,

        /// <summary>
        /// ReportActions near the end of the enum also names OverheadCostSummaryReport, so this
        /// page has two groups.
        /// </summary>
        [RibbonPage(RibbonPage.OverheadCostSummaryReport), RibbonCaption("General")]
        OverheadCostSummaryReportGeneral,

        /// <summary>
        /// Actions2 near the end names this page, whereas Actions0 names CurrencySummaryReport and
        /// Actions names QuotationComparisonsReport. The three look alike but are separate members
        /// on separate pages, and their digits appear in both name and caption as declared.
        /// </summary>
        [RibbonPage(RibbonPage.CurrencyAnalysisReport), RibbonCaption("General")]
        CurrencyAnalysisReportGeneral,

        /// <summary>
        /// ReportImportExport near the end also names MetricSummaryReport. Its caption has no
        /// Metric in it, so only the attribute links it to this page.
        /// </summary>
        [RibbonPage(RibbonPage.MetricSummaryReport), RibbonCaption("General")]
        MetricSummaryReportGeneral,

        /// <summary>
        /// ReportPerformanceIndicatorDetails near the end also names MetricDetailsReport. Neither
        /// its name nor its caption mentions Metric, so only the attribute ties it here.
        /// </summary>
        [RibbonPage(RibbonPage.MetricDetailsReport), RibbonCaption("General")]
        MetricDetailsReportGeneral,

        [RibbonPage(RibbonPage.CurrencySummaryReport), RibbonCaption("General")]
        CurrencySummaryReportGeneral,

        /// <summary>
        /// GroupResourceActions near the end also names GroupResourceReport.
        /// GroupResourceCodeAllocationsReport is a different page further down, with its own
        /// General group.
        /// </summary>
        [RibbonPage(RibbonPage.GroupResourceReport), RibbonCaption("General")]
        GroupResourceReportGeneral,

        /// <summary>
        /// ProjectAnalysisReport is a report page of its own, separate from the page that carries
        /// the AnalysisProjectAnalysis groups further down.
        /// </summary>
        [RibbonPage(RibbonPage.ProjectAnalysisReport), RibbonCaption("General")]
        ProjectAnalysisReportGeneral,

        /// <summary>
        /// ReportItemResourceUnitAnalysis near the end also names ItemResourceUnitAnalysisReport.
        /// </summary>
        [RibbonPage(RibbonPage.ItemResourceUnitAnalysisReport), RibbonCaption("General")]
        ItemResourceUnitAnalysisReportGeneral,

        /// <summary>
        /// ProjectNotesReport is named by many action-named members near the end, among them
        /// CopyMove, Edit, Filters, Notes, Report, Update and the three View_Home_ groups. In the
        /// page-by-page part above, this General member is the only one for the page.
        /// </summary>
        [RibbonPage(RibbonPage.ProjectNotesReport), RibbonCaption("General")]
        ProjectNotesReportGeneral,

        [RibbonPage(RibbonPage.ProjectSummaryReport), RibbonCaption("General")]
        ProjectSummaryReportGeneral,

        /// <summary>
        /// The page identifier is spelled QuotationComparionsDetailsReport in RibbonPage and must
        /// be written that way. The member name is spelled QuotationComparison.
        /// </summary>
        [RibbonPage(RibbonPage.QuotationComparionsDetailsReport), RibbonCaption("General")]
        QuotationComparisonDetailsReportGeneral,

        /// <summary>
        /// The page here is spelled with Quoter, while the quotation comparison page further down
        /// is QuotationComparisonQuoteDetails, spelled with Quote. They are different RibbonPage
        /// values and cannot stand in for one another.
        /// </summary>
        [RibbonPage(RibbonPage.QuotationComparisonQuoterDetailsReport), RibbonCaption("General")]
        QuotationComparisonQuoterDetailsReportGeneral,

        /// <summary>
        /// A member near the end has exactly the name
        /// QuotationComparisonIndependentCostEstimateReport and sits on this page. RibbonPage has a
        /// value with the same name, so the enum type written in front decides which one is meant.
        /// </summary>
        [RibbonPage(RibbonPage.QuotationComparisonIndependentCostEstimateReport), RibbonCaption("General")]
        QuotationComparisonIndependentCostEstimateReportGeneral,

        /// <summary>
        /// Actions and Save near the end of the enum also name QuotationComparisonsReport, so the
        /// page's three groups are spread over two parts of the list.
        /// </summary>
        [RibbonPage(RibbonPage.QuotationComparisonsReport), RibbonCaption("General")]
        QuotationComparisonsReportGeneral,

        /// <summary>
        /// ResourceReport, ResourceUsageReport and ResourceCodeAllocationsReport are three distinct
        /// report pages. Each gets its own General group in this list, so matching on the word
        /// Resource alone mixes pages.
        /// </summary>
        [RibbonPage(RibbonPage.ResourceReport), RibbonCaption("General")] ResourceReportGeneral,

        [RibbonPage(RibbonPage.ResourceUsageReport), RibbonCaption("General")] ResourceUsageReportGeneral,

        /// <summary>
        /// The action-named member RiskAndOpportunities also names this page. Its name is this
        /// page's name without the Report suffix, yet it is a group, not a page.
        /// </summary>
        [RibbonPage(RibbonPage.RiskAndOpportunitiesReport), RibbonCaption("General")]
        RiskAndOpportunitiesReportGeneral,

        /// <summary>
        /// SpreadAllocationReport is singular and is a report page. The SpreadAllocations page,
        /// with its own groups, is declared further down.
        /// </summary>
        [RibbonPage(RibbonPage.SpreadAllocationReport), RibbonCaption("General")]
        SpreadAllocationReportGeneral,

        /// <summary>
        /// SpreadNomination, singular, near the end names this report page and not the
        /// SpreadNominations page whose groups appear further down.
        /// </summary>
        [RibbonPage(RibbonPage.SpreadNominationsReport), RibbonCaption("General")]
        SpreadNominationsReportGeneral,

        /// <summary>
        /// FINISH_ACTIONS near the end also names SpreadResultsReport. Its caption is Finish
        /// Actions in mixed case even though the member name is all capitals.
        /// </summary>
        [RibbonPage(RibbonPage.SpreadResultsReport), RibbonCaption("General")] SpreadResultsReportGeneral,

        /// <summary>
        /// The action-named member Default, with caption Default, also names this page.
        /// DebugDefault uses the same caption on the Debug page, so a lookup by caption without the
        /// page returns both.
        /// </summary>
        [RibbonPage(RibbonPage.SubcontractorComparisonDetailsReport), RibbonCaption("General")]
        SubcontractorComparisonDetailsReportGeneral,

        /// <summary>
        /// Column4 near the end also names SubcontractorComparisonsReport.
        /// </summary>
        [RibbonPage(RibbonPage.SubcontractorComparisonsReport), RibbonCaption("General")]
        SubcontractorComparisonsReportGeneral,

        /// <summary>
        /// Subcontractor near the end names this page. Despite its short name, its attribute ties
        /// it only to this report page.
        /// </summary>
        [RibbonPage(RibbonPage.SubcontractorComparisonSubcontractorDetailsReport), RibbonCaption("General")]
        SubcontractorComparisonSubcontractorDetailsReportGeneral,

        /// <summary>
        /// SubmissionSchedule near the end also names SubmissionScheduleReport.
        /// </summary>
        [RibbonPage(RibbonPage.SubmissionScheduleReport), RibbonCaption("General")]
        SubmissionScheduleReportGeneral,

        /// <summary>
        /// M3Calculation near the end also names TakeOffCalculationsReport.
        /// </summary>
        [RibbonPage(RibbonPage.TakeOffCalculationsReport), RibbonCaption("General")]
        TakeOffCalculationsReportGeneral,

        [RibbonPage(RibbonPage.ToDoListReport), RibbonCaption("General")] ToDoListReportGeneral,

        /// <summary>
        /// UserColumnReport near the end names UserDefinedColumnsReport, even though its name
        /// leaves out Defined.
        /// </summary>
        [RibbonPage(RibbonPage.UserDefinedColumnsReport), RibbonCaption("General")]
        UserDefinedColumnsReportGeneral,

        /// <summary>
        /// GlobalDefines follows the common General, Editing, Display, Grid, Help set of groups.
        /// </summary>
        [RibbonPage(RibbonPage.GlobalDefines), RibbonCaption("General")] GlobalDefinesGeneral,
        /// <summary>
        /// The GlobalDefines groups run together here. GlobalDefinesUsageTree is a separate page
        /// declared much later, and its members' names also start with GlobalDefines, so a prefix
        /// search on that word would catch them too.
        /// </summary>
        [RibbonPage(RibbonPage.GlobalDefines), RibbonCaption("Editing")] GlobalDefinesEditing,
        [RibbonPage(RibbonPage.GlobalDefines), RibbonCaption("Display")] GlobalDefinesDisplay,
        [RibbonPage(RibbonPage.GlobalDefines), RibbonCaption("Grid")] GlobalDefinesGrid,
        [RibbonPage(RibbonPage.GlobalDefines), RibbonCaption("Help")] GlobalDefinesHelp,

        /// <summary>
        /// TakeOffSets runs General, Editing, Import, Display, Grid and Reports. Data and Project
        /// near the end also name this page.
        /// </summary>
        [RibbonPage(RibbonPage.TakeOffSets), RibbonCaption("General")] TakeOffSetsGeneral,
        [RibbonPage(RibbonPage.TakeOffSets), RibbonCaption("Editing")] TakeOffSetsEditing,
        /// <summary>
        /// The name ends in TakeOffSetImport, not TakeOffSetsImport. Members are named as they
        /// stand and need not follow the page name exactly.
        /// </summary>
        [RibbonPage(RibbonPage.TakeOffSets), RibbonCaption("Import")] TakeOffSetImport,
        [RibbonPage(RibbonPage.TakeOffSets), RibbonCaption("Display")] TakeOffSetsDisplay,
        [RibbonPage(RibbonPage.TakeOffSets), RibbonCaption("Grid")] TakeOffSetsGrid,
        [RibbonPage(RibbonPage.TakeOffSets), RibbonCaption("Reports")] TakeOffSetsReports,

        /// <summary>
        /// TakeOffSetCalculations repeats the six TakeOffSets captions in the same order.
        /// TakeOffLineCopyPaste near the end also names this page.
        /// </summary>
        [RibbonPage(RibbonPage.TakeOffSetCalculations), RibbonCaption("General")]
        TakeOffSetCalculationsGeneral,
        [RibbonPage(RibbonPage.TakeOffSetCalculations), RibbonCaption("Editing")]
        TakeOffSetCalculationsEditing,
        [RibbonPage(RibbonPage.TakeOffSetCalculations), RibbonCaption("Import")]
        TakeOffSetCalculationsImport,
        [RibbonPage(RibbonPage.TakeOffSetCalculations), RibbonCaption("Display")]
        TakeOffSetCalculationsDisplay,
        [RibbonPage(RibbonPage.TakeOffSetCalculations), RibbonCaption("Grid")]
        TakeOffSetCalculationsGrid,
        [RibbonPage(RibbonPage.TakeOffSetCalculations), RibbonCaption("Reports")]
        TakeOffSetCalculationsReports,

        /// <summary>
        /// TakeOffSetAttributes keeps General, Editing, Display and Grid, but has no Import or
        /// Reports group.
        /// </summary>
        [RibbonPage(RibbonPage.TakeOffSetAttributes), RibbonCaption("General")]
        TakeOffSetAttributesGeneral,
        [RibbonPage(RibbonPage.TakeOffSetAttributes), RibbonCaption("Editing")]
        TakeOffSetAttributesEditing,
        [RibbonPage(RibbonPage.TakeOffSetAttributes), RibbonCaption("Display")]
        TakeOffSetAttributesDisplay,
        /// <summary>
        /// The name is TakeOffSetAttributeGrid (singular) while the page is TakeOffSetAttributes.
        /// Look members up by name exactly as declared.
        /// </summary>
        [RibbonPage(RibbonPage.TakeOffSetAttributes), RibbonCaption("Grid")] TakeOffSetAttributeGrid,

        /// <summary>
        /// Spreadsheets carries General, Editing, Display and Grid, and Publish near the end also
        /// names this page. EditSpreadsheet, SpreadsheetDefines and SpreadsheetProperties are
        /// separate pages.
        /// </summary>
        [RibbonPage(RibbonPage.Spreadsheets), RibbonCaption("General")] SpreadsheetsGeneral,
        [RibbonPage(RibbonPage.Spreadsheets), RibbonCaption("Editing")] SpreadsheetsEditing,
        [RibbonPage(RibbonPage.Spreadsheets), RibbonCaption("Display")] SpreadsheetsDisplay,
        [RibbonPage(RibbonPage.Spreadsheets), RibbonCaption("Grid")] SpreadsheetsGrid,

        /// <summary>
        /// EditSpreadsheet has only this General group.
        /// </summary>
        [RibbonPage(RibbonPage.EditSpreadsheet), RibbonCaption("General")] EditSpreadsheetGeneral,

        /// <summary>
        /// SpreadsheetDefines has General and Display only.
        /// </summary>
        [RibbonPage(RibbonPage.SpreadsheetDefines), RibbonCaption("General")]
        SpreadsheetDefinesGeneral,
        [RibbonPage(RibbonPage.SpreadsheetDefines), RibbonCaption("Display")]
        SpreadsheetDefinesDisplay,

        [RibbonPage(RibbonPage.ToDoList), RibbonCaption("General")] ToDoListGeneral,
        [RibbonPage(RibbonPage.ToDoList), RibbonCaption("Editing")] ToDoListEditing,
        [RibbonPage(RibbonPage.ToDoList), RibbonCaption("Display")] ToDoListDisplay,
        [RibbonPage(RibbonPage.ToDoList), RibbonCaption("Grid")] ToDoListGrid,
        [RibbonPage(RibbonPage.ToDoList), RibbonCaption("Reports")] ToDoListReports,
        [RibbonPage(RibbonPage.ToDoList), RibbonCaption("Help")] ToDoListHelp,

        /// <summary>
        /// RemoveNoteGroup and UndoGroup near the end also name ProjectItemNotes. ItemNotes,
        /// further down, is a different page.
        /// </summary>
        [RibbonPage(RibbonPage.ProjectItemNotes), RibbonCaption("General")]
        ProjectItemNotesGeneral,
        [RibbonPage(RibbonPage.ProjectItemNotes), RibbonCaption("Editing")]
        ProjectItemNotesEditing,

        /// <summary>
        /// ProjectNotes and ProjectNotesReport are distinct pages. The many action-named groups
        /// near the end point at the report page, not at this one.
        /// </summary>
        [RibbonPage(RibbonPage.ProjectNotes), RibbonCaption("General")] ProjectNotesGeneral,
        [RibbonPage(RibbonPage.ProjectNotes), RibbonCaption("Reports")] ProjectNotesReports,

        /// <summary>
        /// ResourceUsageTree declares Reports before Grid, so here Grid has the higher value,
        /// unlike many pages where Grid comes before Reports. RESOURCE_USAGE_ACTIONS and
        /// ReportsResourceUsage near the end also name this page.
        /// </summary>
        [RibbonPage(RibbonPage.ResourceUsageTree), RibbonCaption("General")]
        ResourceUsageTreeGeneral,
        [RibbonPage(RibbonPage.ResourceUsageTree), RibbonCaption("Display")]
        ResourceUsageTreeDisplay,
        [RibbonPage(RibbonPage.ResourceUsageTree), RibbonCaption("Reports")]
        ResourceUsageTreeReports,
        [RibbonPage(RibbonPage.ResourceUsageTree), RibbonCaption("Grid")] ResourceUsageTreeGrid,

        /// <summary>
        /// Unlike most pages, CalculationSheet also has a Navigation group.
        /// </summary>
        [RibbonPage(RibbonPage.CalculationSheet), RibbonCaption("General")] CalculationSheetGeneral,
        /// <summary>
        /// MetricCalculationSheet, further down, is a different page with a comparable set of
        /// groups. These CalculationSheet members name only the CalculationSheet page.
        /// </summary>
        [RibbonPage(RibbonPage.CalculationSheet), RibbonCaption("Editing")] CalculationSheetEditing,
        [RibbonPage(RibbonPage.CalculationSheet), RibbonCaption("Navigation")]
        CalculationSheetNavigation,
        [RibbonPage(RibbonPage.CalculationSheet), RibbonCaption("Display")]
        CalculationSheetDisplay,
        [RibbonPage(RibbonPage.CalculationSheet), RibbonCaption("Grid")] CalculationSheetGrid,

        /// <summary>
        /// Five action-named members near the end, whose names begin with
        /// ResourceCalculationTemplate and end in Defines, Actions, Edit, Settings and Spreadsheet,
        /// also name this page.
        /// </summary>
        [RibbonPage(RibbonPage.ResourceCalculationTemplates), RibbonCaption("General")]
        ResourceCalculationTemplatesGeneral,
        [RibbonPage(RibbonPage.ResourceCalculationTemplates), RibbonCaption("Editing")]
        ResourceCalculationTemplatesEditing,
        [RibbonPage(RibbonPage.ResourceCalculationTemplates), RibbonCaption("Display")]
        ResourceCalculationTemplatesDisplay,
        [RibbonPage(RibbonPage.ResourceCalculationTemplates), RibbonCaption("Grid")]
        ResourceCalculationTemplatesGrid,

        /// <summary>
        /// TemplateCalendar has the four-group set General, Editing, Display and Grid.
        /// </summary>
        [RibbonPage(RibbonPage.TemplateCalendar), RibbonCaption("General")] TemplateCalendarGeneral,
        [RibbonPage(RibbonPage.TemplateCalendar), RibbonCaption("Editing")] TemplateCalendarEditing,
        [RibbonPage(RibbonPage.TemplateCalendar), RibbonCaption("Display")] TemplateCalendarDisplay,
        [RibbonPage(RibbonPage.TemplateCalendar), RibbonCaption("Grid")] TemplateCalendarGrid,

        /// <summary>
        /// The action-named member General near the end also names DirectCostSchedule with caption
        /// General, so it and DirectCostScheduleGeneral carry identical attributes.
        /// DirectCostSchedule is also the page named by many other action-named members there.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("General")]
        DirectCostScheduleGeneral,
        /// <summary>
        /// The caption Item Formatting contains a space. Captions are free text and need not match
        /// any member name.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Item Formatting")]
        DirectCostScheduleItemFormatting,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Editing")] DirectCostScheduleEditing,
        /// <summary>
        /// The caption SubItem is written as one word, without a space.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("SubItem")] DirectCostScheduleSubItem,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Properties")]
        DirectCostScheduleProperties,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Display")] DirectCostScheduleDisplay,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Navigation")]
        DirectCostScheduleNavigation,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Grid")] DirectCostScheduleGrid,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Reports")] DirectCostScheduleReports,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Help")] DirectCostScheduleHelp,
        /// <summary>
        /// On the schedule pages the Invisible group is declared last. On the cost estimate pages
        /// below it is declared first. Any ordering taken from member values differs between the
        /// two kinds of page.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Invisible")]
        DirectCostScheduleInvisible,

        /// <summary>
        /// OverheadCostSchedule declares the same eleven captions as DirectCostSchedule, from
        /// General to Invisible, in the same order. Each overhead member is therefore exactly
        /// eleven above its direct twin; for example, OverheadCostScheduleGeneral minus
        /// DirectCostScheduleGeneral is 11.
        /// </summary>
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("General")]
        OverheadCostScheduleGeneral,
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Item Formatting")]
        OverheadCostScheduleItemFormatting,
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Editing")]
        OverheadCostScheduleEditing,
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("SubItem")]
        OverheadCostScheduleSubItem,
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Properties")]
        OverheadCostScheduleProperties,
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Display")]
        OverheadCostScheduleDisplay,
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Navigation")]
        OverheadCostScheduleNavigation,
        /// <summary>
        /// The action-named member Grid near the end also names OverheadCostSchedule with caption
        /// Grid, so it carries the same attributes as this member.
        /// </summary>
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Grid")] OverheadCostScheduleGrid,
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Reports")]
        OverheadCostScheduleReports,
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Help")] OverheadCostScheduleHelp,
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Invisible")]
        OverheadCostScheduleInvisible,

        /// <summary>
        /// PenaltyRateClassifications also receives EditActions, GridEditActions, LayoutActions and
        /// ViewActionsGroup from the action-named members near the end.
        /// </summary>
        [RibbonPage(RibbonPage.PenaltyRateClassifications), RibbonCaption("General")]
        PenaltyRateClassificationsGeneral,
        [RibbonPage(RibbonPage.PenaltyRateClassifications), RibbonCaption("Editing")]
        PenaltyRateClassificationsEditing,
        [RibbonPage(RibbonPage.PenaltyRateClassifications), RibbonCaption("Display")]
        PenaltyRateClassificationsDisplay,
        [RibbonPage(RibbonPage.PenaltyRateClassifications), RibbonCaption("Grid")]
        PenaltyRateClassificationsGrid,

        /// <summary>
        /// QuotationComparisons runs General, Editing, Display, Analysis, Grid, Reports and Help.
        /// SubcontractorComparisons, further down, has the same first six captions in the same
        /// order but no Help.
        /// </summary>
        [RibbonPage(RibbonPage.QuotationComparisons), RibbonCaption("General")]
        QuotationComparisonsGeneral,
        [RibbonPage(RibbonPage.QuotationComparisons), RibbonCaption("Editing")]
        QuotationComparisonsEditing,
        [RibbonPage(RibbonPage.QuotationComparisons), RibbonCaption("Display")]
        QuotationComparisonsDisplay,
        [RibbonPage(RibbonPage.QuotationComparisons), RibbonCaption("Analysis")]
        QuotationComparisonsAnalysis,
        [RibbonPage(RibbonPage.QuotationComparisons), RibbonCaption("Grid")] QuotationComparisonsGrid,
        [RibbonPage(RibbonPage.QuotationComparisons), RibbonCaption("Reports")]
        QuotationComparisonsReports,
        [RibbonPage(RibbonPage.QuotationComparisons), RibbonCaption("Help")] QuotationComparisonsHelp,

        /// <summary>
        /// QuotationComparisonDetails carries a Select group, as SubcontractorComparisonDetails
        /// does. The action-named member QuotationComparisonDetailsReport also names this page, not
        /// a report page, despite its name.
        /// </summary>
        [RibbonPage(RibbonPage.QuotationComparisonDetails), RibbonCaption("General")]
        QuotationComparisonDetailsGeneral,
        [RibbonPage(RibbonPage.QuotationComparisonDetails), RibbonCaption("Editing")]
        QuotationComparisonDetailsEditing,
        [RibbonPage(RibbonPage.QuotationComparisonDetails), RibbonCaption("Select")]
        QuotationComparisonDetailsSelect,
        [RibbonPage(RibbonPage.QuotationComparisonDetails), RibbonCaption("Analysis")]
        QuotationComparisonDetailsAnalysis,
        [RibbonPage(RibbonPage.QuotationComparisonDetails), RibbonCaption("Display")]
        QuotationComparisonDetailsDisplay,
        [RibbonPage(RibbonPage.QuotationComparisonDetails), RibbonCaption("Grid")]
        QuotationComparisonDetailsGrid,
        /// <summary>
        /// QuotationComparisonDetailsReports here and QuotationComparisonDetailsReport near the end
        /// differ by one letter. They are separate members with different captions, and Enum.Parse
        /// matches whole names, so each string resolves to only one of them.
        /// </summary>
        [RibbonPage(RibbonPage.QuotationComparisonDetails), RibbonCaption("Reports")]
        QuotationComparisonDetailsReports,
        /// <summary>
        /// The caption is "Export" but the member name ends in Exports. Name and caption are
        /// independent.
        /// </summary>
        [RibbonPage(RibbonPage.QuotationComparisonDetails), RibbonCaption("Export")]
        QuotationComparisonDetailsExports,
        [RibbonPage(RibbonPage.QuotationComparisonDetails), RibbonCaption("Help")]
        QuotationComparisonDetailsHelp,

        /// <summary>
        /// CopyPaste and Expert near the end also name QuotationComparisonQuoteDetails.
        /// </summary>
        [RibbonPage(RibbonPage.QuotationComparisonQuoteDetails), RibbonCaption("General")]
        QuotationComparisonQuoteDetailsGeneral,
        [RibbonPage(RibbonPage.QuotationComparisonQuoteDetails), RibbonCaption("Editing")]
        QuotationComparisonQuoteDetailsEditing,
        [RibbonPage(RibbonPage.QuotationComparisonQuoteDetails), RibbonCaption("Display")]
        QuotationComparisonQuoteDetailsDisplay,
        [RibbonPage(RibbonPage.QuotationComparisonQuoteDetails), RibbonCaption("Grid")]
        QuotationComparisonQuoteDetailsGrid,
        [RibbonPage(RibbonPage.QuotationComparisonQuoteDetails), RibbonCaption("Reports")]
        QuotationComparisonQuoteDetailsReports,
        /// <summary>
        /// As above, the caption is "Export" while the name ends in Exports.
        /// </summary>
        [RibbonPage(RibbonPage.QuotationComparisonQuoteDetails), RibbonCaption("Export")]
        QuotationComparisonQuoteDetailsExports,
        [RibbonPage(RibbonPage.QuotationComparisonQuoteDetails), RibbonCaption("Help")]
        QuotationComparisonQuoteDetailsHelp,

        /// <summary>
        /// QuotationResourcesCopyPasteGroup near the end also names
        /// QuotationComparisonManageResources, although its name does not start with the page name.
        /// </summary>
        [RibbonPage(RibbonPage.QuotationComparisonManageResources), RibbonCaption("General")]
        QuotationComparisonManageResourcesGeneral,
        [RibbonPage(RibbonPage.QuotationComparisonManageResources), RibbonCaption("Editing")]
        QuotationComparisonManageResourcesEditing,
        [RibbonPage(RibbonPage.QuotationComparisonManageResources), RibbonCaption("Display")]
        QuotationComparisonManageResourcesDisplay,
        [RibbonPage(RibbonPage.QuotationComparisonManageResources), RibbonCaption("Grid")]
        QuotationComparisonManageResourcesGrid,
        [RibbonPage(RibbonPage.QuotationComparisonManageResources), RibbonCaption("Help")]
        QuotationComparisonManageResourcesHelp,

        /// <summary>
        /// QuotationComparisonAnalysis has General and Display only, the same pair as
        /// SubcontractorComparisonAnalysis further down.
        /// </summary>
        [RibbonPage(RibbonPage.QuotationComparisonAnalysis), RibbonCaption("General")]
        QuotationComparisonAnalysisGeneral,
        [RibbonPage(RibbonPage.QuotationComparisonAnalysis), RibbonCaption("Display")]
        QuotationComparisonAnalysisDisplay,

        /// <summary>
        /// Invisible is the first group on each cost estimate page, so it has the lowest value
        /// among that page's groups.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostCostEstimate), RibbonCaption("Invisible")]
        DirectCostCostEstimateInvisible,
        /// <summary>
        /// Taking DirectCostCostEstimateInvisible as n, General is n+1, and the twelve groups of
        /// this page end at Help, n+11. OverheadCostCostEstimate follows at once with the same
        /// twelve captions in the same order.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostCostEstimate), RibbonCaption("General")]
        DirectCostCostEstimateGeneral,
        [RibbonPage(RibbonPage.DirectCostCostEstimate), RibbonCaption("Item Formatting")]
        DirectCostCostEstimateItemFormatting,
        [RibbonPage(RibbonPage.DirectCostCostEstimate), RibbonCaption("Editing")]
        DirectCostCostEstimateEditing,
        [RibbonPage(RibbonPage.DirectCostCostEstimate), RibbonCaption("Display")]
        DirectCostCostEstimateDisplay,
        /// <summary>
        /// Among the cost estimate pages, Schedule Item appears only on the direct and overhead
        /// ones. The matrix template, group resource, subcontractor item and the two independent
        /// cost estimate pages have no such group.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostCostEstimate), RibbonCaption("Schedule Item")]
        DirectCostCostEstimateScheduleItem,
        [RibbonPage(RibbonPage.DirectCostCostEstimate), RibbonCaption("Cost Estimate")]
        DirectCostCostEstimateCostEstimate,
        [RibbonPage(RibbonPage.DirectCostCostEstimate), RibbonCaption("Properties")]
        DirectCostCostEstimateProperties,
        [RibbonPage(RibbonPage.DirectCostCostEstimate), RibbonCaption("Navigation")]
        DirectCostCostEstimateNavigation,
        [RibbonPage(RibbonPage.DirectCostCostEstimate), RibbonCaption("Grid")]
        DirectCostCostEstimateGrid,
        /// <summary>
        /// Reports appears on this page and on the overhead and group resource cost estimate pages.
        /// It is absent from the matrix template, subcontractor item and both independent cost
        /// estimate pages.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostCostEstimate), RibbonCaption("Reports")]
        DirectCostCostEstimateReports,
        [RibbonPage(RibbonPage.DirectCostCostEstimate), RibbonCaption("Help")]
        DirectCostCostEstimateHelp,

        /// <summary>
        /// OverheadCostCostEstimate repeats the direct page's twelve captions in order, so each
        /// overhead member sits exactly twelve above its direct twin.
        /// </summary>
        [RibbonPage(RibbonPage.OverheadCostCostEstimate), RibbonCaption("Invisible")]
        OverheadCostCostEstimateInvisible,
        [RibbonPage(RibbonPage.OverheadCostCostEstimate), RibbonCaption("General")]
        OverheadCostCostEstimateGeneral,
        [RibbonPage(RibbonPage.OverheadCostCostEstimate), RibbonCaption("Item Formatting")]
        OverheadCostCostEstimateItemFormatting,
        [RibbonPage(RibbonPage.OverheadCostCostEstimate), RibbonCaption("Editing")]
        OverheadCostCostEstimateEditing,
        [RibbonPage(RibbonPage.OverheadCostCostEstimate), RibbonCaption("Display")]
        OverheadCostCostEstimateDisplay,
        [RibbonPage(RibbonPage.OverheadCostCostEstimate), RibbonCaption("Schedule Item")]
        OverheadCostCostEstimateScheduleItem,
        [RibbonPage(RibbonPage.OverheadCostCostEstimate), RibbonCaption("Cost Estimate")]
        OverheadCostCostEstimateCostEstimate,
        [RibbonPage(RibbonPage.OverheadCostCostEstimate), RibbonCaption("Properties")]
        OverheadCostCostEstimateProperties,
        [RibbonPage(RibbonPage.OverheadCostCostEstimate), RibbonCaption("Navigation")]
        OverheadCostCostEstimateNavigation,
        [RibbonPage(RibbonPage.OverheadCostCostEstimate), RibbonCaption("Grid")]
        OverheadCostCostEstimateGrid,
        [RibbonPage(RibbonPage.OverheadCostCostEstimate), RibbonCaption("Reports")]
        OverheadCostCostEstimateReports,
        [RibbonPage(RibbonPage.OverheadCostCostEstimate), RibbonCaption("Help")]
        OverheadCostCostEstimateHelp,



        /// <summary>
        /// This page drops Schedule Item and Reports, which leaves ten groups from Invisible to
        /// Help.
        /// </summary>
        [RibbonPage(RibbonPage.MatrixCostEstimateTemplateCostEstimate), RibbonCaption("Invisible")]
        MatrixCostEstimateTemplateCostEstimateInvisible,
        [RibbonPage(RibbonPage.MatrixCostEstimateTemplateCostEstimate), RibbonCaption("General")]
        MatrixCostEstimateTemplateCostEstimateGeneral,
        [RibbonPage(RibbonPage.MatrixCostEstimateTemplateCostEstimate), RibbonCaption("Item Formatting")]
        MatrixCostEstimateTemplateCostEstimateItemFormatting,
        [RibbonPage(RibbonPage.MatrixCostEstimateTemplateCostEstimate), RibbonCaption("Editing")]
        MatrixCostEstimateTemplateCostEstimateEditing,
        [RibbonPage(RibbonPage.MatrixCostEstimateTemplateCostEstimate), RibbonCaption("Display")]
        MatrixCostEstimateTemplateCostEstimateDisplay,
        [RibbonPage(RibbonPage.MatrixCostEstimateTemplateCostEstimate), RibbonCaption("Cost Estimate")]
        MatrixCostEstimateTemplateCostEstimateCostEstimate,
        [RibbonPage(RibbonPage.MatrixCostEstimateTemplateCostEstimate), RibbonCaption("Properties")]
        MatrixCostEstimateTemplateCostEstimateProperties,
        [RibbonPage(RibbonPage.MatrixCostEstimateTemplateCostEstimate), RibbonCaption("Navigation")]
        MatrixCostEstimateTemplateCostEstimateNavigation,
        [RibbonPage(RibbonPage.MatrixCostEstimateTemplateCostEstimate), RibbonCaption("Grid")]
        MatrixCostEstimateTemplateCostEstimateGrid,
        [RibbonPage(RibbonPage.MatrixCostEstimateTemplateCostEstimate), RibbonCaption("Help")]
        MatrixCostEstimateTemplateCostEstimateHelp,

        /// <summary>
        /// GroupResourceCostEstimate keeps Reports but has no Schedule Item, giving it eleven
        /// groups.
        /// </summary>
        [RibbonPage(RibbonPage.GroupResourceCostEstimate), RibbonCaption("Invisible")]
        GroupResourceCostEstimateInvisible,
        [RibbonPage(RibbonPage.GroupResourceCostEstimate), RibbonCaption("General")]
        GroupResourceCostEstimateGeneral,
        [RibbonPage(RibbonPage.GroupResourceCostEstimate), RibbonCaption("Item Formatting")]
        GroupResourceCostEstimateItemFormatting,
        [RibbonPage(RibbonPage.GroupResourceCostEstimate), RibbonCaption("Editing")]
        GroupResourceCostEstimateEditing,
        [RibbonPage(RibbonPage.GroupResourceCostEstimate), RibbonCaption("Display")]
        GroupResourceCostEstimateDisplay,
        [RibbonPage(RibbonPage.GroupResourceCostEstimate), RibbonCaption("Cost Estimate")]
        GroupResourceCostEstimateCostEstimate,
        [RibbonPage(RibbonPage.GroupResourceCostEstimate), RibbonCaption("Properties")]
        GroupResourceCostEstimateProperties,
        [RibbonPage(RibbonPage.GroupResourceCostEstimate), RibbonCaption("Navigation")]
        GroupResourceCostEstimateNavigation,
        [RibbonPage(RibbonPage.GroupResourceCostEstimate), RibbonCaption("Grid")]
        GroupResourceCostEstimateGrid,
        [RibbonPage(RibbonPage.GroupResourceCostEstimate), RibbonCaption("Reports")]
        GroupResourceCostEstimateReports,
        [RibbonPage(RibbonPage.GroupResourceCostEstimate), RibbonCaption("Help")]
        GroupResourceCostEstimateHelp,

        /// <summary>
        /// SubcontractorItemCostEstimate has the same ten captions as the matrix template cost
        /// estimate page, in the same order.
        /// </summary>
        [RibbonPage(RibbonPage.SubcontractorItemCostEstimate), RibbonCaption("Invisible")]
        SubcontractorItemCostEstimateInvisible,
        [RibbonPage(RibbonPage.SubcontractorItemCostEstimate), RibbonCaption("General")]
        SubcontractorItemCostEstimateGeneral,
        [RibbonPage(RibbonPage.SubcontractorItemCostEstimate), RibbonCaption("Item Formatting")]
        SubcontractorItemCostEstimateItemFormatting,
        [RibbonPage(RibbonPage.SubcontractorItemCostEstimate), RibbonCaption("Editing")]
        SubcontractorItemCostEstimateEditing,
        [RibbonPage(RibbonPage.SubcontractorItemCostEstimate), RibbonCaption("Display")]
        SubcontractorItemCostEstimateDisplay,
        [RibbonPage(RibbonPage.SubcontractorItemCostEstimate), RibbonCaption("Cost Estimate")]
        SubcontractorItemCostEstimateCostEstimate,
        [RibbonPage(RibbonPage.SubcontractorItemCostEstimate), RibbonCaption("Properties")]
        SubcontractorItemCostEstimateProperties,
        [RibbonPage(RibbonPage.SubcontractorItemCostEstimate), RibbonCaption("Navigation")]
        SubcontractorItemCostEstimateNavigation,
        [RibbonPage(RibbonPage.SubcontractorItemCostEstimate), RibbonCaption("Grid")]
        SubcontractorItemCostEstimateGrid,
        [RibbonPage(RibbonPage.SubcontractorItemCostEstimate), RibbonCaption("Help")]
        SubcontractorItemCostEstimateHelp,

        /// <summary>
        /// This member's name lacks the word Cost that its sibling groups on
        /// QuotationIndependentCostEstimate carry. It still belongs to that page through the
        /// attribute.
        /// </summary>
        [RibbonPage(RibbonPage.QuotationIndependentCostEstimate), RibbonCaption("Invisible")]
        QuotationIndependentEstimateInvisible,
        /// <summary>
        /// Besides these groups, QuotationIndependentCostEstimate is named by the six
        /// COST_ESTIMATE_ members and by CommonRibbonGroup, QuotationChooserRibbonGroup,
        /// QuotationPositionRibbonGroup and QuotationRibbonGroup near the end of the enum.
        /// </summary>
        [RibbonPage(RibbonPage.QuotationIndependentCostEstimate), RibbonCaption("General")]
        QuotationIndependentCostEstimateGeneral,
        [RibbonPage(RibbonPage.QuotationIndependentCostEstimate), RibbonCaption("Item Formatting")]
        QuotationIndependentCostEstimateItemFormatting,
        [RibbonPage(RibbonPage.QuotationIndependentCostEstimate), RibbonCaption("Editing")]
        QuotationIndependentCostEstimateEditing,
        [RibbonPage(RibbonPage.QuotationIndependentCostEstimate), RibbonCaption("Display")]
        QuotationIndependentCostEstimateDisplay,
        [RibbonPage(RibbonPage.QuotationIndependentCostEstimate), RibbonCaption("Cost Estimate")]
        QuotationIndependentCostEstimateCostEstimate,
        [RibbonPage(RibbonPage.QuotationIndependentCostEstimate), RibbonCaption("Properties")]
        QuotationIndependentCostEstimateProperties,
        [RibbonPage(RibbonPage.QuotationIndependentCostEstimate), RibbonCaption("Navigation")]
        QuotationIndependentCostEstimateNavigation,
        [RibbonPage(RibbonPage.QuotationIndependentCostEstimate), RibbonCaption("Grid")]
        QuotationIndependentCostEstimateGrid,
        [RibbonPage(RibbonPage.QuotationIndependentCostEstimate), RibbonCaption("Help")]
        QuotationIndependentCostEstimateHelp,

        /// <summary>
        /// SubcontractorComparisonIndependentCostEstimate has the ten-caption set of the matrix
        /// template page. Many action-named members near the end, such as CostEstimateLeft,
        /// CostEstimateRight, RecordLine, GroupClearEdit and GroupShowHide, also name this page.
        /// </summary>
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Invisible")]
        SubcontractorComparisonIndependentCostEstimateInvisible,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("General")]
        SubcontractorComparisonIndependentCostEstimateGeneral,
        /// <summary>
        /// The attribute list is split across two lines inside one pair of brackets. Both
        /// attributes still apply to the member that follows.
        /// </summary>
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate),
         RibbonCaption("Item Formatting")]
        SubcontractorComparisonIndependentCostEstimateItemFormatting,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Editing")]
        SubcontractorComparisonIndependentCostEstimateEditing,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Display")]
        SubcontractorComparisonIndependentCostEstimateDisplay,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Cost Estimate")]
        SubcontractorComparisonIndependentCostEstimateCostEstimate,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Properties")]
        SubcontractorComparisonIndependentCostEstimateProperties,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Navigation")]
        SubcontractorComparisonIndependentCostEstimateNavigation,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Grid")]
        SubcontractorComparisonIndependentCostEstimateGrid,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Help")]
        SubcontractorComparisonIndependentCostEstimateHelp,

        /// <summary>
        /// Each analysis sub-page below has at least a General group and usually a Display group.
        /// </summary>
        [RibbonPage(RibbonPage.AnalysisCodeFlow), RibbonCaption("General")] AnalysisCodeFlowGeneral,
        /// <summary>
        /// AnalysisCodeFlow has only General and Display.
        /// </summary>
        [RibbonPage(RibbonPage.AnalysisCodeFlow), RibbonCaption("Display")] AnalysisCodeFlowDisplay,

        /// <summary>
        /// AnalysisCodeIntersection has General and Display only.
        /// </summary>
        [RibbonPage(RibbonPage.AnalysisCodeIntersection), RibbonCaption("General")]
        AnalysisCodeIntersectionGeneral,
        [RibbonPage(RibbonPage.AnalysisCodeIntersection), RibbonCaption("Display")]
        AnalysisCodeIntersectionDisplay,

        /// <summary>
        /// Enum.Parse with the text AnalysisCostFlow returns the group on the Analysis page, worth
        /// 11, and nothing on this AnalysisCostFlow page. The groups here have to be named in full,
        /// as AnalysisCostFlowGeneral or AnalysisCostFlowDisplay.
        /// </summary>
        [RibbonPage(RibbonPage.AnalysisCostFlow), RibbonCaption("General")] AnalysisCostFlowGeneral,
        [RibbonPage(RibbonPage.AnalysisCostFlow), RibbonCaption("Display")] AnalysisCostFlowDisplay,

        /// <summary>
        /// AnalysisEscalationScheduleItemAnalysis carries General, Editing, Display and Grid.
        /// AnalysisAnticipatedValueAnalysis repeats that set in the same order.
        /// </summary>
        [RibbonPage(RibbonPage.AnalysisEscalationScheduleItemAnalysis), RibbonCaption("General")]
        AnalysisEscalationScheduleItemAnalysisGeneral,
        [RibbonPage(RibbonPage.AnalysisEscalationScheduleItemAnalysis), RibbonCaption("Editing")]
        AnalysisEscalationScheduleItemAnalysisEditing,
        [RibbonPage(RibbonPage.AnalysisEscalationScheduleItemAnalysis), RibbonCaption("Display")]
        AnalysisEscalationScheduleItemAnalysisDisplay,
        [RibbonPage(RibbonPage.AnalysisEscalationScheduleItemAnalysis), RibbonCaption("Grid")]
        AnalysisEscalationScheduleItemAnalysisGrid,

        [RibbonPage(RibbonPage.AnalysisAnticipatedValueAnalysis), RibbonCaption("General")]
        AnalysisAnticipatedValueAnalysisGeneral,
        [RibbonPage(RibbonPage.AnalysisAnticipatedValueAnalysis), RibbonCaption("Editing")]
        AnalysisAnticipatedValueAnalysisEditing,
        [RibbonPage(RibbonPage.AnalysisAnticipatedValueAnalysis), RibbonCaption("Display")]
        AnalysisAnticipatedValueAnalysisDisplay,
        [RibbonPage(RibbonPage.AnalysisAnticipatedValueAnalysis), RibbonCaption("Grid")]
        AnalysisAnticipatedValueAnalysisGrid,

        /// <summary>
        /// AnalysisCurrencyAnalysis adds Reports to the General, Editing, Display and Grid set.
        /// </summary>
        [RibbonPage(RibbonPage.AnalysisCurrencyAnalysis), RibbonCaption("General")]
        AnalysisCurrencyAnalysisGeneral,
        [RibbonPage(RibbonPage.AnalysisCurrencyAnalysis), RibbonCaption("Editing")]
        AnalysisCurrencyAnalysisEditing,
        [RibbonPage(RibbonPage.AnalysisCurrencyAnalysis), RibbonCaption("Display")]
        AnalysisCurrencyAnalysisDisplay,
        [RibbonPage(RibbonPage.AnalysisCurrencyAnalysis), RibbonCaption("Grid")]
        AnalysisCurrencyAnalysisGrid,
        [RibbonPage(RibbonPage.AnalysisCurrencyAnalysis), RibbonCaption("Reports")]
        AnalysisCurrencyAnalysisReports,

        /// <summary>
        /// The page identifier is spelled AnalysisProjectAnaylsis in RibbonPage. It has to be
        /// written that way here to compile, while the member names use Analysis.
        /// </summary>
        [RibbonPage(RibbonPage.AnalysisProjectAnaylsis), RibbonCaption("General")]
        AnalysisProjectAnalysisGeneral,
        /// <summary>
        /// All four members of this page name the same RibbonPage identifier. Renaming it in
        /// RibbonPage would require changing each of them, or this file stops compiling.
        /// </summary>
        [RibbonPage(RibbonPage.AnalysisProjectAnaylsis), RibbonCaption("Display")]
        AnalysisProjectAnalysisDisplay,
        [RibbonPage(RibbonPage.AnalysisProjectAnaylsis), RibbonCaption("Grid")]
        AnalysisProjectAnalysisGrid,
        [RibbonPage(RibbonPage.AnalysisProjectAnaylsis), RibbonCaption("Reports")]
        AnalysisProjectAnalysisReports,

        /// <summary>
        /// AnalysisProjectSavePointsComparison has General and Display only. ProjectSavePoints is a
        /// separate page further down.
        /// </summary>
        [RibbonPage(RibbonPage.AnalysisProjectSavePointsComparison), RibbonCaption("General")]
        AnalysisProjectSavePointsComparisonGeneral,
        [RibbonPage(RibbonPage.AnalysisProjectSavePointsComparison), RibbonCaption("Display")]
        AnalysisProjectSavePointsComparisonDisplay,

        /// <summary>
        /// AnalysisResourceFlow has General and Display. Its individual and summarised graph pages
        /// below are separate RibbonPage values with one General group each.
        /// </summary>
        [RibbonPage(RibbonPage.AnalysisResourceFlow), RibbonCaption("General")]
        AnalysisResourceFlowGeneral,
        [RibbonPage(RibbonPage.AnalysisResourceFlow), RibbonCaption("Display")]
        AnalysisResourceFlowDisplay,

        /// <summary>
        /// AnalysisUserColumnAnalysis runs General, Display, Grid, Reports and Help, with no
        /// Editing group. Its pie chart is a separate page with General and Display.
        /// </summary>
        [RibbonPage(RibbonPage.AnalysisUserColumnAnalysis), RibbonCaption("General")]
        AnalysisUserColumnAnalysisGeneral,
        [RibbonPage(RibbonPage.AnalysisUserColumnAnalysis), RibbonCaption("Display")]
        AnalysisUserColumnAnalysisDisplay,
        [RibbonPage(RibbonPage.AnalysisUserColumnAnalysis), RibbonCaption("Grid")]
        AnalysisUserColumnAnalysisGrid,
        [RibbonPage(RibbonPage.AnalysisUserColumnAnalysis), RibbonCaption("Reports")]
        AnalysisUserColumnAnalysisReports,
        [RibbonPage(RibbonPage.AnalysisUserColumnAnalysis), RibbonCaption("Help")]
        AnalysisUserColumnAnalysisHelp,

        [RibbonPage(RibbonPage.AnalysisResourceFlowIndividualGraph), RibbonCaption("General")]
        AnalysisResourceFlowIndividualGraphGeneral,

        [RibbonPage(RibbonPage.AnalysisResourceFlowSummarisedGraph), RibbonCaption("General")]
        AnalysisResourceFlowSummarisedGraphGeneral,

        [RibbonPage(RibbonPage.AnalysisUserColumnAnalysisPieChart), RibbonCaption("General")]
        AnalysisUserColumnAnalysisPieChartGeneral,
        [RibbonPage(RibbonPage.AnalysisUserColumnAnalysisPieChart), RibbonCaption("Display")]
        AnalysisUserColumnAnalysisPieChartDisplay,

        /// <summary>
        /// The cash flow results page and its graph, scenario options and scenario list pages
        /// follow.
        /// </summary>
        [RibbonPage(RibbonPage.CashFlowResults), RibbonCaption("General")] CashFlowResultsGeneral,
        /// <summary>
        /// CashFlowResults runs General, Display, Grid and Reports. CashFlowResultsReport, declared
        /// near the top with value 34, is a different page.
        /// </summary>
        [RibbonPage(RibbonPage.CashFlowResults), RibbonCaption("Display")] CashFlowResultsDisplay,
        [RibbonPage(RibbonPage.CashFlowResults), RibbonCaption("Grid")] CashFlowResultsGrid,
        [RibbonPage(RibbonPage.CashFlowResults), RibbonCaption("Reports")] CashFlowResultsReports,

        /// <summary>
        /// CashFlowResultsGraph also receives CashFlowCashFlowGraphData from the action-named
        /// members.
        /// </summary>
        [RibbonPage(RibbonPage.CashFlowResultsGraph), RibbonCaption("General")]
        CashFlowResultsGraphGeneral,

        /// <summary>
        /// CashFlowScenarioOptions has General and Editing only.
        /// </summary>
        [RibbonPage(RibbonPage.CashFlowScenarioOptions), RibbonCaption("General")]
        CashFlowScenarioOptionsGeneral,
        [RibbonPage(RibbonPage.CashFlowScenarioOptions), RibbonCaption("Editing")]
        CashFlowScenarioOptionsEditing,

        /// <summary>
        /// CashFlowScenarioList also receives CashFlowScenario and the very last member of the enum
        /// from the action-named run.
        /// </summary>
        [RibbonPage(RibbonPage.CashFlowScenarioList), RibbonCaption("General")]
        CashFlowScenarioListGeneral,
        [RibbonPage(RibbonPage.CashFlowScenarioList), RibbonCaption("Editing")]
        CashFlowScenarioListEditing,
        [RibbonPage(RibbonPage.CashFlowScenarioList), RibbonCaption("Display")]
        CashFlowScenarioListDisplay,
        [RibbonPage(RibbonPage.CashFlowScenarioList), RibbonCaption("Grid")] CashFlowScenarioListGrid,

        /// <summary>
        /// DirectGoTo and ItemsRibbonPageCategoryItemsEditSpreadsheet near the end also name
        /// DirectCostQuantitiesOverTime.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostQuantitiesOverTime), RibbonCaption("General")]
        DirectCostQuantitiesOverTimeGeneral,
        [RibbonPage(RibbonPage.DirectCostQuantitiesOverTime), RibbonCaption("Editing")]
        DirectCostQuantitiesOverTimeEditing,
        [RibbonPage(RibbonPage.DirectCostQuantitiesOverTime), RibbonCaption("Grid")]
        DirectCostQuantitiesOverTimeGrid,

        /// <summary>
        /// OverheadCostQuantitiesOverTime mirrors the direct page's General, Editing and Grid
        /// groups.
        /// </summary>
        [RibbonPage(RibbonPage.OverheadCostQuantitiesOverTime), RibbonCaption("General")]
        OverheadCostQuantitiesOverTimeGeneral,
        [RibbonPage(RibbonPage.OverheadCostQuantitiesOverTime), RibbonCaption("Editing")]
        OverheadCostQuantitiesOverTimeEditing,
        [RibbonPage(RibbonPage.OverheadCostQuantitiesOverTime), RibbonCaption("Grid")]
        OverheadCostQuantitiesOverTimeGrid,

        /// <summary>
        /// The code set and code allocation pages follow. Allocation pages carry an Allocations
        /// group.
        /// </summary>
        [RibbonPage(RibbonPage.CodeSets), RibbonCaption("General")] CodeSetsGeneral,
        /// <summary>
        /// CodeSets has General, Editing, Grid and Reports, with no Display group.
        /// </summary>
        [RibbonPage(RibbonPage.CodeSets), RibbonCaption("Editing")] CodeSetsEditing,
        [RibbonPage(RibbonPage.CodeSets), RibbonCaption("Grid")] CodeSetsGrid,
        [RibbonPage(RibbonPage.CodeSets), RibbonCaption("Reports")] CodeSetsReports,

        /// <summary>
        /// CodeDetail is also named by DetailSubBar, Main_CodesActions, OutlineViewExtension,
        /// TopPane and TopPaneEdit near the end of the enum.
        /// </summary>
        [RibbonPage(RibbonPage.CodeDetail), RibbonCaption("General")] CodeDetailGeneral,
        [RibbonPage(RibbonPage.CodeDetail), RibbonCaption("Editing")] CodeDetailEditing,
        [RibbonPage(RibbonPage.CodeDetail), RibbonCaption("Allocations")] CodeDetailAllocations,
        [RibbonPage(RibbonPage.CodeDetail), RibbonCaption("Display")] CodeDetailDisplay,
        [RibbonPage(RibbonPage.CodeDetail), RibbonCaption("Grid")] CodeDetailGrid,
        [RibbonPage(RibbonPage.CodeDetail), RibbonCaption("Reports")] CodeDetailReports,

        /// <summary>
        /// ResourceCodeAllocation has no Editing group. ResourceAllocation near the end also names
        /// this page, while ResourceCodeAllocationsReport is a separate report page.
        /// </summary>
        [RibbonPage(RibbonPage.ResourceCodeAllocation), RibbonCaption("General")]
        ResourceCodeAllocationGeneral,
        [RibbonPage(RibbonPage.ResourceCodeAllocation), RibbonCaption("Allocations")]
        ResourceCodeAllocationAllocations,
        [RibbonPage(RibbonPage.ResourceCodeAllocation), RibbonCaption("Display")]
        ResourceCodeAllocationDisplay,
        [RibbonPage(RibbonPage.ResourceCodeAllocation), RibbonCaption("Grid")]
        ResourceCodeAllocationGrid,
        [RibbonPage(RibbonPage.ResourceCodeAllocation), RibbonCaption("Reports")]
        ResourceCodeAllocationReports,

        /// <summary>
        /// CostAllocationsAdditional near the end also names DirectCostScheduleItemCodeAllocation.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostScheduleItemCodeAllocation), RibbonCaption("General")]
        DirectCostScheduleItemCodeAllocationGeneral,
        [RibbonPage(RibbonPage.DirectCostScheduleItemCodeAllocation), RibbonCaption("Editing")]
        DirectCostScheduleItemCodeAllocationEditing,
        [RibbonPage(RibbonPage.DirectCostScheduleItemCodeAllocation), RibbonCaption("Allocations")]
        DirectCostScheduleItemCodeAllocationAllocations,
        /// <summary>
        /// This member carries the same page and caption as
        /// DirectCostScheduleItemCodeAllocationEditing. The page and caption pair alone therefore
        /// does not tell the two apart; only the member itself does. Its name also starts with
        /// DirectCostEstimateCode, but its page is DirectCostScheduleItemCodeAllocation, as the
        /// attribute states.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostScheduleItemCodeAllocation), RibbonCaption("Editing")]
        DirectCostEstimateCodeEditingAllocations,
        [RibbonPage(RibbonPage.DirectCostScheduleItemCodeAllocation), RibbonCaption("Display")]
        DirectCostScheduleItemCodeAllocationDisplay,
        [RibbonPage(RibbonPage.DirectCostScheduleItemCodeAllocation), RibbonCaption("Grid")]
        DirectCostScheduleItemCodeAllocationGrid,
        /// <summary>
        /// The caption here is the singular "Report", unlike the "Reports" used on most pages.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostScheduleItemCodeAllocation), RibbonCaption("Report")]
        DirectCostScheduleItemCodeAllocationReport,

        /// <summary>
        /// The overhead schedule item allocation page has a single Editing member. Here page plus
        /// caption Editing picks out one member, unlike on the direct page above.
        /// </summary>
        [RibbonPage(RibbonPage.OverheadCostScheduleItemCodeAllocation), RibbonCaption("General")]
        OverheadCostScheduleItemCodeAllocationGeneral,
        [RibbonPage(RibbonPage.OverheadCostScheduleItemCodeAllocation), RibbonCaption("Editing")]
        OverheadCostScheduleItemCodeAllocationEditing,
        [RibbonPage(RibbonPage.OverheadCostScheduleItemCodeAllocation), RibbonCaption("Allocations")]
        OverheadCostScheduleItemCodeAllocationAllocations,
        [RibbonPage(RibbonPage.OverheadCostScheduleItemCodeAllocation), RibbonCaption("Display")]
        OverheadCostScheduleItemCodeAllocationDisplay,
        [RibbonPage(RibbonPage.OverheadCostScheduleItemCodeAllocation), RibbonCaption("Grid")]
        OverheadCostScheduleItemCodeAllocationGrid,
        /// <summary>
        /// Same singular "Report" caption as the direct cost code allocation page.
        /// </summary>
        [RibbonPage(RibbonPage.OverheadCostScheduleItemCodeAllocation), RibbonCaption("Report")]
        OverheadCostScheduleItemCodeAllocationReport,

        /// <summary>
        /// GroupResourceCostEstimateCodeAllocation has no Editing group. Resource near the end also
        /// names this page.
        /// </summary>
        [RibbonPage(RibbonPage.GroupResourceCostEstimateCodeAllocation), RibbonCaption("General")]
        GroupResourceCostEstimateCodeAllocationGeneral,
        [RibbonPage(RibbonPage.GroupResourceCostEstimateCodeAllocation), RibbonCaption("Allocations")]
        GroupResourceCostEstimateCodeAllocationAllocations,
        [RibbonPage(RibbonPage.GroupResourceCostEstimateCodeAllocation), RibbonCaption("Display")]
        GroupResourceCostEstimateCodeAllocationDisplay,
        [RibbonPage(RibbonPage.GroupResourceCostEstimateCodeAllocation), RibbonCaption("Grid")]
        GroupResourceCostEstimateCodeAllocationGrid,

        /// <summary>
        /// On this page Allocations is declared before Editing, while on
        /// DirectCostScheduleItemCodeAllocation Editing comes first, so the two pages differ in
        /// value order. DirectSchedule near the end also names this page.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostEstimateCodeAllocation), RibbonCaption("General")]
        DirectCostEstimateCodeAllocationGeneral,
        [RibbonPage(RibbonPage.DirectCostEstimateCodeAllocation), RibbonCaption("Allocations")]
        DirectCostEstimateCodeAllocationAllocations,
        [RibbonPage(RibbonPage.DirectCostEstimateCodeAllocation), RibbonCaption("Editing")]
        DirectCostEstimateCodeAllocationEditing,
        [RibbonPage(RibbonPage.DirectCostEstimateCodeAllocation), RibbonCaption("Display")]
        DirectCostEstimateCodeAllocationDisplay,
        [RibbonPage(RibbonPage.DirectCostEstimateCodeAllocation), RibbonCaption("Grid")]
        DirectCostEstimateCodeAllocationGrid,

        /// <summary>
        /// Overhead near the end also names OverheadCostEstimateCodeAllocation.
        /// </summary>
        [RibbonPage(RibbonPage.OverheadCostEstimateCodeAllocation), RibbonCaption("General")]
        OverheadCostEstimateCodeAllocationGeneral,
        [RibbonPage(RibbonPage.OverheadCostEstimateCodeAllocation), RibbonCaption("Allocations")]
        OverheadCostEstimateCodeAllocationAllocations,
        [RibbonPage(RibbonPage.OverheadCostEstimateCodeAllocation), RibbonCaption("Editing")]
        OverheadCostEstimateCodeAllocationEditing,
        [RibbonPage(RibbonPage.OverheadCostEstimateCodeAllocation), RibbonCaption("Display")]
        OverheadCostEstimateCodeAllocationDisplay,
        [RibbonPage(RibbonPage.OverheadCostEstimateCodeAllocation), RibbonCaption("Grid")]
        OverheadCostEstimateCodeAllocationGrid,

        /// <summary>
        /// GroupResource_LockOperations and the two Quest_Def_By_Grp_Res_ members near the end also
        /// name QuestionDefinesGroupResources.
        /// </summary>
        [RibbonPage(RibbonPage.QuestionDefinesGroupResources), RibbonCaption("General")]
        QuestionDefinesGroupResourcesGeneral,
        [RibbonPage(RibbonPage.QuestionDefinesGroupResources), RibbonCaption("Editing")]
        QuestionDefinesGroupResourcesEditing,
        [RibbonPage(RibbonPage.QuestionDefinesGroupResources), RibbonCaption("Grid")]
        QuestionDefinesGroupResourcesGrid,

        /// <summary>
        /// Schedule_Item_Change_Columns, Schedule_Item_LockOperations and Schedule_Item_Operations
        /// near the end also name QuestionDefinesScheduleItems.
        /// </summary>
        [RibbonPage(RibbonPage.QuestionDefinesScheduleItems), RibbonCaption("General")]
        QuestionDefinesScheduleItemsGeneral,
        [RibbonPage(RibbonPage.QuestionDefinesScheduleItems), RibbonCaption("Editing")]
        QuestionDefinesScheduleItemsEditing,
        [RibbonPage(RibbonPage.QuestionDefinesScheduleItems), RibbonCaption("Grid")]
        QuestionDefinesScheduleItemsGrid,

        /// <summary>
        /// DataRelayAnalyseProjectPopup has a Display group and no General group in this list.
        /// </summary>
        [RibbonPage(RibbonPage.DataRelayAnalyseProjectPopup), RibbonCaption("Display")]
        DataRelayAnalyseProjectPopupDisplay,

        /// <summary>
        /// GD_UsageTree_ActionGroup and GlobalDefinesUsageTreeTree near the end also name
        /// GlobalDefinesUsageTree.
        /// </summary>
        [RibbonPage(RibbonPage.GlobalDefinesUsageTree), RibbonCaption("General")]
        GlobalDefinesUsageTreeGeneral,

        /// <summary>
        /// ItemNotes has only General. ProjectItemNotes, declared earlier, is a separate page.
        /// </summary>
        [RibbonPage(RibbonPage.ItemNotes), RibbonCaption("General")] ItemNotesGeneral,

        /// <summary>
        /// The caption Manage here is a group on ProjectSavePoints, unrelated to the Manage page.
        /// The four Project_SavePoints_ members near the end also name this page.
        /// </summary>
        [RibbonPage(RibbonPage.ProjectSavePoints), RibbonCaption("General")] ProjectSavePointsGeneral,
        [RibbonPage(RibbonPage.ProjectSavePoints), RibbonCaption("Manage")] ProjectSavePointsManage,
        [RibbonPage(RibbonPage.ProjectSavePoints), RibbonCaption("Display")] ProjectSavePointsDisplay,
        [RibbonPage(RibbonPage.ProjectSavePoints), RibbonCaption("Grid")] ProjectSavePointsGrid,

        /// <summary>
        /// Activities has only a General group.
        /// </summary>
        [RibbonPage(RibbonPage.Activities), RibbonCaption("General")] ActivitiesGeneral,

        /// <summary>
        /// The managed defines pages come next, most with an Excel Links group.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostManagedDefines), RibbonCaption("General")]
        DirectCostManagedDefinesGeneral,
        /// <summary>
        /// The direct cost managed defines page runs General, Editing, Excel Links, Display and
        /// Grid. The action-named members starting with ManagedDefinesRibbonDirectCostView name the
        /// Manage page, not this one.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostManagedDefines), RibbonCaption("Editing")]
        DirectCostManagedDefinesEditing,
        [RibbonPage(RibbonPage.DirectCostManagedDefines), RibbonCaption("Excel Links")]
        DirectCostManagedDefinesExcelLinks,
        [RibbonPage(RibbonPage.DirectCostManagedDefines), RibbonCaption("Display")]
        DirectCostManagedDefinesDisplay,
        [RibbonPage(RibbonPage.DirectCostManagedDefines), RibbonCaption("Grid")]
        DirectCostManagedDefinesGrid,

        /// <summary>
        /// The overhead page repeats the direct sequence. The OverheadCostsDefines members near the
        /// end name the Manage page rather than this one.
        /// </summary>
        [RibbonPage(RibbonPage.OverheadCostManagedDefines), RibbonCaption("General")]
        OverheadCostManagedDefinesGeneral,
        [RibbonPage(RibbonPage.OverheadCostManagedDefines), RibbonCaption("Editing")]
        OverheadCostManagedDefinesEditing,
        [RibbonPage(RibbonPage.OverheadCostManagedDefines), RibbonCaption("Excel Links")]
        OverheadCostManagedDefinesExcelLinks,
        [RibbonPage(RibbonPage.OverheadCostManagedDefines), RibbonCaption("Display")]
        OverheadCostManagedDefinesDisplay,
        [RibbonPage(RibbonPage.OverheadCostManagedDefines), RibbonCaption("Grid")]
        OverheadCostManagedDefinesGrid,

        /// <summary>
        /// GroupResourceManagedDefines repeats the General, Editing, Excel Links, Display, Grid
        /// sequence.
        /// </summary>
        [RibbonPage(RibbonPage.GroupResourceManagedDefines), RibbonCaption("General")]
        GroupResourceManagedDefinesGeneral,
        [RibbonPage(RibbonPage.GroupResourceManagedDefines), RibbonCaption("Editing")]
        GroupResourceManagedDefinesEditing,
        [RibbonPage(RibbonPage.GroupResourceManagedDefines), RibbonCaption("Excel Links")]
        GroupResourceManagedDefinesExcelLinks,
        [RibbonPage(RibbonPage.GroupResourceManagedDefines), RibbonCaption("Display")]
        GroupResourceManagedDefinesDisplay,
        /// <summary>
        /// The name uses singular Define (GroupResourceManagedDefineGrid), unlike the other groups
        /// on this page.
        /// </summary>
        [RibbonPage(RibbonPage.GroupResourceManagedDefines), RibbonCaption("Grid")]
        GroupResourceManagedDefineGrid,

        /// <summary>
        /// MatrixItemManagedDefines repeats the same five-caption sequence. The
        /// ManagedDefinesMatrixItem members near the end name the Manage page instead.
        /// </summary>
        [RibbonPage(RibbonPage.MatrixItemManagedDefines), RibbonCaption("General")]
        MatrixItemManagedDefinesGeneral,
        [RibbonPage(RibbonPage.MatrixItemManagedDefines), RibbonCaption("Editing")]
        MatrixItemManagedDefinesEditing,
        [RibbonPage(RibbonPage.MatrixItemManagedDefines), RibbonCaption("Excel Links")]
        MatrixItemManagedDefinesExcelLinks,
        [RibbonPage(RibbonPage.MatrixItemManagedDefines), RibbonCaption("Display")]
        MatrixItemManagedDefinesDisplay,
        [RibbonPage(RibbonPage.MatrixItemManagedDefines), RibbonCaption("Grid")]
        MatrixItemManagedDefinesGrid,

        /// <summary>
        /// MatrixItemUsageTree has General, Display and Grid.
        /// </summary>
        [RibbonPage(RibbonPage.MatrixItemUsageTree), RibbonCaption("General")]
        MatrixItemUsageTreeGeneral,
        [RibbonPage(RibbonPage.MatrixItemUsageTree), RibbonCaption("Display")]
        MatrixItemUsageTreeDisplay,
        [RibbonPage(RibbonPage.MatrixItemUsageTree), RibbonCaption("Grid")]
        MatrixItemUsageTreeGrid,

        /// <summary>
        /// QuotationComparisonManagedDefines has no Grid group. The QuotationComparisonDefines
        /// members and QuotationComparisonEdit near the end also name this page.
        /// </summary>
        [RibbonPage(RibbonPage.QuotationComparisonManagedDefines), RibbonCaption("General")]
        QuotationComparisonManagedDefinesGeneral,
        [RibbonPage(RibbonPage.QuotationComparisonManagedDefines), RibbonCaption("Editing")]
        QuotationComparisonManagedDefinesEditing,
        [RibbonPage(RibbonPage.QuotationComparisonManagedDefines), RibbonCaption("Excel Links")]
        QuotationComparisonManagedDefinesExcelLinks,
        [RibbonPage(RibbonPage.QuotationComparisonManagedDefines), RibbonCaption("Display")]
        QuotationComparisonManagedDefinesDisplay,

        /// <summary>
        /// The five SubcontractorComparisonIndependent action members near the end, ending in
        /// Actions, Defines, Edit, Settings and Spreadsheet, also name this page.
        /// </summary>
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentManagedDefines), RibbonCaption("General")]
        SubcontractorComparisonIndependentManagedDefinesGeneral,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentManagedDefines), RibbonCaption("Editing")]
        SubcontractorComparisonIndependentManagedDefinesEditing,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentManagedDefines), RibbonCaption("Excel Links")]
        SubcontractorComparisonIndependentManagedDefinesExcelLinks,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentManagedDefines), RibbonCaption("Display")]
        SubcontractorComparisonIndependentManagedDefinesDisplay,

        /// <summary>
        /// SubcontractorComparisonItemSpreadsheet near the end names SubcontractorComparisonItems,
        /// not this managed defines page, despite the shared prefix.
        /// </summary>
        [RibbonPage(RibbonPage.SubcontractorComparisonItemManagedDefines), RibbonCaption("General")]
        SubcontractorComparisonItemManagedDefinesGeneral,
        [RibbonPage(RibbonPage.SubcontractorComparisonItemManagedDefines), RibbonCaption("Editing")]
        SubcontractorComparisonItemManagedDefinesEditing,
        [RibbonPage(RibbonPage.SubcontractorComparisonItemManagedDefines), RibbonCaption("Excel Links")]
        SubcontractorComparisonItemManagedDefinesExcelLinks,
        [RibbonPage(RibbonPage.SubcontractorComparisonItemManagedDefines), RibbonCaption("Display")]
        SubcontractorComparisonItemManagedDefinesDisplay,

        /// <summary>
        /// The matrix pages follow.
        /// </summary>
        [RibbonPage(RibbonPage.Matrices), RibbonCaption("General")] MatricesGeneral,
        /// <summary>
        /// Info_Common near the end also names Matrices.
        /// </summary>
        [RibbonPage(RibbonPage.Matrices), RibbonCaption("Editing")] MatricesEditing,
        [RibbonPage(RibbonPage.Matrices), RibbonCaption("Display")] MatricesDisplay,
        [RibbonPage(RibbonPage.Matrices), RibbonCaption("Grid")] MatricesGrid,

        /// <summary>
        /// EditorTabEditGroup1 near the end also names MatrixAttributes.
        /// </summary>
        [RibbonPage(RibbonPage.MatrixAttributes), RibbonCaption("General")] MatrixAttributesGeneral,
        [RibbonPage(RibbonPage.MatrixAttributes), RibbonCaption("Editing")] MatrixAttributesEditing,
        [RibbonPage(RibbonPage.MatrixAttributes), RibbonCaption("Display")] MatrixAttributesDisplay,
        [RibbonPage(RibbonPage.MatrixAttributes), RibbonCaption("Grid")] MatrixAttributesGrid,

        /// <summary>
        /// MatrixCostEstimateTemplates is a page distinct from
        /// MatrixCostEstimateTemplateCostEstimate above. Details near the end also names this page.
        /// </summary>
        [RibbonPage(RibbonPage.MatrixCostEstimateTemplates), RibbonCaption("General")]
        MatrixCostEstimateTemplatesGeneral,
        [RibbonPage(RibbonPage.MatrixCostEstimateTemplates), RibbonCaption("Editing")]
        MatrixCostEstimateTemplatesEditing,
        [RibbonPage(RibbonPage.MatrixCostEstimateTemplates), RibbonCaption("Display")]
        MatrixCostEstimateTemplatesDisplay,
        [RibbonPage(RibbonPage.MatrixCostEstimateTemplates), RibbonCaption("Grid")]
        MatrixCostEstimateTemplatesGrid,

        /// <summary>
        /// CopySpecialGroup near the end also names MatrixDefines.
        /// </summary>
        [RibbonPage(RibbonPage.MatrixDefines), RibbonCaption("General")] MatrixDefinesGeneral,
        [RibbonPage(RibbonPage.MatrixDefines), RibbonCaption("Editing")] MatrixDefinesEditing,
        [RibbonPage(RibbonPage.MatrixDefines), RibbonCaption("Display")] MatrixDefinesDisplay,
        [RibbonPage(RibbonPage.MatrixDefines), RibbonCaption("Grid")] MatrixDefinesGrid,

        /// <summary>
        /// MatrixDetail has General, Editing, Display and Grid.
        /// </summary>
        [RibbonPage(RibbonPage.MatrixDetail), RibbonCaption("General")] MatrixDetailGeneral,
        [RibbonPage(RibbonPage.MatrixDetail), RibbonCaption("Editing")] MatrixDetailEditing,
        [RibbonPage(RibbonPage.MatrixDetail), RibbonCaption("Display")] MatrixDetailDisplay,
        [RibbonPage(RibbonPage.MatrixDetail), RibbonCaption("Grid")] MatrixDetailGrid,

        [RibbonPage(RibbonPage.MetricCalculationSheet), RibbonCaption("General")]
        MetricCalculationSheetGeneral,
        /// <summary>
        /// The caption is "Formatting" and the name ends in FormattingItem. The other pages use
        /// "Item Formatting" for a similar slot.
        /// </summary>
        [RibbonPage(RibbonPage.MetricCalculationSheet), RibbonCaption("Formatting")]
        MetricCalculationFormattingItem,
        /// <summary>
        /// Counting MetricCalculationSheetGeneral as m, the Formatting member is m+1, Editing m+2,
        /// Navigation m+3, Display m+4 and Grid m+5.
        /// </summary>
        [RibbonPage(RibbonPage.MetricCalculationSheet), RibbonCaption("Editing")]
        MetricCalculationSheetEditing,
        [RibbonPage(RibbonPage.MetricCalculationSheet), RibbonCaption("Navigation")]
        MetricCalculationSheetNavigation,
        [RibbonPage(RibbonPage.MetricCalculationSheet), RibbonCaption("Display")]
        MetricCalculationSheetDisplay,
        [RibbonPage(RibbonPage.MetricCalculationSheet), RibbonCaption("Grid")]
        MetricCalculationSheetGrid,

        /// <summary>
        /// The Metrics page is the only one here with General, Editing, Display, Grid and Reports
        /// groups.
        /// </summary>
        [RibbonPage(RibbonPage.Metrics), RibbonCaption("General")] MetricsGeneral,
        [RibbonPage(RibbonPage.Metrics), RibbonCaption("Editing")] MetricsEditing,
        [RibbonPage(RibbonPage.Metrics), RibbonCaption("Display")] MetricsDisplay,
        [RibbonPage(RibbonPage.Metrics), RibbonCaption("Grid")] MetricsGrid,
        [RibbonPage(RibbonPage.Metrics), RibbonCaption("Reports")] MetricsReports,

        /// <summary>
        /// ProjectMessages has only a Display group.
        /// </summary>
        [RibbonPage(RibbonPage.ProjectMessages), RibbonCaption("Display")] ProjectMessagesDisplay,

        /// <summary>
        /// ProjectSummary has Allocation and Layout groups that no other page uses.
        /// </summary>
        [RibbonPage(RibbonPage.ProjectSummary), RibbonCaption("General")] ProjectSummaryGeneral,
        /// <summary>
        /// ProjectSummary is a different page from ProjectSummaryReport near the top, which has
        /// only General.
        /// </summary>
        [RibbonPage(RibbonPage.ProjectSummary), RibbonCaption("Allocation")] ProjectSummaryAllocation,
        [RibbonPage(RibbonPage.ProjectSummary), RibbonCaption("Layout")] ProjectSummaryLayout,
        [RibbonPage(RibbonPage.ProjectSummary), RibbonCaption("Reports")] ProjectSummaryReports,
        [RibbonPage(RibbonPage.ProjectSummary), RibbonCaption("Help")] ProjectSummaryHelp,

        /// <summary>
        /// SearchGroup near the end also names Search.
        /// </summary>
        [RibbonPage(RibbonPage.Search), RibbonCaption("General")] SearchGeneral,
        [RibbonPage(RibbonPage.Search), RibbonCaption("Display")] SearchDisplay,

        /// <summary>
        /// RibbonGroupHomePageCopyPasteGroup near the end also names SubcontractorComparisons,
        /// though its name starts with RibbonGroup.
        /// </summary>
        [RibbonPage(RibbonPage.SubcontractorComparisons), RibbonCaption("General")]
        SubcontractorComparisonsGeneral,
        [RibbonPage(RibbonPage.SubcontractorComparisons), RibbonCaption("Editing")]
        SubcontractorComparisonsEditing,
        [RibbonPage(RibbonPage.SubcontractorComparisons), RibbonCaption("Display")]
        SubcontractorComparisonsDisplay,
        [RibbonPage(RibbonPage.SubcontractorComparisons), RibbonCaption("Analysis")]
        SubcontractorComparisonsAnalysis,
        [RibbonPage(RibbonPage.SubcontractorComparisons), RibbonCaption("Grid")]
        SubcontractorComparisonsGrid,
        [RibbonPage(RibbonPage.SubcontractorComparisons), RibbonCaption("Reports")]
        SubcontractorComparisonsReports,

        [RibbonPage(RibbonPage.SubcontractorComparisonAnalysis), RibbonCaption("General")]
        SubcontractorComparisonAnalysisGeneral,
        [RibbonPage(RibbonPage.SubcontractorComparisonAnalysis), RibbonCaption("Display")]
        SubcontractorComparisonAnalysisDisplay,

        /// <summary>
        /// SubcontractorComparisonDetails runs General, Editing, Properties, Display, Select, Grid,
        /// Reports and Export. QuotationComparisonDetails puts Select right after Editing instead,
        /// so the two pages do not share an order.
        /// </summary>
        [RibbonPage(RibbonPage.SubcontractorComparisonDetails), RibbonCaption("General")]
        SubcontractorComparisonDetailsGeneral,
        [RibbonPage(RibbonPage.SubcontractorComparisonDetails), RibbonCaption("Editing")]
        SubcontractorComparisonDetailsEditing,
        [RibbonPage(RibbonPage.SubcontractorComparisonDetails), RibbonCaption("Properties")]
        SubcontractorComparisonDetailsProperties,
        [RibbonPage(RibbonPage.SubcontractorComparisonDetails), RibbonCaption("Display")]
        SubcontractorComparisonDetailsDisplay,
        [RibbonPage(RibbonPage.SubcontractorComparisonDetails), RibbonCaption("Select")]
        SubcontractorComparisonDetailsSelect,
        [RibbonPage(RibbonPage.SubcontractorComparisonDetails), RibbonCaption("Grid")]
        SubcontractorComparisonDetailsGrid,
        /// <summary>
        /// The caption is "Reports" while the name ends in Report.
        /// </summary>
        [RibbonPage(RibbonPage.SubcontractorComparisonDetails), RibbonCaption("Reports")]
        SubcontractorComparisonDetailsReport,
        /// <summary>
        /// Here the Export member's name ends in Export, matching its caption, unlike on the
        /// quotation comparison detail pages where the name ends in Exports.
        /// </summary>
        [RibbonPage(RibbonPage.SubcontractorComparisonDetails), RibbonCaption("Export")]
        SubcontractorComparisonDetailsExport,

        /// <summary>
        /// SubcontractorComparisonItemSpreadsheet near the end also names
        /// SubcontractorComparisonItems.
        /// </summary>
        [RibbonPage(RibbonPage.SubcontractorComparisonItems), RibbonCaption("General")]
        SubcontractorComparisonItemsGeneral,
        [RibbonPage(RibbonPage.SubcontractorComparisonItems), RibbonCaption("Editing")]
        SubcontractorComparisonItemsEditing,
        [RibbonPage(RibbonPage.SubcontractorComparisonItems), RibbonCaption("Display")]
        SubcontractorComparisonItemsDisplay,
        [RibbonPage(RibbonPage.SubcontractorComparisonItems), RibbonCaption("Grid")]
        SubcontractorComparisonItemsGrid,

        /// <summary>
        /// StartEdit near the end also names SubcontractorDetails.
        /// </summary>
        [RibbonPage(RibbonPage.SubcontractorDetails), RibbonCaption("General")]
        SubcontractorDetailsGeneral,
        [RibbonPage(RibbonPage.SubcontractorDetails), RibbonCaption("Editing")]
        SubcontractorDetailsEditing,
        [RibbonPage(RibbonPage.SubcontractorDetails), RibbonCaption("Display")]
        SubcontractorDetailsDisplay,
        [RibbonPage(RibbonPage.SubcontractorDetails), RibbonCaption("Grid")]
        SubcontractorDetailsGrid,
        [RibbonPage(RibbonPage.SubcontractorDetails), RibbonCaption("Reports")]
        SubcontractorDetailsReports,
        [RibbonPage(RibbonPage.SubcontractorDetails), RibbonCaption("Export")]
        SubcontractorDetailsExport,

        /// <summary>
        /// The spreading pages follow: nominations, groups, group allocation, results and
        /// allocations.
        /// </summary>
        [RibbonPage(RibbonPage.SpreadNominations), RibbonCaption("General")]
        SpreadNominationsGeneral,
        /// <summary>
        /// SpreadNominations runs six groups from General to Help, the same captions in the same
        /// order as SpreadResults below.
        /// </summary>
        [RibbonPage(RibbonPage.SpreadNominations), RibbonCaption("Editing")]
        SpreadNominationsEditing,
        [RibbonPage(RibbonPage.SpreadNominations), RibbonCaption("Display")]
        SpreadNominationsDisplay,
        [RibbonPage(RibbonPage.SpreadNominations), RibbonCaption("Grid")] SpreadNominationsGrid,
        [RibbonPage(RibbonPage.SpreadNominations), RibbonCaption("Reports")]
        SpreadNominationsReports,
        [RibbonPage(RibbonPage.SpreadNominations), RibbonCaption("Help")] SpreadNominationsHelp,

        /// <summary>
        /// SpreadGroups has General, Editing, Display and Grid, and SpreadGroupAllocation after it
        /// has the same four in the same order.
        /// </summary>
        [RibbonPage(RibbonPage.SpreadGroups), RibbonCaption("General")] SpreadGroupsGeneral,
        [RibbonPage(RibbonPage.SpreadGroups), RibbonCaption("Editing")] SpreadGroupsEditing,
        [RibbonPage(RibbonPage.SpreadGroups), RibbonCaption("Display")] SpreadGroupsDisplay,
        [RibbonPage(RibbonPage.SpreadGroups), RibbonCaption("Grid")] SpreadGroupsGrid,

        [RibbonPage(RibbonPage.SpreadGroupAllocation), RibbonCaption("General")]
        SpreadGroupAllocationGeneral,
        [RibbonPage(RibbonPage.SpreadGroupAllocation), RibbonCaption("Editing")]
        SpreadGroupAllocationEditing,
        [RibbonPage(RibbonPage.SpreadGroupAllocation), RibbonCaption("Display")]
        SpreadGroupAllocationDisplay,
        [RibbonPage(RibbonPage.SpreadGroupAllocation), RibbonCaption("Grid")]
        SpreadGroupAllocationGrid,

        [RibbonPage(RibbonPage.SpreadResults), RibbonCaption("General")] SpreadResultsGeneral,
        [RibbonPage(RibbonPage.SpreadResults), RibbonCaption("Editing")] SpreadResultsEditing,
        [RibbonPage(RibbonPage.SpreadResults), RibbonCaption("Display")] SpreadResultsDisplay,
        [RibbonPage(RibbonPage.SpreadResults), RibbonCaption("Grid")] SpreadResultsGrid,
        [RibbonPage(RibbonPage.SpreadResults), RibbonCaption("Reports")] SpreadResultsReports,
        [RibbonPage(RibbonPage.SpreadResults), RibbonCaption("Help")] SpreadResultsHelp,

        /// <summary>
        /// SpreadAllocations adds an Allocations group. SpreadAllocationsActions and
        /// SpreadDistribution near the end also name this page.
        /// </summary>
        [RibbonPage(RibbonPage.SpreadAllocations), RibbonCaption("General")]
        SpreadAllocationsGeneral,
        [RibbonPage(RibbonPage.SpreadAllocations), RibbonCaption("Editing")]
        SpreadAllocationsEditing,
        [RibbonPage(RibbonPage.SpreadAllocations), RibbonCaption("Allocations")]
        SpreadAllocationsAllocations,
        [RibbonPage(RibbonPage.SpreadAllocations), RibbonCaption("Display")]
        SpreadAllocationsDisplay,
        [RibbonPage(RibbonPage.SpreadAllocations), RibbonCaption("Grid")] SpreadAllocationsGrid,
        [RibbonPage(RibbonPage.SpreadAllocations), RibbonCaption("Reports")]
        SpreadAllocationsReports,

        /// <summary>
        /// DirectCostSpreadAllocations has General, Editing, Display, Grid and Reports, but no
        /// Allocations group.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostSpreadAllocations), RibbonCaption("General")]
        DirectCostSpreadAllocationsGeneral,
        [RibbonPage(RibbonPage.DirectCostSpreadAllocations), RibbonCaption("Editing")]
        DirectCostSpreadAllocationsEditing,
        [RibbonPage(RibbonPage.DirectCostSpreadAllocations), RibbonCaption("Display")]
        DirectCostSpreadAllocationsDisplay,
        [RibbonPage(RibbonPage.DirectCostSpreadAllocations), RibbonCaption("Grid")]
        DirectCostSpreadAllocationsGrid,
        /// <summary>
        /// The name has singular Allocation (DirectCostSpreadAllocationReports), while its siblings
        /// use Allocations.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostSpreadAllocations), RibbonCaption("Reports")]
        DirectCostSpreadAllocationReports,

        /// <summary>
        /// On this page Excel Links is declared last, after Grid, whereas the other managed defines
        /// pages put it right after Editing.
        /// </summary>
        [RibbonPage(RibbonPage.ResourceCalculationSheetManagedDefines), RibbonCaption("General")]
        ResourceCalculationSheetManagedDefinesGeneral,
        [RibbonPage(RibbonPage.ResourceCalculationSheetManagedDefines), RibbonCaption("Editing")]
        ResourceCalculationSheetManagedDefinesEditing,
        [RibbonPage(RibbonPage.ResourceCalculationSheetManagedDefines), RibbonCaption("Display")]
        ResourceCalculationSheetManagedDefinesDisplay,
        [RibbonPage(RibbonPage.ResourceCalculationSheetManagedDefines), RibbonCaption("Grid")]
        ResourceCalculationSheetManagedDefinesGrid,
        [RibbonPage(RibbonPage.ResourceCalculationSheetManagedDefines), RibbonCaption("Excel Links")]
        ResourceCalculationSheetManagedDefinesExcelLinks,
        /// <summary>
        /// The caption here is the full text "Spreadsheet Properties", not a short group word. The
        /// member name ends in Editing, so the caption cannot be derived from the name.
        /// </summary>
        [RibbonPage(RibbonPage.SpreadsheetProperties), RibbonCaption("Spreadsheet Properties")]
        SpreadsheetPropertiesEditing,

        /// <summary>
        /// This group belongs to MetricCalculationSheet even though it sits far from that page's
        /// other groups. The members of one page are not always next to each other. Code that
        /// gathers the groups of a page must read the RibbonPage attribute rather than rely on
        /// position in this list.
        /// </summary>
        [RibbonPage(RibbonPage.MetricCalculationSheet), RibbonCaption("Reports")]
        MetricCalculationSheetReports,

        /// <summary>
        /// Like the next member, this adds a Display group to a page whose other groups appear
        /// earlier in the list. Its value is still higher than theirs.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostQuantitiesOverTime), RibbonCaption("Display")]
        DirectCostQuantitiesOverTimeDisplay,
        /// <summary>
        /// Belongs to OverheadCostQuantitiesOverTime, alongside the General, Editing and Grid
        /// groups declared earlier.
        /// </summary>
        [RibbonPage(RibbonPage.OverheadCostQuantitiesOverTime), RibbonCaption("Display")]
        OverheadCostQuantitiesOverTimeDisplay,

        /// <summary>
        /// Each code allocation report page has a single General group.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostCodeAllocationsReport), RibbonCaption("General")]
        DirectCostCodeAllocationsReportGeneral,
        /// <summary>
        /// Declared next to the direct cost report so the two report pages stay together in the
        /// list.
        /// </summary>
        [RibbonPage(RibbonPage.OverheadCostCodeAllocationsReport), RibbonCaption("General")]
        OverheadCostCodeAllocationsReportGeneral,
        /// <summary>
        /// Resource counterpart of the two code allocation reports above.
        /// </summary>
        [RibbonPage(RibbonPage.ResourceCodeAllocationsReport), RibbonCaption("General")]
        ResourceCodeAllocationsReportGeneral,

        /// <summary>
        /// Group resource counterpart, also with only a General group.
        /// </summary>
        [RibbonPage(RibbonPage.GroupResourceCodeAllocationsReport), RibbonCaption("General")]
        GroupResourceCodeAllocationsReportGeneral,

        /// <summary>
        /// The matrix template code allocation pages mirror the other allocation pages, with
        /// General, Allocations, Display and Grid groups.
        /// </summary>
        [RibbonPage(RibbonPage.MatrixTemplateCodeAllocation), RibbonCaption("General")]
        MatrixTemplateCodeAllocationGeneral,
        /// <summary>
        /// MatrixTemplateCodeAllocation and MatrixTemplateCostEstimateCodeAllocation use the same
        /// four captions in the same order.
        /// </summary>
        [RibbonPage(RibbonPage.MatrixTemplateCodeAllocation), RibbonCaption("Allocations")]
        MatrixTemplateCodeAllocationAllocations,
        [RibbonPage(RibbonPage.MatrixTemplateCodeAllocation), RibbonCaption("Display")]
        MatrixTemplateCodeAllocationDisplay,
        [RibbonPage(RibbonPage.MatrixTemplateCodeAllocation), RibbonCaption("Grid")]
        MatrixTemplateCodeAllocationGrid,

        /// <summary>
        /// Matrix near the end, with caption Matrix, also names
        /// MatrixTemplateCostEstimateCodeAllocation. HomeMatrix uses the same caption on the Home
        /// page.
        /// </summary>
        [RibbonPage(RibbonPage.MatrixTemplateCostEstimateCodeAllocation), RibbonCaption("General")]
        MatrixTemplateCostEstimateCodeAllocationGeneral,
        [RibbonPage(RibbonPage.MatrixTemplateCostEstimateCodeAllocation), RibbonCaption("Allocations")]
        MatrixTemplateCostEstimateCodeAllocationAllocations,
        [RibbonPage(RibbonPage.MatrixTemplateCostEstimateCodeAllocation), RibbonCaption("Display")]
        MatrixTemplateCostEstimateCodeAllocationDisplay,
        [RibbonPage(RibbonPage.MatrixTemplateCostEstimateCodeAllocation), RibbonCaption("Grid")]
        MatrixTemplateCostEstimateCodeAllocationGrid,

        /// <summary>
        /// The carbon pages each have General, Editing, Display and Grid groups.
        /// </summary>
        [RibbonPage(RibbonPage.CarbonProfiles), RibbonCaption("General")]
        CarbonProfilesGeneral,
        /// <summary>
        /// CarbonProfiles and CarbonFactors each declare General, Editing, Display and Grid in that
        /// order, so CarbonFactorsGeneral is exactly four above CarbonProfilesGeneral.
        /// </summary>
        [RibbonPage(RibbonPage.CarbonProfiles), RibbonCaption("Editing")]
        CarbonProfilesEditing,
        [RibbonPage(RibbonPage.CarbonProfiles), RibbonCaption("Display")]
        CarbonProfilesDisplay,
        [RibbonPage(RibbonPage.CarbonProfiles), RibbonCaption("Grid")]
        CarbonProfilesGrid,

        [RibbonPage(RibbonPage.CarbonFactors), RibbonCaption("General")]
        CarbonFactorsGeneral,
        [RibbonPage(RibbonPage.CarbonFactors), RibbonCaption("Editing")]
        CarbonFactorsEditing,
        [RibbonPage(RibbonPage.CarbonFactors), RibbonCaption("Display")]
        CarbonFactorsDisplay,
        [RibbonPage(RibbonPage.CarbonFactors), RibbonCaption("Grid")]
        CarbonFactorsGrid,

        // Groups named by the actions of the client (006) and the reports module (013). Each page is
        // the one of the screen that owns the group's actions (RibbonOwnerViewId): the page its other
        // groups name, else the page named for it; a group several screens share takes the page that
        // gives them the fewest extra tabs. The shell's report menus (Reports) stand on the Reports tab.
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Action Homepage Cost Estimate Detail Cost Estimate Lines Insert")] Action_Homepage_CostEstimateDetail_CostEstimateLines_Insert,
        /// <summary>
        /// Captions in this run spell out the member name as words: underscores turn into spaces,
        /// and a space goes before an upper-case letter that follows a lower-case letter or a
        /// digit. Action_Homepage_CostEstimateDetail_Edit_CopyPaste becomes Action Homepage Cost
        /// Estimate Detail Edit Copy Paste.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Action Homepage Cost Estimate Detail Edit Copy Paste")] Action_Homepage_CostEstimateDetail_Edit_CopyPaste,
        /// <summary>
        /// Actions, Actions0 and Actions2 sort in this order because a name that is a prefix of
        /// another comes first and 0 precedes 2. Their captions keep the digits attached, as in
        /// Actions0.
        /// </summary>
        [RibbonPage(RibbonPage.QuotationComparisonsReport), RibbonCaption("Actions")] Actions,
        [RibbonPage(RibbonPage.CurrencySummaryReport), RibbonCaption("Actions0")] Actions0,
        [RibbonPage(RibbonPage.CurrencyAnalysisReport), RibbonCaption("Actions2")] Actions2,
        /// <summary>
        /// All-capital names such as COST_ESTIMATE_CLIPBOARD get title-case captions, here Cost
        /// Estimate Clipboard. The six COST_ESTIMATE_ members all name
        /// QuotationIndependentCostEstimate.
        /// </summary>
        [RibbonPage(RibbonPage.QuotationIndependentCostEstimate), RibbonCaption("Cost Estimate Clipboard")] COST_ESTIMATE_CLIPBOARD,
        [RibbonPage(RibbonPage.QuotationIndependentCostEstimate), RibbonCaption("Cost Estimate Edit")] COST_ESTIMATE_EDIT,
        [RibbonPage(RibbonPage.QuotationIndependentCostEstimate), RibbonCaption("Cost Estimate Format")] COST_ESTIMATE_FORMAT,
        [RibbonPage(RibbonPage.QuotationIndependentCostEstimate), RibbonCaption("Cost Estimate Line")] COST_ESTIMATE_LINE,
        [RibbonPage(RibbonPage.QuotationIndependentCostEstimate), RibbonCaption("Cost Estimate Mode")] COST_ESTIMATE_MODE,
        [RibbonPage(RibbonPage.QuotationIndependentCostEstimate), RibbonCaption("Cost Estimate Tools")] COST_ESTIMATE_TOOLS,
        /// <summary>
        /// CUSTOM_ACTIONS sorts before CashFlowCashFlowGraphData because U precedes a. Its page,
        /// ResourceCodeAllocationsReport, otherwise has only a General group.
        /// </summary>
        [RibbonPage(RibbonPage.ResourceCodeAllocationsReport), RibbonCaption("Custom Actions")] CUSTOM_ACTIONS,
        [RibbonPage(RibbonPage.CashFlowResultsGraph), RibbonCaption("Cash Flow Cash Flow Graph Data")] CashFlowCashFlowGraphData,
        [RibbonPage(RibbonPage.CashFlowScenarioList), RibbonCaption("Cash Flow Scenario")] CashFlowScenario,
        /// <summary>
        /// Clipboard has no page word in its name; only its attribute places it on
        /// ResourceExplorer.
        /// </summary>
        [RibbonPage(RibbonPage.ResourceExplorer), RibbonCaption("Clipboard")] Clipboard,
        /// <summary>
        /// Column4 keeps the digit in its caption, Column4, since no space goes before a digit.
        /// </summary>
        [RibbonPage(RibbonPage.SubcontractorComparisonsReport), RibbonCaption("Column4")] Column4,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Column Chooser")] ColumnChooser,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Common")] Common,
        [RibbonPage(RibbonPage.QuotationIndependentCostEstimate), RibbonCaption("Common Ribbon Group")] CommonRibbonGroup,
        /// <summary>
        /// Communications_FinishParentScheduleItem names OverheadCostSchedule, while FINISH_ACTIONS
        /// names SpreadResultsReport. Similar words in names do not imply a shared page.
        /// </summary>
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Communications Finish Parent Schedule Item")] Communications_FinishParentScheduleItem,
        /// <summary>
        /// Configuration names RibbonPage.Unknown, the page of RibbonGroup.Unknown.
        /// DataItemEditing, ExternalContractor, ReportCashFlow, ReportView, ResultsView and
        /// SubcontractorComparison do too, so a query for that page returns these alongside the
        /// default member.
        /// </summary>
        [RibbonPage(RibbonPage.Unknown), RibbonCaption("Configuration")] Configuration,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Contract Lines Edit")] ContractLinesEdit,
        [RibbonPage(RibbonPage.ProjectNotesReport), RibbonCaption("Copy Move")] CopyMove,
        [RibbonPage(RibbonPage.QuotationComparisonQuoteDetails), RibbonCaption("Copy Paste")] CopyPaste,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Copy Paste Lite")] CopyPasteLite,
        /// <summary>
        /// CopyPasteNominationSpread names the Home page, not any spreading page.
        /// </summary>
        [RibbonPage(RibbonPage.Home), RibbonCaption("Copy Paste Nomination Spread")] CopyPasteNominationSpread,
        /// <summary>
        /// CopyPaste_Paste sorts after CopyPasteNominationSpread because the underscore comes after
        /// upper-case N. Its caption repeats Paste, Copy Paste Paste, as the name does.
        /// </summary>
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Copy Paste Paste")] CopyPaste_Paste,
        [RibbonPage(RibbonPage.MatrixDefines), RibbonCaption("Copy Special Group")] CopySpecialGroup,
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Corrective Actions")] CorrectiveActions,
        /// <summary>
        /// CostAllocationsAdditional names DirectCostScheduleItemCodeAllocation.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostScheduleItemCodeAllocation), RibbonCaption("Cost Allocations Additional")] CostAllocationsAdditional,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Cost Estimate Estimating")] CostEstimateEstimating,
        /// <summary>
        /// CostEstimateEstimating and CostEstimateEstimatingLhs are separate groups on one page.
        /// Lhs adds a word to the caption, and the longer name sorts after the shorter one.
        /// </summary>
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Cost Estimate Estimating Lhs")] CostEstimateEstimatingLhs,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Cost Estimate Helper Actions")] CostEstimateHelperActions,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Cost Estimate Left")] CostEstimateLeft,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Cost Estimate Line Actions")] CostEstimateLineActions,
        [RibbonPage(RibbonPage.OverheadCostCostEstimatesReport), RibbonCaption("Cost Estimate Report Actions")] CostEstimateReportActions,
        /// <summary>
        /// CostEstimateResourcesFifth sorts before CostEstimateResourcesFourth because Fi precedes
        /// Fo. Value order here is alphabetical, not numeric.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Cost Estimate Resources Fifth")] CostEstimateResourcesFifth,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Cost Estimate Resources Fourth")] CostEstimateResourcesFourth,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Cost Estimate Right")] CostEstimateRight,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Cost Estimate Schedule Item Actions")] CostEstimateScheduleItemActions,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Cost Estimate Style")] CostEstimateStyle,
        /// <summary>
        /// The five CostEstimateSubcontractorComparison members all name DirectCostSchedule, not
        /// any subcontractor comparison page.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Cost Estimate Subcontractor Comparison Item Copy Edit")] CostEstimateSubcontractorComparisonItemCopyEdit,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Cost Estimate Subcontractor Comparison Item Font Style")] CostEstimateSubcontractorComparisonItemFontStyle,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Cost Estimate Subcontractor Comparison Item Mark")] CostEstimateSubcontractorComparisonItemMark,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Cost Estimate Subcontractor Comparison Item Navigation")] CostEstimateSubcontractorComparisonItemNavigation,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Cost Estimate Subcontractor Comparison Paste Insert")] CostEstimateSubcontractorComparisonPasteInsert,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Cost Estimate View")] CostEstimateView,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Cost Estimate View Lhs")] CostEstimateViewLhs,
        /// <summary>
        /// CreateTakeOffsetOverhead names OverheadCostSchedule. Its caption reads Take Offset
        /// because the name has an upper-case O there.
        /// </summary>
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Create Take Offset Overhead")] CreateTakeOffsetOverhead,
        [RibbonPage(RibbonPage.ResourceExplorer), RibbonCaption("Creation Cloning")] CreationCloning,
        /// <summary>
        /// Data names TakeOffSets. A name this short gives no hint of its page, so read the
        /// attribute.
        /// </summary>
        [RibbonPage(RibbonPage.TakeOffSets), RibbonCaption("Data")] Data,
        [RibbonPage(RibbonPage.Unknown), RibbonCaption("Data Item Editing")] DataItemEditing,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Data Separated Vertical")] DataSeparatedVertical,
        [RibbonPage(RibbonPage.SubcontractorComparisonDetailsReport), RibbonCaption("Default")] Default,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Default Actions Group")] DefaultActionsGroup,
        [RibbonPage(RibbonPage.CodeDetail), RibbonCaption("Detail Sub Bar")] DetailSubBar,
        [RibbonPage(RibbonPage.MatrixCostEstimateTemplates), RibbonCaption("Details")] Details,
        /// <summary>
        /// DirectCostCodeAllocations_ModifyData names DirectCostCodeAllocationsReport.
        /// GroupResourceCodeAllocations_ModifyData names the group resource report page in the same
        /// way.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostCodeAllocationsReport), RibbonCaption("Direct Cost Code Allocations Modify Data")] DirectCostCodeAllocations_ModifyData,
        /// <summary>
        /// DirectCosts names the Manage page, joining ManageGeneral and the ManagedDefines and
        /// OverheadCostsDefines members there.
        /// </summary>
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Direct Costs")] DirectCosts,
        [RibbonPage(RibbonPage.DirectCostQuantitiesOverTime), RibbonCaption("Direct Go To")] DirectGoTo,
        [RibbonPage(RibbonPage.DirectCostEstimateCodeAllocation), RibbonCaption("Direct Schedule")] DirectSchedule,
        /// <summary>
        /// Edit, like Filters, Notes, Report and Update, is a short name placed on
        /// ProjectNotesReport by its attribute.
        /// </summary>
        [RibbonPage(RibbonPage.ProjectNotesReport), RibbonCaption("Edit")] Edit,
        [RibbonPage(RibbonPage.PenaltyRateClassifications), RibbonCaption("Edit Actions")] EditActions,
        [RibbonPage(RibbonPage.MatrixAttributes), RibbonCaption("Editor Tab Edit Group1")] EditorTabEditGroup1,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Estimate Resource Create")] EstimateResourceCreate,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Estimate Resource Manage State")] EstimateResourceManageState,
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Estimates Represents Rest Estimates Represents")] EstimatesRepresentsRest_EstimatesRepresents,
        /// <summary>
        /// This caption repeats its phrase twice because the name does, with the underscore turned
        /// into a space.
        /// </summary>
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Exclude Temporarily From Cost Estimate Exclude Temporarily From Cost Estimate")] ExcludeTemporarilyFromCostEstimate_ExcludeTemporarilyFromCostEstimate,
        [RibbonPage(RibbonPage.QuotationComparisonQuoteDetails), RibbonCaption("Expert")] Expert,
        /// <summary>
        /// Export shares page CodeSetResourcesReport and caption Export with
        /// CodeSetResourcesReportExport, so the two differ only as members.
        /// </summary>
        [RibbonPage(RibbonPage.CodeSetResourcesReport), RibbonCaption("Export")] Export,
        [RibbonPage(RibbonPage.OverheadCostCostEstimatesReport), RibbonCaption("Export Group")] ExportGroup,
        [RibbonPage(RibbonPage.Unknown), RibbonCaption("External Contractor")] ExternalContractor,
        [RibbonPage(RibbonPage.SpreadResultsReport), RibbonCaption("Finish Actions")] FINISH_ACTIONS,
        [RibbonPage(RibbonPage.ProjectNotesReport), RibbonCaption("Filters")] Filters,
        [RibbonPage(RibbonPage.ProjectProperties), RibbonCaption("Format Properties")] FormatProperties,
        /// <summary>
        /// GD_UsageTree_ActionGroup has the caption Gd Usage Tree Action Group. The upper-case run
        /// GD is written in title case, as the all-capital names are.
        /// </summary>
        [RibbonPage(RibbonPage.GlobalDefinesUsageTree), RibbonCaption("Gd Usage Tree Action Group")] GD_UsageTree_ActionGroup,
        /// <summary>
        /// General names DirectCostSchedule with caption General, the same pair as
        /// DirectCostScheduleGeneral. A lookup keyed on page and caption meets two members here;
        /// one keyed on the member meets one.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("General")] General,
        [RibbonPage(RibbonPage.GlobalDefinesUsageTree), RibbonCaption("Global Defines Usage Tree Tree")] GlobalDefinesUsageTreeTree,
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Go To")] GoTo,
        /// <summary>
        /// Grid shares OverheadCostSchedule and caption Grid with OverheadCostScheduleGrid.
        /// </summary>
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Grid")] Grid,
        [RibbonPage(RibbonPage.PenaltyRateClassifications), RibbonCaption("Grid Edit Actions")] GridEditActions,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Group Clear Edit")] GroupClearEdit,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Group Elements")] GroupElements,
        /// <summary>
        /// GroupResource names the Manage page, unlike GroupResourceActions right after it, which
        /// names GroupResourceReport.
        /// </summary>
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Group Resource")] GroupResource,
        [RibbonPage(RibbonPage.GroupResourceReport), RibbonCaption("Group Resource Actions")] GroupResourceActions,
        [RibbonPage(RibbonPage.GroupResourceCodeAllocationsReport), RibbonCaption("Group Resource Code Allocations Modify Data")] GroupResourceCodeAllocations_ModifyData,
        [RibbonPage(RibbonPage.QuestionDefinesGroupResources), RibbonCaption("Group Resource Lock Operations")] GroupResource_LockOperations,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Group Show Hide")] GroupShowHide,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Group View Options")] GroupViewOptions,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Help Menu")] HelpMenu,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Help View Lhs")] HelpViewLhs,
        /// <summary>
        /// Home here is a group whose page is RibbonPage.Home and whose caption is Home. Both enums
        /// have a member called Home, so the type name in front decides which is meant.
        /// </summary>
        [RibbonPage(RibbonPage.Home), RibbonCaption("Home")] Home,
        [RibbonPage(RibbonPage.Home), RibbonCaption("Home Clipboard")] HomeClipboard,
        [RibbonPage(RibbonPage.Home), RibbonCaption("Home Clipboard Options")] HomeClipboardOptions,
        [RibbonPage(RibbonPage.Home), RibbonCaption("Home Metric Calculation Sheets Edit")] HomeMetricCalculationSheetsEdit,
        [RibbonPage(RibbonPage.Home), RibbonCaption("Home Metric Calculation Sheets Localization")] HomeMetricCalculationSheetsLocalization,
        /// <summary>
        /// Import_Export names DirectCostSchedule. ReportImportExport, with a similar caption,
        /// names MetricSummaryReport.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Import Export")] Import_Export,
        [RibbonPage(RibbonPage.Matrices), RibbonCaption("Info Common")] Info_Common,
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Insert Take")] InsertTake,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Item")] Item,
        [RibbonPage(RibbonPage.DirectCostQuantitiesOverTime), RibbonCaption("Items Ribbon Page Category Items Edit Spreadsheet")] ItemsRibbonPageCategoryItemsEditSpreadsheet,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Layout")] Layout,
        [RibbonPage(RibbonPage.PenaltyRateClassifications), RibbonCaption("Layout Actions")] LayoutActions,
        [RibbonPage(RibbonPage.ProjectNotesReport), RibbonCaption("Layout Management")] LayoutManagement,
        /// <summary>
        /// M3Calculation sorts before Main_CodesActions because the digit 3 comes before a. Its
        /// caption, M3 Calculation, gets a space before the upper-case C that follows the digit.
        /// </summary>
        [RibbonPage(RibbonPage.TakeOffCalculationsReport), RibbonCaption("M3 Calculation")] M3Calculation,
        [RibbonPage(RibbonPage.CodeDetail), RibbonCaption("Main Codes Actions")] Main_CodesActions,
        /// <summary>
        /// The ManagedDefines members all name the Manage page, not the separate managed defines
        /// pages laid out earlier.
        /// </summary>
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Managed Defines Direct Costs Home Group")] ManagedDefinesDirectCostsHomeGroup,
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Managed Defines Group Resource Rates Group Defines")] ManagedDefinesGroupResourceRatesGroupDefines,
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Managed Defines Group Resource Rates Group Home")] ManagedDefinesGroupResourceRatesGroupHome,
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Managed Defines Group Resource Rates Group Layout")] ManagedDefinesGroupResourceRatesGroupLayout,
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Managed Defines Group Resource Rates Group Linked")] ManagedDefinesGroupResourceRatesGroupLinked,
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Managed Defines Group Resource Rates Group View")] ManagedDefinesGroupResourceRatesGroupView,
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Managed Defines Matrix Item Defines Group")] ManagedDefinesMatrixItemDefinesGroup,
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Managed Defines Matrix Item Home Group")] ManagedDefinesMatrixItemHomeGroup,
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Managed Defines Matrix Item Layout Group")] ManagedDefinesMatrixItemLayoutGroup,
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Managed Defines Matrix Item Linked Group")] ManagedDefinesMatrixItemLinkedGroup,
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Managed Defines Matrix Item View Group")] ManagedDefinesMatrixItemViewGroup,
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Managed Defines Overhead Costs Tools Group")] ManagedDefinesOverheadCostsToolsGroup,
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Managed Defines Ribbon Direct Cost View Cost Home")] ManagedDefinesRibbonDirectCostViewCostHome,
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Managed Defines Ribbon Direct Cost View Defines")] ManagedDefinesRibbonDirectCostViewDefines,
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Managed Defines Ribbon Direct Cost View Editing Commands")] ManagedDefinesRibbonDirectCostViewEditingCommands,
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Managed Defines Ribbon Direct Cost View Layout")] ManagedDefinesRibbonDirectCostViewLayout,
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Managed Defines Ribbon Direct Cost View Spreadsheets")] ManagedDefinesRibbonDirectCostViewSpreadsheets,
        /// <summary>
        /// Matrix names MatrixTemplateCostEstimateCodeAllocation.
        /// </summary>
        [RibbonPage(RibbonPage.MatrixTemplateCostEstimateCodeAllocation), RibbonCaption("Matrix")] Matrix,
        [RibbonPage(RibbonPage.ProjectNotesReport), RibbonCaption("Notes")] Notes,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Open Save")] Open_Save,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Operation Group")] OperationGroup,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Operation Help")] OperationHelp,
        [RibbonPage(RibbonPage.CodeDetail), RibbonCaption("Outline View Extension")] OutlineViewExtension,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Output Help Item View")] OutputHelpItemView,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Output Info Item View")] OutputInfoItemView,
        [RibbonPage(RibbonPage.OverheadCostEstimateCodeAllocation), RibbonCaption("Overhead")] Overhead,
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Overhead Cost Cost Estimate Copy Cut")] OverheadCostCostEstimateCopyCut,
        /// <summary>
        /// The five OverheadCostsDefines members name the Manage page.
        /// </summary>
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Overhead Costs Defines Edit")] OverheadCostsDefinesEdit,
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Overhead Costs Defines Grid")] OverheadCostsDefinesGrid,
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Overhead Costs Defines Layout")] OverheadCostsDefinesLayout,
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Overhead Costs Defines Manage")] OverheadCostsDefinesManage,
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Overhead Costs Defines Named Cells")] OverheadCostsDefinesNamedCells,
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Overhead Lines Basic")] OverheadLinesBasic,
        /// <summary>
        /// Parent, PopUpPanel and Print_Export_Grid all name DirectCostSchedule.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Parent")] Parent,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Pop Up Panel")] PopUpPanel,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Print Export Grid")] Print_Export_Grid,
        /// <summary>
        /// Project names TakeOffSets, not ProjectProperties or any other project page.
        /// </summary>
        [RibbonPage(RibbonPage.TakeOffSets), RibbonCaption("Project")] Project,
        [RibbonPage(RibbonPage.ProjectProperties), RibbonCaption("Project Password")] ProjectPassword,
        [RibbonPage(RibbonPage.ProjectProperties), RibbonCaption("Project Protection")] ProjectProtection,
        /// <summary>
        /// ProjectReportingGroup names the Reports page, as ReportsAll, Report_Report, Reports,
        /// ReportsGeneric and ShellReport do.
        /// </summary>
        [RibbonPage(RibbonPage.Reports), RibbonCaption("Project Reporting Group")] ProjectReportingGroup,
        [RibbonPage(RibbonPage.ProjectSavePoints), RibbonCaption("Project Save Points Actions")] Project_SavePoints_Actions,
        [RibbonPage(RibbonPage.ProjectSavePoints), RibbonCaption("Project Save Points Filter")] Project_SavePoints_Filter,
        [RibbonPage(RibbonPage.ProjectSavePoints), RibbonCaption("Project Save Points Layout")] Project_SavePoints_Layout,
        [RibbonPage(RibbonPage.ProjectSavePoints), RibbonCaption("Project Save Points Tools")] Project_SavePoints_Tools,
        /// <summary>
        /// PropertiesPane names OverheadCostSchedule.
        /// </summary>
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Properties Pane")] PropertiesPane,
        [RibbonPage(RibbonPage.Spreadsheets), RibbonCaption("Publish")] Publish,
        [RibbonPage(RibbonPage.QuestionDefinesGroupResources), RibbonCaption("Quest Def By Grp Res Operations")] Quest_Def_By_Grp_Res_Operations,
        [RibbonPage(RibbonPage.QuestionDefinesGroupResources), RibbonCaption("Quest Def By Grp Res Options")] Quest_Def_By_Grp_Res_Options,
        /// <summary>
        /// Quotation names the Home page, not any quotation comparison page.
        /// </summary>
        [RibbonPage(RibbonPage.Home), RibbonCaption("Quotation")] Quotation,
        [RibbonPage(RibbonPage.QuotationIndependentCostEstimate), RibbonCaption("Quotation Chooser Ribbon Group")] QuotationChooserRibbonGroup,
        [RibbonPage(RibbonPage.QuotationComparisonManagedDefines), RibbonCaption("Quotation Comparison Defines")] QuotationComparisonDefines,
        [RibbonPage(RibbonPage.QuotationComparisonManagedDefines), RibbonCaption("Quotation Comparison Defines Edit")] QuotationComparisonDefinesEdit,
        [RibbonPage(RibbonPage.QuotationComparisonManagedDefines), RibbonCaption("Quotation Comparison Defines Layout")] QuotationComparisonDefinesLayout,
        [RibbonPage(RibbonPage.QuotationComparisonManagedDefines), RibbonCaption("Quotation Comparison Defines Manage")] QuotationComparisonDefinesManage,
        [RibbonPage(RibbonPage.QuotationComparisonManagedDefines), RibbonCaption("Quotation Comparison Defines Named Cells")] QuotationComparisonDefinesNamedCells,
        [RibbonPage(RibbonPage.QuotationComparisonDetails), RibbonCaption("Quotation Comparison Details Report")] QuotationComparisonDetailsReport,
        [RibbonPage(RibbonPage.QuotationComparisonManagedDefines), RibbonCaption("Quotation Comparison Edit")] QuotationComparisonEdit,
        [RibbonPage(RibbonPage.QuotationComparisonIndependentCostEstimateReport), RibbonCaption("Quotation Comparison Independent Cost Estimate Report")] QuotationComparisonIndependentCostEstimateReport,
        [RibbonPage(RibbonPage.QuotationIndependentCostEstimate), RibbonCaption("Quotation Position Ribbon Group")] QuotationPositionRibbonGroup,
        [RibbonPage(RibbonPage.QuotationComparisonManageResources), RibbonCaption("Quotation Resources Copy Paste Group")] QuotationResourcesCopyPasteGroup,
        [RibbonPage(RibbonPage.QuotationIndependentCostEstimate), RibbonCaption("Quotation Ribbon Group")] QuotationRibbonGroup,
        /// <summary>
        /// RESOURCE_USAGE_ACTIONS sorts before RecordLine because E precedes e. Its caption is
        /// Resource Usage Actions.
        /// </summary>
        [RibbonPage(RibbonPage.ResourceUsageTree), RibbonCaption("Resource Usage Actions")] RESOURCE_USAGE_ACTIONS,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Record Line")] RecordLine,
        /// <summary>
        /// RecordLineSeparatedVerticalWithOptional sorts right after RecordLine, whose name it
        /// extends.
        /// </summary>
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentCostEstimate), RibbonCaption("Record Line Separated Vertical With Optional")] RecordLineSeparatedVerticalWithOptional,
        [RibbonPage(RibbonPage.ProjectItemNotes), RibbonCaption("Remove Note Group")] RemoveNoteGroup,
        [RibbonPage(RibbonPage.ProjectNotesReport), RibbonCaption("Report")] Report,
        [RibbonPage(RibbonPage.OverheadCostSummaryReport), RibbonCaption("Report Actions")] ReportActions,
        /// <summary>
        /// ReportCashFlow names the Unknown page rather than any cash flow page.
        /// </summary>
        [RibbonPage(RibbonPage.Unknown), RibbonCaption("Report Cash Flow")] ReportCashFlow,
        [RibbonPage(RibbonPage.DirectCostCostEstimatesReport), RibbonCaption("Report Cost Estimate")] ReportCostEstimate,
        [RibbonPage(RibbonPage.DirectCostCostEstimatesReport), RibbonCaption("Report Group")] ReportGroup,
        [RibbonPage(RibbonPage.MetricSummaryReport), RibbonCaption("Report Import Export")] ReportImportExport,
        [RibbonPage(RibbonPage.ItemResourceUnitAnalysisReport), RibbonCaption("Report Item Resource Unit Analysis")] ReportItemResourceUnitAnalysis,
        [RibbonPage(RibbonPage.OverheadCostCodeAllocationsReport), RibbonCaption("Report Overhead Cost Code Allocation Import Export")] ReportOverheadCostCodeAllocationImportExport,
        [RibbonPage(RibbonPage.MetricDetailsReport), RibbonCaption("Report Performance Indicator Details")] ReportPerformanceIndicatorDetails,
        [RibbonPage(RibbonPage.Unknown), RibbonCaption("Report View")] ReportView,
        /// <summary>
        /// Report_Report sorts after ReportView because the underscore comes after upper-case V,
        /// and before ReportingStandardReport because it comes before lower-case i.
        /// </summary>
        [RibbonPage(RibbonPage.Reports), RibbonCaption("Report Report")] Report_Report,
        [RibbonPage(RibbonPage.ProjectNotesReport), RibbonCaption("Reporting Standard Report")] ReportingStandardReport,
        /// <summary>
        /// Reports names the Reports page with caption Reports. RibbonPage.Reports and
        /// RibbonGroup.Reports are different values of different types.
        /// </summary>
        [RibbonPage(RibbonPage.Reports), RibbonCaption("Reports")] Reports,
        [RibbonPage(RibbonPage.DirectCostSummaryReport), RibbonCaption("Reports Default")] ReportsDefault,
        [RibbonPage(RibbonPage.Reports), RibbonCaption("Reports Generic")] ReportsGeneric,
        [RibbonPage(RibbonPage.ResourceUsageTree), RibbonCaption("Reports Resource Usage")] ReportsResourceUsage,
        /// <summary>
        /// Resource names GroupResourceCostEstimateCodeAllocation.
        /// </summary>
        [RibbonPage(RibbonPage.GroupResourceCostEstimateCodeAllocation), RibbonCaption("Resource")] Resource,
        [RibbonPage(RibbonPage.ResourceCodeAllocation), RibbonCaption("Resource Allocation")] ResourceAllocation,
        [RibbonPage(RibbonPage.ResourceCalculationTemplates), RibbonCaption("Resource Calculation Template Defines")] ResourceCalculationTemplateDefines,
        [RibbonPage(RibbonPage.ResourceCalculationTemplates), RibbonCaption("Resource Calculation Templates Actions")] ResourceCalculationTemplatesActions,
        [RibbonPage(RibbonPage.ResourceCalculationTemplates), RibbonCaption("Resource Calculation Templates Edit")] ResourceCalculationTemplatesEdit,
        [RibbonPage(RibbonPage.ResourceCalculationTemplates), RibbonCaption("Resource Calculation Templates Settings")] ResourceCalculationTemplatesSettings,
        [RibbonPage(RibbonPage.ResourceCalculationTemplates), RibbonCaption("Resource Calculation Templates Spreadsheet")] ResourceCalculationTemplatesSpreadsheet,
        /// <summary>
        /// ResourceState sorts before ResourcesBasicActions because upper-case S precedes
        /// lower-case s.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Resource State")] ResourceState,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Resources Basic Actions")] ResourcesBasicActions,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Resources Basic Actions Group")] ResourcesBasicActionsGroup,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Resources Convert Estimate Mode Sub Group")] ResourcesConvertEstimateModeSubGroup,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Resources Exclude From Cost Estimate Sub Group")] ResourcesExcludeFromCostEstimateSubGroup,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Resources Go Tos Actions Group")] ResourcesGoTosActionsGroup,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Resources Line Style Actions Group")] ResourcesLineStyleActionsGroup,
        /// <summary>
        /// The three Rest_ members name OverheadCostSchedule, as
        /// EstimatesRepresentsRest_EstimatesRepresents does.
        /// </summary>
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Rest Go To Definition Action")] Rest_GoToDefinitionAction,
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Rest Insert Lines Action")] Rest_InsertLinesAction,
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("Rest Is Bold Action")] Rest_IsBoldAction,
        [RibbonPage(RibbonPage.Unknown), RibbonCaption("Results View")] ResultsView,
        [RibbonPage(RibbonPage.SubcontractorComparisons), RibbonCaption("Ribbon Group Home Page Copy Paste Group")] RibbonGroupHomePageCopyPasteGroup,
        [RibbonPage(RibbonPage.RiskAndOpportunitiesReport), RibbonCaption("Risk And Opportunities")] RiskAndOpportunities,
        [RibbonPage(RibbonPage.QuotationComparisonsReport), RibbonCaption("Save")] Save,
        /// <summary>
        /// SavvyHelp names ProjectNotesReport.
        /// </summary>
        [RibbonPage(RibbonPage.ProjectNotesReport), RibbonCaption("Savvy Help")] SavvyHelp,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Schedule Create And Open Subgroup")] ScheduleCreateAndOpenSubgroup,
        /// <summary>
        /// ScheduleItem, with caption Schedule Item, names DirectCostSchedule, while
        /// DirectCostCostEstimateScheduleItem uses the same caption on a cost estimate page.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Schedule Item")] ScheduleItem,
        /// <summary>
        /// Schedule_Item_Change_Columns sorts after ScheduleItem because the underscore comes after
        /// upper-case I.
        /// </summary>
        [RibbonPage(RibbonPage.QuestionDefinesScheduleItems), RibbonCaption("Schedule Item Change Columns")] Schedule_Item_Change_Columns,
        [RibbonPage(RibbonPage.QuestionDefinesScheduleItems), RibbonCaption("Schedule Item Lock Operations")] Schedule_Item_LockOperations,
        [RibbonPage(RibbonPage.QuestionDefinesScheduleItems), RibbonCaption("Schedule Item Operations")] Schedule_Item_Operations,
        [RibbonPage(RibbonPage.Search), RibbonCaption("Search Group")] SearchGroup,
        [RibbonPage(RibbonPage.Home), RibbonCaption("Section Info Bar Options")] SectionInfoBarOptions,
        [RibbonPage(RibbonPage.CodeSetResourcesReport), RibbonCaption("Settings Actions")] SettingsActions,
        /// <summary>
        /// ShellReport names the Reports page.
        /// </summary>
        [RibbonPage(RibbonPage.Reports), RibbonCaption("Shell Report")] ShellReport,
        /// <summary>
        /// Size3 names the Home page. Its caption is Size3, with no space before the digit.
        /// </summary>
        [RibbonPage(RibbonPage.Home), RibbonCaption("Size3")] Size3,
        [RibbonPage(RibbonPage.SpreadAllocations), RibbonCaption("Spread Allocations Actions")] SpreadAllocationsActions,
        [RibbonPage(RibbonPage.SpreadAllocations), RibbonCaption("Spread Distribution")] SpreadDistribution,
        [RibbonPage(RibbonPage.SpreadNominationsReport), RibbonCaption("Spread Nomination")] SpreadNomination,
        /// <summary>
        /// StartEdit names SubcontractorDetails.
        /// </summary>
        [RibbonPage(RibbonPage.SubcontractorDetails), RibbonCaption("Start Edit")] StartEdit,
        [RibbonPage(RibbonPage.SubcontractorComparisonSubcontractorDetailsReport), RibbonCaption("Subcontractor")] Subcontractor,
        /// <summary>
        /// SubcontractorComparison names the Unknown page, while
        /// SubcontractorComparisonIndependentActions and the four members after it name
        /// SubcontractorComparisonIndependentManagedDefines.
        /// </summary>
        [RibbonPage(RibbonPage.Unknown), RibbonCaption("Subcontractor Comparison")] SubcontractorComparison,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentManagedDefines), RibbonCaption("Subcontractor Comparison Independent Actions")] SubcontractorComparisonIndependentActions,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentManagedDefines), RibbonCaption("Subcontractor Comparison Independent Defines")] SubcontractorComparisonIndependentDefines,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentManagedDefines), RibbonCaption("Subcontractor Comparison Independent Edit")] SubcontractorComparisonIndependentEdit,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentManagedDefines), RibbonCaption("Subcontractor Comparison Independent Settings")] SubcontractorComparisonIndependentSettings,
        [RibbonPage(RibbonPage.SubcontractorComparisonIndependentManagedDefines), RibbonCaption("Subcontractor Comparison Independent Spreadsheet")] SubcontractorComparisonIndependentSpreadsheet,
        [RibbonPage(RibbonPage.SubcontractorComparisonItems), RibbonCaption("Subcontractor Comparison Item Spreadsheet")] SubcontractorComparisonItemSpreadsheet,
        [RibbonPage(RibbonPage.SubmissionScheduleReport), RibbonCaption("Submission Schedule")] SubmissionSchedule,
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Support Item Manage Question Defines")] SupportItemManageQuestionDefines,
        /// <summary>
        /// Sync names ResourceExplorer.
        /// </summary>
        [RibbonPage(RibbonPage.ResourceExplorer), RibbonCaption("Sync")] Sync,
        /// <summary>
        /// TablesPartsAssemblies names the Manage page.
        /// </summary>
        [RibbonPage(RibbonPage.Manage), RibbonCaption("Tables Parts Assemblies")] TablesPartsAssemblies,
        [RibbonPage(RibbonPage.TakeOffSetCalculations), RibbonCaption("Take Off Line Copy Paste")] TakeOffLineCopyPaste,
        [RibbonPage(RibbonPage.ToDoListReport), RibbonCaption("To Do List Report")] ToDoListReport,
        [RibbonPage(RibbonPage.CodeDetail), RibbonCaption("Top Pane")] TopPane,
        [RibbonPage(RibbonPage.CodeDetail), RibbonCaption("Top Pane Edit")] TopPaneEdit,
        [RibbonPage(RibbonPage.ProjectItemNotes), RibbonCaption("Undo Group")] UndoGroup,
        /// <summary>
        /// Universal names DirectCostSchedule.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Universal")] Universal,
        [RibbonPage(RibbonPage.ProjectNotesReport), RibbonCaption("Update")] Update,
        [RibbonPage(RibbonPage.UserDefinedColumnsReport), RibbonCaption("User Column Report")] UserColumnReport,
        [RibbonPage(RibbonPage.PenaltyRateClassifications), RibbonCaption("View Actions Group")] ViewActionsGroup,
        [RibbonPage(RibbonPage.Home), RibbonCaption("View Metric Calculation Sheets Layout")] ViewMetricCalculationSheetsLayout,
        [RibbonPage(RibbonPage.OverheadCostSchedule), RibbonCaption("View Settings")] ViewSettings,
        /// <summary>
        /// The three View_Home_ members sort after ViewSettings because the underscore comes after
        /// upper-case S, and all three name ProjectNotesReport.
        /// </summary>
        [RibbonPage(RibbonPage.ProjectNotesReport), RibbonCaption("View Home Active Mode")] View_Home_ActiveMode,
        [RibbonPage(RibbonPage.ProjectNotesReport), RibbonCaption("View Home General View")] View_Home_GeneralView,
        [RibbonPage(RibbonPage.ProjectNotesReport), RibbonCaption("View Home Grid View")] View_Home_GridView,
        /// <summary>
        /// Window is the last member with a Latin name; it names DirectCostSchedule.
        /// </summary>
        [RibbonPage(RibbonPage.DirectCostSchedule), RibbonCaption("Window")] Window,
        /// <summary>
        /// The last member's name and caption are the same non-Latin text. C# accepts such letters
        /// in identifiers, and the name sorts last in ordinal order because its character codes lie
        /// above every Latin letter. As the final member it has the highest value, and the trailing
        /// comma after it is allowed.
        /// </summary>
        [RibbonPage(RibbonPage.CashFlowScenarioList), RibbonCaption("Сервис")] Сервис,
    }
}
