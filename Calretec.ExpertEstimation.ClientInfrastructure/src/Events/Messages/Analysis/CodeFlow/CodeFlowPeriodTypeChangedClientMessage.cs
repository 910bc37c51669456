/*
 * Carries the chosen CashFlowDisplayPeriod for a scope. The lockScope argument goes to
 * ScopedClientMessageBase, and the private setter keeps the period fixed after construction.
 */
using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Analysis.CodeFlow
{
    public class CodeFlowPeriodTypeChangedClientMessage : ScopedClientMessageBase
    {
        public CodeFlowPeriodTypeChangedClientMessage(Guid lockScope, CashFlowDisplayPeriod displayAsPeriod) : base(lockScope)
        {
            DisplayAsPeriod = displayAsPeriod;
        }

        public CashFlowDisplayPeriod DisplayAsPeriod { get; private set; }
    }
}
