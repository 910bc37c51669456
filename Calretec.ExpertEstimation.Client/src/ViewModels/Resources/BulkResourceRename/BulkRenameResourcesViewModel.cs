/*
 * Runs a popup where the user reviews and edits proposed new names for a set of resources before
 * confirming. The constructor builds one row per entry of an id to new-name map, checked against
 * the local resource cache. It then watches the rows so that Errors and CanUpdate refresh on every
 * edit. Update marks the popup as completed and closes it, while Cancel closes it without
 * completing. Update is allowed only when every row validates and no two new names are equal.
 */
using Autofac;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Validation;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.BulkResourceRename
{
    public class BulkRenameResourcesViewModel : PopupViewModel
    {
        private readonly IResourceProvider _resourceProvider;
        private readonly ResourceRenameItemViewModel.Factory _itemFactory;
        /// <summary>
        /// Snapshot of the local cache. The same dictionary goes to every row, which uses it for
        /// its own duplicate-name check.
        /// </summary>
        private IDictionary<Guid, ResourceModel> _allResourcesById;
        private BindableCollectionEx<ResourceRenameItemViewModel> _resources;
        #region Constructor
        public BulkRenameResourcesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IResourceProvider resourceProvider,
            ResourceRenameItemViewModel.Factory itemFactory,
            IDictionary<Guid, string> newResourceNamesById) : base(clientEventBroker, securityProvider)
        {
            _resourceProvider = resourceProvider;
            _itemFactory = itemFactory;
            // Must run before the ItemChanged subscription below, because Resources stays null
            // until PopulateResources assigns it.
            PopulateResources(newResourceNamesById);
            SetDisplayName(Properties.Resources.BulkResourceRenameToUpper);

            Resources.ItemChanged += OnResourcesChanged;
            IsReady = true;
        }
        #endregion

        #region Resources
        private void PopulateResources(IDictionary<Guid, string> newResourceNamesById)
        {
            // If any id in the map is missing from this cache, construction throws, and no partial
            // list is shown.
            _allResourcesById = _resourceProvider.GetLocalResourcesById();
            List<ResourceRenameItemViewModel> resources = new List<ResourceRenameItemViewModel>();
            foreach (KeyValuePair<Guid, string> kvp in newResourceNamesById)
            {
                if (!_allResourcesById.ContainsKey(kvp.Key))
                {
                    throw new ExpertEstimationException("Resource missing from local cache.");
                }
                ResourceModel resource = _allResourcesById[kvp.Key];
                // The current name comes from the cache and the proposed name from the caller's
                // map.
                ResourceRenameItemViewModel renameVm = _itemFactory.Invoke(kvp.Key, resource.Name, kvp.Value, _allResourcesById);
                resources.Add(renameVm);
            }
            Resources = new BindableCollectionEx<ResourceRenameItemViewModel>(resources.ToArray(), true);
        }

        public BindableCollectionEx<ResourceRenameItemViewModel> Resources
        {
            get { return _resources; }
            private set
            {
                // Reference comparison, so assigning the same collection again raises no
                // notifications.
                if (_resources == value)
                {
                    return;
                }
                _resources = value;
                // Errors and CanUpdate are computed from the collection, so replacing it must
                // re-raise them.
                NotifyOfPropertyChange(() => Errors);
                NotifyOfPropertyChange(() => CanUpdate);
                NotifyOfPropertyChange(() => Resources);
            }
        }

        /// <summary>
        /// Reset the names back to their initial values
        /// </summary>
        public void Reset()
        {
            foreach (ResourceRenameItemViewModel item in Resources)
            {
                item.ResetName();
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Close the dialog
        /// </summary>
        public IResult Update()
        {
            CompletedSuccessfully = true;
            return Close.Screen(this);
        }

        public void Cancel() => TryClose(false);
        #endregion

        #region Property - Errors
        /// <summary>
        /// Builds one message per invalid row, joined by newlines. For example, two blank rows give
        /// two "cannot be blank" lines, and no invalid rows give an empty string.
        /// </summary>
        public string Errors
        {
            get
            {
                // ToArray validates every row before the filter.
                IEnumerable<string> validationResults = Resources.Select(r => r.ValidateAndRetrieveResults())
                    .ToArray()
                    .Where(r => !r.IsValid)
                    .Select(r => r.ToString());
                return string.Join("\n", validationResults);
            }
        }
        #endregion

        #region Property - CanUpdate
        /// <summary>
        /// Row validation only compares against names already in the cache. Here, two rows both
        /// renamed to "Pump" form a group of count 2, so CanUpdate is false even if each row is
        /// valid on its own.
        /// </summary>
        public bool CanUpdate
        {
            get
            {
                // No errors, and no duplicates
                return Errors.IsNullOrWhiteSpace() &&
                       Resources.GroupBy(r => r.NewName)
                           .None(r => r.Count() > 1);
            }
        }
        #endregion

        #region PropertyChanged handlers
        /// <summary>
        /// Raised by Resources when a row changes, so that the Update button and the error text
        /// follow each edit.
        /// </summary>
        private void OnResourcesChanged(object s, NotifyCollectionItemChangeEventArgs<ResourceRenameItemViewModel> e)
        {
            NotifyOfPropertyChange(() => Errors);
            NotifyOfPropertyChange(() => CanUpdate);
        }
        #endregion

        #region Factory
        /// <summary>
        /// Takes only the id to new-name map; the constructor's other parameters are resolved by
        /// the container.
        /// </summary>
        public delegate BulkRenameResourcesViewModel Factory(IDictionary<Guid, string> newResourceNamesById);
        #endregion
    }
}
