/*
 * Continues the calculation chain: once cash flow scenario results are calculated, a cash flow
 * resource usage calculation is scheduled for the same project, with no condition and no code set
 * filter.
 */
namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenCashFlowScenarioResults.GetCalculated
{
    using Facts.CashFlowScenarios;
    using Enums;
    using Interfaces;

    public class ScheduleCalculations : EventHandlerBase, IHandle<CashFlowScenarioResultsCalculatedFact>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) 
            : base(unitOfWork)
        {
        }

        public void Handle(CashFlowScenarioResultsCalculatedFact fact)
        {
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.CashFlowResourceUsage);
        }
    }
}
