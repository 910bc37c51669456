using System;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
    /// <summary>
    /// Represents the fact handler which clears the code set allocation results.
    /// </summary>
    public class ClearTheCodeSetAllocationResults : ClearWhenProjectGetsArchivedHandlerBase
    {
        #region Constructors

        /// <summary>
        /// Instantiate a new instance of ClearTheCodeSetAllocationResults with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        public ClearTheCodeSetAllocationResults(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #endregion

        #region Overrides of ProjectStateHandlerBase

        public override void Handle(Guid id)
        {
            // Overwrites the code set allocation results with a new empty aggregate for the
            // project.
            UnitOfWork.Update(new CodeSetAllocationsResult(id));
        }

        #endregion
    }
}
