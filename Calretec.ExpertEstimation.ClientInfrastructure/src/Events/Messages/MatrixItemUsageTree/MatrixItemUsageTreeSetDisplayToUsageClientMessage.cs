/*
 * Sealed scoped message with no fields of its own; the lockScope argument is forwarded unchanged
 * to the scoped base class.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.MatrixItemUsageTree
{
    public sealed class MatrixItemUsageTreeSetDisplayToUsageClientMessage : ScopedClientMessageBase
    {
        public MatrixItemUsageTreeSetDisplayToUsageClientMessage(Guid lockScope)
            : base(lockScope)
        {
        }
    }
}
