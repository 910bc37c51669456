/*
 * Keeps the overhead cost schedule's map of item id to line number in step with an item's new line
 * number.
 */
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesLineNumber
{
    public class UpdateLineNumberCollectionOnSchedule : EventHandlerBase,
        IHandle<OverheadCostScheduleLineNumberChanged>
    {
        public UpdateLineNumberCollectionOnSchedule(IUnitOfWork unitOfWork,
            IOverheadCostScheduleRepository overheadCostScheduleRepository
        ) : base(unitOfWork)
        {
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
        }

        public void Handle(OverheadCostScheduleLineNumberChanged fact)
        {
            // The schedule is fetched for write through the unit of work, so the change below is
            // made on that writable copy.
            var schedule = _overheadCostScheduleRepository.GetForWrite(fact.ProjectId, UnitOfWork);
            // The indexer adds the entry when the item is new to the map and overwrites the old
            // line number otherwise, so repeated changes leave only the latest value.
            schedule.LineNumbersByItemId[fact.Item.Id] = fact.Item.LineNumber;
        }

        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
    }
}
