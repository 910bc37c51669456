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
        public ScheduleEstimateQuestionDefineActivationContext(Guid costScheduleItemId, CostScheduleType scheduleType)
        {
            CostScheduleItemId = costScheduleItemId;
            ScheduleType = scheduleType;
        }

        public Guid CostScheduleItemId { get; }

        public CostScheduleType ScheduleType { get; }
    }
}
