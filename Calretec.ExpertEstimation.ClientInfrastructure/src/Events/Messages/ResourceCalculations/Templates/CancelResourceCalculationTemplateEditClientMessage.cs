/*
 * Scoped client message with no payload of its own; the constructor just forwards the scope id to
 * ScopedClientMessageBase.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceCalculations.Templates
{
    public class CancelResourceCalculationTemplateEditClientMessage : ScopedClientMessageBase
    {
        public CancelResourceCalculationTemplateEditClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
