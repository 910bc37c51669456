/*
 * Holds resource view models: an updater that passes injected update strategies to its generic
 * base, a unit-per-unit row, a generic wrapper that adds a selection flag, and a substitute-lookup
 * row that shows a lookup item's data read-only next to its own selection, line and removal state.
 * Each settable property follows one pattern. It compares the new value with the backing field
 * and, only when they differ, stores it and raises a change notification with the property's name.
 * The comparison differs per property, so what counts as a change differs too.
 */
using System;
using System.Collections.Generic;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Infrastructure.PropertyUpdater;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Dtos.Resources;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources
{
    public sealed class ResourceItemPropertyUpdater : ItemPropertyUpdaterBase<ResourceItemViewModel, ResourceFields>, IResourceItemPropertyUpdater
    {
        /// <summary>
        /// Passes the strategy list straight to the base and adds no behaviour of its own; because
        /// each strategy is wrapped in Lazy, it is only created when its Value is first read.
        /// </summary>
        public ResourceItemPropertyUpdater(IEnumerable<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>> updateStrategies)
            : base(updateStrategies)
        {
        }
    }
    public class ResourceUnitPerUnitViewModel : PropertyChangedBaseEx
    {
        private string _unit;
        public string Unit
        {
            get => _unit;
            set
            {
                // Ordinal comparison treats a case difference as a change: "m" to "M" stores and
                // notifies, while null to null does not.
                if (string.Equals(_unit, value, StringComparison.Ordinal))
                {
                    return;
                }

                _unit = value;
                NotifyOfPropertyChange(nameof(Unit));
            }
        }

        private decimal? _unitMultiplier;
        public decimal? UnitMultiplier
        {
            get => _unitMultiplier;
            set
            {
                // object.Equals on boxed decimals compares numeric value, so changing 1.0 to 1.00
                // counts as no change and the new scale is not stored; null to null is also no
                // change.
                if (Equals(_unitMultiplier, value))
                {
                    return;
                }

                _unitMultiplier = value;
                NotifyOfPropertyChange(nameof(UnitMultiplier));
            }
        }


        private string _comment;
        public string Comment
        {
            get => _comment;
            set
            {
                if (string.Equals(_comment, value, StringComparison.Ordinal))
                {
                    return;
                }

                _comment = value;
                NotifyOfPropertyChange(nameof(Comment));
            }
        }

        private IDictionary<Guid, Guid> _unitIdsByResourceId;
        public IDictionary<Guid, Guid> UnitIdsByResourceId
        {
            get => _unitIdsByResourceId;
            private set
            {
                // Only identity is compared, so a different dictionary with the same entries still
                // notifies, while adding entries to the current dictionary raises nothing.
                if (ReferenceEquals(_unitIdsByResourceId, value))
                {
                    return;
                }

                _unitIdsByResourceId = value;
                NotifyOfPropertyChange(nameof(UnitIdsByResourceId));
            }
        }

        public ResourceUnitPerUnitViewModel(string unit, decimal? unitMultiplier, string comment, IDictionary<Guid, Guid> unitIdsByResourceId)
        {
            // Assignments go through the setters, so each argument that differs from the field
            // default raises a notification, though nothing can have subscribed yet during
            // construction.
            UnitIdsByResourceId = unitIdsByResourceId;
            Unit = unit;
            UnitMultiplier = unitMultiplier;
            Comment = comment;
        }

        /// <summary>
        /// Its parameters mirror the constructor, so an Autofac delegate factory can create
        /// instances from these runtime values.
        /// </summary>
        public delegate ResourceUnitPerUnitViewModel Factory(string unit, decimal? unitMultiplier, string comment,
            IDictionary<Guid, Guid> unitIdsByResourceId);
    }

    /// <summary>
    /// Wraps a non-null item with a selection flag that starts false; the item cannot change after
    /// construction because its setter is private and only the constructor assigns it.
    /// </summary>
    public class SelectableItem<TItem> : PropertyChangedBaseEx where TItem : PropertyChangedBaseEx
    {
        public SelectableItem(TItem item)
        {
            // Rejecting null here keeps Item non-null for the wrapper's whole life.
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            Item = item;
        }


        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (Equals(_isSelected, value))
                {
                    return;
                }
                _isSelected = value;
                NotifyOfPropertyChange(nameof(IsSelected));
            }
        }
        
        private TItem _item;
        public TItem Item
        {
            get => _item;
            private set
            {
                if (Equals(_item, value))
                {
                    return;
                }

                _item = value;
                NotifyOfPropertyChange(nameof(Item));
            }
        }


    }
    
    
    /// <summary>
    /// Row for a candidate substitute resource. Every data property reads through to the wrapped
    /// lookup item on each access, so values are never cached here, and this class raises no
    /// notification when they change underneath.
    /// </summary>
    public class SubstituteResourceLookupItemViewModel : PropertyChangedBaseEx
    {
        private readonly ResourceLookupItemViewModel _lookupItemViewModel;

        public SubstituteResourceLookupItemViewModel(ResourceLookupItemViewModel lookupItemViewModel)
        {
            _lookupItemViewModel = lookupItemViewModel;
        }

        public Guid Id => _lookupItemViewModel.Id;
        public string Name => _lookupItemViewModel.Name;
        public Guid FolderId => _lookupItemViewModel.FolderId;
        public string FolderPath => _lookupItemViewModel.FolderPath;
        public string Unit => _lookupItemViewModel.Unit;
        public decimal? BaseRate => _lookupItemViewModel.BaseRate;
        public decimal CalculatedRate => _lookupItemViewModel.CalculatedRate;
        public decimal? ValueInProject => _lookupItemViewModel.ValueInProject;
        public decimal? UseInProject => _lookupItemViewModel.UseInProject;
        public string Description => _lookupItemViewModel.Description;
        public string Supplier => _lookupItemViewModel.Supplier;
        public string UserDefinedColumnValues => _lookupItemViewModel.UserDefinedColumnValues;
        public bool IsLinkedResource => _lookupItemViewModel.IsLinkedResource;
        public string ProjectName => _lookupItemViewModel.ProjectName;
        public Enums.ResourceState State => _lookupItemViewModel.State;
        public bool IsQuotedRate => _lookupItemViewModel.IsQuotedRate;
        public string ResourceTypeLabel => _lookupItemViewModel.ResourceTypeLabel;
        public bool FolderIdOutOfDate => _lookupItemViewModel.FolderIdOutOfDate;

        /// <summary>
        /// Starts true, so each new row counts as chosen until the user clears it.
        /// </summary>
        private bool _isSelected = true;
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (Equals(_isSelected, value))
                {
                    return;
                }

                _isSelected = value;
                NotifyOfPropertyChange(nameof(IsSelected));
            }
        }

        /// <summary>
        /// LineNumber and IsRemoved are plain state set from outside; this class neither assigns
        /// nor reads them itself.
        /// </summary>
        private int _lineNumber;
        public int LineNumber
        {
            get => _lineNumber;
            set
            {
                if (Equals(_lineNumber, value))
                {
                    return;
                }
                _lineNumber = value;
                NotifyOfPropertyChange(nameof(LineNumber));
            }
        }

        private bool _isRemoved;
        public bool IsRemoved
        {
            get => _isRemoved;
            set
            {
                if (Equals(_isRemoved, value))
                {
                    return;
                }
                _isRemoved = value;
                NotifyOfPropertyChange(nameof(IsRemoved));
            }
        }
    }
    

}
