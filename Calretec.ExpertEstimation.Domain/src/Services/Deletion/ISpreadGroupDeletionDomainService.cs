/*
 * Declares deletion of spread groups from a project by a list of ids, returning a response.
 */
using Calretec.ExpertEstimation.WebServices.SpreadGroup;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface ISpreadGroupDeletionDomainService
{
    RemoveGroupsResponse DeleteGroups(Guid projectId, List<Guid> ids);
}
