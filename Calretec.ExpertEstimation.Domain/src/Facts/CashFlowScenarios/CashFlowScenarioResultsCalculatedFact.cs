/*
 * Fact that carries only a project id, for calculated cash-flow scenario results.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios
{
   public class CashFlowScenarioResultsCalculatedFact : ProjectRelatedFact
   {
      public CashFlowScenarioResultsCalculatedFact (Guid projectId) : base (projectId) { }
   }
}
