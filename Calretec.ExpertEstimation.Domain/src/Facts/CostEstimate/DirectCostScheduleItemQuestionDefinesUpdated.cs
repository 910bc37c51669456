using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.CostEstimate
{
    /// <summary>
    /// Pairs a direct cost schedule item id with its updated question defines for a project; both
    /// properties are set only by the constructor.
    /// </summary>
    public class DirectCostScheduleItemQuestionDefinesUpdated : ProjectRelatedFact
    {
        public DirectCostScheduleItemQuestionDefinesUpdated(Guid projectId, Guid scheduleItemId, IQuestionDefines questionDefines) : base(projectId)
        {
            QuestionDefines = questionDefines;
            ScheduleItemId = scheduleItemId;
        }

        public Guid ScheduleItemId { get; private set; }

        /// <summary>
        /// Held by reference, so it reflects any later change to the same instance.
        /// </summary>
        public IQuestionDefines QuestionDefines { get; private set; }

    }
}
