/*
 * Scoped message with no data of its own; the constructor forwards scopeId to the scoped base
 * class.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.MatrixCostEstimateTemplates
{
    public class CancelMatrixCostEstimateTemplateEditClientMessage : ScopedClientMessageBase
    {
        public CancelMatrixCostEstimateTemplateEditClientMessage(Guid scopeId)
            : base(scopeId)
        {
        }
    }
}
