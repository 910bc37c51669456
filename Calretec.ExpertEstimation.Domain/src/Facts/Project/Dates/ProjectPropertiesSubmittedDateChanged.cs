/*
 * Records a change to a project's submitted date. A null value is accepted and stored, and the
 * property is get-only.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project.Dates
{
    public class ProjectPropertiesSubmittedDateChanged : ProjectRelatedFact
    {
        public DateTimeOffset? SubmittedDate { get; }

        public ProjectPropertiesSubmittedDateChanged(Guid projectId, DateTimeOffset? submittedDate) : base(projectId)
        {
            SubmittedDate = submittedDate;
        }
    }
}
