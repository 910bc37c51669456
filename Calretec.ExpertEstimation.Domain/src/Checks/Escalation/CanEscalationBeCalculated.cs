/*
 * Carries a project id and the flags and ids about escalation settings, all starting false or
 * null.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Checks.Escalation
{
    public class CanEscalationBeCalculated : ProjectRelatedCheck
    {
        public CanEscalationBeCalculated(Guid projectId)
            : base(projectId)
        {
        }

        public bool EscalationIsEnabled { get; set; }

        public bool HasActiveCashFlowScenario { get; set; }

        public bool HasResourceTypeEscalationOptions { get; set; }

        /// <summary>
        /// Both ids are nullable and start null until a caller assigns them.
        /// </summary>
        public Guid? ActiveCashFlowScenarioCodeSetId { get; set; }
        public Guid? CashFlowScenarioId { get; set; }
    }
}
