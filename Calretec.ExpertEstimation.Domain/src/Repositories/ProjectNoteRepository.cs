/*
 * Ties ProjectNote aggregates to SerialWriteAccessRepository without adding members. Its
 * constructor forwards the controller and the session factory unchanged.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ProjectNotesAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class ProjectNoteRepository : SerialWriteAccessRepository<ProjectNote>, IProjectNoteRepository
    {
        public ProjectNoteRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : 
            base(aggregateController, sessionFactory)
        {
        }
    }
}
