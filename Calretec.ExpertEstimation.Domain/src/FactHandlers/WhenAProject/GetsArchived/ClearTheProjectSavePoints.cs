using System;
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
    /// <summary>
    /// Represents the fact handler which clears the project save points.
    /// </summary>
    public class ClearTheProjectSavePoints : ClearWhenProjectGetsArchivedHandlerBase
    {
        #region Fields

        /// <summary>
        /// Represents the project save points repository.
        /// </summary>
        private readonly IProjectSavePointsRepository _projectSavePointsRepository;

        /// <summary>
        /// Represents the attachment repository.
        /// </summary>
        private readonly IAttachmentRepository _attachmentRepository;

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiate a new instance of ClearTheProjectSavePoints with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        /// <param name="attachmentRepository">Represents the attachment repository.</param>
        /// <param name="projectSavePointsRepository">Represents the project save points repository.</param>
        public ClearTheProjectSavePoints(IUnitOfWork unitOfWork,
            IProjectSavePointsRepository projectSavePointsRepository,
            IAttachmentRepository attachmentRepository)
            : base(unitOfWork)
        {
            // The attachment repository is needed because every save point points to a stored file
            // that must be deleted with it.
            _projectSavePointsRepository = projectSavePointsRepository;
            _attachmentRepository = attachmentRepository;
        }

        #endregion

        #region Overrides of ProjectStateHandlerBase

        public override void Handle(Guid id)
        {
            // Save points are read, not loaded for write, because the list is replaced as a whole
            // by a new empty aggregate below.
            var projectSavePoints = _projectSavePointsRepository.GetForRead(id, true);
            // With no save points aggregate there are neither files nor a list to clear, so the
            // handler returns early.
            if (projectSavePoints == null) return;

            // Remove the attachment files.
            if (!projectSavePoints.SavePoints.IsNullOrEmpty())
            {
                // Remove the files.
                foreach (var savePoints in projectSavePoints.SavePoints)
                {
                    // Each save point's file is removed through the attachment repository before
                    // the list is replaced, since afterwards the ids would be lost.
                    _attachmentRepository.DeleteById(savePoints.AttachmentId);
                }
            }

            // Remove the save points.
            UnitOfWork.Update(new ProjectSavePoints(id));
        }

        #endregion
    }
}
