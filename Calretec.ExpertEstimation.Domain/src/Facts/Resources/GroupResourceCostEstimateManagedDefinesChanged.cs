using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    /// <summary>
    /// Triggered when the cost estimate definitions is manually updated from client UI.
    /// </summary>
    public class GroupResourceCostEstimateManagedDefinesChanged : ProjectRelatedFact
    {
        /// <summary>
        /// Carries only the group resource id, not the resource, together with the managed defines
        /// that were set.
        /// </summary>
        public GroupResourceCostEstimateManagedDefinesChanged
        (
            Guid projectId,
            Guid groupResourceId,
            IManagedDefines managedDefines
        ) : base(projectId)
        {
            GroupResourceId = groupResourceId;
            ManagedDefines = managedDefines;
        }

        public Guid GroupResourceId { get; set; }
        public IManagedDefines ManagedDefines { get; set; }
    }
}
