using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations
{
    /// <summary>
    /// One overhead item or hidden direct item in the spread allocations grid, over the provider's
    /// data model of that item. Its percentage and weighting can't be edited while the row is locked.
    /// </summary>
    public class SpreadAllocationItemViewModel : ValidatedModelBase, IIdentifiable, ICanBeLocked
    {
        private bool _isCollapsed;

        public SpreadAllocationItemViewModel(CostScheduleItemDataModel model)
        {
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public CostScheduleItemDataModel Model { get; }

        public Guid Id => Model.Id;

        /// <summary>
        /// Summation (non-contributing formula) lines are left out of mixed-selection totals.
        /// </summary>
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

        /// <summary>
        /// The part of the item's estimated total it spreads: total times percentage allocated;
        /// null when either is unset.
        /// </summary>
        public decimal? TotalAllocatedValue => Model.EstimatedTotal * Model.TotalPercentageAllocated / 100m;

        public bool IsLocked { get; private set; }

        public string LockedBy { get; private set; }

        public bool IsTotalPercentageAllocatedReadOnly => IsLocked;

        public bool IsItemWeightingReadOnly => IsLocked;

        public void SetIsLocked(bool isLocked)
        {
            IsLocked = isLocked;
            NotifyOfPropertyChange(string.Empty);
        }

        public void SetLockedBy(string lockedBy) => LockedBy = lockedBy;
    }
}
