/*
 * Adds, re-inserts and pastes metrics in a project; each method takes dtos and returns its own
 * response type.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.WebServices.Metrics;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IMetricCreationDomainService
    {
        AddMetricResponse AddMetric(Guid projectId, MetricDto dto);
        ReinsertMetricsResponse ReinsertMetrics(Guid projectId, IEnumerable<MetricDto> dtos);
        PasteMetricsResponse PasteMetrics(Guid projectId, IEnumerable<MetricDto> models);
    }
}
