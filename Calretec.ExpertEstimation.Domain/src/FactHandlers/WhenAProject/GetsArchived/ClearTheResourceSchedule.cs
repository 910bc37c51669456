using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
    /// <summary>
    /// Represents the fact handler which clears the resource schedule.
    /// </summary>
    public class ClearTheResourceSchedule : ClearWhenProjectGetsArchivedHandlerBase
    {
        #region Constructors

        /// <summary>
        /// Instantiate a new instance of ClearTheResourceSchedule with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        public ClearTheResourceSchedule(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #endregion

        #region Overrides of ProjectStateHandlerBase

        public override void Handle(Guid id)
        {
            // A new resource schedule for the project id replaces the stored one; the meaning of
            // the second argument is set by the constructor.
            UnitOfWork.Update(new ResourceSchedule(id, true));
        }

        #endregion
    }
}
