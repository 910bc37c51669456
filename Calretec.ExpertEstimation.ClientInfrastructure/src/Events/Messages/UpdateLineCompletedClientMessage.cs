/*
 * Sealed scoped message signalling a completed line update, with a get-only flag saying whether
 * calculation is required.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public sealed class UpdateLineCompletedClientMessage : ScopedClientMessageBase
    {
        public UpdateLineCompletedClientMessage(Guid scopeId, bool requireCalculation) : base(scopeId)
        {
            RequireCalculation = requireCalculation;
        }

        public bool RequireCalculation { get; }
    }
}
