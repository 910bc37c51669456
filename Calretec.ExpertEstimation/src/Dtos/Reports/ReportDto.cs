/*
 * Defines the common base for report results: every report type in the ProtoInclude list derives
 * from it and inherits the error and warning flags, the tender number and a failure message. The
 * ProtoInclude list lets protobuf-net write and read a derived report through a ReportDto
 * reference, recording the subtype under its include tag and the shared fields under tags 100 to
 * 103. Only the message-taking constructor computes the two flags; the parameterless one leaves
 * them false and the strings null.
 */
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Projects;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Dtos.Reports.TakeOff;
using Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons;
using Calretec.ExpertEstimation.Dtos.Reports.ResourceUsageReport;
using Calretec.ExpertEstimation.Dtos.Reports.Spread.SpreadAllocations;
using Calretec.ExpertEstimation.Dtos.Reports.Spread;
using Calretec.ExpertEstimation.Dtos.Reports.Currency;
using Calretec.ExpertEstimation.Dtos.Reports.CashFlow;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Dtos.Reports.ProjectNotes;
using Calretec.ExpertEstimation.Dtos.Reports.UserColumns;
using Calretec.ExpertEstimation.Dtos.Reports.ToDoList;
using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    // Each ProtoInclude number identifies a subtype in serialized data, so once in use it must
    // stay fixed and unique, and it must not clash with the base tags 100 to 103. A new report
    // type needs its own entry here before protobuf-net can handle it through this base type.
    // Generic subtypes are listed per closed type, so MetricReportDtoBase with any other type
    // argument would need a separate entry.
    [DataContract]
    [ProtoContract]
    [ProtoInclude(10001, typeof(CashFlowResultsReportDto))]
    [ProtoInclude(10002, typeof(CodeSetItemSummaryReportDto))]
    [ProtoInclude(10003, typeof(CodeSetReportDto))]
    [ProtoInclude(10004, typeof(CodeSetResourcesReportDto))]
    [ProtoInclude(10005, typeof(CostEstimatesReportDto))]
    [ProtoInclude(10006, typeof(CostSummaryReportDto))]
    [ProtoInclude(10007, typeof(CurrencyAnalysisReportDto))]
    [ProtoInclude(10008, typeof(CurrencySummaryReportDto))]
    [ProtoInclude(10009, typeof(ProjectAnalysisReportDto))]
    [ProtoInclude(10010, typeof(ProjectNotesReportDto))]
    [ProtoInclude(10011, typeof(ProjectSummaryReportDto))]
    [ProtoInclude(10014, typeof(QuotationComparisonsReportDto))]
    [ProtoInclude(10015, typeof(ProjectGroupResourcesReportDto))]
    [ProtoInclude(10016, typeof(ProjectResourcesReportDto))]
    [ProtoInclude(10017, typeof(ResourceUsageTreeReportDto))]
    [ProtoInclude(10018, typeof(RiskAndOpportunitiesReportDto))]
    [ProtoInclude(10019, typeof(AllocatedItemFocusSpreadAllocationsReportDto))]
    [ProtoInclude(10020, typeof(DirectFocusSpreadAllocationsReportDto))]
    [ProtoInclude(10021, typeof(SpreadAllocationsReportDto))]
    [ProtoInclude(10022, typeof(SpreadNominationsReportDto))]
    [ProtoInclude(10023, typeof(SpreadResultsReportDto))]
    [ProtoInclude(10024, typeof(SubcontractorComparisonDetailsReportDto))]
    [ProtoInclude(10025, typeof(SubcontractorComparisonsReportDto))]
    [ProtoInclude(10026, typeof(SubcontractorComparisonSubcontractorDetailsReportDto))]
    [ProtoInclude(10027, typeof(SubmissionScheduleReportDto))]
    [ProtoInclude(10028, typeof(TakeOffCalculationsReportDto))]
    [ProtoInclude(10029, typeof(ToDoListReportDto))]
    [ProtoInclude(10030, typeof(UserDefinedColumnsReportDto))]
    [ProtoInclude(10031, typeof(ItemResourceUnitAnalysisReportDto))]
    [ProtoInclude(10032, typeof(QuotationComparisonsDetailsReportDto))]
    [ProtoInclude(10033, typeof(QuotationComparisonsQuoteDetailsReportDto))]
    [ProtoInclude(10034, typeof(MetricReportDtoBase<MetricReportDto>))]
    [ProtoInclude(10035, typeof(MetricReportDtoBase<MetricCalculationSheetReportDto>))]
    [ProtoInclude(10036, typeof(CodeAllocationsReportDtoBase))]
    [ProtoInclude(10037, typeof(QuotationComparisonsIndependentCostEstimateReportDto))]
    public class ReportDto
    {
        /// <summary>
        /// Initializes a new instance of ReportDto classs.
        /// </summary>
        public ReportDto() { }

        /// <summary>
        /// Initializes a new instance of ReportDto classs.
        /// </summary>
        public ReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber)
        {
            // Any sets each flag to true as soon as one message of that level exists. An empty
            // sequence leaves both flags false, and a null sequence makes Any throw. For example,
            // a single Warning message gives HasProjectErrors false and HasProjectWarnings true.
            // Any is called once per flag, so the sequence is enumerated separately for each one.
            HasProjectErrors = projectMessages.Any(pm => pm.Level == ProjectMessageLevel.Error);
            HasProjectWarnings = projectMessages.Any(pm => pm.Level == ProjectMessageLevel.Warning);
            ProjectTenderNumber = projectTenderNumber;
        }

        [DataMember]
        [ProtoMember(100)]
        public bool HasProjectErrors { get; set; }

        [DataMember]
        [ProtoMember(101)]
        public bool HasProjectWarnings { get; set; }

        [DataMember]
        [ProtoMember(102)]
        public string ProjectTenderNumber { get; set; }

        // Neither constructor sets ReportFailedMessage, so it stays null until it is assigned.
        [DataMember]
        [ProtoMember(103)]
        public string ReportFailedMessage { get; set; }
    }
}
