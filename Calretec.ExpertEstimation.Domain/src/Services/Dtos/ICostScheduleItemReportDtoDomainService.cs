/*
 * Declares mapping of cost schedule items and their calculation results into report item DTOs for
 * a project. The method is generic over both the item type and the result type, constrained to
 * ICostScheduleItem and ICostScheduleItemCalculationResult, so any implementations of those
 * interfaces share one mapper.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.ItemNotes;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public interface ICostScheduleItemReportDtoDomainService
{
    /// <summary>
    /// Items and results arrive as two separate arrays. Alongside them come a resource usage
    /// calculator, resources keyed by Guid, formatting settings and a read-only dictionary of item
    /// notes keyed by Guid.
    /// </summary>
    CostScheduleItemReportDto[] MapCostScheduleItems<TCostScheduleItemType, TCostScheduleItemCalculationResultType>(
        Guid projectId,
        TCostScheduleItemType[] costScheduleItems,
        TCostScheduleItemCalculationResultType[] results, 
        ResourceUsageCalculator resourceUsageCalculator,
        Dictionary<Guid, IResource> resources,
        FormattingDto formattingSettings, 
        IReadOnlyDictionary<Guid, ItemNoteDto> itemNotesById) where TCostScheduleItemType : ICostScheduleItem where TCostScheduleItemCalculationResultType : ICostScheduleItemCalculationResult;
}
