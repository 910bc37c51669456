/*
 * Marks resource flow results as out of date. It carries only the scope id passed to
 * ScopedClientMessageBase.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Analysis.ResourceFlow
{
    public class ResourceFlowSetOutOfDateClientMessage : ScopedClientMessageBase
    {
        public ResourceFlowSetOutOfDateClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
