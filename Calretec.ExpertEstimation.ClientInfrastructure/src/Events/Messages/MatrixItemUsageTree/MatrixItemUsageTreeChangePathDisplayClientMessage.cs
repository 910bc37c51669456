/*
 * Sealed scoped message with no data beyond what it passes to the base class; the lockScope
 * argument is forwarded as the scope.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.MatrixItemUsageTree
{
    public sealed class MatrixItemUsageTreeChangePathDisplayClientMessage : ScopedClientMessageBase
    {
        public MatrixItemUsageTreeChangePathDisplayClientMessage(Guid lockScope)
            : base(lockScope)
        {
        }
    }
}
