/*
 * Scoped query for whether privileges disallow the pop-up view of the given view model type.
 * Handling is optional, so the answer defaults to false.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class GetPopupViewPrivilegeResultDisallowedClientRequest : ScopedClientRequestBase
    {

        public GetPopupViewPrivilegeResultDisallowedClientRequest(Guid scopeId, Type targetViewModel) : base(scopeId)
        {
            TargetViewModel = targetViewModel;
            MustBeHandled = false;
            StopsOnceHandled = true;
        }

        public bool PrivilegeResultDisallowed { get; set; }

        public Type TargetViewModel { get; set; }
    }
}
