/*
 * Client message holding the set of item ids whose spread nominations information changed; the
 * ISet is stored as given behind a get-only property.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreading.Nominations
{
    public class SpreadNominationsInformationChangedClientMessage : ClientMessageBase
    {
        public ISet<Guid> UpdatedItemIds { get; }

        public SpreadNominationsInformationChangedClientMessage(ISet<Guid> updatedItemIds)
        {
            UpdatedItemIds = updatedItemIds;
        }
    }
}
