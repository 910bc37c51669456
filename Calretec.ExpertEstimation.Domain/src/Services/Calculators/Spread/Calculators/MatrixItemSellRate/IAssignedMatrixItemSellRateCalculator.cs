/*
 * Declares the sell rate calculator for matrix items that have assigned schedule items, together
 * with the per-item context it works on. That context carries the assigned direct items, the
 * matrix item and its identifier, the cost estimate template, the spread results, the calculation
 * result and a CalculatedSellRate. All of these have setters, so they can be filled in one step at
 * a time.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.MatrixItemSellRate
{
    public interface IAssignedMatrixItemSellRateCalculator
    {
        void Calculate(IMatrixItemSellRateCalculatorItemContext itemContext, ISpreadCalculatorContext context);
    }

    public interface IMatrixItemSellRateCalculatorItemContext
    {
        IDirectScheduleItemForSpreadCalculations[] AssignedItems { get; set; }
        MatrixItem MatrixItem { get; set; }
        MatrixItemIdentifier MatrixItemIdentifier { get; set; }
        MatrixItemSpreadResult MatrixItemSpreadResult { get; set; }
        MatrixCostEstimateTemplate MatrixCostEstimateTemplate { get; set; }
        decimal CalculatedSellRate { get; set; }
        IDirectCostScheduleItemSpreadResult ItemSpreadResult { get; set; }
        IMatrixItemCalculationResult MatrixItemResult { get; set; }
        /// <summary>
        /// The only member without a setter, so its value comes from the implementing type rather
        /// than being assigned by callers.
        /// </summary>
        bool IsScheduleItemIsRateOnlyOrEquivalent { get; }
    }
}
