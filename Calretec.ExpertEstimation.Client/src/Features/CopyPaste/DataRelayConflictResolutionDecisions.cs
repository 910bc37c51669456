using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Decisions for relaying cost schedule data from another project.
    /// </summary>
    public class DataRelayConflictResolutionDecisions : CostEstimateConflictResolutionDecisions
    {
        public DataRelayConflictResolutionDecisions(DefaultConflictResolutionDecisions defaultDecisions, ResolutionScope resolutionScope)
            : base(defaultDecisions, resolutionScope)
        {
        }
    }
}
