/*
 * Serves metric queries: the project's metrics, metric clipboard models, and conflicts for metrics
 * about to be pasted. GetMetrics takes the project from the current context, and the clipboard
 * query forwards the caller's request unchanged. The conflict check rebuilds the request using the
 * context's project.
 */
using Calretec.ExpertEstimation.Domain.Services.Clipboard;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Metrics;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class MetricQueryService : IMetricQueryService
    {
        private readonly ICurrentContext _currentContext;
        private readonly IMetricQueryDomainService _queryDomainService;

        public MetricQueryService(ICurrentContext currentContext, IMetricQueryDomainService queryDomainService)
        {
            _currentContext = currentContext;
            _queryDomainService = queryDomainService;
        }

        public GetMetricsResponse GetMetrics(GetMetricsRequest request)
        {
            return _queryDomainService.GetMetrics(_currentContext.ProjectId);
        }

        public GetMetricClipboardResponse GetMetricClipboardModel(GetMetricClipboardModelsRequest request)
        {
            // Passes the request to the domain service as it arrived, without adding the context's
            // project id.
            return _queryDomainService.GetMetricsForClipboard(request);
        }

        public GetMetricConflictsResponse GetMetricConflicts(GetMetricConflictsRequest request)
        {
            // Copies ItemsToPaste into a new request whose ProjectId comes from the current
            // context, so any ProjectId sent by the caller is replaced. Only the Conflicts of the
            // domain response are kept.
            return new GetMetricConflictsResponse
            {
                Conflicts = _queryDomainService.GetMetricConflicts(new GetMetricConflictsRequest
                {
                    ItemsToPaste = request.ItemsToPaste,
                    ProjectId = _currentContext.ProjectId
                }).Conflicts
            };
        }
    }
}
