using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewActivators.QuestionDefines
{
    /// <summary>
    /// Opens the question defines of the cost estimate of a cost schedule item.
    /// </summary>
    public class ScheduleEstimateQuestionDefineActivationContext : IActivationContext
    {
        public ScheduleEstimateQuestionDefineActivationContext(Guid costScheduleItemId, CostScheduleType scheduleType, Guid parentLockScope = default)
        {
            CostScheduleItemId = costScheduleItemId;
            ScheduleType = scheduleType;
            ParentLockScope = parentLockScope;
        }

        public Guid CostScheduleItemId { get; }

        public CostScheduleType ScheduleType { get; }

        /// <summary>
        /// The scope of the estimate the defines are opened from, whose lock they are edited under.
        /// </summary>
        public Guid ParentLockScope { get; }
    }
}
