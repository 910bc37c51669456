/*
 * Clears a project's metric calculation results when the project is archived, by giving the unit
 * of work a new MetricCalculationResults built only from the id it is handed.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MetricCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
    /// <summary>
    /// Holds no state of its own; Handle uses only the UnitOfWork passed to the base constructor.
    /// </summary>
    public class ClearTheMetricCalculationResults : ClearWhenProjectGetsArchivedHandlerBase
    {
        #region Constructors

        /// <summary>
        /// Instantiate a new instance of ClearTheMetricCalculationResults with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        public ClearTheMetricCalculationResults(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #endregion

        #region Overrides of ClearWhenProjectGetsArchivedHandlerBase

        public override void Handle(Guid id)
        {
            // No existing results are read first and there is no branch, so the same Update runs
            // whether or not results exist for this id.
            UnitOfWork.Update(new MetricCalculationResults(id));
        }

        #endregion
    }
}
