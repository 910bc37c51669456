/*
 * Gives a new project's spread calculator settings a default set of rounding brackets when a
 * ProjectCreated fact is handled. No aggregate is created. The Project is loaded for writing and
 * its SpreadCalculatorSettings are changed in place.
 */
using System.Linq;

using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Facts = Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
	/// <summary>
	/// Fact handler for ProjectCreated fact.
	/// </summary>
	public class CreateTheDefaultSpreadRoundingBrackets : EventHandlerBase, IHandle<Facts.Project.ProjectCreated>
    {
        #region Fields
        /// <summary>
        /// Source of the Project whose spread settings are filled in.
        /// </summary>
        private readonly IProjectRepository _projectRepository;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="projectRepository"></param>
        public CreateTheDefaultSpreadRoundingBrackets(IUnitOfWork unitOfWork, IProjectRepository projectRepository) : base(unitOfWork)
        {
            _projectRepository = projectRepository;
        }
        #endregion

        #region Event handling

        /// <summary>
        /// Handles ProjectCreated fact.
        /// </summary>
        /// <param name="fact"></param>
        public void Handle(Facts.Project.ProjectCreated fact)
        {
            // Fetched for writing with the handler's UnitOfWork; the brackets are added to this
            // instance.
            var project = _projectRepository.GetForWrite(fact.Project.Id, UnitOfWork);
            // Brackets are added only when the list is empty, so existing brackets are never mixed
            // with or duplicated by the defaults.
            if (!project.SpreadCalculatorSettings.RoundingBrackets.Any())
            {
                // Three brackets with first arguments 5, 25 and int.MaxValue, in ascending order,
                // and second arguments 0, 1 and 2. int.MaxValue is the largest int, so no int
                // value exceeds the last bracket's first argument.
                var brackets = new[]
                {
                    new SpreadCalculatorSettingBracket(5, 0),
                    new SpreadCalculatorSettingBracket(25, 1),
                    new SpreadCalculatorSettingBracket(int.MaxValue, 2)
                };

                project.SpreadCalculatorSettings.RoundingBrackets.AddRange(brackets);
            }
        }
        #endregion
    }
}
