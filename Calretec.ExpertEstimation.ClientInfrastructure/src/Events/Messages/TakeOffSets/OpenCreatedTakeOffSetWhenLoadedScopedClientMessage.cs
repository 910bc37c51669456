/*
 * Scoped message carrying the Guid of a created take-off set to open once loaded; the set id is
 * get-only, and the scope id goes to the base.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOffSets
{
    public class OpenCreatedTakeOffSetWhenLoadedScopedClientMessage : ScopedClientMessageBase
    {
        public OpenCreatedTakeOffSetWhenLoadedScopedClientMessage(Guid scopeId, Guid takeOffSetId) : base(scopeId)
        {
            TakeOffSetId = takeOffSetId;
        }

        public Guid TakeOffSetId { get; }
    }
}
