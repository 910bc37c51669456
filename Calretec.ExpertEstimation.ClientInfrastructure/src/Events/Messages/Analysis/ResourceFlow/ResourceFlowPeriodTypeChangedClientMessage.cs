/*
 * Carries the chosen CashFlowDisplayPeriod for a resource flow scope. It has the same shape as the
 * code flow message: lockScope goes to ScopedClientMessageBase, and the period is fixed by a
 * private setter.
 */
using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Analysis.ResourceFlow
{
    public class ResourceFlowPeriodTypeChangedClientMessage : ScopedClientMessageBase
    {
        public ResourceFlowPeriodTypeChangedClientMessage(Guid lockScope, CashFlowDisplayPeriod displayAsPeriod) : base(lockScope)
        {
            DisplayAsPeriod = displayAsPeriod;
        }

        public CashFlowDisplayPeriod DisplayAsPeriod { get; private set; }
    }
}
