/*
 * Declares metric queries for a project's metrics, metric conflicts and clipboard copies, using
 * web-service request and response types.
 */
using System;
using Calretec.ExpertEstimation.WebServices.Metrics;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IMetricQueryDomainService
    {
        GetMetricsResponse GetMetrics(Guid projectId);
        GetMetricConflictsResponse GetMetricConflicts(GetMetricConflictsRequest request);
        GetMetricClipboardResponse GetMetricsForClipboard(GetMetricClipboardModelsRequest request);
    }
}
