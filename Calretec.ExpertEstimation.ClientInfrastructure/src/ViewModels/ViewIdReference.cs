/*
 * Flat table of string constants, each labelled by its name and holding a GUID in text form.
 * Nothing here computes or validates anything; other code reads the values through the constant
 * names. Because the members are const, the C# compiler copies each value into every assembly that
 * uses it, so a changed value reaches those assemblies only once they are rebuilt. Entries are
 * loosely grouped by feature, a few under comment headings, and declaration order has no effect at
 * runtime.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    /// <summary>
    /// Static and holding only constants, so it is never instantiated and needs no setup; const
    /// strings, unlike static readonly fields, can also appear as attribute arguments and switch
    /// case labels.
    /// </summary>
    public static class ViewIdReference
    {
        /// <summary>
        /// The values use the 36-character GUID text layout, hex groups of 8, 4, 4, 4 and 12
        /// characters joined by four hyphens, which Guid.Parse accepts; a new entry in any other
        /// layout would fail only where something parses it, not at compile time.
        /// </summary>
        public const string ShellViewModelViewId = "5B18FF02-AD38-480B-9700-3B68F8C19A9C";

        /// <summary>
        /// Renaming a constant is caught by the compiler at every reference, but editing its string
        /// silently changes the id that every user of the constant sees.
        /// </summary>
        public const string ProjectsViewModelViewId = "DED56763-1396-44FA-A0EE-8811296D1BC3";

        public const string ProjectPropertiesViewModelViewId = "3BF6A615-B6B4-4381-A73E-3C5865C12D3D";
        
        public const string ResourceExplorerViewModelViewId = "CA37C200-F999-450E-B0D3-C4C574F6589A";

        /// <summary>
        /// From here to the user columns entry the names end in ReportViewModelViewId; a new report
        /// id can go anywhere in this run, since placement within a class changes nothing for const
        /// members.
        /// </summary>
        public const string CashFlowResultsReportViewModelViewId = "112C4E35-F962-482E-9578-C7AB8B1BE6C6";
        public const string CodeSetItemSummaryReportViewModelViewId = "6C03B254-AF84-4AEB-B80B-9E679C308D5B";
        public const string CodeSetResourcesReportViewModelViewId = "66519509-324B-4916-9F1E-77B4FDAA5AE0";
        public const string CodeSetReportViewModelViewId = "5A64EE29-3969-4771-8160-5CCEF55D80E6";
        public const string DirectCostCostEstimatesReportViewModelViewId = "65E15A4E-13F6-43BF-B9E8-7257FD492380";
		public const string OverheadCostCostEstimatesReportViewModelViewId = "3664D598-289A-45A7-AAA4-A9AD2F162B20";
		public const string DirectCostSummaryReportViewModelViewId = "C0DF4166-E493-4E39-811F-36484A8E1094";
        public const string OverheadCostSummaryReportViewModelViewId = "A0304F66-5654-4D24-9DCA-857D8D9D69E3";
        public const string CurrencyAnalysisReportViewModelViewId = "D57D6C3E-32E6-4804-BC2B-C689385D17AC";
        public const string CurrencySummaryReportViewModelViewId = "7D92B084-F621-48F8-8975-21BE444447FF";
        public const string MetricSummaryReportViewModelViewId = "885D7987-5EDF-4FD2-90B9-088366211D8F"; 
        public const string MetricDetailsReportViewModelViewId = "E2078F90-A744-4034-9825-3084644491A9";
        public const string GroupResourceReportViewModelViewId = "71999F4C-5620-4AFA-95FE-83921FC3EA43";
        /// <summary>
        /// This is a separate value from ProjectAnalysisViewModelViewId further down; the names
        /// differ only by the Report suffix, so picking the wrong constant compiles but yields the
        /// other id.
        /// </summary>
        public const string ProjectAnalysisReportViewModelViewId = "9A4CA281-9588-47F3-A0D2-BA5CFE9F569B";
        public const string ItemResourceUnitAnalysisReportViewModelViewId = "CB88838E-4B5B-4982-B967-2B968E851654";
        public const string ProjectNotesReportViewModelViewId = "D8F3BFD2-B02F-401A-917E-FC5557CE988C";
        public const string ProjectSummaryReportViewModelViewId = "84D4992F-CD40-4015-B76F-ED13CA56E22B";
        public const string QuotationComparisonDetailsReportViewModelViewId = "D1241909-A9F6-46F2-9290-FB1982D8B9B2";
        public const string QuotationComparisonQuoterDetailsReportViewModelViewId = "F79BEED4-E3D2-4B27-92BB-AC1965207325";
        public const string QuotationComparisonsReportViewModelViewId = "89678F57-0509-4976-83C1-9E51EAD60E83";
        /// <summary>
        /// This value is written in lowercase hex, unlike its neighbours. Guid.Parse and Guid
        /// equality ignore letter case, but the string == operator and default string.Equals
        /// compare ordinally and do not, so comparing this text with an uppercase spelling of the
        /// same GUID as plain strings gives false.
        /// </summary>
        public const string QuotationComparisonIndependentCostEstimateReportViewModelViewId = "e80f78e2-3b2b-4a8d-8c5b-7e1cbfcf46f5";
        public const string ResourceReportViewModelViewId = "30A208C5-019C-4F34-A2A6-03C00FFD677C";
		public const string ResourceUsageReportViewModelViewId = "F2EB15A2-6E8C-482F-ACF8-1E35498B862A";
		public const string RiskAndOpportunityReportViewModelViewId = "18F62860-7667-480B-8535-B7BB3FAF93B1";
        public const string SpreadAllocationReportViewModelViewId = "7896C9E9-BE74-4E21-AB18-5A410B325EAB";
        public const string SpreadNominationsReportViewModelViewId = "78CD580D-00F5-4D8D-9324-4CF72562075B";
        public const string SpreadResultsReportViewModelViewId = "26B082A5-08B0-4663-8ADE-E895329FFA44";
        public const string SubcontractorComparisonDetailsReportViewModelViewId = "86D92B83-8DA5-46FD-A34A-5A6F8A45D284";
        public const string SubcontractorComparisonsReportViewModelViewId = "1975E806-D38C-41BD-8D67-AA43EE3559F6";
        public const string SubcontractorComparisonSubcontractorDetailsReportViewModelViewId = "037C69E8-95ED-48E3-9CE2-2AEC8AA2F27B";
        public const string SubmissionScheduleReportViewModelViewId = "5093AA90-3D38-453E-9C30-7B72D53D908A";
        public const string TakeOffCalculationsReportViewModelViewId = "BDB4C4A5-05F6-4A82-A8B5-0F150DA56ED0";
        public const string ToDoListReportViewModelViewId = "7B4B4990-3D8D-4A1F-B70B-CECD5B71482A";
        public const string UserColumnsReportViewModelViewId = "8C3543A6-97E1-4429-AEE2-FD29D79B8481";
        /// <summary>
        /// Global defines and the three take-off set ids follow the reports; their names lack the
        /// Report suffix, so they stand apart from the report ids although they share the block.
        /// </summary>
        public const string GlobalDefinesViewModelViewId = "F9AEDE59-095C-40D9-980D-6432C37F9B7A";
        public const string TakeOffSetsViewModelViewId = "02D0C62D-25E2-4387-8227-E5C052890B37";
        public const string TakeOffSetCalculationsViewModelViewId = "9B27CA3C-08DA-48DF-BE9B-DB45E1E7C1CD";
        public const string TakeOffSetAttributesViewModelViewId = "8C2AF6AC-9AE8-436B-951E-189A608EAE42";
        
        // Spreadsheets
        public const string SpreadsheetsViewModelViewId = "B75687F7-32FE-4F58-967D-E882D6C46AC7";
        /// <summary>
        /// The spreadsheet group under its heading holds four ids: the list, editing, a properties
        /// pane and defines.
        /// </summary>
        public const string EditSpreadsheetViewModelViewId = "409538F3-ECE1-401B-B46F-BA437C989730";
        /// <summary>
        /// Its name ends in PropertiesPaneViewId rather than ViewModelViewId, like
        /// SyncBaseResourceRatesViewId and CurrentLocksViewId later; references must use this exact
        /// name.
        /// </summary>
        public const string SpreadsheetsPropertiesPaneViewId = "CB010653-940E-4932-AE07-F9A7263A8F87";
        public const string SpreadsheetDefinesViewModelViewId = "92C8882C-439F-4F4F-BE4C-8A5FC4972FF8";
        
        public const string ToDoListViewModelViewId = "F553A5DE-E330-4D9C-A56A-9F9D6BD6DA52";
        public const string ProjectItemNotesViewModelViewId = "45062F05-8DAB-4DF3-B05F-AAB5C53EF569";
        public const string ProjectNotesViewModelViewId = "4EB026F7-54C3-48F2-B961-3354F4C123A9";
        public const string ResourceUsageTreeViewModelViewId = "81CA81B7-6363-441D-AB3E-C146D039FD86";
        public const string CalculationSheetViewModelViewId = "CFBF5BB6-A1CB-440E-86ED-4C3A2E0DBB5F";
        public const string ResourceCalculationTemplatesViewModelViewId = "BDF38244-ED1B-45DC-98FB-83045077F989";
        public const string TemplateCalendarViewModelViewId = "3DCADFA4-53D4-4C6F-A2E4-75E479115E08";
        /// <summary>
        /// Direct and overhead schedules get separate ids, here and at the overhead schedule entry
        /// below; the same direct/overhead split repeats for cost estimates, quantities over time,
        /// code allocations and reports.
        /// </summary>
        public const string DirectCostScheduleViewModelViewId = "9C7E6F6B-2063-4692-9508-CDDCF39CF11A";
        public const string PenaltyRateClassificationsViewModelViewId = "71C406B3-21BA-4FC0-A685-D8E47F1C2777";
        public const string QuotationComparisonsViewModelViewId = "D3444A1D-8E53-4CBD-947C-2484FA4514A2";
        public const string QuotationComparisonDetailsViewModelViewId = "D3D3839B-5CE2-4D0A-BB42-2DB389BA1AAC";
        public const string QuotationComparisonQuoteDetailsViewModelViewId = "7BC75110-C954-42E8-A793-91B385560E81";
        public const string QuotationComparisonResourcesViewModelViewId = "21BBE88E-2F79-415D-8218-4C289A16B628";
        public const string QuotationComparisonAnalysisViewModelViewId = "95C4909C-9D89-4A0A-8FBF-04133B1D941C";
        public const string DirectCostScheduleCostEstimateViewModelViewId = "ACFE8600-C15A-4A43-B477-0DEB08A9DB52";
        public const string OverheadCostScheduleCostEstimateViewModelViewId = "4039D694-BB59-4BC0-B4B8-EA3D0B573A8D";
        public const string MatrixCostEstimateTemplateViewModelViewId = "CD98D53D-6153-44FF-B93E-D6F3CEFD844A";
        public const string GroupResourceCostEstimateViewModelViewId = "FFD1E012-1700-44B9-9525-F70447C1EDD8";
        public const string SubcontractorItemCostEstimateViewModelViewId = "E09FE24F-DA82-40CC-A52E-40D561E7C363";
        public const string QuoteCostEstimateViewModelViewId = "648C0FDE-EC65-4F0A-BB40-6907D8C0E194";
        public const string SubcontractorCostEstimateViewModelViewId = "0788A80B-FDCA-423A-B91F-F1337141DAB0";
        public const string OverheadCostScheduleViewModelViewId = "D5F8FB6E-87DB-40FF-91A4-759BA7E11024";
        /// <summary>
        /// From here to the cash-flow graph entries most features carry three ids: the feature, its
        /// Content part and its Options part, as with the three CodeFlowAnalysis entries starting
        /// here. Adding another analysis of this shape needs three fresh GUIDs; reusing one would
        /// give two names the same id, which compiles without warning.
        /// </summary>
        public const string CodeFlowAnalysisViewModelViewId = "B8C4239F-DFB1-4B29-97F4-484A03AC38D1";
        public const string CodeFlowAnalysisContentViewModelViewId = "340C3F91-8470-4C04-A4EA-83E433EABDCB";
        public const string CodeFlowAnalysisOptionsViewModelViewId = "45D264C0-D981-4681-B135-24754EB5448F";
        public const string CodeIntersectionViewModelViewId = "61401610-8D09-4647-8012-701DF575DD25";
        public const string CodeIntersectionContentViewModelViewId = "B3307E79-3254-40A9-A4D2-64BE54E305B9";
        public const string CodeIntersectionOptionsViewModelViewId = "1FAED026-198E-4714-9E56-961A46AEEEA9";
        public const string CurrencyAnalysisViewModelViewId = "15719DB5-BB8C-402F-AFB5-B99397E7E75F";
        public const string CurrencyAnalysisContentViewModelViewId = "667D3D57-3110-48E6-A34B-69E02BCBB212";
        public const string CurrencyAnalysisOptionsViewModelViewId = "F772FBE4-24E3-44D5-9EEC-F99FFE2BF14A";
        public const string ProjectSavePointsComparisonViewModelViewId = "FC044BA5-5416-41DB-AEEB-C139D72FB25C";
        public const string ProjectSavePointsComparisonContentViewModelViewId = "435706B1-4774-4556-B539-424A19D85367";
        public const string ProjectSavePointsComparisonOptionsViewModelViewId = "BDD35BD2-1AB1-4D99-8309-DEA0677AB8D3";
        public const string CostFlowViewModelViewId = "906B0F30-D4A1-461B-93B6-1803974628A1";
        public const string CostFlowContentViewModelViewId = "566F6D1B-2DF8-44B1-9125-32EAAB80B5FD";
        public const string CostFlowOptionsViewModelViewId = "6E3DB28F-90B6-49AB-A209-E5F0FF9FE45C";
        public const string EscalationScheduleItemAnalysisViewModelViewId = "E93DF3B1-B9E4-47F7-8607-C819302245A8";
        public const string EscalationScheduleItemAnalysisContentViewModelViewId = "9A8EC4F7-B50D-4DE5-BE5B-D6C945D5AD13";
        public const string EscalationScheduleItemAnalysisOptionsViewModelViewId = "0D80A0EE-3465-4701-A5B3-92DBCAC6C3ED";
        public const string ProjectAnalysisViewModelViewId = "2C8868F3-F364-4D56-8480-2FD28058E95E";
        public const string ProjectAnalysisContentViewModelViewId = "4233D9F0-957C-45C7-AD39-CC98819D4914";
        public const string ProjectAnalysisOptionsViewModelViewId = "A8BCB7F8-768E-4070-AB8C-75BEC68AB2B4";
        public const string ResourceFlowViewModelViewId = "BD766C0A-DD35-4166-A001-B8627C5B304B";
        public const string ResourceFlowContentViewModelViewId = "8BFCA1AD-8FBE-4AE2-A9DE-CC304DFF6C3A";
        public const string ResourceFlowOptionsViewModelViewId = "F7318503-B305-428F-AA42-CA16B7C2DAB2";
        /// <summary>
        /// Resource flow carries five ids rather than three: its own main, Content and Options ids
        /// plus these two content ids, Individual and Summarised.
        /// </summary>
        public const string IndividualResourceFlowContentViewModelViewId = "2A37506E-0B9B-49DE-80CF-44608D35FC6F";
        public const string SummarisedResourceFlowContentViewModelViewId = "3D301D01-DB4F-464F-A995-E0DF82296A10";
        public const string UserColumnAnalysisViewModelViewId = "717F6AD5-2DD0-4EC8-BB1C-B74232EDD810";
        public const string UserColumnAnalysisContentViewModelViewId = "A0B9CA5D-DC59-4272-9F3E-5370F4F624FE";
        public const string UserColumnAnalysisOptionsViewModelViewId = "5D57B509-6D8F-489E-9E13-FDEBC0A9D6B1";
        /// <summary>
        /// Individual and summarised resource flow graphs each have a full triple of their own,
        /// separate from the resource flow ids above.
        /// </summary>
        public const string IndividualResourceFlowGraphViewModelViewId = "1DC10A53-117D-44CE-962A-0B874ADA567C";
        public const string IndividualResourceFlowGraphContentViewModelViewId = "2297847A-8521-4445-9DE3-C413010A3C4C";
        public const string IndividualResourceFlowGraphOptionsViewModelViewId = "C07281E6-C7FC-4290-8786-16D7C5050F51";
        public const string SummarisedResourceFlowGraphViewModelViewId = "6CB5AB08-8F96-4F18-879C-D2F038633D90";
        public const string SummarisedResourceFlowGraphContentViewModelViewId = "9B5AE718-4AFF-4600-9B24-EDDAC1C1C2A6";
        public const string SummarisedResourceFlowGraphOptionsViewModelViewId = "40F9A240-7913-4E0A-BDF4-463D27284119";
        public const string CashFlowGraphViewModelViewId = "A19BE48D-2A6F-4BF0-81A3-EACE952BFA96";
        public const string CashFlowGraphContentViewModelViewId = "F683A236-6AB1-42FD-B272-AAAC94A3A32D";
        public const string CashFlowGraphOptionsViewModelViewId = "25997CCB-4B13-4DC8-BBE8-926161C51F8C";
        /// <summary>
        /// Delete and manage configuration ids stand alone between the graph triples and the pie
        /// chart triple, so the triple entries are not all kept together.
        /// </summary>
        public const string DeleteConfigurationsViewModelViewId = "535AA8C7-1D6B-4CE9-8535-EFE0D07874B0";
        public const string ManageConfigurationsViewModelViewId = "FC010F6A-0F7F-460B-B2B5-0E6084E3D24D";
        public const string UserColumnPieChartAnalysisViewModelViewId = "3B35BEF1-C5E4-40F4-949F-CAC9F941EF3A";
        public const string UserColumnPieChartAnalysisContentViewModelViewId = "BF108728-E827-43C7-B0A0-C40EAE9D1CAA";
        public const string UserColumnPieChartAnalysisOptionsViewModelViewId = "72EDDEEF-9812-4F4E-8244-FC30D04BAB3B";
        /// <summary>
        /// Cash-flow results has both this id and CashFlowResultsReportViewModelViewId in the
        /// reports block; the two are different values.
        /// </summary>
        public const string CashFlowResultsViewModelViewId = "616D3237-023B-49DD-B4C8-01B8F78CEF69";
        public const string CurrentConnectedClientsViewModelViewId = "878F08A9-6954-424C-B1CB-A2A709688391";
        public const string ProjectMessagesViewModelViewId = "1B4A6FFE-1A6B-45B4-BF4A-A4BD8D6286A0";
        /// <summary>
        /// The spread entries list allocations, groups, group allocations, nominations and results;
        /// DirectCostScheduleSpreadAllocationsViewModelViewId further down is a separate
        /// spread-related id outside this run.
        /// </summary>
        public const string SpreadAllocationsViewModelViewId = "01AF7C0E-A822-4674-AB40-A2F33B66E132";
        public const string SpreadGroupViewModelViewId = "E078CFFD-BDEF-4A2D-B388-EEA0258EF571";
        public const string SpreadGroupAllocationViewModelViewId = "DD54BBF1-5C8A-41B8-8A04-7EF48A5624BA";
        public const string SpreadNominationsViewModelViewId = "1725B180-77C6-4586-A02E-0456305E793F";
        public const string SpreadResultsViewModelViewId = "2FC1638E-E3BF-47A2-A4E7-116871C6A069";
        public const string CashFlowScenarioOptionsViewModelViewId = "46749495-E380-4865-9126-60C0B5A521E2";
        public const string CashFlowScenarioListViewModelViewId = "6713C408-37FD-4CAE-BFEF-977BC3E07542";
        public const string ResourceCodeAllocationViewModelViewId = "7A93E2A3-E70C-43ED-A5A6-AC3AA62AC3E3";
        public const string MatrixTemplateCodeAllocationViewModelViewId = "7BBAA556-7011-46FC-A2A8-9D493453AE67";
        /// <summary>
        /// Three ids share the DataRelay prefix; the prefix is only naming, and the compiler treats
        /// them as unrelated constants.
        /// </summary>
        public const string DataRelayAnalyseProjectPopupViewModelViewId = "9240AC7A-99C1-477B-BA86-FC522DE31E2E";
        public const string DataRelayLocalItemsViewModelViewId = "AC1FEB41-3B68-437F-91D3-69465CD9D2DB";
        public const string DataRelaySourceItemsViewModelViewId = "633D3DCF-3A6A-4A91-8861-D4CFC4016654";
        public const string ProjectSavePointsViewModelViewId = "907EDEAC-11D8-47BB-90C0-649A44B1BA0B";

        /// <summary>
        /// The eight ManagedDefinesViewModelViewId entries run as one block; another
        /// managed-defines id would fit here, though order is irrelevant to the compiler.
        /// </summary>
        public const string GroupResourceManagedDefinesViewModelViewId = "92E361BA-6800-45FD-803F-CD7565CE56A4";
        public const string MatrixItemManagedDefinesViewModelViewId = "B1DAC2C4-D275-4360-B4E6-DD9993296D9D";
        public const string QuotationComparisonManagedDefinesViewModelViewId = "883B6510-FA24-4F83-A2C4-8458BDE6C314";
        public const string ResourceCalculationSheetManagedDefinesViewModelViewId = "816975D4-A832-4251-81C4-AE2FDC5334DA";
        public const string DirectScheduleItemManagedDefinesViewModelViewId = "63A8C052-C286-4E20-96E2-CA28D2EFC9F5";
        public const string OverheadScheduleItemManagedDefinesViewModelViewId = "4E0DA308-36C4-44A3-89EC-7C88034E58C4";
        public const string SubcontractorComparisonIndependentCostEstimateManagedDefinesViewModelViewId = "B5070B1F-A215-40C9-B485-F1DE8174DD64";
        public const string SubcontractorItemManagedDefinesViewModelViewId = "D6E7F223-3469-494E-A7E2-4B204D35CC0C";
        
        // Matrices
        public const string MatricesViewModelViewId = "176584AC-4CDD-4B6D-BA1A-A1FD78DBCC3C";
        public const string MatrixAttributesViewModelViewId = "95204DDE-37CC-4085-A7DF-38EA43E66514";
        public const string MatrixCostEstimateTemplatesViewModelViewId = "105310F7-D569-4E22-9585-4632E77E264A";
        public const string MatrixDetailViewModelViewId = "562B7536-3893-4FD5-A928-225399CD6DB8";
        public const string MatrixItemUsageTreeViewModelViewId = "8A5E7029-A5D3-4990-AD63-AAEC4ECF4529";
        /// <summary>
        /// MetricListViewModelViewId sits under the Matrices heading without a Matrix prefix; the
        /// heading is a plain comment and groups nothing for the compiler or at runtime.
        /// </summary>
        public const string MetricListViewModelViewId = "90AD9A54-61D6-41DB-85FD-9E53523BD1D8";
        
        public const string SearchViewModelViewId = "6813E5D9-3544-4BB0-96AD-D3F71E0535DC";

        public const string DirectCostScheduleSpreadAllocationsViewModelViewId = "6C8C19D2-81B6-4231-9A1D-9FEB1E22D14E";
        
        // Subcontractor comparisons
        public const string SubcontractorComparisonAnalysisViewModelViewId = "BE3D554C-BE7E-48A9-8200-A6105B959CE0";
        /// <summary>
        /// Under the subcontractor comparisons heading the analysis screen appears first; this
        /// family has no Content or Options ids, unlike the analysis triples above.
        /// </summary>
        public const string SubcontractorComparisonsViewModelViewId = "58C2612E-66CF-4FD9-9311-90CB56289AA5";
        /// <summary>
        /// ComparisonDetailsViewModelViewId has no Subcontractor prefix although it sits in this
        /// group, while quotation comparisons use QuotationComparisonDetailsViewModelViewId; pick
        /// by exact name.
        /// </summary>
        public const string ComparisonDetailsViewModelViewId = "E42CE54F-2D31-42DC-9675-7C81A38B1542";
        public const string SubcontractorComparisonItemsViewModelViewId = "0C38C75E-A7DA-41FC-ACB0-512C337085C1";
        public const string SubcontractorDetailsViewModelViewId = "9C9CC0B9-5AF1-45DB-952B-7A674ECC39DF";

        public const string DirectCostQuantitiesOverTimeViewModelViewId = "0BDFF52D-980A-4D44-8D30-07D70BD16E79";
        public const string OverheadCostQuantitiesOverTimeViewModelViewId = "EFA817CD-C91F-4194-AE2B-E5F077A408B9";

        public const string CodeSetsViewModelViewId = "BA8DF0E0-CD1E-4A67-AC72-69BE734F94AD";
        public const string CodeDetailViewModelViewId = "84C5443B-FB5D-42EC-971D-519D8829D539";
        /// <summary>
        /// Six code allocation ids follow the code set ids: schedule items for overhead and direct
        /// costs, then overhead, group resource, direct and matrix template cost estimates; the
        /// resource and matrix template code allocation ids defined earlier are separate values.
        /// </summary>
        public const string OverheadCostScheduleItemCodeAllocationViewModelViewId = "6F9E43D1-9D31-4255-9A86-43ED16E0A2BB";
        public const string DirectCostScheduleItemCodeAllocationViewModelViewId = "5C0D1672-3459-4FD1-8999-8AF665E8998A";
        public const string OverheadCostEstimateCodeAllocationViewModelViewId = "168E1C05-6379-428C-9A36-F97721F33444";
        public const string GroupResourceCostEstimateCodeAllocationViewModelViewId = "00F35432-6623-4768-873C-546A500010D2";
        public const string DirectCostEstimateCodeAllocationViewModelViewId = "38650D64-B6A4-4286-A439-67FE79AC41A3";
        public const string MatrixTemplateCostEstimateCodeAllocationViewModelViewId = "538AB2DB-7DCD-4D35-BAB3-E9320E5DD21E";
        /// <summary>
        /// Question defines come as a group resource estimate id and a schedule estimate id;
        /// neither belongs to the managed defines block above.
        /// </summary>
        public const string GroupResourceEstimateQuestionDefinesViewModelViewId = "3E73F27D-A9C0-4BA6-8559-5A2410031934";
        public const string ScheduleEstimateQuestionDefinesViewModelViewId = "ED5F1483-16C2-4FE5-9AE3-5FAF62349E73";

        public const string GlobalDefineUsageTreeViewModelViewModelViewId = "9DB2C9B4-69E2-42F9-A089-9CC377A6E111";
        public const string ItemNotesViewModelViewId = "14C3F8B3-CDC1-4C2D-BBE6-DA06D9304F5E";
        public const string ActivitiesViewModelViewId = "01CF7BE3-DF68-4A42-B2A7-77DF61DF88CA";
        public const string MatrixDefinesViewModelViewId = "A5F378B5-DDC6-4C19-B709-E7D21D9044E1";
        public const string MetricCalculationSheetViewModelViewId = "6BFA6736-C2B8-4EE7-88C2-A85C3753AB05";
        public const string ProjectSummaryViewModelViewId = "6EE36E0A-5B96-4DBC-A243-7F4475D44566";
        public const string SyncBaseResourceRatesViewId = "BFE19F65-ACD7-447F-8FA8-4DC12F266F4B";
        public const string CurrentLocksViewId = "05F3DAC7-5A3E-44F2-B69A-5C9D3522957A";

        /// <summary>
        /// Anticipated value analysis follows the triple pattern but declares Options before
        /// Content; declaration order does not matter, so lookups by name work the same.
        /// </summary>
        public const string AnticipatedValueAnalysisViewModelViewId = "89F22B80-EB43-43BF-B587-807874BC1239";
        public const string AnticipatedValueAnalysisOptionsViewModelViewId = "667A5478-E5B9-439C-A70F-7EE26C79C413";
        public const string AnticipatedValueAnalysisContentViewModelViewId = "ED35EB2B-9C27-4CCF-AD83-2B5445CF364F";

        /// <summary>
        /// About, welcome and new project ids sit near the end though they name general screens;
        /// adding entries at the end is as valid as anywhere else.
        /// </summary>
        public const string AboutViewModelViewId = "654787FE-E81D-4CB7-8794-88AB741CC660";
        public const string WelcomeViewModelViewId = "EE83B74E-D32C-46FF-89DD-8AA2929A42F6";
        public const string NewProjectViewModelViewId = "D0D270CA-33D2-4D58-8A3F-1C3128C03039";

        /// <summary>
        /// These two values are lowercase and the next two uppercase; the case note on the
        /// lowercase quotation comparison report id applies to them as well.
        /// </summary>
        public const string DirectCostCodeAllocationsReportViewModelViewId = "c97bd4fb-b596-4b3e-90da-59ec5133c996";
        public const string OverheadCostCodeAllocationsReportViewModelViewId = "b730cf58-b2ee-4602-b705-c53ff7ba1e9c";
        public const string ResourceCodeAllocationsReportViewModelViewId = "2357210F-F509-4A77-A544-0DD33077EE2B";
        public const string GroupResourceCodeAllocationsReportViewModelViewId = "0468417B-EB02-4EF2-AF19-E48CCF7BEBBD";

        /// <summary>
        /// Carbon profile and factor ids end the table. Two const members with the same name in one
        /// class fail to compile, but two names sharing one value compile silently, so a new entry
        /// needs its own freshly generated GUID.
        /// </summary>
        public const string CarbonProfilesViewModelViewId = "A141DF3F-BFB4-47FF-ADA4-B49F1EB7E874";
        public const string CarbonFactorsViewModelViewId = "3A290067-D0A5-451B-A86E-955B93B98A9F";
    }
}
