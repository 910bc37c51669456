/*
 * Schedules a matrix item calculation for every item in a MatrixItemsAdded fact, under the fact's
 * matrix id, in a single call.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Domain.Facts.MatrixItems;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrixItem.GetsCreated
{
    public class ScheduleMatrixItemCalculations :
        EventHandlerBase,
        IHandle<MatrixItemsAdded>
    {
        public ScheduleMatrixItemCalculations(
            IUnitOfWork unitOfWork
        ) : base(unitOfWork)
        {
        }

        public void Handle(MatrixItemsAdded fact)
        {
            var itemIds = fact.NewMatrixItems.Select(mi => mi.Id);
            // ToArray collects the ids here. A fact with no new items still makes the call, with
            // an empty array.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.MatrixItems, fact.MatrixId, itemIds.ToArray());
        }
    }
}
