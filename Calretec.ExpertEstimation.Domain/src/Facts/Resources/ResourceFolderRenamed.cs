/*
 * Carries a renamed resource folder and the name it had before; the new name must be read from the
 * folder itself.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourceFolderRenamed : ProjectRelatedFact
    {
        public ResourceFolderRenamed(Guid projectId, IResourceFolder folder, string fromName) : base(projectId)
        {
            ResourceFolder = folder;
            FromName = fromName;
        }

        public IResourceFolder ResourceFolder { get; set; }
        public string FromName { get; set; }
    }
}
