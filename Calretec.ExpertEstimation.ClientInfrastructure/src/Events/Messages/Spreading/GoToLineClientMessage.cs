/*
 * Scoped client message naming a line by its Guid Id, fixed at construction, alongside the scope
 * id.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreading
{
    public class GoToLineClientMessage : ScopedClientMessageBase
    {
        public GoToLineClientMessage(Guid scopeId, Guid id) : base(scopeId)
        {
            Id = id;
        }

        public Guid Id { get; }
    }
}
