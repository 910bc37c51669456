using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common.ConflictContexts;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Decisions for pasting resources; the base holds everything a resource paste needs.
    /// </summary>
    public class ResourceConflictResolutionDecisions : ConflictResolutionDecisions
    {
        public ResourceConflictResolutionDecisions(DefaultConflictResolutionDecisions defaultDecisions, ResolutionScope resolutionScope)
            : base(defaultDecisions, resolutionScope)
        {
        }

        /// <summary>
        /// The pasted resource columns; created by SetAdditionalDefaults, which the base
        /// constructor calls.
        /// </summary>
        public UserDefinedColumnConflictContext ResourceUserDefinedColumnConflictContext { get; private set; }

        public override bool HasConflicts => ResourceUserDefinedColumnConflictContext.HasConflicts || base.HasConflicts;

        protected override void SetAdditionalDefaults(DefaultConflictResolutionDecisions decisions)
        {
            ResourceUserDefinedColumnConflictContext = new UserDefinedColumnConflictContext(decisions.DefaultResourceUserDefinedColumnDecision.Decision);
        }
    }
}
