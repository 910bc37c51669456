/*
 * Scoped query whose answer IsReadOnlyByLicencedProductEdition defaults to false.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class GetIsReadOnlyByLicencedProductEditionClientRequest : ScopedClientRequestBase
    {
        public GetIsReadOnlyByLicencedProductEditionClientRequest(Guid scopeId) : base(scopeId)
        {
            // Handling is optional, so an unanswered request reads as not read-only.
            MustBeHandled = false;
            StopsOnceHandled = true;
        }

        public bool IsReadOnlyByLicencedProductEdition { get; set; }
    }
}
