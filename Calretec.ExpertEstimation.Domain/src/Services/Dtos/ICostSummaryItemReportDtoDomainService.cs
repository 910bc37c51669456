/*
 * Declares mapping of cost schedule items and their calculation results into cost summary report
 * DTOs, generic over any ICostScheduleItem type. Results come as a sequence of the non-generic
 * ICostScheduleItemCalculationResult, and user-defined columns come as a Guid-to-string
 * dictionary.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public interface ICostSummaryItemReportDtoDomainService
{
    CostSummaryItemReportDto[] MapCostSummaryItems<TCostScheduleItemType>(
        Guid projectId,
        ICollection<TCostScheduleItemType> costScheduleItems,
        IEnumerable<ICostScheduleItemCalculationResult> calculationResult, 
        ResourceUsageCalculator resourceUsageCalculator,
        Dictionary<Guid, string> userDefinedColumns,
        FormattingDto formattingSettings) where TCostScheduleItemType : ICostScheduleItem;
}
