using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// Tells the views of a scope to cancel the grid edit in progress.
    /// </summary>
    public class CancelEditClientMessage : ScopedClientMessageBase
    {
        public CancelEditClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
