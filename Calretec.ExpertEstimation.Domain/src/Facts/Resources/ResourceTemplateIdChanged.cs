/*
 * Carries a base resource whose template id changed, together with the template id it had before.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourceTemplateIdChanged : ProjectRelatedFact
    {
        public ResourceTemplateIdChanged
        (
            Guid projectId,
            IBaseResource resource,
            Guid? previousTemplateId
        ) : base(projectId)
        {
            Resource = resource;
            PreviousTemplateId = previousTemplateId;
        }

        public IBaseResource Resource { get; set; }
        /// <summary>
        /// Nullable, so a resource that had no template id before the change can be represented
        /// with null.
        /// </summary>
        public Guid? PreviousTemplateId { get; set; }
    }
}
