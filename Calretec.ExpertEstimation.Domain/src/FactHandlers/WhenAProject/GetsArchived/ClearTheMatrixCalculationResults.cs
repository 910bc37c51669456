using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
    /// <summary>
    /// Represents the fact handler which clears the matrix calculation results.
    /// </summary>
    public class ClearTheMatrixCalculationResults : ClearWhenProjectGetsArchivedHandlerBase
    {
        #region Constructors

        /// <summary>
        /// Instantiate a new instance of ClearTheMatrixCalculationResults with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        public ClearTheMatrixCalculationResults(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #endregion

        #region Overrides of ClearWhenProjectGetsArchivedHandlerBase

        public override void Handle(Guid id)
        {
            // Replaces the matrices calculation results with a new empty aggregate keyed by the
            // project id.
            UnitOfWork.Update(new MatricesCalculationResults(id));
        }

        #endregion
    }
}
