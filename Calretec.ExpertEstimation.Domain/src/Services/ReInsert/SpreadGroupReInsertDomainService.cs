/*
 * Converts spread groups to and from the flat model used to re-insert them, copying identity,
 * name, unit and description.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using Calretec.ExpertEstimation.Dtos.SpreadGroups;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
  public class SpreadGroupReInsertDomainService :
    DomainService,
    ISpreadGroupReInsertDomainService
  {
    public SpreadGroupReInsertModel ToReInsertModel(
      Guid projectId,
      ISpreadGroup spreadGroup)
    {
      return new SpreadGroupReInsertModel
      {
        Id = spreadGroup.Id,
        Name = spreadGroup.Name,
        Unit = spreadGroup.Unit,
        Description = spreadGroup.Description,
        AssignedDirectCostScheduleIds = spreadGroup.AssignedDirectCostScheduleIds.ToArray()
      };
    }

    public ISpreadGroup FromReInsertModel(
      Guid projectId,
      SpreadGroups spreadGroups,
      SpreadGroupReInsertModel model)
    {
      // The group is created inside the supplied SpreadGroups and keeps the model's Id. Only id,
      // name, unit and description are passed to AddGroup.
      return spreadGroups.AddGroup(model.Id, model.Name, model.Unit, model.Description);
    }
  }
}
