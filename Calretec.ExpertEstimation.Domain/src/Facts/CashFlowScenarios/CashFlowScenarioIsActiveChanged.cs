/*
 * Scenario fact for an active-flag change. It takes a concrete CashFlowScenario, which the base
 * stores as ICashFlowScenario.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;


namespace Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios
{
   public class CashFlowScenarioIsActiveChanged : CashFlowScenarioRelatedFact
   {
      public CashFlowScenarioIsActiveChanged (Guid projectId, CashFlowScenario scenario) : base (projectId, scenario) { }
   }
}
