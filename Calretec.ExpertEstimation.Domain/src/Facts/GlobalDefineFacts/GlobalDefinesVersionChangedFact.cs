/*
 * Fact announcing the new version number of a project's global defines; only the new value is
 * kept.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.GlobalDefineFacts
{
    public class GlobalDefinesVersionChangedFact : ProjectRelatedFact
    {
        public GlobalDefinesVersionChangedFact(Guid projectId,int newVersion) : base(projectId)
        {
            NewVersion = newVersion;
        }

        public int NewVersion { get; }
    }
}
