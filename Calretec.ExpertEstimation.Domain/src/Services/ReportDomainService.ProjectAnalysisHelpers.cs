/*
 * Helpers for the report service that turn project data into report DTOs. GetCarbonFactorsFromIds
 * resolves chosen carbon factor ids against the project's carbon profile, sorts them and appends
 * calculated totals. CreateSummaryItemTypes builds a report item for a summary item: it takes the
 * matching report type from CreateTypeDto, then copies the item's costs, percentages and colours
 * onto it.
 */
using System;
using System.IO;
using System.Linq;
using CsvHelper;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Analysis;
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public partial class ReportDomainService : DomainService, IReportDomainService
    {
        /// <summary>
        /// Returns the profile's factors for the given ids, sorted by Grouping then Name, followed
        /// by the totals from GetCalculatedFactorTotals for the same profile.
        /// </summary>
        private CarbonFactorDto[] GetCarbonFactorsFromIds(Guid projectId, Guid[] factorIds)
        {
            // With no ids the profile is never loaded and no calculated totals are appended, so
            // the result is empty rather than totals only.
            if (factorIds.Length == 0)
                return Array.Empty<CarbonFactorDto>();

            var carbonProfile = _carbonProfileRepository.GetForRead(projectId, false);

            // Ids with no matching factor in the profile are skipped and do not fail
            // the lookup here.
            var selectedFactors = CarbonFactorDto.Create(factorIds
                .Where(carbonProfile.FactorsById.ContainsKey).Select(id => carbonProfile.FactorsById[id]))
                .OrderBy(item => item.Grouping)
                .ThenBy(item => item.Name);

            var calculatedFactors = GetCalculatedFactorTotals(carbonProfile);

            // Selected factors come first and calculated ones after, so the Grouping/Name ordering
            // covers only the selected part.
            return selectedFactors.Concat(calculatedFactors)
                .ToArray();
        }
        
        /// <summary>
        /// Only the identifier is derived here; every other field is copied directly from the
        /// summary item.
        /// </summary>
        private ProjectAnalysisReportSummaryItemDto CreateSummaryItemTypes(SummaryItemDto summaryItem, Dictionary<int, SummaryItemDto> resultsById)
        {
            var dto = CreateTypeDto(summaryItem);
            // The identifier is built with the whole id-to-item lookup, not from this item alone,
            // so resultsById must hold the other items this one depends on.
            dto.SummaryItemIdentifier = summaryItem.GenerateIdentifier(resultsById);
            dto.Id = summaryItem.Id;
            dto.ParentId = summaryItem.ParentId;
            dto.Labour = summaryItem.Labour;
            dto.Material = summaryItem.Material;
            dto.Plant = summaryItem.Plant;
            dto.Subcontract = summaryItem.Subcontract;
            dto.Other = summaryItem.Other;
            dto.Total = summaryItem.Total;
            dto.PercentageOfDirectCost = summaryItem.PercentageOfDirectCost;
            dto.PercentageOfTotalCost = summaryItem.PercentageOfTotalCost;
            dto.PercentageOfContractValue = summaryItem.PercentageOfContractValue;
            dto.PercentageOfParent = summaryItem.PercentageOfParentValue;
            dto.PrimaryColour = summaryItem.PrimaryColour;
            dto.SecondaryColour = summaryItem.SecondaryColour;
            return dto;
        }

        /// <summary>
        /// Maps each summary item kind to its report counterpart, passing unit quantities and
        /// carbon usage on. The checks run in the order written and the first match wins, so
        /// reordering them can change the result for a type that passes more than one check. Only
        /// the root and the fallback grouping receive the item's Name.
        /// </summary>
        ProjectAnalysisReportSummaryItemDto CreateTypeDto(SummaryItemDto summaryItem)
        {
            if (summaryItem is ProjectRootSummaryItemDto)
                return new ProjectRootReportSummaryItemDto(summaryItem.Name, summaryItem.UnitQuantities, summaryItem.CarbonFactorUsage);

            if (summaryItem is MarginSummaryItemDto)
                return new MarginReportSummaryItemDto(summaryItem.UnitQuantities, summaryItem.CarbonFactorUsage);

            if (summaryItem is RiskAndOpportunitiesSummaryItemDto)
                return new RiskAndOpportunitiesReportSummaryItemDto(summaryItem.UnitQuantities, summaryItem.CarbonFactorUsage);

            if (summaryItem is PreAdjustmentsSummaryItemDto)
                return new PreAdjustmentsReportSummaryItemDto(summaryItem.UnitQuantities, summaryItem.CarbonFactorUsage);

            if (summaryItem is OverheadCostsSummaryItemDto)
                return new OverheadCostsReportSummaryItemDto(summaryItem.UnitQuantities, summaryItem.CarbonFactorUsage);

            if (summaryItem is DirectCostsSummaryItemDto)
                return new DirectCostsReportSummaryItemDto(summaryItem.UnitQuantities, summaryItem.CarbonFactorUsage);

            if (summaryItem is EstimatedCostsSummaryItemDto)
                return new EstimatedCostsReportSummaryItemDto(summaryItem.UnitQuantities, summaryItem.CarbonFactorUsage);

            // An item matching none of the kinds above is reported as a grouping.
            return new GroupingReportSummaryItemDto(summaryItem.Name, summaryItem.UnitQuantities, summaryItem.CarbonFactorUsage);
        }
    }
}
