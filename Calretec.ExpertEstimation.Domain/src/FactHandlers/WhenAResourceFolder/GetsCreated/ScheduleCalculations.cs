/*
 * Handles the folders-created fact with an empty body, so receiving the fact schedules nothing.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResourceFolder.GetsCreated
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<ResourceCategoryFoldersCreated>
    {
        public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ResourceCategoryFoldersCreated fact)
        {
        }
    }
}
