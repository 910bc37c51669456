/*
 * Repository for ProjectAttachments that inherits all of its behaviour from
 * SerialWriteAccessRepository. The constructor forwards its controller and session factory.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class ProjectAttachmentRepository : SerialWriteAccessRepository<ProjectAttachments>, IProjectAttachmentRepository
    {
        public ProjectAttachmentRepository(IAggregateController aggregateController, Func<ISession> sessionFactory) : base(aggregateController, sessionFactory)
        {
        }
    }
}
