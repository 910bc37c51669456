/*
 * Scoped client message whose constructor takes only the scope; ResourceId stays Guid.Empty until
 * a caller sets it after construction.
 */
using System;

using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceAddedClientMessage : ScopedClientMessageBase
    {
        public ResourceAddedClientMessage(Guid scopeId) : base(scopeId)
        {
        }

        public Guid ResourceId { get; set; }
    }
}
