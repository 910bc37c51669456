/*
 * Passes the lock scope Guid to the base as the scope and carries a publicly settable
 * IsOriginalQuoter flag.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons.Quote
{
    public class IsOriginalQuoterClientMessage : ScopedClientMessageBase
    {
        public bool IsOriginalQuoter { get; set; }

        public IsOriginalQuoterClientMessage(Guid lockScope, bool isOriginalQuoter) : base(lockScope)
        {
            IsOriginalQuoter = isOriginalQuoter;
        }
    }
}
