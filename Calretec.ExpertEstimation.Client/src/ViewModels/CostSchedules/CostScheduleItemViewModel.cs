using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.ItemNotes;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules
{
    /// <summary>
    /// One row of a cost schedule grid over the item's data model. Whether a field can be edited
    /// comes from the flags the server sends with the item, and from the row's lock (the item's
    /// record, held by another screen or user).
    /// </summary>
    public abstract class CostScheduleItemViewModel<TItemModel> : ValidatedModelBase, IIdentifiable, ICanBeLocked, IHaveALockRecordId, IHaveItemNoteLinks, IHaveAParent, Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.IAmProrataCapable
        where TItemModel : ICostScheduleItemDataModel
    {
        protected CostScheduleItemViewModel(TItemModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            Model = model;
            LockRecordId = model.Id;
        }

        public TItemModel Model { get; }

        public Guid Id => Model.Id;

        public Guid ParentId => Model.ParentId;

        /// <summary>
        /// The grid's editor writes the edited quantity here before the screen hands it to the
        /// quantity's update strategy (which sets the old one back when the edit is declined).
        /// </summary>
        public decimal? Quantity
        {
            get => Model.Quantity;
            set => SetQuantity(value);
        }

        public bool IsStandard => Model.IsStandard;

        /// <summary>
        /// The quantity the item was loaded with, before any edit (the base of a prorata).
        /// </summary>
        public decimal? OriginalQuantity => Model.OriginalQuantity;

        public bool IsEligibleForProrata => Model.IsEligibleForProrata;

        /// <summary>
        /// The item notes linked to the item (shown in the notes panel when the row is selected).
        /// </summary>
        public System.Collections.Generic.IEnumerable<Guid> LinkedItemNoteIds => Model.LinkedItemNoteIds;

        public bool IsLocked { get; private set; }

        public string LockedBy { get; private set; }

        public bool IsQuantityReadOnly => IsLocked || Model.IsQuantityReadOnly;

        public bool IsDurationReadOnly => IsLocked || Model.IsDurationReadOnly;

        public bool IsFormulaReadOnly => IsLocked || Model.IsFormulaReadOnly;

        public bool IsDescriptionReadOnly => IsLocked;

        public bool IsItemTypeReadOnly => IsLocked;

        public bool IsItemStateReadOnly => IsLocked;

        /// <summary>
        /// Whether the column of the given field (a property name of the item) can be edited.
        /// </summary>
        public virtual bool IsFieldReadOnly(string fieldName)
        {
            switch (fieldName)
            {
                case nameof(Quantity):
                    return IsQuantityReadOnly;
                case "Duration":
                    return IsDurationReadOnly;
                case "Formula":
                    return IsFormulaReadOnly;
                case "EstimatedQuantity":
                    return IsLocked || Model.IsEstimatedQuantityReadOnly;
                default:
                    return IsLocked;
            }
        }

        public void SetQuantity(decimal? quantity)
        {
            Model.Quantity = quantity;
            NotifyOfPropertyChange(nameof(Quantity));
        }

        public void SetIsLocked(bool isLocked)
        {
            IsLocked = isLocked;
            NotifyOfPropertyChange(string.Empty);
        }

        public void SetLockedBy(string lockedBy) => LockedBy = lockedBy;

        /// <summary>
        /// The item's lock (taken by whoever edits the item or its cost estimate).
        /// </summary>
        public Guid LockRecordId { get; private set; }

        public void SetLockRecordId(Guid lockRecordId) => LockRecordId = lockRecordId;
    }
}
