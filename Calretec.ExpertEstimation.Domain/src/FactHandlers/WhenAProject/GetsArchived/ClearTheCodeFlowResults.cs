using System;
using Calretec.ExpertEstimation.Domain.Entities.CodeFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
    /// <summary>
    /// Represents the fact handler which clears the code flow results.
    /// </summary>
    public class ClearTheCodeFlowResults : ClearWhenProjectGetsArchivedHandlerBase
    {
        #region Constructors

        /// <summary>
        /// Instantiate a new instance of ClearTheCodeFlowResults with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        public ClearTheCodeFlowResults(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #endregion

        #region Overrides of ProjectStateHandlerBase

        public override void Handle(Guid id)
        {
            // Overwrites the code flow results with a new empty aggregate keyed by the project id,
            // without reading them first.
            UnitOfWork.Update(new CodeFlowResults(id));
        }

        #endregion
    }
}
