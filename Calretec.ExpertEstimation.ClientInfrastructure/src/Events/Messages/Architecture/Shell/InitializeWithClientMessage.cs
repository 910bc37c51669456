/*
 * Pairs a scope id, passed to ScopedClientMessageBase, with an IActivationContext. The context is
 * stored by reference, and its public setter lets handlers replace it; a null context is not
 * rejected.
 */
using System;

using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.Shell
{
    public class InitializeWithClientMessage : ScopedClientMessageBase
    {
        public InitializeWithClientMessage(Guid scopeId, IActivationContext activationContext) : base(scopeId)
        {
            ActivationContext = activationContext;
        }

        public IActivationContext ActivationContext { get; set; }
    }
}
