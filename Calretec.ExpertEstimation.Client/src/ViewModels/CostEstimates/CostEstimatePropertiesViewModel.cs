using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates
{
    /// <summary>
    /// The properties pane of a cost estimate: shows the lines selected in the grid (their line
    /// numbers, and the values of a single selected line).
    /// </summary>
    public class CostEstimatePropertiesViewModel : PropertiesViewModelBase<CostEstimateLineViewModel>
    {
        public delegate CostEstimatePropertiesViewModel Factory(Guid lockScope);

        public CostEstimatePropertiesViewModel(Guid lockScope, IClientEventBroker clientEventBroker)
            : base(lockScope, clientEventBroker)
        {
        }

        public override IList<Guid> Ids => Items.Select(i => i.Id).ToList();

        public string LineNumbers => Items.IsNullOrEmpty() ? string.Empty : Items.Select(i => i.LineNumber).ToRanges().AsString();

        private CostEstimateLineViewModel SingleLine => Items.Count == 1 ? Items.First() : null;

        public string Description => SingleLine?.Description;

        public string Formula => SingleLine?.Formula;

        public string FormulaError => SingleLine?.FormulaError;

        public string ResourceName => SingleLine?.ResourceName;

        public string ResourceUnit => SingleLine?.ResourceUnit;

        public string Tags => SingleLine?.Tags;

        /// <summary>
        /// The calculated resource quantities of the selected lines added up.
        /// </summary>
        public decimal? ResourceQuantity => Items.Any(i => i.ResourceQuantity.HasValue) ? Items.Sum(i => i.ResourceQuantity ?? 0m) : (decimal?)null;

        protected override void RefreshData()
        {
            NotifyOfPropertyChange(string.Empty);
        }
    }
}
