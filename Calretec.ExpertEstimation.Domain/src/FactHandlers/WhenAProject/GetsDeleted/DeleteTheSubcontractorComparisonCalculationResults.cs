using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    /// <summary>
    /// Represents the fact handler which deletes the subcontractor comparison calculation results.
    /// </summary>
    public class DeleteTheSubcontractorComparisonCalculationResults : EventHandlerBase,
        IHandle<ProjectDeleted>
    {
        #region Fields

        /// <summary>
        /// Represents the subcontractor comparison calculation results repository.
        /// </summary>
        private readonly ISubcontractorComparisonCalculationResultsRepository _subcontractorComparisonCalculationResultsRepository;

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiate a new instance of DeleteTheSubcontractorComparisonCalculationResults with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        /// <param name="subcontractorComparisonCalculationResultsRepository">Represents the <see cref="ISubcontractorComparisonCalculationResultsRepository"/>.</param>
        public DeleteTheSubcontractorComparisonCalculationResults(IUnitOfWork unitOfWork,
            ISubcontractorComparisonCalculationResultsRepository subcontractorComparisonCalculationResultsRepository)
            : base(unitOfWork)
        {
            // The repository is injected so the handler holds no per-project state; one instance
            // can serve every deleted project in the unit of work.
            _subcontractorComparisonCalculationResultsRepository = subcontractorComparisonCalculationResultsRepository;
        }

        #endregion

        #region IHandle<ProjectDeleted> Members

        /// <summary>
        /// Handles the specified project deleted fact.
        /// </summary>
        /// <param name="fact">Represents the project deleted fact.</param>
        public void Handle(ProjectDeleted fact)
        {
            // The delete is enlisted in the handler's unit of work, so it is committed or
            // discarded together with the other work done for the same project deletion.
            _subcontractorComparisonCalculationResultsRepository.Delete(fact.ProjectId, UnitOfWork);
        }

        #endregion
    }
}
