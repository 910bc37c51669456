/*
 * Keeps the direct cost schedule's line-number-by-item-id map in step with each line number change
 * of a direct cost schedule item.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesLineNumber
{
    public class UpdateLineNumberCollectionOnSchedule : EventHandlerBase, IHandle<DirectCostScheduleLineNumberChanged>, IHandleFacts
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;

        public UpdateLineNumberCollectionOnSchedule(IUnitOfWork unitOfWork, IDirectCostScheduleRepository directCostScheduleRepository)
           : base(unitOfWork)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
        }

        public void Handle(DirectCostScheduleLineNumberChanged fact)
        {
            // The schedule is fetched for writing with this unit of work; the indexer adds the
            // item or overwrites its old number, so repeated changes leave the latest line number.
            _directCostScheduleRepository.GetForWrite(fact.ProjectId, UnitOfWork).LineNumbersByItemId[fact.Item.Id] = fact.Item.LineNumber;
        }
    }
}
