/*
 * Records a change to a project's submission due date. A null value is accepted and stored, and
 * the property is get-only.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project.Dates
{
    public class ProjectPropertiesSubmissionDueDateChanged : ProjectRelatedFact
    {
        public DateTimeOffset? SubmissionDueDate { get; }

        public ProjectPropertiesSubmissionDueDateChanged(Guid projectId, DateTimeOffset? submissionDueDate) : base(projectId)
        {
            SubmissionDueDate = submissionDueDate;
        }
    }
}
