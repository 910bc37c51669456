/*
 * Deletes a deleted project's save points and their attachments: it reads the project's save
 * points, deletes the attachment behind each one by id, then deletes the save points record with
 * the unit of work. If no record is found, nothing is deleted.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheProjectSavePoints : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly IProjectSavePointsRepository _projectSavePointsRepository;
        private readonly IAttachmentRepository _attachmentRepository;

        public DeleteTheProjectSavePoints(IUnitOfWork unitOfWork, IProjectSavePointsRepository projectSavePointsRepository, IAttachmentRepository attachmentRepository)
            : base(unitOfWork)
        {
            _projectSavePointsRepository = projectSavePointsRepository;
            _attachmentRepository = attachmentRepository;
        }

        public void Handle(ProjectDeleted fact)
        {
            // Must be read before the record's Delete, because the attachment ids live in it.
            var projectSavePoints = _projectSavePointsRepository.GetForRead(fact.ProjectId);

            // Null means no record for this project, so both the attachment loop and the record
            // delete are skipped.
            if (projectSavePoints == null)
            {
                return;
            }

            // When IsNullOrEmpty holds, only the loop is skipped; the record delete below still
            // runs.
            if (!projectSavePoints.SavePoints.IsNullOrEmpty())
            {
                foreach (var savePoints in projectSavePoints.SavePoints)
                {
                    _attachmentRepository.DeleteById(savePoints.AttachmentId);
                }
            }

            _projectSavePointsRepository.Delete(fact.ProjectId, UnitOfWork);
        }
    }
}
