/*
 * Declares the WCF query contract through which clients request estimate, cost summary, spread,
 * code set, quotation comparison, subcontractor comparison and code allocation reports, plus two
 * CSV exports. Every operation takes one request message and returns one response message. Each
 * one is marked ProtoBehavior, so protobuf-net serializes those messages. The contract's wire name
 * is Report. Each operation's wire name is its method name, because no OperationContract here sets
 * a Name.
 */
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.WebServices.Reports.CodeAllocations;

namespace Calretec.ExpertEstimation.WebServices.Contracts {
    /// <summary>
    /// Clients address this contract as Report, not as IReportQueryService. Changing this string
    /// changes the contract name in metadata and in action headers, which breaks deployed clients.
    /// </summary>
    [ServiceContract(Name = "Report")]
    [ProtoContract]
    public interface IReportQueryService {
        /// <summary>
        /// Every operation here is a plain two-way call, neither one-way nor task-based, so the
        /// caller waits until the whole response message is built and returned.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetDirectCostEstimateReportResponse GetDirectCostEstimateReport(GetDirectCostEstimateReportRequest request);
        
        [OperationContract]
        [ProtoBehavior]
        GetOverheadCostEstimateReportResponse GetOverheadCostEstimateReport(GetOverheadCostEstimateReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetDirectCostSummaryReportResponse GetDirectCostSummaryReport(GetDirectCostSummaryReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetOverheadCostSummaryReportResponse GetOverheadCostSummaryReport(GetOverheadCostSummaryReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetSpreadResultsReportResponse GetSpreadResultsReport(GetSpreadResultsReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetSubmissionScheduleReportResponse GetSubmissionScheduleReport(GetSubmissionScheduleReportRequest request);

        /// <summary>
        /// The ServiceKnownType entries add these four DTO types to the known types for this
        /// operation's messages. A response member declared as a base type or as object can then
        /// hold an instance of one of them and still be serialized and read back. A new type used
        /// that way needs its own entry here.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        [ServiceKnownType(typeof(RiskAndOpportunityDto))]
        [ServiceKnownType(typeof(PremarginAdjustmentDto))]
        [ServiceKnownType(typeof(PostMarginAdjustmentDto))]
        [ServiceKnownType(typeof(ResourceTypeMarginSettingsDto))]
        GetProjectSummaryReportResponse GetProjectSummaryReport(GetProjectSummaryReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetProjectResourcesReportResponse GetProjectResourcesReport(GetProjectResourcesReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetProjectGroupResourcesReportResponse GetProjectGroupResourcesReport(GetProjectGroupResourcesReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetCodeSetReportResponse GetCodeSetReport(GetCodeSetReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetSpecificCodeSetReportResponse GetSpecificCodeSetReport(GetSpecificCodeSetReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetCodeSetItemSummaryReportResponse GetCodeSetItemSummaryReport(GetCodeSetItemSummaryReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetCodeSetResourceReportResponse GetCodeSetResourceReport(GetCodeSetResourceReportRequest request);

        /// <summary>
        /// The two CSV exports are ordinary request and response operations, like the reports.
        /// Their content travels inside the serialized response message, not as a stream.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        ExportCostScheduleEstimateReportAsCsvResponse ExportCostScheduleEstimateReportAsCsv(ExportCostScheduleEstimateReportAsCsvRequest request);

        [OperationContract]
        [ProtoBehavior]
        ExportCodeSetResourcesReportAsCsvResponse ExportCodeSetResourcesReportAsCsv(ExportCodeSetResourcesReportAsCsvRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetItemResourceUnitAnalysisReportResponse GetItemResourceUnitAnalysisReport(GetItemResourceUnitAnalysisReportRequest request);

        /// <summary>
        /// The method name (TakeOffCalculation) and the message types (TakeOffSets) use different
        /// stems. The method name sets the wire operation name, so renaming it to match the types
        /// changes the action that clients call.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetTakeOffSetsReportResponse GetTakeOffCalculationReport(GetTakeOffSetsReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetUserDefinedColumnsReportResponse GetUserDefinedColumnsReport(GetUserDefinedColumnsReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetCurrencySummaryReportResponse GetCurrencySummaryReport(GetCurrencySummaryReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetMetricSummaryReportResponse GetMetricSummaryReport(GetMetricSummaryReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetMetricDetailsReportResponse GetMetricDetailsReport(GetMetricDetailsReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetCurrencyAnalysisReportResponse GetCurrencyAnalysisReport(GetCurrencyAnalysisReportRequest request);

        /// <summary>
        /// Like several other operations here, this method name ends in Dto. That suffix is part of
        /// the operation name on the wire, so it has to stay unless every client changes with it.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetCashFlowResultsReportResponse GetCashFlowResultsReportDto(GetCashFlowResultsReportRequest request);
    
        [OperationContract]
        [ProtoBehavior]
        GetQuotationComparisonsReportResponse GetQuotationComparisonsReport(GetQuotationComparisonsReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetQuotationComparisonDetailsReportResponse GetQuotationComparisonDetailsReport(GetQuotationComparisonDetailsReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetSpreadNominationsReportResponse GetSpreadNominationsReport(GetSpreadNominationsReportRequest request);

        /// <summary>
        /// This operation and the next one share the same request and response types. WCF sends
        /// each call to its method by the action, which comes from the operation name. The two
        /// names must therefore stay distinct even though their messages are identical.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetSpreadAllocationReportResponse GetDirectFocusSpreadAllocationsReport(GetSpreadAllocationReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetSpreadAllocationReportResponse GetAllocatedItemFocusSpreadAllocationsReport(GetSpreadAllocationReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetProjectNotesReportResponse GetProjectNotesReportDto(GetProjectNotesReportRequest request);
        
        [OperationContract]
        [ProtoBehavior]
        GetToDoListReportResponse GetToDoListReportDto(GetToDoListReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetQuotationComparisonQuoteDetailsReportResponse GetQuotationComparisonQuoteDetailsReport(GetQuotationComparisonQuoteDetailsReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetQuotationComparisonIndependentCostEstimateReportResponse GetQuotationComparisonIndependentCostEstimateReport(GetQuotationComparisonIndependentCostEstimateReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetProjectAnalysisReportResponse GetProjectAnalysisReportDto(GetProjectAnalysisReportRequest request);

        /// <summary>
        /// Here and in the next two operations the parameter is named optionsDto or
        /// reportOptionsDto, not request. In WCF the parameter name becomes the message part name,
        /// so renaming it changes the shape of the request that clients send.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetSubcontractorComparisonsReportResponse GetSubcontractorComparisonsReport(GetSubcontractorComparisonsReportRequest optionsDto);

        [OperationContract]
        [ProtoBehavior]
        GetSubcontractorComparisonDetailsReportResponse GetSubcontractorComparisonDetailsReport(GetSubcontractorComparisonDetailsReportRequest optionsDto);

        [OperationContract]
        [ProtoBehavior]
        GetSubcontractorComparisonSubcontractorDetailsReportResponse GetSubcontractorComparisonSubcontractorDetailsReport(GetSubcontractorComparisonSubcontractorDetailsReportRequest reportOptionsDto);

        [OperationContract]
        [ProtoBehavior]
        GetRiskAndOpportunitiesReportResponse GetRiskAndOpportunitiesReport(GetRiskAndOpportunitiesReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetDirectCodeAllocationsReportResponse GetDirectCodeAllocationsReport(GetDirectCodeAllocationsReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetOverheadCodeAllocationsReportResponse GetOverheadCodeAllocationsReport(GetOverheadCodeAllocationsReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetResourceCodeAllocationsReportResponse GetResourceCodeAllocationsReport(GetResourceCodeAllocationsReportRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetGroupResourceCodeAllocationsReportResponse GetGroupResourceCodeAllocationsReport(GetGroupResourceCodeAllocationReportRequest request);
    }
}
