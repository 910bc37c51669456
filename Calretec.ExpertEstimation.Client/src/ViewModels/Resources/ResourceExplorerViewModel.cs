using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Locking;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewActivators.Resources;
using Calretec.ExpertEstimation.Client.ViewModels.Resources.Actions;
using Calretec.ExpertEstimation.Client.Views.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.Shell;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources
{
    /// <summary>
    /// The resources job: the category folder tree of the open project under an "All Resources"
    /// root (id Guid.Empty, the parent of the base folders), and the resources of the focused
    /// folder and its subfolders, read from the resource provider and read again when resources or
    /// folders change. The focused folder and resource are published as selection messages for the
    /// ribbon actions. Opened with a resource filter it shows only those resources. The rows show the
    /// resources other screens or users hold locked. A resource's edited cell goes through the
    /// resource property updater (the update strategy of its field), a folder's through the
    /// folder property updater.
    /// </summary>
    [RibbonActivateView(typeof(RibbonLocations.HomeTab.ResourcesGroup), "Resource Explorer", 10, "RE", "Open the resources of the project.")]
    [ViewId(ViewIdReference.ResourceExplorerViewModelViewId)]
    public class ResourceExplorerViewModel : WindowWithUserSettingsViewModel, IAmASingleInstance, IHaveOperationHandler, IHaveChildItems<ResourceItemViewModel>,
        IHandle<GetLineItemsClientRequest<FolderItemViewModel>>,
        IHandle<GetLineItemsClientRequest<ResourceItemViewModel>>,
        IHandle<ResourcesChangedClientMessage>,
        IHandle<ResourceFolderUpdateClientMessage>,
        IHandle<ResourceCategoryFolderAddedClientMessage>,
        IHandle<InitializeWithClientMessage>,
        IHandle<ResourceUserColumnsChangedClientMessage>
    {
        private readonly IResourceProvider _resourceProvider;
        private readonly ICarbonProfilesProvider _carbonProfilesProvider;
        private readonly LockingManager<ResourceExplorerViewModel, ResourceItemViewModel> _lockingManager;
        private readonly IResourceItemPropertyUpdater _propertyUpdater;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        private readonly IResourceCategoryItemPropertyUpdater _folderPropertyUpdater;
        private IFilterActivationContext _activationContext;
        private FolderItemViewModel _focusedFolder;
        private ResourceItemViewModel _focusedResource;

        public ResourceExplorerViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IResourceProvider resourceProvider, ResourceExplorerResourceFilterActivationContext activationContext = null,
            Func<ResourceExplorerViewModel, LockingManager<ResourceExplorerViewModel, ResourceItemViewModel>> lockingManagerFactory = null,
            ICarbonProfilesProvider carbonProfilesProvider = null,
            IResourceItemPropertyUpdater propertyUpdater = null,
            ICurrentProjectInformationProvider currentProjectInformationProvider = null,
            IResourceCategoryItemPropertyUpdater folderPropertyUpdater = null)
            : base(clientEventBroker, securityProvider)
        {
            _propertyUpdater = propertyUpdater;
            _currentProjectInformationProvider = currentProjectInformationProvider;
            _folderPropertyUpdater = folderPropertyUpdater;
            _lockingManager = lockingManagerFactory?.Invoke(this);
            _resourceProvider = resourceProvider;
            _carbonProfilesProvider = carbonProfilesProvider;
            _activationContext = activationContext;
            DisplayName = "Resource Explorer";
            OperationHandler = new OperationHandler(clientEventBroker, LockScope);
        }

        public OperationHandler OperationHandler { get; }

        /// <summary>
        /// A value edited in the grid goes to the update strategy of its field (the last part of
        /// the column's path), under the screen's lock scope.
        /// </summary>
        public bool UpdateField(ResourceItemViewModel[] rows, string columnFieldName, object value, object oldValue)
        {
            var path = columnFieldName ?? string.Empty;
            if (Equals(value, oldValue) || !Enum.TryParse(path.Substring(path.LastIndexOf('.') + 1), out ResourceFields field) || field == ResourceFields.None)
            {
                return false;
            }

            try
            {
                _propertyUpdater.SetUpdatesLockScope(LockScope);
                _propertyUpdater.DoUpdate(rows, field, value, rows.Select(_ => oldValue).ToArray());
                return true;
            }
            catch (ExpertEstimationException)
            {
                Alert.OfWarning(DisplayName, $"The field {field} can't be changed here.");
                return false;
            }
        }

        /// <summary>
        /// A folder's cell edited in the tree goes to the update strategy of its field, under the
        /// screen's lock scope; the root ("All Resources") takes none.
        /// </summary>
        public bool UpdateFolderField(FolderItemViewModel folder, string columnFieldName, object value, object oldValue)
        {
            if (Equals(value, oldValue) || folder.IsFieldReadOnly(columnFieldName) || !Enum.TryParse(columnFieldName, out ResourceCategoryFolderFields field) || field == ResourceCategoryFolderFields.None)
            {
                return false;
            }

            _folderPropertyUpdater.SetUpdatesLockScope(LockScope);
            _folderPropertyUpdater.DoUpdate(new[] { folder }, field, value, new[] { oldValue });
            return true;
        }

        /// <summary>
        /// The folder tree (key Id, parent ParentId).
        /// </summary>
        public BindableCollectionEx<FolderItemViewModel> Folders { get; } = new BindableCollectionEx<FolderItemViewModel>();

        /// <summary>
        /// The resources of the focused folder and all folders under it.
        /// </summary>
        public BindableCollectionEx<ResourceItemViewModel> Items { get; } = new BindableCollectionEx<ResourceItemViewModel>();

        /// <summary>
        /// Shown while the project has no resources (the view's getting started button).
        /// </summary>
        public bool NoResourcesExist => _resourceProvider.NoResourcesExist;

        /// <summary>
        /// The getting-started button: runs the ribbon's Add Resource item, as its button does
        /// (only while that button is enabled).
        /// </summary>
        public void AddResource()
        {
            var request = new GetRibbonActionScopedClientRequest(LockScope, typeof(AddResourceAction));
            ClientEventBroker.PublishClientRequest(request, false);
            var command = request.RibbonAction?.Command;
            if (command?.CanExecute(null) == true)
            {
                command.Execute(null);
            }
        }

        public FolderItemViewModel FocusedFolder
        {
            get => _focusedFolder;
            set
            {
                if (ReferenceEquals(_focusedFolder, value))
                {
                    return;
                }

                _focusedFolder = value;
                NotifyOfPropertyChange();
                LoadResources();
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<FolderItemViewModel>(LockScope,
                    value == null ? Array.Empty<FolderItemViewModel>() : new[] { value }, value) { AllItems = Folders });
            }
        }

        public ResourceItemViewModel FocusedResource
        {
            get => _focusedResource;
            set
            {
                if (ReferenceEquals(_focusedResource, value))
                {
                    return;
                }

                _focusedResource = value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<ResourceItemViewModel>(LockScope,
                    value == null ? Array.Empty<ResourceItemViewModel>() : new[] { value }, value)
                {
                    AllItems = Items,
                    FocusedItemIndex = value == null ? -1 : Items.IndexOf(value)
                });
            }
        }

        public override IEnumerable<IResult> Initialize()
        {
            foreach (var result in base.Initialize())
            {
                yield return result;
            }

            PopulateData();
        }

        public override void PopulateData()
        {
            LoadFolders();
            IsReady = true;
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            _activationContext?.ApplyFilter(view as IHaveAGrid);
            if (_currentProjectInformationProvider != null)
            {
                PublishColumnsVisibility(_currentProjectInformationProvider.CurrentEdition, _currentProjectInformationProvider.FeatureUsageTotals?.ResourceSellRateMode);
            }
        }

        /// <summary>
        /// The project opened or its properties (its sell rate mode among them) changed.
        /// </summary>
        public override void Handle(UsabilityUpdatedClientMessage message)
        {
            base.Handle(message);
            PublishColumnsVisibility(message.Edition, message.FeatureUsage?.ResourceSellRateMode);
        }

        // Sell Rate and Units Per Day are offered in the view's column chooser, and take typed
        // values, in the editions that support their fields (Sell Rate only while the project's
        // sell rates are used); Duration and the spreadsheet links are offered as their fields are
        // supported, read only: no update strategy takes them (a link is made with Link Named Cell).
        private void PublishColumnsVisibility(Editions edition, CalculateResourceSellRateMode? sellRateMode)
        {
            var sellRate = ResourceFields.SellRate.IsSupportedInEdition(edition) && sellRateMode != CalculateResourceSellRateMode.IgnoreSellRates;
            ClientEventBroker.PublishClientMessage(new ResourceExplorerSellRateColumnVisibilityUpdatedClientMessage(sellRate, !sellRate));
            var unitsPerDay = ResourceFields.UnitsPerDay.IsSupportedInEdition(edition);
            ClientEventBroker.PublishClientMessage(new ResourceExplorerUnitsPerDayColumnVisibilityUpdatedClientMessage(unitsPerDay, !unitsPerDay));
            ClientEventBroker.PublishClientMessage(new ResourceExplorerDurationColumnVisibilityUpdatedClientMessage(ResourceFields.Duration.IsSupportedInEdition(edition), true));
            ClientEventBroker.PublishClientMessage(new ResourceExplorerSpreadsheetLinkColumnVisibilityUpdatedClientMessage(ResourceFields.BaseRate.IsSupportedInEdition(edition), true));
        }

        private void LoadFolders()
        {
            var focusedId = _focusedFolder?.Id ?? Guid.Empty;
            var root = new FolderItemViewModel(Guid.Empty, null, Properties.Resources.AllResourcesFolderName);
            var folders = _resourceProvider.GetLocalCategoryFolders()
                .Select(f => new FolderItemViewModel(f.Id, f.ParentId, f.Name))
                .OrderBy(f => f.Name)
                .ToList();
            folders.Insert(0, root);
            Folders.ReplaceWith(folders.ToArray());

            _focusedFolder = null;
            FocusedFolder = Folders.FirstOrDefault(f => f.Id == focusedId) ?? root;
        }

        private void LoadResources()
        {
            var folderIds = GetFolderAndSubfolderIds(_focusedFolder?.Id ?? Guid.Empty);
            var focusedId = _focusedResource?.Id;
            Items.ReplaceWith(_resourceProvider.GetLocalResources()
                .Where(r => folderIds == null || folderIds.Contains(r.FolderId))
                .OrderBy(r => r.Name)
                .Select(r => new ResourceItemViewModel(r, _carbonProfilesProvider))
                .ToArray());
            _lockingManager?.ApplyLocks();
            NotifyOfPropertyChange(nameof(NoResourcesExist));
            FocusedResource = Items.FirstOrDefault(r => r.Id == focusedId) ?? Items.FirstOrDefault();
        }

        /// <summary>
        /// The folder and every folder under it; null for the root (all resources).
        /// </summary>
        private ISet<Guid> GetFolderAndSubfolderIds(Guid folderId)
        {
            if (folderId == Guid.Empty)
            {
                return null;
            }

            var ids = new HashSet<Guid> { folderId };
            bool added;
            do
            {
                added = false;
                foreach (var folder in Folders.Where(f => f.ParentId.HasValue && ids.Contains(f.ParentId.Value) && !ids.Contains(f.Id)))
                {
                    ids.Add(folder.Id);
                    added = true;
                }
            }
            while (added);

            return ids;
        }

        public override IViewLayoutModel CreateDefaultLayoutModel(Guid viewId)
        {
            return new ResourceExplorerViewLayoutModel { ViewId = viewId };
        }

        public void Handle(OperationHandlerClientRequest message)
        {
            message.OperationHandler = OperationHandler;
            message.IsHandled = true;
        }

        public void Handle(GetLineItemsClientRequest<FolderItemViewModel> message)
        {
            message.Items = Folders;
            message.IsHandled = true;
        }

        public void Handle(GetLineItemsClientRequest<ResourceItemViewModel> message)
        {
            message.Items = Items;
            message.IsHandled = true;
        }

        public void Handle(ResourcesChangedClientMessage message)
        {
            LoadResources();
            (GetView() as ResourceExplorerView)?.HandleResourcesChangedClientMessage(message);
        }

        public void Handle(ResourceFolderUpdateClientMessage message)
        {
            LoadFolders();
        }

        /// <summary>
        /// The project's resource user columns changed: this screen's view adds, removes and
        /// updates its user columns.
        /// </summary>
        public void Handle(ResourceUserColumnsChangedClientMessage message)
        {
            ClientEventBroker.PublishClientMessage(new RefreshVisibleResourceUserColumnsClientMessage(LockScope, message.Added, message.Removed, message.Updated));
        }

        /// <summary>
        /// A folder added from this screen is focused.
        /// </summary>
        public void Handle(ResourceCategoryFolderAddedClientMessage message)
        {
            LoadFolders();
            FocusedFolder = Folders.FirstOrDefault(f => f.Id == message.FolderId) ?? FocusedFolder;
        }

        /// <summary>
        /// The open explorer asked to show other resources (go to resource): the new filter is applied.
        /// </summary>
        public void Handle(InitializeWithClientMessage message)
        {
            if (message.ActivationContext is IFilterActivationContext context)
            {
                _activationContext = context;
                context.ApplyFilter(GetView() as IHaveAGrid);
            }
        }
    }
}
