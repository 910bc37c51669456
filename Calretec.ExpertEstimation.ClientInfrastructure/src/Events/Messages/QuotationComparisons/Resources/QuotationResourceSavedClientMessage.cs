/*
 * Signals a saved quotation resource in a scope and forwards only the scope Guid to the base.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons.Resources
{
    public class QuotationResourceSavedClientMessage : ScopedClientMessageBase
    {
        public QuotationResourceSavedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
