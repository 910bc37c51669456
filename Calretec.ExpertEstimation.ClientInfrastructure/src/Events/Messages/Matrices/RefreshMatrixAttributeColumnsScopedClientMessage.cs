/*
 * Scoped message with no fields of its own; it only forwards scopeId to the scoped base class.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class RefreshMatrixAttributeColumnsScopedClientMessage : ScopedClientMessageBase
    {
        public RefreshMatrixAttributeColumnsScopedClientMessage(Guid scopeId)
            : base(scopeId)
        {
        }
    }
}
