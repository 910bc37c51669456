/*
 * Base for cash-flow scenario facts that adds the scenario to the project id. Its protected
 * constructor limits creation to subclasses, and Scenario cannot be set from outside.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios
{
   public class CashFlowScenarioRelatedFact : ProjectRelatedFact
   {
      protected CashFlowScenarioRelatedFact (Guid projectId, ICashFlowScenario scenario) : base (projectId) =>
         Scenario = scenario;


      public ICashFlowScenario Scenario { get; private set; }
   }
}
