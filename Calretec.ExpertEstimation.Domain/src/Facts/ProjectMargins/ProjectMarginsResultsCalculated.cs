/*
 * Carries a project's freshly calculated margin results as one MarginResults object, which stays
 * publicly settable.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MarginResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.ProjectMargins
{
    public class ProjectMarginsResultsCalculated : ProjectRelatedFact
    {
        public ProjectMarginsResultsCalculated(Guid projectId, MarginResults marginResults) : base(projectId)
        {
            MarginResults = marginResults;
        }

        public MarginResults MarginResults { get; set; }
    }
}
