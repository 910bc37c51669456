/*
 * Declares removal of take-off sets from a project by a sequence of ids, returning a response.
 */
using Calretec.ExpertEstimation.WebServices.TakeOffSets;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface ITakeOffSetDeletionDomainService
{
    RemoveTakeOffSetsResponse RemoveTakeOffSets(Guid projectId, IEnumerable<Guid> ids);
}
