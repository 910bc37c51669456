/*
 * Signals that a project's resource last-modified age limit changed, carrying only the project id.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ResourceLastModifiedAgeLimitChangedFact : ProjectRelatedFact
    {
        public ResourceLastModifiedAgeLimitChangedFact(Guid projectId) : base(projectId)
        {
        }
        
    }
}
