using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.ResourceCalculationTemplates
{
    /// <summary>
    /// Triggered when a the resource calculation templates updated manually by user.
    /// </summary>
    public class ResourceCalculationSheetManagedDefinesChanged : ProjectRelatedFact
    {
        /// <summary>
        /// Carries the template id and the managed defines that were set on it, not the template
        /// itself.
        /// </summary>
        public ResourceCalculationSheetManagedDefinesChanged(Guid projectId, Guid templateId, IManagedDefines managedDefines) : base(projectId)
        {
            TemplateId = templateId;
            ManagedDefines = managedDefines;
        }

        public Guid TemplateId { get; set; }
        public IManagedDefines ManagedDefines { get; set; }
    }
}
