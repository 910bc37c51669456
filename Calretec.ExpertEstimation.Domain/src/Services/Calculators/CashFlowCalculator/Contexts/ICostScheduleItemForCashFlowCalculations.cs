/*
 * Declares the per-item view used in cash flow calculations: every item gives a line number, its
 * cost schedule calculation result and an escalation result. Direct items also give a spread
 * result.
 */
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.Contexts
{
    public interface IDirectCostScheduleItemForCashFlowCalculations : ICostScheduleItemForCashFlowCalculations
    {
        IDirectCostScheduleItemSpreadResult SpreadResult { get; }
    }

    public interface ICostScheduleItemForCashFlowCalculations
    {
        int LineNumber { get; }
        ICostScheduleItemCalculationResult ItemResult { get; }
        Domain.Entities.EscalationAggregate.IEscalationScheduleItemResult EscalationResult { get; }
    }
}
