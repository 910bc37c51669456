/*
 * Fact recording an update to a project's global defines, holding the whole defines object plus
 * the ids that were added, updated and removed.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.GlobalDefineFacts
{
    public class GlobalDefinesUpdated : ProjectRelatedFact
    {
        public GlobalDefinesUpdated(Guid projectId, Entities.GlobalDefinesAggregate.GlobalDefines defines) : base(projectId)
        {
            Defines = defines;
        }

        public Entities.GlobalDefinesAggregate.GlobalDefines Defines { get; }
        /// <summary>
        /// The id arrays are not constructor parameters and stay null until they are set.
        /// </summary>
        public Guid[] AddedDefineIds { get; set; }

        public Guid[] UpdatedDefineIds { get; set; }

        public Guid[] RemovedDefineIds { get; set; }
    }
}
