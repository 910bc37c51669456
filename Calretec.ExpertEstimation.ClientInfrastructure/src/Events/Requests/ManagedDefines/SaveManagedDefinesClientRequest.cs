/*
 * Scoped request with no members of its own; the scope id is its only data.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ManagedDefines
{
    public class SaveManagedDefinesClientRequest : ScopedClientRequestBase
    {
        public SaveManagedDefinesClientRequest(Guid scopeId) : base(scopeId)
        {
        }
    }
}
