/*
 * Builds metric rows from ConflictedMetrics, showing the description, minimum and maximum on the
 * existing side next to the pasted Metric. Entries with the same existing name share a row, which
 * keeps the first entry's decision and values. Each entry adds a writer that stores the choice
 * back into ConflictedMetrics under its own key.
 */
using System.Collections.Generic;
using System.Globalization;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution
{
    /// <summary>
    /// Metrics tab: one row per pasted metric whose name the project already uses, keyed by that
    /// name.
    /// </summary>
    public abstract class MetricsBaseViewModel<TDecisions> : ResolutionTabCommonBaseViewModel<string, Resolution<MetricResolutionDecision>, TDecisions>
        where TDecisions : MetricsConflictResolutionDecisions
    {
        private readonly IClientEventBroker _eventBroker;

        protected MetricsBaseViewModel(IClientEventBroker eventBroker)
        {
            _eventBroker = eventBroker;
        }

        public IEnumerable<Resolution<MetricResolutionDecision>> Items => Resolutions.Values;

        protected override string GetHeaderText()
        {
            return ResolutionSection.Metrics.ToDescription();
        }

        protected override void UpdateResolutions()
        {
            // The writers capture this dictionary, so applied choices land in the decisions object
            // itself.
            var metrics = Decision.ConflictedMetrics;
            foreach (var metric in metrics)
            {
                var key = metric.Key;
                // Rows are keyed by ExistingName rather than by any field of the pasted Metric.
                if (!Resolutions.TryGetValue(key.ExistingName, out var resolution))
                {
                    // The starting decision is this entry's value and may be null. An absent
                    // minimum or maximum becomes null through ?., leaving that side of the row
                    // empty. Numbers use the current culture.
                    resolution = new Resolution<MetricResolutionDecision>(metric.Value, _eventBroker, new[]
                    {
                        new Difference { Parameter = "Description", Existing = key.ExistingDescription, New = key.Metric.Description },
                        new Difference
                        {
                            Parameter = "Minimum",
                            Existing = key.ExistingMinimum?.ToString(CultureInfo.CurrentCulture),
                            New = key.Metric.Minimum?.ToString(CultureInfo.CurrentCulture)
                        },
                        new Difference
                        {
                            Parameter = "Maximum",
                            Existing = key.ExistingMaximum?.ToString(CultureInfo.CurrentCulture),
                            New = key.Metric.Maximum?.ToString(CultureInfo.CurrentCulture)
                        }
                    });
                    Resolutions[key.ExistingName] = resolution;
                }

                // This runs when the choice is applied, after this loop has ended.
                resolution.ApplyChanges.Add(x => metrics[key] = x);
            }
        }
    }
}
