/*
 * Sealed scoped message with no fields of its own; scopeId is forwarded unchanged to the scoped
 * base class.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.MatrixItemUsageTree
{
    public sealed class MatrixItemUsageTreeSetDisplayToAssignmentClientMessage : ScopedClientMessageBase
    {
        public MatrixItemUsageTreeSetDisplayToAssignmentClientMessage(Guid scopeId)
            : base(scopeId)
        {
        }
    }
}
