/*
 * Declares mapping a cost estimate and its calculation result to an export model. The callback
 * receives a line, its calculation result and the line export model, so callers can add to the
 * line mapping without changing the mapper.
 */
using System;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{
    public interface ICostEstimateMapper
    {
        CostEstimateExportModel MapCostEstimate(ICostEstimate costEstimate,
            ICostEstimateCalculationResult result,
            Action<
            ICostEstimateLine,
            ICostEstimateLineCalculationResult,
            CostEstimateLineExportModel> mapCostEstimateLineCallback);
    }
}
