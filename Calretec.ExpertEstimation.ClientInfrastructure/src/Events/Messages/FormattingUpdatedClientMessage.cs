using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// Signals that line formatting (bold, italics, underline, highlight) changed in this scope.
    /// </summary>
    public class FormattingUpdatedClientMessage : ScopedClientMessageBase
    {
        public FormattingUpdatedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
