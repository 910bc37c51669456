using System;
using Calretec.ExpertEstimation.Domain.Entities.ProjectResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
    /// <summary>
    /// Represents the fact handler which clears the project results.
    /// </summary>
    public class ClearTheProjectResult : ClearWhenProjectGetsArchivedHandlerBase
    {
        #region Fields

        /// <summary>
        /// Represents the project result repository.
        /// </summary>
        private readonly IProjectResultRepository _projectResultRepository;

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiate a new instance of ClearTheProjectResult with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        /// <param name="projectResultRepository">Represents the project result repository.</param>
        public ClearTheProjectResult(IUnitOfWork unitOfWork,
            IProjectResultRepository projectResultRepository)
            : base(unitOfWork)
        {
            _projectResultRepository = projectResultRepository;
        }

        #endregion

        #region Overrides of ProjectStateHandlerBase

        /// <summary>
        /// Clears the project result.
        /// </summary>
        /// <param name="id">Represents the project id.</param>
        public override void Handle(Guid id)
        {
            // The result is loaded for write and edited in place, so its other fields are kept,
            // unlike the handlers that write a new aggregate.
            var projectResult = _projectResultRepository.GetForWrite(id, UnitOfWork);
            // A project with no stored result has nothing to reset, so the handler returns without
            // change.
            if (projectResult == null) return;

            // Reset the project total.
            projectResult.SetProjectTotal(null, true);
            // Both flags are reset, so the project and its resources read as not calculated until
            // it is calculated again.
            projectResult.SetIsCalculated(false);
            projectResult.SetIsCalculatedForResources(false);
        }

        #endregion
    }
}
