using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate
{
    /// <summary>
    /// Asks the cost estimate in the given scope to show its managed defines (e.g. when a formula
    /// names a managed define the user wants to go to).
    /// </summary>
    public class NavigateToManagedDefineClientMessage : ScopedClientMessageBase
    {
        public NavigateToManagedDefineClientMessage(Guid scopeId)
            : base(scopeId)
        {
        }
    }
}
