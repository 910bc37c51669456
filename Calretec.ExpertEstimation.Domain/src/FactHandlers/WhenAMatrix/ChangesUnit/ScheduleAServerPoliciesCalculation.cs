/*
 * Whenever a matrix unit changes, schedules a server policies calculation for the project. Only
 * the project id is taken from the fact, so which matrix changed does not shape the request.
 */
using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrix.ChangesUnit
{
    /// <summary>
    /// Schedule a server policies calculation when the matrix unit is changed.
    /// </summary>
    public class ScheduleAServerPoliciesCalculation : EventHandlerBase, IHandle<MatrixUnitChanged>
    {
        public ScheduleAServerPoliciesCalculation(IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public void Handle(MatrixUnitChanged fact)
        {
            // Unlike the matrix item schedules, no matrix or item ids are passed here, only the
            // project id and the calculation type.
            UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.ServerPolicies, false);
        }
    }
}
