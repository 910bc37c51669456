/*
 * Records on a CanEscalationBeCalculated check whether escalation is enabled for its project,
 * taking the answer directly from the cash flow scenario query service. It only sets
 * EscalationIsEnabled and adds no failures, leaving any decision to code that reads the check's
 * flags.
 */
using Calretec.ExpertEstimation.Domain.Checks.Escalation;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Query;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfEscalation.CanBeCalculated
{
    public class CheckIfEscalationIsEnabled : CheckHandlerBase, ICarryOutChecks<CanEscalationBeCalculated>
    {
        private readonly ICashFlowScenarioQueryDomainService _cashFlowScenarioQueryDomainService;

        public CheckIfEscalationIsEnabled(
            ICashFlowScenarioQueryDomainService cashFlowScenarioQueryDomainService)
        {
            _cashFlowScenarioQueryDomainService = cashFlowScenarioQueryDomainService;
        }

        public void Check(CanEscalationBeCalculated check)
        {
            check.EscalationIsEnabled = _cashFlowScenarioQueryDomainService.IsEscalationEnabled(check.ProjectId);
        }
    }
}
