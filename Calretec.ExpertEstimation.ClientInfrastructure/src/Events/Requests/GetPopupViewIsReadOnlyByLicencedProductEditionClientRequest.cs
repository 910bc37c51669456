/*
 * Scoped query about a pop-up view of the given view model type; the answer defaults to false.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class GetPopupViewIsReadOnlyByLicencedProductEditionClientRequest : ScopedClientRequestBase
    {
        public Type TargetViewModel { get; set; }

        public GetPopupViewIsReadOnlyByLicencedProductEditionClientRequest(Guid scopeId, Type targetViewModel) : base(scopeId)
        {
            TargetViewModel = targetViewModel;
            // Handling is optional, so an unanswered query reads as not read-only.
            MustBeHandled = false;
            StopsOnceHandled = true;
        }

        public bool IsReadOnlyByLicencedProductEdition { get; set; }
    }
}
