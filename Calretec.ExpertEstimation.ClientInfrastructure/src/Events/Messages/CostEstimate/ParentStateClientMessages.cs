using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate
{
    /// <summary>
    /// The current state of the item that owns the cost estimate in a scope (a schedule item or a
    /// group resource), published when that parent becomes known.
    /// </summary>
    public class ParentStateClientMessage<TState> : ScopedClientMessageBase
    {
        public ParentStateClientMessage(Guid scopeId, TState state) : base(scopeId)
        {
            State = state;
        }

        public TState State { get; }
    }

    /// <summary>
    /// The owner of the cost estimate in a scope changed its state.
    /// </summary>
    public class ParentStateChangedClientMessage<TState> : ScopedClientMessageBase
    {
        public ParentStateChangedClientMessage(Guid scopeId, TState newState) : base(scopeId)
        {
            NewState = newState;
        }

        public TState NewState { get; }
    }
}
