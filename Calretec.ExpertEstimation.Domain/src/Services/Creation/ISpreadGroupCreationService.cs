/*
 * Adds a spread group to a project and re-inserts a list of groups from models.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.SpreadGroup;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface ISpreadGroupCreationService
    {
        AddSpreadGroupResponse AddGroup(Guid projectId);
        ReInsertGroupsResponse ReInsertGroups(Guid projectId, List<SpreadGroupReInsertModel> itemsToReInsert);
    }
}
