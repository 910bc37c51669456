/*
 * Project fact with only the project id. It marks a change to take off defines.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.TakeOffDefines
{
    public class TakeOffDefinesUpdated : ProjectRelatedFact
    {
        public TakeOffDefinesUpdated(Guid projectId) : base(projectId)
        {
        }
    }
}
