/*
 * Scoped privilege query; handling is optional, so PrivilegeResultDisallowed stays false when
 * unanswered.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class GetPrivilegeResultDisallowedClientRequest : ScopedClientRequestBase
    {
        public GetPrivilegeResultDisallowedClientRequest(Guid scopeId) : base(scopeId)
        {
            MustBeHandled = false;
            StopsOnceHandled = true;
        }

        public bool PrivilegeResultDisallowed { get; set; }
    }
}
