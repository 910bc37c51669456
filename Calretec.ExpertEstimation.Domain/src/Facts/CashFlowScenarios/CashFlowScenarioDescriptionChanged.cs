/*
 * Scenario fact for a description change. It takes a concrete CashFlowScenario, which the base
 * stores as ICashFlowScenario.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;


namespace Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios
{
   public class CashFlowScenarioDescriptionChanged : CashFlowScenarioRelatedFact
   {
      public CashFlowScenarioDescriptionChanged (Guid projectId, CashFlowScenario scenario) : base (projectId, scenario) { }
   }
}
