/*
 * Signals a saved quote in a scope; the scope Guid is its only data.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons.Quote
{
    public class QuoteSavedClientMessage : ScopedClientMessageBase
    {
        public QuoteSavedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
