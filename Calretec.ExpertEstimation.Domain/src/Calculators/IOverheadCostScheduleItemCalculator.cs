/*
 * Contract for calculating one overhead cost schedule item within its parent context and cost
 * estimate, returning that item's result.
 */
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Calculators
{
    public interface IOverheadCostScheduleItemCalculator
    {
        /// <summary>
        /// Same shape as the direct item calculator but typed for overhead items, context and
        /// formula; the formula defaults to null.
        /// </summary>
        IOverheadCostScheduleItemCalculationResult Calculate(
            IOverheadCostScheduleCalculationContext parentContext,
            IOverheadCostScheduleItem item,
            ICostEstimate costEstimate,
            List<ProjectMessage> projectMessages,
            IFormula<OverheadCostScheduleItemCalculationContext> formula = null);
    }
}
