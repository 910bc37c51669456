/*
 * Scoped message with no data of its own beyond the ScopeId given to its constructor.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public class SortOrderChangedClientMessage : ScopedClientMessageBase
    {
        public SortOrderChangedClientMessage(Guid scopeId) : base(scopeId) { }
    }
}
