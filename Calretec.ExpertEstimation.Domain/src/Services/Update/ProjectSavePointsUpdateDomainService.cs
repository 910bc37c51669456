/*
 * Renames save points and changes their descriptions. Both methods load the project's save points
 * aggregate for write through the unit of work, find the target by id among SavePointsForUpdate,
 * and apply the change with the project id passed along. A missing save point throws instead of
 * returning a message.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.UndoSteps.OverheadAllocations;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Command;
using Calretec.ExpertEstimation.Exceptions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class ProjectSavePointsUpdateDomainService : DomainServiceThatWritesAggregates, IProjectSavePointsUpdateDomainService
    {
        private readonly IProjectSavePointsRepository _projectSavePointsRepository;

        public ProjectSavePointsUpdateDomainService(IUnitOfWork unitOfWork,
            IProjectSavePointsRepository projectSavePointsRepository)
            : base(unitOfWork)
        {
            _projectSavePointsRepository = projectSavePointsRepository;
        }

        /// <summary>
        /// The project id comes from the request context rather than the inner request, so a save
        /// point is only found within the current project's aggregate.
        /// </summary>
        public UpdateSavePointNameResponse UpdateSavePointName(Calretec.ExpertEstimation.Dtos.RequestBase<UpdateSavePointNameRequest> request)
        {
            var projectSavePoints = _projectSavePointsRepository.GetForWrite(request.CurrentContext.ProjectId, UnitOfWork);
            // FirstOrDefault takes the first match by id. Null means the id is not among the
            // updatable save points.
            var updateableSavePoint = projectSavePoints.SavePointsForUpdate.FirstOrDefault(sp => sp.Id == request.Request.Id);
            if(updateableSavePoint == null)
            {
                // Unlike the attachment service, a missing target is reported by throwing, so
                // callers get no response object in this case.
                throw new ExpertEstimationException("Save point to update no longer exists.");
            }
            // Only the name changes. The project id is passed to the entity along with the new
            // value.
            updateableSavePoint.SetName(request.CurrentContext.ProjectId, request.Request.Name);

            return new UpdateSavePointNameResponse();
        }

        /// <summary>
        /// Same lookup and failure rule as UpdateSavePointName, but applied to the description.
        /// </summary>
        public UpdateSavePointDescriptionResponse UpdateSavePointDescription(Calretec.ExpertEstimation.Dtos.RequestBase<UpdateSavePointDescriptionRequest> request)
        {
            var projectSavePoints = _projectSavePointsRepository.GetForWrite(request.CurrentContext.ProjectId, UnitOfWork);
            var updateableSavePoint = projectSavePoints.SavePointsForUpdate.FirstOrDefault(sp => sp.Id == request.Request.Id);
            if (updateableSavePoint == null)
            {
                throw new ExpertEstimationException("Save point to update no longer exists.");
            }
            // Only the description changes, and an empty response means success.
            updateableSavePoint.SetDescription(request.CurrentContext.ProjectId, request.Request.Description);

            return new UpdateSavePointDescriptionResponse();
        }
    }
}
