/*
 * Serves analysis queries for the project of the current call by forwarding each request to the
 * matching domain service. Most methods wrap the request together with _currentContext in a
 * RequestBase before forwarding. Several methods first overwrite request.ProjectId with the
 * context's project id, so any project id the client sent is replaced. The escalation and resource
 * user-column methods skip the wrapper and pass only the context's project id, plus the column id
 * for the resource case.
 */
using Calretec.ExpertEstimation.Domain.Services.Analysis;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Analysis.CostFlow;
using Calretec.ExpertEstimation.Dtos.Analysis.CurrencyAnalysis;
using Calretec.ExpertEstimation.Dtos.Analysis.EscalationAnalysis;
using Calretec.ExpertEstimation.Dtos.Analysis.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectSummary;
using Calretec.ExpertEstimation.Dtos.Analysis.ResourceFlow;
using Calretec.ExpertEstimation.Dtos.Analysis.UserColumn;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class AnalysisQueryService : IAnalysisQueryService
    {
        /// <summary>
        /// Shared by every method as the source of the project id. It also travels inside each
        /// RequestBase it is wrapped into.
        /// </summary>
        private readonly ICurrentContext _currentContext;
        private readonly IResourceFlowAnalysisDomainService _resourceFlowAnalysisDomainService;
        private readonly ICostFlowAnalysisDomainService _costFlowAnalysisDomainService;
        private readonly IGlobalDefineAnalysisDomainService _globalDefineAnalysisDomainService;
        private readonly IProjectSummaryAnalysisDomainService _projectSummaryAnalysisDomainService;
        private readonly IUserColumnAnalysisDomainService _userColumnAnalysisDomainService;
        private readonly ICurrencyAnalysisDomainService _currencyAnalysisDomainService;
        /// <summary>
        /// This is qualified by namespace because Domain.Services.Dtos is not among the imported
        /// namespaces.
        /// </summary>
        private readonly Domain.Services.Dtos.IEscalationResultsDtoDomainService _escalationResultsDtoDomainService;

        public AnalysisQueryService(ICurrentContext currentContext,
            IResourceFlowAnalysisDomainService resourceFlowAnalysisDomainService,
            ICostFlowAnalysisDomainService costFlowAnalysisDomainService,
            IGlobalDefineAnalysisDomainService globalDefineAnalysisDomainService,
            IProjectSummaryAnalysisDomainService projectSummaryAnalysisDomainService,
            IUserColumnAnalysisDomainService userColumnAnalysisDomainService,
            ICurrencyAnalysisDomainService currencyAnalysisDomainService,
            Domain.Services.Dtos.IEscalationResultsDtoDomainService escalationResultsDtoDomainService)
        {
            _currentContext = currentContext;
            _resourceFlowAnalysisDomainService = resourceFlowAnalysisDomainService;
            _costFlowAnalysisDomainService = costFlowAnalysisDomainService;
            _globalDefineAnalysisDomainService = globalDefineAnalysisDomainService;
            _projectSummaryAnalysisDomainService = projectSummaryAnalysisDomainService;
            _userColumnAnalysisDomainService = userColumnAnalysisDomainService;
            _currencyAnalysisDomainService = currencyAnalysisDomainService;
            _escalationResultsDtoDomainService = escalationResultsDtoDomainService;
        }

        /// <summary>
        /// The request is forwarded unchanged; unlike the user-column methods, its ProjectId is not
        /// overwritten here.
        /// </summary>
        public ResourceFlowResponse GetResourceFlow(GetResourceFlowRequest request)
        {
            return _resourceFlowAnalysisDomainService.GetResourceFlow(new RequestBase<GetResourceFlowRequest>(request, _currentContext));
        }

        public CostFlowResponse GetCostFlow(CostFlowRequest request)
        {
            return _costFlowAnalysisDomainService.GetCostFlow(new RequestBase<CostFlowRequest>(request, _currentContext));
        }

        public UserColumnAnalysisResponse GetScheduleUserColumnAnalysisResults(GetUserColumnAnalysisRequest request)
        {
            // This overwrites any client-sent ProjectId. For example, a request naming some other
            // project is still analysed against the context's project.
            request.ProjectId = _currentContext.ProjectId;
            return _userColumnAnalysisDomainService.GetScheduleUserColumnAnalysisResults(new RequestBase<GetUserColumnAnalysisRequest>(request, _currentContext));
        }

        public UserColumnAnalysisResponse GetDirectUserColumnAnalysisResults(GetDirectUserColumnAnalysisRequest request)
        {
            // This has the same overwrite as the schedule variant, so direct user-column results
            // always come from the context's project.
            request.ProjectId = _currentContext.ProjectId;
            return _userColumnAnalysisDomainService.GetDirectUserColumnAnalysisResults(new RequestBase<GetDirectUserColumnAnalysisRequest>(request, _currentContext));
        }

        public UserColumnAnalysisResponse GetOverheadUserColumnAnalysisResults(GetOverheadUserColumnAnalysisRequest request)
        {
            // This has the same overwrite, for overhead user-column results.
            request.ProjectId = _currentContext.ProjectId;
            return _userColumnAnalysisDomainService.GetOverheadUserColumnAnalysisResults(new RequestBase<GetOverheadUserColumnAnalysisRequest>(request, _currentContext));
        }

        public GlobalDefineAnalysisResponse GetGlobalDefineAnalysisResults(GetGlobalDefinesAnalysisRequest request)
        {
            // The request is forwarded as received, with no ProjectId overwrite.
            return _globalDefineAnalysisDomainService.GetGlobalDefineAnalysisResults(new RequestBase<GetGlobalDefinesAnalysisRequest>(request, _currentContext));
        }

        public ProjectSummaryAnalysisResponse GetProjectSummaryAnalysisResult(GetProjectSummaryAnalysisRequest request)
        {
            // The project summary is always built for the context's project, whatever the request
            // carried.
            request.ProjectId = _currentContext.ProjectId;
            return _projectSummaryAnalysisDomainService.GetProjectSummaryResult(new RequestBase<GetProjectSummaryAnalysisRequest>(request, _currentContext));
        }

        public GetCurrencyAnalysisResponse GetCurrencyAnalysisResults(GetCurrencyAnalysisRequest request)
        {
            // The currency analysis is likewise pinned to the context's project before forwarding.
            request.ProjectId = _currentContext.ProjectId;
            return _currencyAnalysisDomainService.GetCurrencyAnalysis(new RequestBase<GetCurrencyAnalysisRequest>(request, _currentContext));
        }

        public EscalationScheduleItemAnalysisResponse EscalationScheduleItemCalculationResult(GetEscalationScheduleItemAnalysisRequest request)
        {
            // The request is not read. The results are converted from the context's project id
            // alone, and each call builds a new response around them.
            var calculationResultsDto = _escalationResultsDtoDomainService.ToDto(_currentContext.ProjectId);

            return new EscalationScheduleItemAnalysisResponse
            {
                EscalationScheduleCalculationResults = calculationResultsDto
            };
        }

        public UserColumnAnalysisResponse GetResourceUserColumnAnalysisResults(GetUserColumnAnalysisRequest request)
        {
            // This takes the same request type as GetScheduleUserColumnAnalysisResults but passes
            // only the context's project id and UserColumnId. It does not set request.ProjectId or
            // wrap the request.
            return _userColumnAnalysisDomainService.GetResourceUserColumnAnalysisResults(_currentContext.ProjectId, request.UserColumnId);
        }
    }
}
