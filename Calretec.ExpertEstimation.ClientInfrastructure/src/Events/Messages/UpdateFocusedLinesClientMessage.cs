/*
 * Sealed scoped message whose constructor only forwards lockScope to the base as ScopeId.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public sealed class UpdateFocusedLinesClientMessage : ScopedClientMessageBase
    {
        public UpdateFocusedLinesClientMessage(Guid lockScope) : base(lockScope)
        {
            
        }
    }
}
