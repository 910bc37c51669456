/*
 * Reports, for one scope, whether a view model is closing. The scope id goes to
 * ScopedClientMessageBase, and the flag is fixed in a getter-only property.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.ViewModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.ViewModels
{
    public class ViewModelClosingChangedClientMessage : ScopedClientMessageBase
    {
        public ViewModelClosingChangedClientMessage(Guid scopeId, bool closing) : base(scopeId)
        {
            Closing = closing;
        }

        public bool Closing { get; }
    }
}
