using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// Published in a lock scope when its grid layout has been put back to the default, so the
    /// views of that scope can re-apply what the layout does not hold (such as grouping).
    /// </summary>
    public class LayoutRestoredClientMessage : ScopedClientMessageBase
    {
        public LayoutRestoredClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
