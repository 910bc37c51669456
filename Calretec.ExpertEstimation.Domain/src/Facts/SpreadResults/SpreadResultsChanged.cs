/*
 * Project fact that carries a whole ProjectSpreadResult object when spread results change. Only
 * the constructor sets it, because the setter is private.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.SpreadResults
{
    public class SpreadResultsChanged : ProjectRelatedFact
    {
        public SpreadResultsChanged(Guid projectId,
                                    ProjectSpreadResult projectSpreadResult) : base(projectId)
        {
            ProjectSpreadResult = projectSpreadResult;
        }

        public ProjectSpreadResult ProjectSpreadResult { get; private set; }
    }
}
