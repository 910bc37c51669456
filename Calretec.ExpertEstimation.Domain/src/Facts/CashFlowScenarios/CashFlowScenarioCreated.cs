/*
 * Scenario fact for a created scenario. It takes a concrete CashFlowScenario, which the base
 * stores as ICashFlowScenario.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios
{
   public class CashFlowScenarioCreated : CashFlowScenarioRelatedFact
   {
      public CashFlowScenarioCreated (Guid projectId, CashFlowScenario scenario) : base (projectId, scenario) { }
   }
}
