/*
 * Scenario fact for a name change. It takes a concrete CashFlowScenario, which the base stores as
 * ICashFlowScenario.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;


namespace Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios
{
   public class CashFlowScenarioNameChanged : CashFlowScenarioRelatedFact
   {
      public CashFlowScenarioNameChanged (Guid projectId, CashFlowScenario scenario) : base (projectId, scenario) { }
   }
}
