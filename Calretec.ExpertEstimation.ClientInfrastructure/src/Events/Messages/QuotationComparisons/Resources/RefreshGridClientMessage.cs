/*
 * Signals a grid refresh within a scope; the scope Guid is its only data.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons.Resources
{
    public class RefreshGridClientMessage : ScopedClientMessageBase
    {
        public RefreshGridClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
