/*
 * Carries a scope Guid for the base and an IsAutomatic flag that any holder of the message can
 * change after construction.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons.Quote
{
    public class AutomaticProportioningChangedClientMessage : ScopedClientMessageBase
    {
        public bool IsAutomatic { get; set; }

        public AutomaticProportioningChangedClientMessage(Guid scopeId, bool isAutomatic) : base(scopeId)
        {
            IsAutomatic = isAutomatic;
        }
    }
}
