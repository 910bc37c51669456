/*
 * Answers report queries for the project open in the current context by handing each request to
 * one of the injected report domain services or code allocation factories, then returning the
 * result. Every report method reads _currentContext in one of three ways. Thirty-three methods
 * pass request.CreateRequest(_currentContext) to a domain service. The code set resource report,
 * the independent cost estimate report and the three subcontractor reports pass
 * _currentContext.ProjectId alongside request data. The direct, overhead and resource code
 * allocation reports call a factory's Execute with the project id and request fields. All fields
 * are readonly and set only in the constructor, so the methods share no mutable state and can be
 * called in any order.
 */
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Report;
using Calretec.ExpertEstimation.Domain.Services.Report.CodeAllocations;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Reports.CodeAllocations;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
  /// <summary>
  /// Facade over the report domain services. Most methods turn the incoming request into a domain
  /// request with CreateRequest, passing the current context so the open project is supplied on the
  /// server and never taken from the client.
  /// </summary>
  public class ReportQueryService : IReportQueryService
  {
    /// <summary>
    /// Every report method reads this field, either through CreateRequest or through its ProjectId
    /// property, so it is the single source of the project a report is built for.
    /// </summary>
    private readonly ICurrentContext _currentContext;
    /// <summary>
    /// Sixteen of the methods go through this service: the cost estimate, summary, spread results,
    /// submission schedule, project, code set, project analysis and group resource code allocation
    /// reports.
    /// </summary>
    private readonly IReportDomainService _reportDomainService;
    /// <summary>
    /// This export service and the one below are each used by exactly one method, and both expose
    /// an ExportReportAsCsv call that takes the request built by CreateRequest.
    /// </summary>
    private readonly ICostScheduleEstimateCsvReportExportDomainService _costScheduleEstimateCsvReportExportDomainService;
    private readonly ICodeSetResourcesCsvReportExportDomainService _codeSetResourcesCsvReportExportDomainService;
    private readonly ITakeOffReportDomainService _takeOffReportDomainService;
    private readonly IUserColumnReportsDomainService _userColumnReportsDomainService;
    /// <summary>
    /// Serves both the currency summary and the currency analysis reports.
    /// </summary>
    private readonly ICurrencyReportsDomainService _currencyReportsDomainService;
    private readonly ICashFlowReportsDomainService _cashFlowReportsDomainService;
    /// <summary>
    /// Backs four quotation comparison methods; three of them pass a request built by
    /// CreateRequest, while the independent cost estimate report passes the raw request with the
    /// project id.
    /// </summary>
    private readonly IQuotationComparisonReportsDomainService _quotationComparisonReportsDomainService;
    private readonly ISpreadReportsDomainService _spreadReportsDomainService;
    /// <summary>
    /// Serves the project notes and to-do list reports.
    /// </summary>
    private readonly IProjectReportsDomainService _projectReportsDomainService;
    /// <summary>
    /// Both spread allocation methods share this one service and the same call.
    /// </summary>
    private readonly ISpreadAllocationsReportsDomainService _spreadAllocationsReportsDomainService;
    /// <summary>
    /// This field and the next two are separate services, each used by one method, and all three
    /// receive the project id as its own argument rather than through CreateRequest.
    /// </summary>
    private readonly ISubcontractorComparisonsReportsDomainService _subcontractorComparisonsReportsDomainService;
    private readonly ISubcontractorComparisonDetailsReportDomainService _subcontractorComparisonDetailsReportDomainService;
    private readonly ISubcontractorComparisonSubcontractorDetailsReportsDomainService _subcontractorComparisonSubcontractorDetailsReportsDomainService;
    private readonly IRiskAndOpportunitiesReportsDomainService _riskAndOpportunitiesReportsDomainService;
    /// <summary>
    /// Serves both the metric summary and the metric details reports.
    /// </summary>
    private readonly IMetricReportsDomainService _metricReportsDomainService;
    /// <summary>
    /// The three factories are invoked through Execute with separate arguments instead of a request
    /// object, and their output is passed to a response constructor.
    /// </summary>
    private readonly IDirectCostScheduleCodeAllocationsReportFactoryService _directCostScheduleCodeAllocationsReportFactory;
    private readonly IOverheadCostScheduleCodeAllocationsReportFactoryService _overheadCostScheduleCodeAllocationsReportFactory;
    private readonly IResourceCodeAllocationsReportFactoryService _resourceCodeAllocationsReportFactory;

    /// <summary>
    /// All dependencies come from the container; none are checked for null here, so a missing
    /// registration shows up only when a method uses that service.
    /// </summary>
    public ReportQueryService(ICurrentContext currentContext, 
      IReportDomainService reportDomainService, 
      ICostScheduleEstimateCsvReportExportDomainService costScheduleEstimateCsvReportExportDomainService,
      ICodeSetResourcesCsvReportExportDomainService codeSetResourcesCsvReportExportDomainService,
      ITakeOffReportDomainService takeOffReportDomainService,
      IUserColumnReportsDomainService userColumnReportsDomainService,
      ICurrencyReportsDomainService currencyReportsDomainService,
      ICashFlowReportsDomainService cashFlowReportsDomainService,
      IQuotationComparisonReportsDomainService quotationComparisonReportsDomainService,
      ISpreadReportsDomainService spreadReportsDomainService,
      IProjectReportsDomainService projectReportsDomainService,
      ISpreadAllocationsReportsDomainService spreadAllocationsReportsDomainService,
      ISubcontractorComparisonsReportsDomainService subcontractorComparisonsReportsDomainService,
      ISubcontractorComparisonDetailsReportDomainService subcontractorComparisonDetailsReportDomainService,
      ISubcontractorComparisonSubcontractorDetailsReportsDomainService subcontractorComparisonSubcontractorDetailsReportsDomainService,
      IRiskAndOpportunitiesReportsDomainService riskAndOpportunitiesReportsDomainService,
      IMetricReportsDomainService metricReportsDomainService,
      IDirectCostScheduleCodeAllocationsReportFactoryService directCostScheduleCodeAllocationsReportFactory,
      IOverheadCostScheduleCodeAllocationsReportFactoryService overheadCostScheduleCodeAllocationsReportFactory,
      IResourceCodeAllocationsReportFactoryService resourceCodeAllocationsReportFactory)
    {
      // Each assignment stores its injected dependency as is; nothing here validates or wraps a
      // service, and no field is assigned anywhere else in the class.
      _currentContext = currentContext;
      _reportDomainService = reportDomainService;
      _costScheduleEstimateCsvReportExportDomainService = costScheduleEstimateCsvReportExportDomainService;
      _codeSetResourcesCsvReportExportDomainService = codeSetResourcesCsvReportExportDomainService;
      _takeOffReportDomainService = takeOffReportDomainService;
      _userColumnReportsDomainService = userColumnReportsDomainService;
      _currencyReportsDomainService = currencyReportsDomainService;
      _cashFlowReportsDomainService = cashFlowReportsDomainService;
      _quotationComparisonReportsDomainService = quotationComparisonReportsDomainService;
      _spreadReportsDomainService = spreadReportsDomainService;
      _spreadAllocationsReportsDomainService = spreadAllocationsReportsDomainService;
      _subcontractorComparisonsReportsDomainService = subcontractorComparisonsReportsDomainService;
      _subcontractorComparisonDetailsReportDomainService = subcontractorComparisonDetailsReportDomainService;
      _subcontractorComparisonSubcontractorDetailsReportsDomainService = subcontractorComparisonSubcontractorDetailsReportsDomainService;
      _riskAndOpportunitiesReportsDomainService = riskAndOpportunitiesReportsDomainService;
      _metricReportsDomainService = metricReportsDomainService;
      _projectReportsDomainService = projectReportsDomainService;
      _directCostScheduleCodeAllocationsReportFactory = directCostScheduleCodeAllocationsReportFactory;
      _overheadCostScheduleCodeAllocationsReportFactory = overheadCostScheduleCodeAllocationsReportFactory;
      _resourceCodeAllocationsReportFactory = resourceCodeAllocationsReportFactory;
    }

    /// <summary>
    /// This method and most of those below follow one pattern: build the domain request from the
    /// incoming request and the context, call one domain method, and return its response unchanged.
    /// </summary>
    public GetDirectCostEstimateReportResponse GetDirectCostEstimateReport(GetDirectCostEstimateReportRequest request)
    {
      // Only the value CreateRequest returns reaches the domain service; nothing else from the
      // incoming request is forwarded separately.
      return _reportDomainService.GetDirectCostEstimateReport(request.CreateRequest(_currentContext));
    }

    /// <summary>
    /// The overhead variant uses the same service as the direct cost estimate report, calling a
    /// different method with a different request type.
    /// </summary>
    public GetOverheadCostEstimateReportResponse GetOverheadCostEstimateReport(GetOverheadCostEstimateReportRequest request)
    {
      return _reportDomainService.GetOverheadCostEstimateReport(request.CreateRequest(_currentContext));
    }

    /// <summary>
    /// The CSV export result is returned as the response type itself, so any file content comes
    /// back exactly as the export service produced it.
    /// </summary>
    public ExportCostScheduleEstimateReportAsCsvResponse ExportCostScheduleEstimateReportAsCsv(ExportCostScheduleEstimateReportAsCsvRequest request)
    {
      return _costScheduleEstimateCsvReportExportDomainService.ExportReportAsCsv(request.CreateRequest(_currentContext));
    }

    /// <summary>
    /// Like the cost schedule export above, this method has its own export service and makes a
    /// single ExportReportAsCsv call.
    /// </summary>
    public ExportCodeSetResourcesReportAsCsvResponse ExportCodeSetResourcesReportAsCsv(ExportCodeSetResourcesReportAsCsvRequest request)
    {
      return _codeSetResourcesCsvReportExportDomainService.ExportReportAsCsv(request.CreateRequest(_currentContext));
    }

    public GetItemResourceUnitAnalysisReportResponse GetItemResourceUnitAnalysisReport(GetItemResourceUnitAnalysisReportRequest request)
    {
      return _reportDomainService.GetItemResourceUnitAnalysisReport(request.CreateRequest(_currentContext));
    }

    /// <summary>
    /// The direct and overhead summary reports are separate calls on the report domain service,
    /// each with its own request and response types.
    /// </summary>
    public GetDirectCostSummaryReportResponse GetDirectCostSummaryReport(GetDirectCostSummaryReportRequest request)
    {
      return _reportDomainService.GetDirectCostSummaryReport(request.CreateRequest(_currentContext));
    }

    public GetOverheadCostSummaryReportResponse GetOverheadCostSummaryReport(GetOverheadCostSummaryReportRequest request)
    {
      return _reportDomainService.GetOverheadCostSummaryReport(request.CreateRequest(_currentContext));
    }

    /// <summary>
    /// Spread results come from the report domain service, while spread nominations and allocations
    /// below each use a dedicated spread service.
    /// </summary>
    public GetSpreadResultsReportResponse GetSpreadResultsReport(GetSpreadResultsReportRequest request)
    {
      return _reportDomainService.GetSpreadResultsReport(request.CreateRequest(_currentContext));
    }

    public GetSubmissionScheduleReportResponse GetSubmissionScheduleReport(GetSubmissionScheduleReportRequest request)
    {
      return _reportDomainService.GetSubmissionScheduleReport(request.CreateRequest(_currentContext));
    }

    public GetProjectSummaryReportResponse GetProjectSummaryReport(GetProjectSummaryReportRequest request)
    {
      return _reportDomainService.GetProjectSummaryReport(request.CreateRequest(_currentContext));
    }

    /// <summary>
    /// Project resources and project group resources are separate calls, each taking its own
    /// request type.
    /// </summary>
    public GetProjectResourcesReportResponse GetProjectResourcesReport(GetProjectResourcesReportRequest request)
    {
      return _reportDomainService.GetProjectResourcesReport(request.CreateRequest(_currentContext));
    }

    public GetProjectGroupResourcesReportResponse GetProjectGroupResourcesReport(GetProjectGroupResourcesReportRequest request)
    {
      return _reportDomainService.GetProjectGroupResourcesReport(request.CreateRequest(_currentContext));
    }

    /// <summary>
    /// Together with the specific code set and item summary reports below, this uses CreateRequest;
    /// the code set resource report is the one exception in this group.
    /// </summary>
    public GetCodeSetReportResponse GetCodeSetReport(GetCodeSetReportRequest request)
    {
      return _reportDomainService.GetCodeSetReport(request.CreateRequest(_currentContext));
    }

    public GetSpecificCodeSetReportResponse GetSpecificCodeSetReport(GetSpecificCodeSetReportRequest request)
    {
      return _reportDomainService.GetSpecificCodeSetReport(request.CreateRequest(_currentContext));
    }

    public GetCodeSetItemSummaryReportResponse GetCodeSetItemSummaryReport(GetCodeSetItemSummaryReportRequest request)
    {
      return _reportDomainService.GetCodeSetItemSummaryReport(request.CreateRequest(_currentContext));
    }

    public GetCodeSetResourceReportResponse GetCodeSetResourceReport(GetCodeSetResourceReportRequest request)
    {
      // A null CodeSetId becomes Guid.Empty rather than failing, so the domain service must handle
      // the empty id, for example by returning an empty report.
      var codeSetId = request.CodeSetId ?? System.Guid.Empty;
      // Unlike the other code set reports, this one skips CreateRequest and passes the project id
      // directly; an id that is not found (such as the empty id) falls back to the first code set.
      var reportDto = _reportDomainService.GetCodeSetResourcesReportDto(_currentContext.ProjectId, codeSetId, defaultToFirstCodeSetIfNotFound:true);
      // The domain service returns a bare report DTO, so the response is built here instead of
      // being passed through.
      return new GetCodeSetResourceReportResponse
             {
               ReportDto = reportDto
             };
    }

    /// <summary>
    /// The take-off domain service returns the response type directly, so nothing is wrapped or
    /// built here.
    /// </summary>
    public GetTakeOffSetsReportResponse GetTakeOffCalculationReport(GetTakeOffSetsReportRequest request)
    {
      return _takeOffReportDomainService.GetTakeOffCalculationsReportData(request.CreateRequest(_currentContext));
    }

    /// <summary>
    /// User-defined column reports have their own domain service, reached through the standard
    /// CreateRequest path.
    /// </summary>
    public GetUserDefinedColumnsReportResponse GetUserDefinedColumnsReport(GetUserDefinedColumnsReportRequest request)
    {
      return _userColumnReportsDomainService.GetUserDefinedColumnsReport(request.CreateRequest(_currentContext));
    }

    public GetCurrencySummaryReportResponse GetCurrencySummaryReport(GetCurrencySummaryReportRequest request)
    {
      return _currencyReportsDomainService.GetCurrencySummaryReport(request.CreateRequest(_currentContext));
    }

    /// <summary>
    /// The metric summary and details reports both go through the metric service with
    /// CreateRequest, differing only in the method called and the request type.
    /// </summary>
    public GetMetricSummaryReportResponse GetMetricSummaryReport(GetMetricSummaryReportRequest request)
    {
      return _metricReportsDomainService.GetMetricSummaryReport(request.CreateRequest(_currentContext));
    }

    public GetMetricDetailsReportResponse GetMetricDetailsReport(GetMetricDetailsReportRequest request)
    {
      return _metricReportsDomainService.GetMetricDetailsReport(request.CreateRequest(_currentContext));
    }

    public GetCurrencyAnalysisReportResponse GetCurrencyAnalysisReport(GetCurrencyAnalysisReportRequest request)
    {
      return _currencyReportsDomainService.GetCurrencyAnalysisReport(request.CreateRequest(_currentContext));
    }

    /// <summary>
    /// Although the method name ends in Dto, the cash flow service already returns the full
    /// response, which is passed straight back.
    /// </summary>
    public GetCashFlowResultsReportResponse GetCashFlowResultsReportDto(GetCashFlowResultsReportRequest request)
    {
      return _cashFlowReportsDomainService.GetCashFlowResultsReportDto(request.CreateRequest(_currentContext));
    }

    /// <summary>
    /// The comparisons and details reports both use CreateRequest, unlike the independent cost
    /// estimate report further down in the same service.
    /// </summary>
    public GetQuotationComparisonsReportResponse GetQuotationComparisonsReport(GetQuotationComparisonsReportRequest request)
    {
      return _quotationComparisonReportsDomainService.GetQuotationComparisonsReport(request.CreateRequest(_currentContext));
    }

    public GetQuotationComparisonDetailsReportResponse GetQuotationComparisonDetailsReport(GetQuotationComparisonDetailsReportRequest request)
    {
      return _quotationComparisonReportsDomainService.GetQuotationComparisonDetailsReport(request.CreateRequest(_currentContext));
    }

    public GetQuotationComparisonIndependentCostEstimateReportResponse GetQuotationComparisonIndependentCostEstimateReport(GetQuotationComparisonIndependentCostEstimateReportRequest request)
    {
      // This report receives the raw request together with the project id from the context instead
      // of a request built by CreateRequest.
      return _quotationComparisonReportsDomainService.GetQuotationComparisonIndependentCostEstimateReport(_currentContext.ProjectId, request);
    }

    /// <summary>
    /// Spread nominations come from the spread reports service rather than the report domain
    /// service that produces spread results.
    /// </summary>
    public GetSpreadNominationsReportResponse GetSpreadNominationsReport(GetSpreadNominationsReportRequest request)
    {
      return _spreadReportsDomainService.GetSpreadNominationsReport(request.CreateRequest(_currentContext));
    }

    /// <summary>
    /// This method and the allocated-item focus method below make the same call with the same
    /// request type. Any difference between the two focuses must therefore be carried inside the
    /// request itself.
    /// </summary>
    public GetSpreadAllocationReportResponse GetDirectFocusSpreadAllocationsReport(GetSpreadAllocationReportRequest request)
    {
      // Because both focus methods share this call, any change to GetSpreadAllocationsReport or to
      // CreateRequest for this request type affects both endpoints at once.
      return _spreadAllocationsReportsDomainService.GetSpreadAllocationsReport(request.CreateRequest(_currentContext));
    }

    /// <summary>
    /// Identical to the direct focus method above; the request alone decides which focus is
    /// reported.
    /// </summary>
    public GetSpreadAllocationReportResponse GetAllocatedItemFocusSpreadAllocationsReport(GetSpreadAllocationReportRequest request)
    {
      return _spreadAllocationsReportsDomainService.GetSpreadAllocationsReport(request.CreateRequest(_currentContext));
    }
  
    /// <summary>
    /// The project notes and to-do list methods share the project reports service and return its
    /// responses unchanged.
    /// </summary>
    public GetProjectNotesReportResponse GetProjectNotesReportDto(GetProjectNotesReportRequest request)
    {
      return _projectReportsDomainService.GetProjectNotesReport(request.CreateRequest(_currentContext));
    }

    public GetToDoListReportResponse GetToDoListReportDto(GetToDoListReportRequest request)
    {
      return _projectReportsDomainService.GetToDoListReport(request.CreateRequest(_currentContext));
    }

    /// <summary>
    /// This quotation comparison report goes through CreateRequest, unlike the independent cost
    /// estimate report that uses the same service.
    /// </summary>
    public GetQuotationComparisonQuoteDetailsReportResponse GetQuotationComparisonQuoteDetailsReport(GetQuotationComparisonQuoteDetailsReportRequest request)
    {
      return _quotationComparisonReportsDomainService.GetQuotationComparisonQuoteDetailsReport(request.CreateRequest(_currentContext));
    }

    /// <summary>
    /// Project analysis is served by the report domain service, not the project reports service
    /// that handles notes and to-do lists.
    /// </summary>
    public GetProjectAnalysisReportResponse GetProjectAnalysisReportDto(GetProjectAnalysisReportRequest request)
    {
      return _reportDomainService.GetProjectAnalysisReportDto(request.CreateRequest(_currentContext));
    }

    /// <summary>
    /// The subcontractor comparison reports take the raw request and a separately supplied project
    /// id, so the project always comes from the context rather than from the request.
    /// </summary>
    public GetSubcontractorComparisonsReportResponse GetSubcontractorComparisonsReport(GetSubcontractorComparisonsReportRequest request)
    {
      return _subcontractorComparisonsReportsDomainService.GetSubcontractorComparisonsReport(_currentContext.ProjectId, request);
    }

    /// <summary>
    /// The details report has its own service, separate from the comparisons report above, but
    /// takes its arguments in the same project id plus raw request form.
    /// </summary>
    public GetSubcontractorComparisonDetailsReportResponse GetSubcontractorComparisonDetailsReport(GetSubcontractorComparisonDetailsReportRequest request)
    {
      // The project id always comes from the context, so a report can only be produced for the
      // project that is currently open.
      return _subcontractorComparisonDetailsReportDomainService.GetSubcontractorComparisonDetailsReport(_currentContext.ProjectId, request);
    }

    public GetSubcontractorComparisonSubcontractorDetailsReportResponse GetSubcontractorComparisonSubcontractorDetailsReport(GetSubcontractorComparisonSubcontractorDetailsReportRequest request)
    {
      // Only FormattingSettings and ShowParentRows are forwarded; any other field set on the
      // request is ignored by this report.
      return _subcontractorComparisonSubcontractorDetailsReportsDomainService.GetSubcontractorComparisonSubcontractorDetailsReport(_currentContext.ProjectId, request.FormattingSettings, request.ShowParentRows);
    }

    /// <summary>
    /// Risk and opportunities reports follow the standard CreateRequest path through their own
    /// domain service.
    /// </summary>
    public GetRiskAndOpportunitiesReportResponse GetRiskAndOpportunitiesReport(GetRiskAndOpportunitiesReportRequest request)
    {
      return _riskAndOpportunitiesReportsDomainService.GetRiskAndOpportunitiesReport(request.CreateRequest(_currentContext));
    }

    /// <summary>
    /// The code allocation reports come from factories rather than domain services. Their Execute
    /// methods receive the project id, code set and flags as separate arguments, and the result is
    /// wrapped in the response through its constructor.
    /// </summary>
    public GetDirectCodeAllocationsReportResponse GetDirectCodeAllocationsReport(GetDirectCodeAllocationsReportRequest request)
    {
      // CodeSetId is forwarded exactly as received, with no Guid.Empty fallback like the one used
      // in GetCodeSetResourceReport.
      var data = _directCostScheduleCodeAllocationsReportFactory.Execute(_currentContext.ProjectId, request.CodeSetId, request.ShowCostEstimateLines, request.FormattingSettings);
      // The response is built from the factory output through its constructor instead of being
      // returned by the factory itself.
      return new GetDirectCodeAllocationsReportResponse(data);
    }

    /// <summary>
    /// Differs from the direct code allocation report only in its factory and its request and
    /// response types; the arguments are passed in the same order.
    /// </summary>
    public GetOverheadCodeAllocationsReportResponse GetOverheadCodeAllocationsReport(GetOverheadCodeAllocationsReportRequest request)
    {
      // The arguments are the project id, the code set id, the flag for showing cost estimate
      // lines and the formatting settings; CodeSetId is forwarded without any fallback here as
      // well.
      var data = _overheadCostScheduleCodeAllocationsReportFactory.Execute(_currentContext.ProjectId, request.CodeSetId, request.ShowCostEstimateLines, request.FormattingSettings);
      return new GetOverheadCodeAllocationsReportResponse(data);
    }

    public GetResourceCodeAllocationsReportResponse GetResourceCodeAllocationsReport(GetResourceCodeAllocationsReportRequest request)
    {
      // The resource factory takes no ShowCostEstimateLines flag, unlike the direct and overhead
      // factories.
      var data = _resourceCodeAllocationsReportFactory.Execute(_currentContext.ProjectId, request.CodeSetId, request.FormattingSettings);
      // As with the direct and overhead reports, the factory data becomes the response only
      // through this constructor call.
      return new GetResourceCodeAllocationsReportResponse(data);
    }

    public GetGroupResourceCodeAllocationsReportResponse GetGroupResourceCodeAllocationsReport(GetGroupResourceCodeAllocationReportRequest request)
    {
      // The group resource variant goes through the report domain service with CreateRequest
      // instead of a factory.
      return _reportDomainService.GetCodeAllocationGroupResourcesReport(request.CreateRequest(_currentContext));
    }
  }
}
