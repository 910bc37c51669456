/*
 * Scenario fact for an options change. It takes a concrete CashFlowScenario, which the base stores
 * as ICashFlowScenario.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios
{
   public class CashFlowScenarioOptionsChanged : CashFlowScenarioRelatedFact
   {
      public CashFlowScenarioOptionsChanged (Guid projectId, CashFlowScenario scenario) : base (projectId, scenario) { }
   }
}
