/*
 * Signals within a scope that the original quoter has loaded, carrying only the scope Guid.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons
{
    public class QuotationComparisonOriginalQuoterLoadedClientMessage : ScopedClientMessageBase
    {
        public QuotationComparisonOriginalQuoterLoadedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
