/*
 * Declares a generic calculator whose context type must implement
 * ICashFlowScenarioCalculationContext; Calculate returns a sequence of CashFlowScenarioDailyResult
 * for that context.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.Contexts;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator
{
    public interface ICashFlowScenarioCalculator<TContextType> where TContextType : ICashFlowScenarioCalculationContext
    {
        IEnumerable<CashFlowScenarioDailyResult> Calculate(TContextType context);
    }
}
