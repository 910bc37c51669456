/*
 * Fact recording a project margin change, carrying the full MarginSettings object as a get-only
 * property set in the constructor.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.Margin
{
    public class MarginChanged: ProjectRelatedFact
    {
        public MarginChanged(Guid projectId, MarginSettings marginSettings): base(projectId)
        {
            MarginSettings = marginSettings;
        }

        public MarginSettings MarginSettings { get; }
    }
}
