using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.DirectCostSpreadAllocations
{
    /// <summary>
    /// One direct cost schedule item in the allocations grid of an overhead or hidden item: whether
    /// it receives an allocation (item value weighting) or its entered percentage (entered
    /// percentage weighting), and the values worked out for it. Nothing can be edited while the row
    /// is locked.
    /// </summary>
    public class DirectCostScheduleSpreadAllocationsItemViewModel : ValidatedModelBase, IIdentifiable, ICanBeLocked
    {
        private bool _isCollapsed;
        private bool _allocatedTo;
        private decimal? _percentageAllocated;
        private decimal? _allocatedValue;
        private decimal? _otherAllocatedValue;
        private decimal? _totalAllocatedValue;

        public DirectCostScheduleSpreadAllocationsItemViewModel(DirectCostScheduleItemDataModel model)
        {
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public DirectCostScheduleItemDataModel Model { get; }

        public Guid Id => Model.Id;

        public bool IsSummation => Model.IsNonContributingFormula;

        public bool? IsParent => Model.IsParent;

        public bool IsCollapsed
        {
            get => _isCollapsed;
            set
            {
                if (_isCollapsed == value)
                    return;

                _isCollapsed = value;
                NotifyOfPropertyChange();
            }
        }

        public bool AllocatedTo
        {
            get => _allocatedTo;
            set
            {
                if (_allocatedTo == value)
                    return;

                _allocatedTo = value;
                NotifyOfPropertyChange();
            }
        }

        public decimal? PercentageAllocated
        {
            get => _percentageAllocated;
            set
            {
                if (Nullable.Equals(_percentageAllocated, value))
                    return;

                _percentageAllocated = value;
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// The value allocated to this item from the selected allocating items.
        /// </summary>
        public decimal? AllocatedValue
        {
            get => _allocatedValue;
            set
            {
                if (Nullable.Equals(_allocatedValue, value))
                    return;

                _allocatedValue = value;
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// The value allocated to this item from all other allocating items.
        /// </summary>
        public decimal? OtherAllocatedValue
        {
            get => _otherAllocatedValue;
            set
            {
                if (Nullable.Equals(_otherAllocatedValue, value))
                    return;

                _otherAllocatedValue = value;
                NotifyOfPropertyChange();
            }
        }

        public decimal? TotalAllocatedValue
        {
            get => _totalAllocatedValue;
            set
            {
                if (Nullable.Equals(_totalAllocatedValue, value))
                    return;

                _totalAllocatedValue = value;
                NotifyOfPropertyChange();
            }
        }

        public bool IsAllocatedToReadOnly => IsLocked;

        public bool IsPercentageAllocatedReadOnly => IsLocked;

        public bool IsLocked { get; private set; }

        public string LockedBy { get; private set; }

        public void SetIsLocked(bool isLocked)
        {
            IsLocked = isLocked;
            NotifyOfPropertyChange(string.Empty);
        }

        public void SetLockedBy(string lockedBy) => LockedBy = lockedBy;
    }
}
