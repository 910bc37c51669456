/*
 * Gives access to the one server-wide ProjectSchedule: each method passes ProjectSchedule.KnownId
 * to the inherited serial-write repository, so callers never supply an id.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ProjectScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    /// <summary>
    /// The server-wide ProjectSchedule aggregate, stored under its known id.
    /// </summary>
    public sealed class ProjectScheduleRepository : RootAggregateSerialWriteAccessRepository<ProjectSchedule>, IProjectScheduleRepository
    {
        public ProjectScheduleRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : base(aggregateController, sessionFactory)
        {
        }

        public ProjectSchedule GetForRead()
        {
            // Passing false for doNotCache lets the aggregate controller use its cache, and a copy
            // written in the current unit of work is answered first.
            return GetForRead(ProjectSchedule.KnownId, false);
        }

        public ProjectSchedule GetForWrite(IUnitOfWork unitOfWork)
        {
            return GetForWrite(ProjectSchedule.KnownId, unitOfWork);
        }

        public bool Exists()
        {
            // Asks the aggregate controller in a fresh session and ignores copies written in the
            // current unit of work.
            return Contains(ProjectSchedule.KnownId);
        }
    }
}
