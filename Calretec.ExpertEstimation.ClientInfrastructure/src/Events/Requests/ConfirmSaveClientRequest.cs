/*
 * Scoped save confirmation; a responder reports refusal by setting SaveCancelled true.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class ConfirmSaveClientRequest : ScopedClientRequestBase
    {
        public ConfirmSaveClientRequest(Guid scopeId) : base(scopeId)
        {
            StopsOnceHandled = true;
        }

        public bool SaveCancelled { get; set; }
    }
}
