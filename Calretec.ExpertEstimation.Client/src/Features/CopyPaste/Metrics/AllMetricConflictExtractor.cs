/*
 * Sorts the metrics being pasted into those that clash with existing metrics and those that do
 * not, then lets each injected metric extractor add its own decisions to the same result.
 * GetAllConflicts seeds a MetricsConflictResolutionDecisions with the default decisions and asks
 * the metric query service once for conflicts across every pasted metric. It matches the conflicts
 * back to the pasted metrics by name, ignoring case. Conflicting metrics become resolution entries
 * that start as KeepBoth, and the rest are kept by name. The extractors run only after this split,
 * in the order the injected sequence yields them, and all write into the one result object.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Metrics;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Metrics;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Metrics
{
    public class AllMetricConflictExtractor : IAllMetricConflictExtractor
    {
        private readonly IMetricQueryService _metricQueryService;
        private readonly IEnumerable<IMetricConflictExtractor> _conflictExtractors;
        private readonly ConflictResolutionDecisionsMapper.IConflictResolutionDefaultDecisionsResolutionService _conflictResolutionDefaultDecisionsResolutionService;

        public AllMetricConflictExtractor(
            ConflictResolutionDecisionsMapper.IConflictResolutionDefaultDecisionsResolutionService conflictResolutionDefaultDecisionsResolutionService,
            IMetricQueryService metricQueryService,
            IEnumerable<IMetricConflictExtractor> conflictExtractors)
        {
            _conflictResolutionDefaultDecisionsResolutionService = conflictResolutionDefaultDecisionsResolutionService;

            _metricQueryService = metricQueryService;
            _conflictExtractors = conflictExtractors;
        }

        public MetricsConflictResolutionDecisions GetAllConflicts(MetricsClipboardModel model)
        {
            // A null model and a null Metrics list both raise ArgumentNullException, reported as
            // "models" in either case.
            var models = model?.Metrics ?? throw new ArgumentNullException("models");

            if (!models.Any())
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentUICulture, "{0} must not be empty.", nameof(models)));
            }

            var defaultDecision = _conflictResolutionDefaultDecisionsResolutionService.GetDefaultDecisions();
            var result = new MetricsConflictResolutionDecisions(defaultDecision);

            var getMetricConflictsRequest = new GetMetricConflictsRequest
            {
                ItemsToPaste = models.ToArray()
            };

            // One round trip covers every pasted metric; if the reply holds two conflicts whose
            // names differ only in case, the ToDictionary below throws.
            var conflicts = _metricQueryService.GetMetricConflicts(getMetricConflictsRequest).Conflicts;

            // Keyed by the name as returned and compared ignoring case.
            var conflictLookup = conflicts.ToDictionary(i => i.ExistingItemName, StringComparer.OrdinalIgnoreCase);

            models.ForEach(metric =>
            {
                if (conflictLookup.ContainsKey(metric.Name))
                {
                    // The dictionary serves as a set: the resolution object is the key and the
                    // value stays null, so each conflicting metric adds one entry.
                    result.ConflictedMetrics[GetResolution(conflictLookup[metric.Name], metric)] = null;
                }
                else
                {
                    // Add throws if two pasted metrics share the calvetro same name.
                    result.NonConflictingMetrics.Add(metric.Name, metric);
                }
            });

            // The extractors run after the split, so they see ConflictedMetrics and
            // NonConflictingMetrics already filled; each one receives the whole clipboard model,
            // not just the metrics.
            _conflictExtractors.ForEach(extractor =>
            {
                extractor.PopulateResolutionDecisions(model, result);
            });

            return result;
        }

        /// <summary>
        /// Resolution starts as KeepBoth, and the existing metric's name, description, minimum and
        /// maximum are copied from the conflict next to the pasted metric.
        /// </summary>
        protected MetricResolutionDto GetResolution(
            MetricsConflictDto conflict,
            MetricClipboardModel model)
        {
            return new MetricResolutionDto
            {
                Metric = model,
                ExistingName = conflict.ExistingItemName,
                ExistingDescription = conflict.ExistingDescription,
                ExistingMaximum = conflict.ExistingMaximum,
                ExistingMinimum = conflict.ExistingMinimum,
                Resolution = Dtos.Metrics.ConflictResolution.KeepBoth
            };
        }
    }
}
