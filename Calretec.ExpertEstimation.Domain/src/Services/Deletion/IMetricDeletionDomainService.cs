/*
 * Declares removal of metrics from a project by a sequence of ids, returning a response.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Metrics;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface IMetricDeletionDomainService
{
    RemoveMetricsResponse RemoveMetrics(
        Guid projectId,
        IEnumerable<Guid> ids);
}
