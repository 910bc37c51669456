/*
 * Exposes one command that updates the notes of the current context's project, running the domain
 * update inside ExecuteWork and wrapping the domain service's result in the response.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    public class ProjectInformationCommandService : CommandServiceBase, IProjectInformationCommandService
    {
        private readonly ICurrentContext _currentContext;
        private readonly IProjectNoteUpdateDomainService _projectNoteUpdateDomainService;

        /// <summary>
        /// Unlike the other two command services, this constructor takes the lock manager before
        /// the current context; the lock manager goes straight to the base class.
        /// </summary>
        public ProjectInformationCommandService (Func<IUnitOfWork> unitOfWorkFactory, ILockManager lockManager, ICurrentContext currentContext, IProjectNoteUpdateDomainService projectNoteUpdateDomainService)
            : base (unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;
            _projectNoteUpdateDomainService = projectNoteUpdateDomainService;
        }

        public UpdateProjectNotesResponse UpdateProjectNotes (UpdateProjectNotesRequest projectNotesRequest)
        {
            return ExecuteWork (() =>
            {
                // The value returned by the domain service is placed unchanged in the response's
                // UpdateProjectNotes property.
                var updateProjectNotes = _projectNoteUpdateDomainService.UpdateProjectNotes (_currentContext.ProjectId, projectNotesRequest.ProjectNotes);
                return new UpdateProjectNotesResponse { UpdateProjectNotes = updateProjectNotes };
            });
        }
    }
}
