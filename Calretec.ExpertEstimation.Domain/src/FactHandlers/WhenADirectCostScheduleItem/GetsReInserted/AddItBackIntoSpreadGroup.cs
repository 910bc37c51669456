/*
 * When a direct cost schedule item is reinserted, adds its id back to the spread group named in
 * the reinsert model. Nothing happens when that name is null, empty or whitespace, or when no
 * spread group in the project has that name.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.GetsReInserted
{
    public class AddItBackIntoSpreadGroup: EventHandlerBase,IHandle<DirectCostScheduleItemReInserted>
    {
        private readonly ISpreadGroupsRepository _spreadGroupsRepository;

        public AddItBackIntoSpreadGroup(
            IUnitOfWork unitOfWork, 
            ISpreadGroupsRepository spreadGroupsRepository): base(unitOfWork)
        {
            _spreadGroupsRepository = spreadGroupsRepository;
        }

        public void Handle(DirectCostScheduleItemReInserted fact)
        {
            if (!fact.DirectCostScheduleItemReInsertModel.SpreadGroupName.IsNullOrWhiteSpace())
            {
                var spreadGroupName = fact.DirectCostScheduleItemReInsertModel.SpreadGroupName;

                // The groups are loaded for write with the current unit of work, because the
                // matching group is changed below.
                var spreadGroups = _spreadGroupsRepository.GetForWrite(fact.ProjectId, UnitOfWork).Items;

                // Names must match exactly. If several groups share the name, only the first one
                // gets the item id.
                var spreadGroup = spreadGroups.FirstOrDefault(sg => sg.Name == spreadGroupName);

                if (spreadGroup is not null)
                {
                    spreadGroup.AddDirectCostScheduleId(fact.DirectCostScheduleItem.Id);
                }
            }
        }
    }
}
