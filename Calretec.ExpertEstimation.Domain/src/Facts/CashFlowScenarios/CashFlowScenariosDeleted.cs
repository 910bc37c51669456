/*
 * Fact holding the deleted scenarios as concrete CashFlowScenario objects. The single-scenario
 * facts, by contrast, expose theirs as ICashFlowScenario.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios
{
    public class CashFlowScenariosDeleted:ProjectRelatedFact
    {
        public CashFlowScenariosDeleted(Guid projectId, CashFlowScenario[] scenarios) : base(projectId)
        {
            Scenarios = scenarios;
        }

        public CashFlowScenario[] Scenarios { get; private set; }
    }
}
