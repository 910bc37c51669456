/*
 * Declares metric edits for a project. Names, descriptions, minimums, maximums and result types
 * are updated in batches from request arrays. The calculation sheet and the result are each set
 * for one metric id at a time.
 */
using System;
using Calretec.ExpertEstimation.Dtos.Metrics;
using Calretec.ExpertEstimation.WebServices.Metrics;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IMetricUpdateDomainService
    {
        UpdateMetricNamesResponse UpdateMetricNames(Guid projectId, UpdateNameRequestDto[] requestDtos);
        UpdateMetricDescriptionsResponse UpdateMetricDescriptions(Guid projectId, UpdateDescriptionRequestDto[] requestDtos);
        UpdateMetricMinimumsResponse UpdateMetricMinimums(Guid projectId, UpdateMinimumRequestDto[] requestDtos);
        UpdateMetricMaximumsResponse UpdateMetricMaximums(Guid projectId, UpdateMaximumRequestDto[] requestDtos);
        UpdateMetricCalculationSheetResponse UpdateMetricCalculationSheet(Guid projectId, Guid metricId, MetricCalculationSheetDto metricCalculationSheet);
        UpdateMetricResultTypeResponse UpdateMetricResultTypes(Guid projectId, UpdateResultTypeRequestDto[] requestDtos);
        /// <summary>
        /// The nullable decimal parameter allows a null result.
        /// </summary>
        UpdateMetricResultResponse UpdateMetricResult(Guid projectId, Guid metricId, decimal? result);
    }
}
