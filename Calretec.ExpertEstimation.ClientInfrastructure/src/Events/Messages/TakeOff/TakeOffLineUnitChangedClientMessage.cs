/*
 * Scoped message with no data of its own beyond the ScopeId passed to the base.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff
{
    public class TakeOffLineUnitChangedClientMessage : ScopedClientMessageBase
    {
        public TakeOffLineUnitChangedClientMessage(Guid scopeId) : base(scopeId) { }
    }
}
