using Calretec.ExpertEstimation.WebServices.CodeSet;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// Edits to code-set properties; each call takes one request object rather than a list.
    /// </summary>
    public interface ICodeSetUpdateDomainService
    {
        UpdateNameResponse UpdateName(Guid projectId, UpdateCodeSetNameRequest request);
        UpdateDescriptionResponse UpdateDescription(Guid projectId, UpdateCodeSetDescriptionRequest request);
        UpdateValuesCalculatedBasedOnSpreadResultsResponse UpdateValuesCalculatedBasedOnSpreadResults(Guid projectId, UpdateCodeSetValuesCalculatedBasedOnSpreadResultsRequest request);
        /// <summary>
        /// The method name ends in "Results" but the response type does not; callers must use this
        /// calvetro name.
        /// </summary>
        UpdateInheritAllocationsModeResponse UpdateInheritAllocationsModeResults(Guid projectId, UpdateCodeSetInheritAllocationsModeRequest request);
        UpdateReferenceResponse UpdateReference(Guid projectId, UpdateCodeSetReferenceRequest request);
    }
}
