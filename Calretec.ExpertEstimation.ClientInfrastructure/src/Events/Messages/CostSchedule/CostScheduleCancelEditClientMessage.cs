using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule
{
    /// <summary>
    /// Tells the cost schedule views of a scope to cancel the grid edit in progress (published
    /// when an operation changed the row being edited).
    /// </summary>
    public class CostScheduleCancelEditClientMessage : ScopedClientMessageBase
    {
        public CostScheduleCancelEditClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
