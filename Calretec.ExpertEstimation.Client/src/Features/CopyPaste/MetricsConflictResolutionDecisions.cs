/*
 * Holds the metric decisions for a metrics paste, on top of the global-scope decisions kept by the
 * base. Clashing metrics map to a nullable decision, so an entry can exist before anyone chooses.
 * Non-clashing metrics are stored by name, and the default metric decision is taken from the
 * shared defaults.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Decisions for pasting metrics, with the global defines and take-off sets their lines use.
    /// </summary>
    public class MetricsConflictResolutionDecisions : ConflictResolutionDecisions
    {
        public MetricsConflictResolutionDecisions(DefaultConflictResolutionDecisions defaultDecisions)
            : base(defaultDecisions, ResolutionScope.Global)
        {
            // Both dictionaries are created here, so extractors can add to them straight away
            // without checking for null.
            ConflictedMetrics = new Dictionary<MetricResolutionDto, MetricResolutionDecision?>();
            NonConflictingMetrics = new Dictionary<string, MetricClipboardModel>();
        }

        /// <summary>
        /// The decision is nullable so that a clash can be listed before any choice has been made
        /// for it.
        /// </summary>
        public Dictionary<MetricResolutionDto, MetricResolutionDecision?> ConflictedMetrics { get; }
        public Dictionary<string, MetricClipboardModel> NonConflictingMetrics { get; }

        public MetricResolutionDecision DefaultMetricDecision { get; set; }

        /// <summary>
        /// Counts the clashing metrics only; any clashes held by the base are not included.
        /// </summary>
        public int MetricConflictCount => ConflictedMetrics.Count;

        /// <summary>
        /// Any metric clash is enough to report conflicts, and otherwise the base decides.
        /// </summary>
        public override bool HasConflicts => ConflictedMetrics.Any() || base.HasConflicts;

        protected override void SetAdditionalDefaults(DefaultConflictResolutionDecisions decisions)
        {
            // Only the decision value is copied from the default; the rest of that default entry
            // stays behind.
            DefaultMetricDecision = decisions.DefaultMetricResolutionDecision.Decision;
        }
    }
}
