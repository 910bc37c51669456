/*
 * Scoped client message with no payload of its own; the constructor only hands the scope id to
 * ScopedClientMessageBase.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceCalculations
{
    public class LineCountRelatedOperationCompletedClientMessage : ScopedClientMessageBase
    {
        public LineCountRelatedOperationCompletedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
