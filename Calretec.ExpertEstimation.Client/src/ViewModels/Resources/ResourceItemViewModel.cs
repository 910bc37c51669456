using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls.LookupEditEx;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources
{
    /// <summary>
    /// One resource row of the resource explorer, over the resource's data model. Which fields can
    /// be edited depends on the row lock, linked resources and the resource kind.
    /// </summary>
    public class ResourceItemViewModel : ValidatedModelBase, IIdentifiable, ICanBeLocked, IHaveALockRecordId, IResourceLookupItem
    {
        public delegate ResourceItemViewModel Factory(ResourceModel resourceModel);

        private readonly ICarbonProfilesProvider _carbonProfilesProvider;

        public ResourceItemViewModel(ResourceModel resourceModel, ICarbonProfilesProvider carbonProfilesProvider = null)
        {
            ResourceModel = resourceModel ?? throw new ArgumentNullException(nameof(resourceModel));
            LockRecordId = resourceModel.Id;
            _carbonProfilesProvider = carbonProfilesProvider;
        }

        public ResourceModel ResourceModel { get; }

        public Guid Id => ResourceModel.Id;

        /// <summary>
        /// The category folder the resource sits in.
        /// </summary>
        public Guid ParentId => ResourceModel.FolderId;

        public string Name => ResourceModel.Name;

        /// <summary>
        /// The name under the field name the resource grids' columns use.
        /// </summary>
        public string ResourceName => ResourceModel.Name;

        public Guid FolderId => ResourceModel.FolderId;

        public decimal? ValueInProject => ResourceModel.ValueInProject;

        public decimal? UseInProject => ResourceModel.UseInProject;

        public decimal CalculatedRate => ResourceModel.CalculatedRate;

        public string Code => ResourceModel.Code;

        public string Description => ResourceModel.Description;

        public string Unit => ResourceModel.Unit;

        public ResourceType ResourceType => ResourceModel.ResourceType;

        public ResourceState State => ResourceModel.State;

        public bool IsGroupResource => ResourceModel.IsGroupResource;

        public string FolderPath => ResourceModel.FolderPath;

        public bool IsLocked => ResourceModel.IsLocked;

        /// <summary>
        /// Who holds the resource locked ("[machine] user"); null when nobody else does.
        /// </summary>
        public string LockedBy { get; private set; }

        /// <summary>
        /// The resource's lock (taken by whoever edits the resource or its estimate).
        /// </summary>
        public Guid LockRecordId { get; private set; }

        public void SetIsLocked(bool isLocked)
        {
            ResourceModel.IsLocked = isLocked;
            NotifyOfPropertyChange(string.Empty);
        }

        public void SetLockedBy(string lockedBy) => LockedBy = lockedBy;

        public void SetLockRecordId(Guid lockRecordId) => LockRecordId = lockRecordId;

        public bool IsLinkedResource => ResourceModel.IsLinkedResource;

        /// <summary>
        /// The resource's use of each carbon factor, by factor id (the factor summary columns
        /// show it).
        /// </summary>
        public System.Collections.Generic.Dictionary<Guid, decimal> CarbonFactorUsage => ResourceModel.CarbonFactorUsage;

        /// <summary>
        /// The resource's user column values by column id, which the explorer's user columns read.
        /// </summary>
        public IDictionary<Guid, string> UserColumnValues => ResourceModel.UserColumnValues;

        public string Supplier => ResourceModel.Supplier;

        /// <summary>
        /// The resource's user column values in one text, separated by "; " (a resource look-up's
        /// filter reads it, as ResourceLookupItemViewModel's).
        /// </summary>
        public string UserDefinedColumnValues => string.Join("; ", ResourceModel.UserColumnValues.Values.Where(v => !string.IsNullOrEmpty(v)));

        /// <summary>
        /// The resource's carbon profile allocations with their profiles (the carbon profile
        /// column shows them), made from the model's allocations each time they are read. The cell's
        /// editor sets the edited allocations on the model; the cell change sends them on.
        /// </summary>
        public IReadOnlyCollection<ResourceCarbonProfileAllocationItemModel> CarbonProfileAllocations
        {
            get => ResourceCarbonProfileAllocationItemModel.SameOrDefault(_carbonProfilesProvider, new[] { this });
            set => ResourceModel.UpdateCarbonProfileAllocations(value?.Select(a => new CarbonProfileAllocationDto(a.CarbonProfileId, a.Multiplier)).ToArray());
        }

        /// <summary>
        /// Whether the column of the given field (a ResourceFields name or a user column) can be
        /// edited: nothing of a locked row; of a linked resource only its state and folder; a group
        /// resource's rate comes from its estimate.
        /// </summary>
        public bool IsFieldReadOnly(string fieldName)
        {
            if (IsLocked)
            {
                return true;
            }

            if (IsLinkedResource)
            {
                return fieldName != nameof(State) && fieldName != nameof(FolderPath);
            }

            return IsGroupResource && (fieldName == nameof(ResourceModel.BaseRate) || fieldName == nameof(ResourceModel.SellRate));
        }

        /// <summary>
        /// Tells bindings that the underlying model changed.
        /// </summary>
        public void Refresh() => NotifyOfPropertyChange(string.Empty);
    }
}
