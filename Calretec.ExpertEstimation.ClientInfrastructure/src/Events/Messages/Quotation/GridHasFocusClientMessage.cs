/*
 * Signals grid focus within a scope and forwards only the scope Guid to the base.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Quotation
{
    public class GridHasFocusClientMessage : ScopedClientMessageBase
    {
        public GridHasFocusClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
