/*
 * Reads the metric for MetricId from the provider and copies its name, description, bounds, result
 * type and result into read-only properties, then summarises the lines held in the base class's
 * Items as a count, a summed total and a list of formula errors. All of this happens in
 * RefreshData, which ends with one Refresh call, because the private setters raise no change
 * notification of their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;
using Calretec.ExpertEstimation.Enums.Metrics;

namespace Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet
{
    /// <summary>
    /// The properties pane of a metric calculation sheet: the sheet's metric (name, description,
    /// bounds, result type and result, read from the metric provider) and the selected lines'
    /// count, total and formula errors.
    /// </summary>
    public class CalculationSheetPropertiesViewModel : PropertiesViewModelBase<MetricCalculationSheetLineViewModel>
    {
        /// <summary>
        /// The calculation sheet screen calls this with its own LockScope and metric id, so the
        /// pane shares the sheet's scope.
        /// </summary>
        public delegate CalculationSheetPropertiesViewModel Factory(Guid lockScope, Guid metricId);

        private readonly IMetricProvider _metricProvider;

        public CalculationSheetPropertiesViewModel(Guid lockScope, Guid metricId, IClientEventBroker clientEventBroker, IMetricProvider metricProvider)
            : base(lockScope, clientEventBroker)
        {
            MetricId = metricId;
            _metricProvider = metricProvider;
        }

        public Guid MetricId { get; }

        /// <summary>
        /// Builds a new list on each read, in the order of Items.
        /// </summary>
        public override IList<Guid> Ids => Items.Select(i => i.Id).ToList();

        public string MetricName { get; private set; }

        public string MetricDescription { get; private set; }

        public decimal? Minimum { get; private set; }

        public decimal? Maximum { get; private set; }

        public MetricResultType ResultType { get; private set; }

        public decimal? Result { get; private set; }

        /// <summary>
        /// True when the result lies outside the metric's bounds.
        /// </summary>
        public bool IsResultOutOfBounds { get; private set; }

        public int SelectedLineCount { get; private set; }

        public decimal SelectedLinesTotal { get; private set; }

        /// <summary>
        /// Starts as an empty array so that bindings see no errors before the first refresh.
        /// </summary>
        public string[] SelectedLineFormulaErrors { get; private set; } = Array.Empty<string>();

        protected override void RefreshData()
        {
            // A missing metric leaves every metric field null, and ResultType falls back to the
            // enum's default.
            var metric = _metricProvider.GetModelForId(MetricId);
            MetricName = metric?.Name;
            MetricDescription = metric?.Description;
            Minimum = metric?.Minimum;
            Maximum = metric?.Maximum;
            ResultType = metric?.ResultType ?? default;
            Result = metric?.Result;
            // A missing bound is not checked. With Minimum 0, Maximum 100 and Result 120 this is
            // true; with Result 50, or with no Result at all, it is false.
            IsResultOutOfBounds = Result.HasValue && ((Minimum.HasValue && Result < Minimum) || (Maximum.HasValue && Result > Maximum));

            var lines = Items.ToArray();
            SelectedLineCount = lines.Length;
            // Lines without a total count as zero, so totals of 5, none and 2.5 sum to 7.5.
            SelectedLinesTotal = lines.Sum(line => line.Total ?? 0m);
            // Lines with a null or empty error are left out, and each remaining error is prefixed
            // with its line number, as in "3: message".
            SelectedLineFormulaErrors = lines.Where(line => !string.IsNullOrEmpty(line.FormulaError))
                .Select(line => $"{line.LineNumber}: {line.FormulaError}")
                .ToArray();
            Refresh();
        }
    }
}
