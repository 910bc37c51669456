/*
 * Properties pane that totals the spread results of the selected direct cost schedule items. Any
 * SpreadResultItemModelsChangedClientMessage calls SignalRefresh. RefreshData then takes the
 * provider's results whose ids are selected, sums the sell totals and the tax, and merges each
 * kind of spread per resource type. A single Refresh at the end publishes all the new values
 * together. Instances are created through Factory with a lock scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreading;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadResults
{
    /// <summary>
    /// The spread results of the selected direct cost schedule items, read from the spread results
    /// provider and read again when the results change: their sell totals (with and without tax),
    /// the tax, and what each spread (hidden items, overheads, risk and opportunities, margin and
    /// the adjustments) added to them, summed by resource type.
    /// </summary>
    public class SpreadResultsItemPropertiesViewModel : PropertiesViewModelBase<DirectCostScheduleItemViewModel>,
        IHandle<SpreadResultItemModelsChangedClientMessage>
    {
        /// <summary>
        /// The delegate takes only the lock scope, matching the constructor's first parameter.
        /// </summary>
        public delegate SpreadResultsItemPropertiesViewModel Factory(Guid lockScope);

        private readonly ISpreadResultsProvider _spreadResultsProvider;

        public SpreadResultsItemPropertiesViewModel(Guid lockScope, IClientEventBroker clientEventBroker, ISpreadResultsProvider spreadResultsProvider)
            : base(lockScope, clientEventBroker)
        {
            _spreadResultsProvider = spreadResultsProvider;
        }

        /// <summary>
        /// Builds a new list from the current Items on every read.
        /// </summary>
        public override IList<Guid> Ids => Items.Select(i => i.Id).ToList();

        public int ItemCount { get; private set; }

        public decimal SellTotal { get; private set; }

        public decimal SellTotalIncludingTax { get; private set; }

        public decimal TaxAmount { get; private set; }

        public IReadOnlyDictionary<ResourceType, decimal> HiddenItemSpread { get; private set; } = new Dictionary<ResourceType, decimal>();

        public IReadOnlyDictionary<ResourceType, decimal> OverheadSpread { get; private set; } = new Dictionary<ResourceType, decimal>();

        public IReadOnlyDictionary<ResourceType, decimal> RiskAndOpportunitySpread { get; private set; } = new Dictionary<ResourceType, decimal>();

        public IReadOnlyDictionary<ResourceType, decimal> PreMarginAdjustmentSpread { get; private set; } = new Dictionary<ResourceType, decimal>();

        public IReadOnlyDictionary<ResourceType, decimal> MarginSpread { get; private set; } = new Dictionary<ResourceType, decimal>();

        public IReadOnlyDictionary<ResourceType, decimal> PostMarginAdjustmentSpread { get; private set; } = new Dictionary<ResourceType, decimal>();

        /// <summary>
        /// The message's content and scope are not inspected, so any change to the spread results
        /// triggers a refresh.
        /// </summary>
        public void Handle(SpreadResultItemModelsChangedClientMessage message) => SignalRefresh();

        protected override void RefreshData()
        {
            // Duplicate ids collapse in the set, so each result is counted at most once.
            var ids = new HashSet<Guid>(Ids);
            // Missing provider items count as no results. ItemCount is the number of matched
            // results, not the size of the selection: three selected lines with results for two of
            // them give 2.
            var results = (_spreadResultsProvider.Items ?? Enumerable.Empty<Calretec.ExpertEstimation.ClientInfrastructure.Models.Spread.DirectCostScheduleItemSpreadResultModel>())
                .Where(result => ids.Contains(result.Id))
                .ToArray();
            ItemCount = results.Length;
            // A null total counts as zero. For example, 100, null and 50 sum to 150.
            SellTotal = results.Sum(r => r.SellTotal ?? 0m);
            SellTotalIncludingTax = results.Sum(r => r.SellTotalIncludingTax ?? 0m);
            TaxAmount = results.Sum(r => r.TaxAmount ?? 0m);
            HiddenItemSpread = SumByResourceType(results.Select(r => r.HiddenItemSpread));
            OverheadSpread = SumByResourceType(results.Select(r => r.OverheadSpread));
            RiskAndOpportunitySpread = SumByResourceType(results.Select(r => r.RiskAndOpportunitySpread));
            PreMarginAdjustmentSpread = SumByResourceType(results.Select(r => r.PreMarginAdjustmentSpread));
            MarginSpread = SumByResourceType(results.Select(r => r.MarginSpread));
            PostMarginAdjustmentSpread = SumByResourceType(results.Select(r => r.PostMarginAdjustmentSpread));
            // The values are set through private auto-properties that raise no notification of
            // their own, so one Refresh after every assignment updates the pane.
            Refresh();
        }

        /// <summary>
        /// Null dictionaries are skipped, and the entries are grouped by resource type and summed.
        /// For example, {Labour:10, Plant:5} and {Labour:2} give {Labour:12, Plant:5}. A resource
        /// type absent from every result gets no key rather than a zero, and no results give an
        /// empty dictionary.
        /// </summary>
        private static IReadOnlyDictionary<ResourceType, decimal> SumByResourceType(IEnumerable<IDictionary<ResourceType, decimal>> spreads)
        {
            return spreads.Where(spread => spread != null)
                .SelectMany(spread => spread)
                .GroupBy(kv => kv.Key)
                .ToDictionary(g => g.Key, g => g.Sum(kv => kv.Value));
        }
    }
}
