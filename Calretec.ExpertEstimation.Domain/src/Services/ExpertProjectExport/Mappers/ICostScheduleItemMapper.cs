/*
 * Declares mapping a project's cost schedule items and their calculation results to an array of
 * export models. Resource result summaries arrive keyed by Guid, convertOtherResourceTypeTo gives
 * a target resource type, and codeSetId may be null. The callback receives an item, its
 * calculation result and its export model, so callers can make their own additions.
 */
using System;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{
    public interface ICostScheduleItemMapper
    {
        CostScheduleItemExportModel[] MapItems(
            Guid projectId,
            System.Collections.Generic.IEnumerable<ICostScheduleItem> items,
            System.Collections.Generic.IEnumerable<ICostScheduleItemCalculationResult> results,
            System.Collections.Generic.IDictionary<Guid, IResourceCalculationResultSummary> resourceResults,
            ResourceType convertOtherResourceTypeTo,
            Guid? codeSetId,
            Action<
                ICostScheduleItem,
                ICostScheduleItemCalculationResult,
                CostScheduleItemExportModel> mapCostScheduleItemCallback);
    }
}
