/*
 * Abstract base for messages tied to a scope: it adds a Guid ScopeId, fixed at construction by a
 * private setter, and declares IHaveScope.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
// ReSharper disable CheckNamespace

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public abstract class ScopedClientMessageBase : ClientMessageBase, IHaveScope
    {
        protected ScopedClientMessageBase(Guid scopeId)
        {
            ScopeId = scopeId;
        }

        public Guid ScopeId { get; private set; }
    }
}
