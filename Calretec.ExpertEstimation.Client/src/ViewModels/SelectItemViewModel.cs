using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels
{
    /// <summary>
    /// One schedule item offered for selection (the specific-margin allocation grids, schedule
    /// items dropped on a quotation comparison): the item as a (pseudo) tree row with the margin
    /// chosen for it.
    /// </summary>
    public class SelectItemViewModel<TDataModel> : PropertyChangedBaseEx, IIdentifiable, IHaveAParent, IHaveParentIdsFilteredOut,
        ICanBeCollapsed, IHaveParentalStatus, IHaveAncestryDepth, IHaveALineNumber, IRefreshItemProperties
        where TDataModel : CostScheduleItemDataModel
    {
        public delegate SelectItemViewModel<TDataModel> ItemFactory(TDataModel model, bool isSelected = false);

        public SelectItemViewModel(TDataModel model, bool isSelected = false)
        {
            Model = model ?? throw new ArgumentNullException(nameof(model));
            IsSelected = isSelected;
        }

        public TDataModel Model { get; }

        public Guid Id => Model.Id;

        public Guid ParentId => Model.ParentId;

        public int LineNumber => Model.LineNumber;

        public int? AncestryDepth => Model.AncestryDepth;

        public bool? IsParent => Model.IsParent;

        public List<Guid> ParentIdsFiltered { get; } = new List<Guid>();

        public bool IsCollapsed { get; set; }

        /// <summary>
        /// The item is picked (e.g. included in a drop or an allocation).
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// A line under a parent line (its parent's total holds it).
        /// </summary>
        public bool IsChildItem => Model.ParentId != Guid.Empty;

        public bool IsSummation => Model.IsSummationFormula;

        public decimal EstimatedTotal => Model.EstimatedTotal ?? 0m;

        /// <summary>
        /// A margin can be set on items that carry a quantity and are no summation line.
        /// </summary>
        public bool IsEligible => !IsSummation && Model.Quantity.HasValue;

        public decimal Margin { get; set; }

        public MarginType MarginAction { get; set; }

        public ApplyMarginToItemType ApplyToItemType { get; set; }

        /// <summary>
        /// Re-reads every value taken from the schedule item.
        /// </summary>
        public void RefreshItemProperties()
        {
            NotifyOfPropertyChange(nameof(ParentId));
            NotifyOfPropertyChange(nameof(LineNumber));
            NotifyOfPropertyChange(nameof(AncestryDepth));
            NotifyOfPropertyChange(nameof(IsParent));
            NotifyOfPropertyChange(nameof(IsChildItem));
            NotifyOfPropertyChange(nameof(IsSummation));
            NotifyOfPropertyChange(nameof(EstimatedTotal));
            NotifyOfPropertyChange(nameof(IsEligible));
        }
    }
}
