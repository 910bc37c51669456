/*
 * Contract for calculating one direct cost schedule item within its parent context and cost
 * estimate, returning that item's result.
 */
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Calculators
{
    public interface IDirectCostScheduleItemCalculator
    {
        /// <summary>
        /// projectMessages is a mutable list passed in by the caller; compiledFormula is optional
        /// and defaults to null.
        /// </summary>
        IDirectCostScheduleItemCalculationResult Calculate(IDirectCostScheduleCalculationContext parentContext, IDirectCostScheduleItem item, ICostEstimate costEstimate, List<ProjectMessage> projectMessages, IFormula<DirectCostScheduleItemCalculationContext> compiledFormula = null);
    }
}
