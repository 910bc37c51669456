/*
 * Gets the ProjectSchedule for read, or for write within a unit of work, and checks whether it
 * exists.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public interface IProjectScheduleRepository
    {
        ProjectSchedule GetForRead();
        ProjectSchedule GetForWrite(IUnitOfWork unitOfWork);

        bool Exists();
    }
}
