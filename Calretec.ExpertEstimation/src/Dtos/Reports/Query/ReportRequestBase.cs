/*
 * Abstract base for the report requests listed below, carrying the formatting settings they share
 * and registering each concrete request class as a protobuf-net subtype. When a derived request is
 * serialized through the base type, protobuf-net writes that subtype's ProtoInclude tag, and on
 * decoding it reads the tag back to choose the concrete class. A request class therefore has to be
 * listed here to travel as a ReportRequestBase over protobuf. The DataContract attributes let the
 * same types work with data-contract serializers as well.
 */
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Reports.CodeAllocations;

namespace Calretec.ExpertEstimation.Dtos.Reports.Query;

// Each ProtoInclude tag names one subtype on the wire. Tags must stay unique and must not reuse
// 1000, the base's own member number, because they share one number space. They must also never
// change once payloads exist, since a changed tag would decode as a different class or fail to
// decode.
[DataContract]
[ProtoContract]
[ProtoInclude(1001, typeof(GetDirectCostEstimateReportRequest))]
[ProtoInclude(1002, typeof(GetOverheadCostEstimateReportRequest))]
[ProtoInclude(1003, typeof(GetDirectCostSummaryReportRequest))]
[ProtoInclude(1004, typeof(GetOverheadCostSummaryReportRequest))]
[ProtoInclude(1005, typeof(GetSpreadResultsReportRequest))]
[ProtoInclude(1006, typeof(GetSubmissionScheduleReportRequest))]
[ProtoInclude(1007, typeof(GetProjectSummaryReportRequest))]
[ProtoInclude(1008, typeof(GetProjectResourcesReportRequest))]
[ProtoInclude(1009, typeof(GetProjectGroupResourcesReportRequest))]
[ProtoInclude(10010, typeof(GetCodeSetReportRequest))]
[ProtoInclude(10011, typeof(GetSpecificCodeSetReportRequest))]
[ProtoInclude(10012, typeof(GetCodeSetItemSummaryReportRequest))]
[ProtoInclude(10013, typeof(GetCodeSetResourceReportRequest))]
[ProtoInclude(10014, typeof(ExportCostScheduleEstimateReportAsCsvRequest))]
[ProtoInclude(10015, typeof(ExportCodeSetResourcesReportAsCsvRequest))]
[ProtoInclude(10016, typeof(GetItemResourceUnitAnalysisReportRequest))]
[ProtoInclude(10017, typeof(GetTakeOffSetsReportRequest))]
[ProtoInclude(10018, typeof(GetUserDefinedColumnsReportRequest))]
[ProtoInclude(10019, typeof(GetCurrencySummaryReportRequest))]
[ProtoInclude(10020, typeof(GetCurrencyAnalysisReportRequest))]
[ProtoInclude(10021, typeof(GetCashFlowResultsReportRequest))]
[ProtoInclude(10022, typeof(GetQuotationComparisonsReportRequest))]
[ProtoInclude(10023, typeof(GetQuotationComparisonDetailsReportRequest))]
[ProtoInclude(10024, typeof(GetSpreadNominationsReportRequest))]
[ProtoInclude(10025, typeof(GetSpreadAllocationReportRequest))]
[ProtoInclude(10026, typeof(GetProjectNotesReportRequest))]
[ProtoInclude(10027, typeof(GetToDoListReportRequest))]
[ProtoInclude(10028, typeof(GetQuotationComparisonQuoteDetailsReportRequest))]
[ProtoInclude(10029, typeof(GetProjectAnalysisReportRequest))]
[ProtoInclude(10030, typeof(GetRiskAndOpportunitiesReportRequest))]
[ProtoInclude(10031, typeof(GetSubcontractorComparisonsReportRequest))]
[ProtoInclude(10032, typeof(GetSubcontractorComparisonDetailsReportRequest))]
[ProtoInclude(10033, typeof(GetSubcontractorComparisonSubcontractorDetailsReportRequest))]
[ProtoInclude(10034, typeof(GetMetricDetailsReportRequest))]
[ProtoInclude(10035, typeof(GetMetricSummaryReportRequest))]
[ProtoInclude(10036, typeof(GetDirectCodeAllocationsReportRequest))]
[ProtoInclude(10037, typeof(GetOverheadCodeAllocationsReportRequest))]
[ProtoInclude(10038, typeof(GetGroupResourceCodeAllocationReportRequest))]
[ProtoInclude(10039, typeof(GetResourceCodeAllocationsReportRequest))]
[ProtoInclude(10040, typeof(GetQuotationComparisonIndependentCostEstimateReportRequest))]
public abstract class ReportRequestBase : IRequest, IRequestResponse
{
    // Field 1000 is inherited by every request listed above. There is no initializer, so it stays
    // null when the caller sends no formatting settings.
    [DataMember]
    [ProtoMember(1000)]
    public FormattingDto FormattingSettings { get; set; }
}
