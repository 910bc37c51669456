/*
 * Adds a cost schedule user defined column conflict context to the cost estimate paste decisions.
 * The context is created from the default column decision inside the SetAdditionalDefaults
 * override, and the interface exposes that context on its own.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common.ConflictContexts;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Decisions for pasting cost schedule items with their cost estimates.
    /// </summary>
    public class CostScheduleConflictResolutionDecisions : CostEstimateConflictResolutionDecisions, IResolveScheduleUserDefinedColumnConflicts
    {
        public CostScheduleConflictResolutionDecisions(DefaultConflictResolutionDecisions defaultDecisions, ResolutionScope resolutionScope)
            : base(defaultDecisions, resolutionScope)
        {
        }

        public UserDefinedColumnConflictContext CostScheduleUserDefinedColumnConflictContext { get; private set; }

        /// <summary>
        /// Reads the column context before the base flag, so SetAdditionalDefaults must already
        /// have run; until it does the context is null and this throws.
        /// </summary>
        public override bool HasConflicts => CostScheduleUserDefinedColumnConflictContext.HasConflicts || base.HasConflicts;

        protected override void SetAdditionalDefaults(DefaultConflictResolutionDecisions decisions)
        {
            base.SetAdditionalDefaults(decisions);
            // The base defaults are set first. The setter is private, so this is the only place
            // the context is assigned.
            CostScheduleUserDefinedColumnConflictContext = new UserDefinedColumnConflictContext(decisions.DefaultCostScheduleUserDefinedColumnDecision.Decision);
        }
    }

    /// <summary>
    /// Decisions that carry the pasted schedule columns.
    /// </summary>
    public interface IResolveScheduleUserDefinedColumnConflicts
    {
        UserDefinedColumnConflictContext CostScheduleUserDefinedColumnConflictContext { get; }
    }
}
