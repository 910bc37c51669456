/*
 * Converts save points and their stored results into dtos. ToDto maps one save point and builds
 * its results through a chain of helpers for project totals, cost, per-resource-type cost, margin
 * and metric results. ToDtos applies ToDto to a sequence, and ToInfoDto wraps a whole save-points
 * set together with its lock record id. A null save point or a null save-points set gives null,
 * while a missing results part gives an empty dto instead of null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectSavePointDtos
{
    public class ProjectSavePointsDtoDomainService : DomainService, IProjectSavePointsDtoDomainService
    {
        /// <summary>
        /// Null input gives null, so when ToDtos maps a sequence that contains null save points,
        /// the matching dtos are null.
        /// </summary>
        public ProjectSavePointDto ToDto(ISavePoint savePoint)
        {
            if (savePoint == null)
            {
                return null;
            }    

            return new ProjectSavePointDto
            {
                Id = savePoint.Id,
                Name = savePoint.Name,
                Description = savePoint.Description,
                UtcCreatedDate = savePoint.UtcCreatedDate,
                Results = CreateSavePointValuesDto(savePoint.Results),
                AttachmentByteLength = savePoint.AttachmentByteLength,
                IncludesPreviousSavePoints = savePoint.AttachmentIncludesSavePoints
            };
        }

        /// <summary>
        /// Returns a new dto even for null input. The three project totals are read from
        /// ProjectResults without a check, so reading them throws if ProjectResults is null.
        /// </summary>
        private SavePointValuesDto CreateSavePointValuesDto(ISavePointValues savePointResults)
        {
            var savePointResultsDto = new SavePointValuesDto();
            if (savePointResults == null)
            {
                return savePointResultsDto;
            }

            savePointResultsDto.ProjectTotal = savePointResults.ProjectResults.ProjectTotal;
            savePointResultsDto.PostmarginAdjustmentsTotal = savePointResults.ProjectResults.PostadjustmentsTotal;
            savePointResultsDto.ProvisionalSumTotal = savePointResults.ProjectResults.ProvisionalSumTotal;
            savePointResultsDto.CostResults = CreateSavePointCostResultsDto(savePointResults.CostResults);
            savePointResultsDto.MarginResults = CreateSavePointMarginResultsDto(savePointResults.MarginResults);
            // Like cost and margin results, missing metric results give an empty dto.
            savePointResultsDto.MetricResults = CreateMetricResultsDto(savePointResults.MetricResults);

            return savePointResultsDto;
        }

        /// <summary>
        /// Follows the same pattern: an empty dto for null input, otherwise the five totals are
        /// copied and the per-resource-type list is built.
        /// </summary>
        private SavePointEstimatedCostResultsDto CreateSavePointCostResultsDto(ISavePointEstimatedCostResults costResults)
        {
            var costResultsDto = new SavePointEstimatedCostResultsDto();
            if (costResults == null)
            {
                return costResultsDto;
            }

            costResultsDto.DirectTotal = costResults.DirectTotal;
            costResultsDto.OverheadTotal = costResults.OverheadTotal;
            costResultsDto.RiskAndOpportunitiesTotal = costResults.RiskAndOpportunitiesTotal;
            costResultsDto.PremarginAdjustmentsTotal = costResults.PremarginAdjustmentsTotal;
            costResultsDto.TotalCost = costResults.TotalCost;
            costResultsDto.ResourceTypeCostResults = CreateSavePointResourceTypeCostResultDtos(costResults.ResourceTypeResults);

            return costResultsDto;

        }

        /// <summary>
        /// Null or empty input gives a new empty list rather than null. Otherwise each entry keeps
        /// its type and its two totals, in source order.
        /// </summary>
        private List<SavePointResourceTypeEstimatedCostResultsDto> CreateSavePointResourceTypeCostResultDtos(IEnumerable<ISavePointResourceTypeEstimatedCostsResults> resourceCosts)
        {
            if (resourceCosts.IsNullOrEmpty())
            {
                return new List<SavePointResourceTypeEstimatedCostResultsDto>();
            }

            return resourceCosts.Select(r => new SavePointResourceTypeEstimatedCostResultsDto
            {
                Type = r.Type,
                DirectTotal = r.DirectTotal,
                OverheadTotal = r.OverheadTotal
            }).ToList();
        }

        /// <summary>
        /// Null gives an empty dto; otherwise the two margin totals are copied.
        /// </summary>
        private SavePointMarginResultsDto CreateSavePointMarginResultsDto(ISavePointMarginResults marginResults)
        {
            var marginResultsDto = new SavePointMarginResultsDto();
            if (marginResults == null)
            {
                return marginResultsDto;
            }

            marginResultsDto.MarginTotal = marginResults.MarginTotal;
            marginResultsDto.MarginTotalFromResourcesWithSellRates = marginResults.MarginTotalFromResourcesWithSellRates;

            return marginResultsDto;
        }

        /// <summary>
        /// Null or empty input returns the shared empty array. Otherwise ToArray runs ToDto on
        /// every save point now, not on some later enumeration, and a null element gives a null
        /// entry.
        /// </summary>
        public IEnumerable<ProjectSavePointDto> ToDtos(IEnumerable<ISavePoint> savePoints)
        {
            if (savePoints.IsNullOrEmpty())
            {
                return Array.Empty<ProjectSavePointDto>();
            }

            return savePoints.Select(ToDto).ToArray();
        }

        /// <summary>
        /// Returns null for null input. When SavePoints is null, ProjectSavePoints is not assigned;
        /// when it is empty, ProjectSavePoints is set to an empty list.
        /// </summary>
        public ProjectSavePointsInfoDto ToInfoDto(ProjectSavePoints savePoints)
        {
            if (savePoints == null)
            {
                return null;
            }

            var savePointsInfoDto = new ProjectSavePointsInfoDto
            {
                LockRecordId = savePoints.LockRecordId,
            };

            if (savePoints.SavePoints != null)
            {
                // ToDtos never returns null, so this always assigns a list, which is empty when
                // there are no save points.
                savePointsInfoDto.ProjectSavePoints = ToDtos(savePoints.SavePoints).ToList();
            }

            return savePointsInfoDto;
        }

        public SavePointMetricResultsDto CreateMetricResultsDto(ISavePointMetricResults metricResults)
        {
            // Null metricResults gives an empty dto; a null Results sequence throws. Each result's
            // name, value and type are copied in order.
            if (metricResults == null)
            {
                return new SavePointMetricResultsDto();
            }

            return new SavePointMetricResultsDto()
            {
                Results = metricResults.Results.Select(r => new SavePointMetricResultDto()
                {
                    MetricName = r.MetricName,
                    Result = r.Result,
                    ResultType = r.ResultType
                })
                .ToArray()
            };    
        }
    }
}
