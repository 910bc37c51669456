/*
 * Declares mapping of cost estimate lines into report DTOs for a project. Everything the mapping
 * draws on arrives as arguments: the estimate's calculation result, a resource usage calculator,
 * resources keyed by Guid and formatting settings.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public interface ICostEstimateLineReportDtoDomainService
{
    /// <summary>
    /// Returns an array even though the lines are taken as any IEnumerable.
    /// </summary>
    CostEstimateLineReportDto[] MapCostEstimateLines(Guid projectId, IEnumerable<ICostEstimateLine> costEstimateLines,
        ICostEstimateCalculationResult costEstimateResult, 
        ResourceUsageCalculator resourceUsageCalculator,
        IDictionary<Guid, IResource> resources,
        FormattingDto formattingSettings);
}
