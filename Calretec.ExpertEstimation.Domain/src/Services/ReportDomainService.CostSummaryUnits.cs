/*
 * Two overloads gather the distinct units of measure behind a cost summary, returned as a sorted
 * list of unit strings. One overload reads the keys of each contributing item's per-unit
 * quantities, and the other reads the unit of each resource used in the project. Both deduplicate
 * before sorting, so each unit appears once.
 */
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.Analysis;
using Calretec.ExpertEstimation.Dtos.Analysis.ProjectAnalysis;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Resource;
using Serilog;
using Storage;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public partial class ReportDomainService : DomainService, IReportDomainService
    {
        private static List<string> GetCostSummaryUnits(IReadOnlyCollection<CostSummaryItemReportDto> costSummaryItems)
        {
            // Only items that count toward the total and carry resource usage add units. For
            // example, keys {"m2","kg"} and {"kg"} yield ["kg","m2"].
            return costSummaryItems
                .Where(costSummaryItem => costSummaryItem.ContributesToTotal && costSummaryItem.ResourceUsage != null)
                .SelectMany(costSummaryItem => costSummaryItem.ResourceUsage.UnitQuantities.Keys)
                .Distinct()
                .OrderBy(unit => unit)
                .ToList();
        }

        private static List<string> GetCostSummaryUnits(IReadOnlyCollection<ResourceForReportDto> projectResourceDtos)
        {
            // Resources with zero or negative use, or a blank or whitespace unit, are skipped.
            // Distinct compares case-sensitively, so "m" and "M" both remain.
            return projectResourceDtos
                .Where(resourceItem => resourceItem.UseInProject > 0 && !string.IsNullOrWhiteSpace(resourceItem.Unit))
                .Select(resourceItem => resourceItem.Unit)
                .Distinct()
                .OrderBy(unit => unit)
                .ToList();
        }
    }
}
