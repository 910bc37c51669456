using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime
{
    /// <summary>
    /// One activity row of the quantities-over-time grid: the cost schedule item it spreads, the
    /// quantity entered per date, and what of the item's quantity is not spread yet.
    /// </summary>
    public abstract class QuantitiesOverTimeItemViewModel<TDataModel> : ValidatedModelBase, IQuantitiesOverTimeItemViewModel
        where TDataModel : CostScheduleItemDataModel
    {
        private IDictionary<DateTime, decimal?> _quantities;

        protected QuantitiesOverTimeItemViewModel(Guid activityId, TDataModel model, IDictionary<DateTime, decimal?> quantities)
        {
            ActivityId = activityId;
            Model = model;
            _quantities = quantities ?? new Dictionary<DateTime, decimal?>();
        }

        public Guid ActivityId { get; }

        public TDataModel Model { get; }

        public IDictionary<DateTime, decimal?> Quantities
        {
            get => _quantities;
            set
            {
                _quantities = value ?? new Dictionary<DateTime, decimal?>();
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(RemainingQuantity));
                NotifyOfPropertyChange(nameof(HasRemainingQuantity));
            }
        }

        /// <summary>
        /// The item's quantity less what is entered over time; null when the item has no quantity.
        /// </summary>
        public decimal? RemainingQuantity => Model?.Quantity - Quantities.Values.Sum(v => v.GetValueOrDefault());

        public bool HasRemainingQuantity => RemainingQuantity.GetValueOrDefault() != 0m;
    }

    public class DirectCostQuantitiesOverTimeItemViewModel : QuantitiesOverTimeItemViewModel<DirectCostScheduleItemDataModel>
    {
        public DirectCostQuantitiesOverTimeItemViewModel(Guid activityId, DirectCostScheduleItemDataModel model, IDictionary<DateTime, decimal?> quantities)
            : base(activityId, model, quantities)
        {
        }
    }

    public class OverheadCostQuantitiesOverTimeItemViewModel : QuantitiesOverTimeItemViewModel<OverheadCostScheduleItemDataModel>
    {
        public OverheadCostQuantitiesOverTimeItemViewModel(Guid activityId, OverheadCostScheduleItemDataModel model, IDictionary<DateTime, decimal?> quantities)
            : base(activityId, model, quantities)
        {
        }
    }
}
