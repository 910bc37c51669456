/*
 * Declares creation of take-off sets within a project. A set can be created bare, created from a
 * request that carries details, or pasted from a sequence of paste requests.
 */
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Creation;

public interface ITakeOffSetCreationDomainService
{
    AddTakeOffSetResponse Create(Guid projectId);
    AddTakeOffSetWithDetailsResponse Create(Guid projectId, CreateTakeOffSetRequest request);
    PasteTakeOffSetsResponse PasteTakeOffSets(Guid projectId, IEnumerable<TakeOffSetPasteRequest> models);
}
