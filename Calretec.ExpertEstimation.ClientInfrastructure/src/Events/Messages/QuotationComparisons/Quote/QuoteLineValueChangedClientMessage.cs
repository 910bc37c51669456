/*
 * Signals a quote line value change in a scope and passes the lock scope Guid to the base.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons.Quote
{
    public class QuoteLineValueChangedClientMessage : ScopedClientMessageBase
    {
        public QuoteLineValueChangedClientMessage(Guid lockScope) : base(lockScope)
        {
        }
    }
}
