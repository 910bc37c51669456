/*
 * Exposes one code's data model to the grid and writes each edit straight through to that model,
 * raising a property change named after the edited property. Id, CodeSetId and CodeType are
 * read-only. Lock state is held on the view model itself and changes only through SetIsLocked and
 * SetLockedBy.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail
{
    /// <summary>
    /// One code in the code set grid, over the code's data model. Property names match
    /// CodeFields, so updates and pastes find them by field name.
    /// </summary>
    public class CodeViewModel : ValidatedModelBase, IIdentifiable, ICanBeLocked
    {
        public CodeViewModel(CodeDataModel model)
        {
            // A null model is rejected, because every property reads through it.
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public CodeDataModel Model { get; }

        public Guid Id => Model.Id;

        public Guid CodeSetId => Model.CodeSetId;

        public CodeType CodeType => Model.CodeType;

        public Guid ParentId
        {
            get => Model.ParentId;
            // These setters notify even when the value is unchanged, and they do no checking of
            // their own.
            set { Model.ParentId = value; NotifyOfPropertyChange(); }
        }

        public string Name
        {
            get => Model.Name;
            set { Model.Name = value; NotifyOfPropertyChange(); }
        }

        public string Description
        {
            get => Model.Description;
            set { Model.Description = value; NotifyOfPropertyChange(); }
        }

        public decimal Quantity
        {
            get => Model.Quantity;
            set { Model.Quantity = value; NotifyOfPropertyChange(); }
        }

        public string Unit
        {
            get => Model.Unit;
            set { Model.Unit = value; NotifyOfPropertyChange(); }
        }

        public string LookupValue
        {
            get => Model.LookupValue;
            set { Model.LookupValue = value; NotifyOfPropertyChange(); }
        }

        /// <summary>
        /// Lock state lives only on this view model, not in the data model, so it is lost when the
        /// rows are rebuilt.
        /// </summary>
        public bool IsLocked { get; private set; }

        public string LockedBy { get; private set; }

        public void SetIsLocked(bool isLocked)
        {
            // The private setter raises no notification, so this explicit call is what updates the
            // bindings.
            IsLocked = isLocked;
            NotifyOfPropertyChange(nameof(IsLocked));
        }

        public void SetLockedBy(string lockedBy)
        {
            LockedBy = lockedBy;
            NotifyOfPropertyChange(nameof(LockedBy));
        }
    }
}
