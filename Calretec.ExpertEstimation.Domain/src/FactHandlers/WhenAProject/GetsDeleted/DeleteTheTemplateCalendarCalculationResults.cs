using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    /// <summary>
    /// Represents the fact handler which deletes the template calendar calculation results.
    /// </summary>
    public class DeleteTheTemplateCalendarCalculationResults : EventHandlerBase,
        IHandle<ProjectDeleted>
    {
        #region Fields

        /// <summary>
        /// Represents the template calendar calculation results repository.
        /// </summary>
        private readonly ITemplateCalendarCalculationResultsRepository _templateCalendarCalculationResultsRepository;

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiate a new instance of DeleteTheTemplateCalendarCalculationResults with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        /// <param name="templateCalendarCalculationResultsRepository">Represents the <see cref="ITemplateCalendarCalculationResultsRepository"/>.</param>
        public DeleteTheTemplateCalendarCalculationResults(IUnitOfWork unitOfWork,
            ITemplateCalendarCalculationResultsRepository templateCalendarCalculationResultsRepository)
            : base(unitOfWork)
        {
            // The repository is kept only for the delete below; no other state is held between
            // facts.
            _templateCalendarCalculationResultsRepository = templateCalendarCalculationResultsRepository;
        }

        #endregion

        #region IHandle<ProjectDeleted> Members

        /// <summary>
        /// Handles the specified project deleted fact.
        /// </summary>
        /// <param name="fact">The fact.</param>
        public void Handle(ProjectDeleted fact)
        {
            // Removes the template calendar calculation results stored under the project id,
            // enlisted in the unit of work so they are committed together with the rest of the
            // project deletion.
            _templateCalendarCalculationResultsRepository.Delete(fact.ProjectId, UnitOfWork);
        }

        #endregion
    }
}
