/*
 * Fills in the spread group name on the re-insert model for the direct cost schedule item under
 * check. It does this by looking through the project's spread groups for the one whose assigned
 * ids include that item. If no group includes it, SpreadGroupName is left as it was.
 */
namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingWhatNeedsToBeReinserted.ForDirectCostScheduleItems;

using System.Linq;
using Checks.CostScheduleItems;
using FactHandlers;
using Interfaces;
using Repositories;

public class CheckTheSpreadGroups : CheckHandlerBase, ICarryOutChecks<WhatNeedsToBeReInsertedCheck>
{
    private readonly ISpreadGroupsRepository _spreadGroupsRepository;

    public CheckTheSpreadGroups(ISpreadGroupsRepository spreadGroupsRepository)
    {
        _spreadGroupsRepository = spreadGroupsRepository;
    }

    public void Check(WhatNeedsToBeReInsertedCheck check)
    {
        // FirstOrDefault takes the first matching group in repository order, so an item assigned
        // to several groups gets only one name.
        var spreadGroup = _spreadGroupsRepository.GetForRead(check.ProjectId).Items.FirstOrDefault(i => i.AssignedDirectCostScheduleIds.Contains(check.DirectCostScheduleItem.Id));

        if (spreadGroup != null)
        {
            check.DirectCostScheduleItemReInsertModel.SpreadGroupName = spreadGroup.Name;
        }
    }
}
