/*
 * Sealed scoped message signalling a completed strategy update, with a get-only flag saying
 * whether to recalculate.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public sealed class UpdateStrategyCompletedClientMessage : ScopedClientMessageBase
    {
        public bool Recalculate { get; }
        public UpdateStrategyCompletedClientMessage(Guid scopeId, bool recalculate) : base(scopeId)
        {
            Recalculate = recalculate;
        }
    }
}
