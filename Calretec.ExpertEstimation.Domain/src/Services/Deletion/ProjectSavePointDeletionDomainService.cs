/*
 * Deletes project save points and the stored attachment behind each one, and returns an empty
 * response in every case. Both early returns leave the save points aggregate unchanged and touch
 * no attachments.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Command;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
    public class ProjectSavePointDeletionDomainService : DomainServiceThatWritesAggregates, IProjectSavePointDeletionDomainService
    {
        private readonly IProjectSavePointsRepository _projectSavePointsRepository;
        private readonly IAttachmentRepository _attachmentRepository;

        public ProjectSavePointDeletionDomainService(
            IUnitOfWork unitOfWork,
            IProjectSavePointsRepository projectSavePointsRepository,
            IAttachmentRepository attachmentRepository) : base(unitOfWork)
        {
            _projectSavePointsRepository = projectSavePointsRepository;
            _attachmentRepository = attachmentRepository;
        }

        public DeleteProjectSavePointsResponse Delete(RequestBase<DeleteProjectSavePointsRequest> request)
        {
            // A null or empty id list returns before the save points aggregate is loaded for
            // write.
            if (request.Request.IdsToRemove.IsNullOrEmpty())
            {
                return new DeleteProjectSavePointsResponse();
            }

            var projectSavePoints = _projectSavePointsRepository.GetForWrite(request.CurrentContext.ProjectId, UnitOfWork);

            // Requested ids with no matching save point are ignored, and if none match, nothing is
            // deleted.
            var savePointsToDelete = projectSavePoints.SavePoints.Where(sp => request.Request.IdsToRemove.Contains(sp.Id)).ToArray();

            if (savePointsToDelete.IsNullOrEmpty())
            {
                return new DeleteProjectSavePointsResponse();
            }

            // Stored attachments are deleted before the save points leave the aggregate. A save
            // point whose AttachmentId is Guid.Empty gets no store delete.
            foreach (var savePoint in savePointsToDelete)
            {
                if (savePoint.AttachmentId != Guid.Empty)
                {
                    _attachmentRepository.DeleteById(savePoint.AttachmentId);
                }
            }

            projectSavePoints.RemoveSavePoints(savePointsToDelete);

            return new DeleteProjectSavePointsResponse();
        }
    }
}
