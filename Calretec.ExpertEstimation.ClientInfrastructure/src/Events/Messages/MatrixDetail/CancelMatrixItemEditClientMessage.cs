/*
 * Scoped message with no fields; its constructor forwards scopeId to the scoped base class.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.MatrixDetail
{
    public class CancelMatrixItemEditClientMessage : ScopedClientMessageBase
    {
        public CancelMatrixItemEditClientMessage(Guid scopeId)
            : base(scopeId)
        {
        }
    }
}
