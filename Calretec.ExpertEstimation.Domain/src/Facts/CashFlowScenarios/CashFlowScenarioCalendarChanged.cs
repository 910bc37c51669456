/*
 * Scenario fact for a calendar change that also keeps the id of the calendar used before. That id
 * is set once by the expression-bodied constructor and cannot be reassigned outside the class.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios
{
   public class CashFlowScenarioCalendarChanged : CashFlowScenarioRelatedFact
   {
      public CashFlowScenarioCalendarChanged (Guid projectId,
                                              CashFlowScenario scenario,
                                              Guid oldCalenadarId) : base (projectId, scenario) =>
         OldCalenadarId = oldCalenadarId;


      public Guid OldCalenadarId { get; private set; }
   }
}
