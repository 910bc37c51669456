/*
 * Declares the spread group mapping in both directions. Turning a model back also takes the
 * project id and a SpreadGroups object passed with the model.
 */
namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    using Entities.SpreadGroupsAggregate;
    using ExpertEstimation.ReInsert;
    using System;

    public interface ISpreadGroupReInsertDomainService
    {
        SpreadGroupReInsertModel ToReInsertModel(Guid projectId, ISpreadGroup spreadGroup);
        ISpreadGroup FromReInsertModel(Guid projectId, SpreadGroups spreadGroups, SpreadGroupReInsertModel model);
    }
}
