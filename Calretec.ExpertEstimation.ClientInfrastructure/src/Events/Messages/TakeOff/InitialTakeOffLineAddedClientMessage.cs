using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff
{
    /// <summary>
    /// Signals that the first line was added to the empty take-off of the given scope, so its view
    /// can put the caret in the new line.
    /// </summary>
    public class InitialTakeOffLineAddedClientMessage : ScopedClientMessageBase
    {
        public InitialTakeOffLineAddedClientMessage(Guid scopeId) : base(scopeId) { }
    }
}
