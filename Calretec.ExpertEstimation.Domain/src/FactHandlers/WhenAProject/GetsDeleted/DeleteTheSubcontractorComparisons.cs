using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    /// <summary>
    /// Represents the fact handler which deletes the subcontractor comparisons.
    /// </summary>
    public class DeleteTheSubcontractorComparisons : EventHandlerBase,
        IHandle<ProjectDeleted>
    {
        #region Fields

        /// <summary>
        /// Represents the subcontractor comparison repository.
        /// </summary>
        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiate a new instance of DeleteTheSubcontractorComparisons with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        /// <param name="subcontractorComparisonRepository">Represents the <see cref="ISubcontractorComparisonRepository"/>.</param>
        public DeleteTheSubcontractorComparisons(IUnitOfWork unitOfWork,
            ISubcontractorComparisonRepository subcontractorComparisonRepository)
            : base(unitOfWork)
        {
            // The repository is kept only for the delete below; the handler reads nothing before
            // deleting.
            _subcontractorComparisonRepository = subcontractorComparisonRepository;
        }

        #endregion

        #region IHandle<ProjectDeleted> Members

        /// <summary>
        /// Handles the specified fact.
        /// </summary>
        /// <param name="fact">Represents the project deleted fact.</param>
        public void Handle(ProjectDeleted fact)
        {
            // Deletes every subcontractor comparison stored under the project id, enlisted in the
            // unit of work so it is committed together with the rest of the project deletion.
            _subcontractorComparisonRepository.Delete(fact.ProjectId, UnitOfWork);
        }

        #endregion
    }
}
