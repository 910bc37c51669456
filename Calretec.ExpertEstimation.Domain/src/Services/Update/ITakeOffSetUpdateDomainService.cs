/*
 * Declares the update operations on take-off sets, plus a query that checks which defines are in
 * use.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.WebServices.TakeOff;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;
using Calretec.ExpertEstimation.WebServices.Shared;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface ITakeOffSetUpdateDomainService
    {
        UpdateNameResponse UpdateName(Guid projectId, IEnumerable<UpdateTakeOffSetNameRequest> requests);

        UpdateDescriptionResponse UpdateDescription(Guid projectId, IEnumerable<UpdateTakeOffSetDescriptionRequest> requests);

        /// <summary>
        /// Unlike the name and description updates, updating reference names also needs a clientId.
        /// </summary>
        UpdateReferenceNameResponse UpdateReferenceName(Guid projectId, int clientId, IEnumerable<UpdateTakeOffSetReferenceNameRequest> request);

        /// <summary>
        /// A take-off update carries prorata quantity requests alongside the take-off DTO for one
        /// take-off set.
        /// </summary>
        UpdateTakeOffResponse UpdateTakeOff(Guid projectId, Guid takeOffSetId, UpdateTakeOffDto takeOff, IEnumerable<UpdateQuantityRequestDto> prorataRequests);

        /// <summary>
        /// Field updates are wrapped in RequestBase and take no separate project id parameter.
        /// </summary>
        UpdateTakeOffSetsResponse UpdateFields(RequestBase<UpdateTakeOffSetsRequest> request);

        /// <summary>
        /// The input maps each take-off set id to an array of define names. The result is a
        /// read-only collection of strings.
        /// </summary>
        IReadOnlyCollection<string> AreDefinesInUse(Guid projectId, IDictionary<Guid, string[]> definesByTakeOffSetId);
    }
}
