/*
 * Exposes create, delete, rename and re-describe operations for project save points by forwarding
 * each request to a domain service. Every method wraps the incoming request together with the
 * current context in a RequestBase and passes that domain call to ExecuteWork, inherited from
 * CommandServiceBase, which received the unit-of-work factory and lock manager at construction.
 * Delete and the two update methods return whatever ExecuteWork yields from the domain call, while
 * creation builds its own response.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Command;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    public class ProjectSavePointsCommandService : CommandServiceBase, IProjectSavePointsCommandService
    {
        /// <summary>
        /// Captured once and attached to every request built below, so all domain calls from this
        /// instance receive the same ICurrentContext.
        /// </summary>
        private readonly ICurrentContext _currentContext;
        private readonly IProjectSavePointCreationDomainService _projectSavePointCreationDomainService;
        private readonly IProjectSavePointDeletionDomainService _projectSavePointDeletionDomainService;
        private readonly IProjectSavePointsUpdateDomainService _projectSavePointsUpdateDomainService;
      
        /// <summary>
        /// The unit-of-work factory and lock manager go only to the base class; this class keeps
        /// the context and the three domain services.
        /// </summary>
        public ProjectSavePointsCommandService(ICurrentContext currentContext,
                                               Func<IUnitOfWork> unitOfWorkFactory,
                                               ILockManager lockManager, 
                                               IProjectSavePointCreationDomainService projectSavePointCreationDomainService,
                                               IProjectSavePointDeletionDomainService projectSavePointDeletionDomainService, 
                                               IProjectSavePointsUpdateDomainService projectSavePointsUpdateDomainService) 
            : base(unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;
            _projectSavePointCreationDomainService = projectSavePointCreationDomainService;
            _projectSavePointDeletionDomainService = projectSavePointDeletionDomainService;
            _projectSavePointsUpdateDomainService = projectSavePointsUpdateDomainService;
        }

        public CreateProjectSavePointResponse CreateProjectSavePoint(CreateProjectSavePointRequest request)
        {
            // Nothing from the creation call is passed back; the caller only learns that
            // ExecuteWork returned, since any exception it raises propagates out of this method.
            ExecuteWork(() => _projectSavePointCreationDomainService.Create(new RequestBase<CreateProjectSavePointRequest>(request, _currentContext)));

            // Built with its default constructor, so nothing about the created save point is set
            // on it here.
            return new CreateProjectSavePointResponse();
        }

        public DeleteProjectSavePointsResponse DeleteProjectSavePoints(DeleteProjectSavePointsRequest request)
        {
            // Unlike creation, the response here comes from the deletion service and is returned
            // through ExecuteWork.
            return 
                ExecuteWork(() => _projectSavePointDeletionDomainService.Delete(new RequestBase<DeleteProjectSavePointsRequest>(request, _currentContext)));
        }

        public UpdateSavePointNameResponse UpdateSavePointName(UpdateSavePointNameRequest request)
        {
            return
                ExecuteWork(() => _projectSavePointsUpdateDomainService.UpdateSavePointName(new RequestBase<UpdateSavePointNameRequest>(request, _currentContext)));
        }

        public UpdateSavePointDescriptionResponse UpdateSavePointDescription(UpdateSavePointDescriptionRequest request)
        {
            return
                ExecuteWork(() => _projectSavePointsUpdateDomainService.UpdateSavePointDescription(new RequestBase<UpdateSavePointDescriptionRequest>(request, _currentContext)));
        }

    }
}
