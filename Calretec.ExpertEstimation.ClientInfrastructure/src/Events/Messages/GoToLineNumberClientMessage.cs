using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    /// <summary>
    /// Asks the view in the given scope to move to the line with this line number.
    /// </summary>
    public class GoToLineNumberClientMessage : ScopedClientMessageBase
    {
        public GoToLineNumberClientMessage(Guid scopeId, int lineNumber) : base(scopeId)
        {
            LineNumber = lineNumber;
        }

        public int LineNumber { get; }
    }
}
