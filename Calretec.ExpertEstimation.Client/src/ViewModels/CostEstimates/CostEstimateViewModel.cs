using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using Autofac.Features.Metadata;
using Caliburn.Micro;
using DevExpress.Xpf.Editors;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.Locking.Behaviours;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.HelperServices.AddResource;
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.Client.Infrastructure.ActivationContextExecuter;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.Providers.CostEstimate;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixLookup;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ManagedDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates
{
    /// <summary>
    /// Base of the cost estimate screens: a grid of estimate lines belonging to one parent item.
    /// The estimate is loaded through the cost estimate provider, edited under a lock (changes go
    /// through the screen's operation handler so they can be undone), calculated on the client as
    /// it changes, autosaved while edited and saved as a whole through SaveEstimate.
    /// </summary>
    public abstract class CostEstimateViewModel : WindowWithUserSettingsViewModel,
        IHaveOperationHandler,
        ISaveInTheCloseRoutine,
        ISupportPropertiesPane,
        IHaveActivationContext,
        IHandle<CostEstimateLinesClientRequest>,
        IHandle<ChangeIsEditingClientRequest>,
        IHandle<CostEstimateSaveClientRequest>,
        IHandle<LastCostEstimateLineNumberClientRequest>,
        IHandle<ShowCostEstimatePropertiesPaneClientRequest>,
        IHandle<AutosaveCostEstimateRequest>,
        IHandle<GetCostEstimateIdClientRequest>,
        IHandle<RestoreCostEstimateAutosaveClientRequest>,
        IHandle<CostEstimateModeClientRequest>,
        IHandle<ShowItemDetailsClientRequest>,
        IHandle<SetCostEstimateLineResourceClientRequest>,
        IHandle<CostEstimateForModeChangeClientRequest>,
        IHandle<CostEstimateForEstimateRepresentsChangeClientRequest>,
        IHandle<GoToLineNumberClientMessage>,
        IHandle<ResourcesChangedClientMessage>,
        ICanAddResources
    {
        protected readonly BindableCollectionEx<CostEstimateLineViewModel> _costEstimateLines = new BindableCollectionEx<CostEstimateLineViewModel>(true);

        private readonly CostEstimateLineViewModel.Factory _lineItemFactory;
        private readonly CostEstimatePropertiesViewModel.Factory _propertiesPanelFactory;
        private readonly QuestionDefinesDataModel.Factory _questionDefinesDataModelFactory;
        private readonly ManagedDefinesDataModel.Factory _managedDefinesDataModelFactory;
        private readonly ISharedViewModelLockBehaviour _viewModelLockBehaviour;
        private readonly IEnumerable<Meta<IUpdateStrategy, IUpdateMetadata>> _updateStrategies;
        private readonly IProductEditionProvider _productEditionProvider;
        private readonly ILifetimeReference _lifetimeReference;
        private readonly ILifetimeTracker _lifetimeTracker;
        private readonly CostEstimateAutosaver _autosaver;

        private bool _isEditing;
        private bool _isDirty;
        private bool _showItemDetails;
        private bool _isLoading;
        private decimal? _total;
        private OperationHandler _operationHandler;
        private CostEstimatePropertiesViewModel _propertiesViewModel;
        private CostEstimateLineViewModel _focusedLine;

        protected CostEstimateViewModel(
            CostEstimateLineViewModel.Factory lineItemFactory,
            IClipboardContext<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel> clipboardContext,
            CostEstimateClientSideCalculator.Factory costEstimateCalculator,
            IFormulaFactory<CostEstimateLineCalculationContext> formulaFactory,
            ITagsProvider tagsProvider,
            IFormulaTransformer<CostEstimateLineCalculationContext> formulaTransformer,
            CostEstimatePropertiesViewModel.Factory propertiesPanelFactory,
            CostEstimateFunctionMetadataProvider.Factory functionMetadataProviderFactory,
            QuestionDefinesDataModel.Factory questionDefinesDataModelFactory,
            ManagedDefinesDataModel.Factory managedDefinesDataModelFactory,
            ISharedViewModelLockBehaviour viewModelLockBehaviour,
            IResourceProvider resourceProvider,
            IClientEventBroker clientEventBroker,
            IMatrixProvider matrixProvider,
            IUserSettingsProvider userSettingsProvider,
            ICurrentProjectInformationProvider currentProjectInformationProvider,
            IInteractiveAddResourceHelper interactiveAddResourceHelper,
            IEnumerable<Meta<IUpdateStrategy, IUpdateMetadata>> updateStrategies,
            IProductEditionProvider productEditionProvider,
            IUserPreferenceStore userPreferenceStore,
            ISecurityProvider securityProvider,
            CostEstimateDragDropManager dragDropManager,
            ICostEstimateClientHelperService costEstimateClientHelperService,
            IActivationContextExecuter activationContextExecuter,
            ICostEstimateProvider costEstimateProvider,
            ICostEstimateCommandService costEstimateCommandService,
            ResourceLookupViewModel.Factory resourceLookupViewModelFactory,
            FormattingViewModel.Factory formattingViewModelFactory,
            ResourceCategoryLookupViewModel.Factory resourceCategoryLookupViewModelFactory,
            CostEstimateAutosaver.Factory autosaveFactory,
            UserOptionsViewModel.Factory userOptionsViewModelFactory,
            MatrixItemLookupViewModel.Factory matrixItemLookupViewModelFactory,
            ILifetimeReference lifetimeReference,
            ILifetimeTracker lifetimeTracker,
            UpdateCostEstimateLineOperation.Factory updateCostEstimateLineOperationFactory,
            IActivationContext activationContext)
            : base(clientEventBroker, securityProvider)
        {
            _lineItemFactory = lineItemFactory;
            _propertiesPanelFactory = propertiesPanelFactory;
            _questionDefinesDataModelFactory = questionDefinesDataModelFactory;
            _managedDefinesDataModelFactory = managedDefinesDataModelFactory;
            _viewModelLockBehaviour = viewModelLockBehaviour;
            _updateStrategies = updateStrategies ?? Enumerable.Empty<Meta<IUpdateStrategy, IUpdateMetadata>>();
            _productEditionProvider = productEditionProvider;
            _lifetimeReference = lifetimeReference;
            _lifetimeTracker = lifetimeTracker;

            ClipboardContext = clipboardContext;
            Calculator = costEstimateCalculator(LockScope);
            FormulaFactory = formulaFactory;
            TagsProvider = tagsProvider;
            FormulaTransformer = formulaTransformer;
            FunctionMetadataProvider = functionMetadataProviderFactory(LockScope);
            ResourceProvider = resourceProvider;
            MatrixProvider = matrixProvider;
            UserSettingsProvider = userSettingsProvider;
            CurrentProjectInformationProvider = currentProjectInformationProvider;
            InteractiveAddResourceHelper = interactiveAddResourceHelper;
            UserPreferenceStore = userPreferenceStore;
            DragDropManager = dragDropManager;
            CostEstimateClientHelperService = costEstimateClientHelperService;
            ActivationContextExecuter = activationContextExecuter;
            CostEstimateProvider = costEstimateProvider;
            CostEstimateCommandService = costEstimateCommandService;
            UpdateCostEstimateLineOperationFactory = updateCostEstimateLineOperationFactory;
            ActivationContext = activationContext;

            // The resource cell's list: an estimate line takes group resources too.
            ResourceLookup = resourceLookupViewModelFactory(true);
            ResourceCategoryLookup = resourceCategoryLookupViewModelFactory(true);
            MatrixItemLookup = matrixItemLookupViewModelFactory();
            FormattingViewModel = formattingViewModelFactory();
            UserOptions = userOptionsViewModelFactory();
            _autosaver = autosaveFactory(LockScope);

            _operationHandler = new OperationHandler(clientEventBroker, LockScope);
            ClipboardContext?.SetLockScope(LockScope);
            DragDropManager?.SetLockScope(LockScope);
            ActivationContextExecuter?.SetLockScope(LockScope);

            _costEstimateLines.CollectionChanged += OnLinesCollectionChanged;
            _costEstimateLines.ItemChanged += OnLineChanged;
            SelectedLines.CollectionChanged += (_, _) => PublishSelection();

            _lifetimeTracker?.AddReference(_lifetimeReference);
        }

        protected IClipboardContext<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel> ClipboardContext { get; }

        protected CostEstimateClientSideCalculator Calculator { get; }

        protected IFormulaFactory<CostEstimateLineCalculationContext> FormulaFactory { get; }

        protected ITagsProvider TagsProvider { get; }

        protected IFormulaTransformer<CostEstimateLineCalculationContext> FormulaTransformer { get; }

        protected CostEstimateFunctionMetadataProvider FunctionMetadataProvider { get; }

        protected IResourceProvider ResourceProvider { get; }

        protected IMatrixProvider MatrixProvider { get; }

        protected IUserSettingsProvider UserSettingsProvider { get; }

        protected ICurrentProjectInformationProvider CurrentProjectInformationProvider { get; }

        protected IInteractiveAddResourceHelper InteractiveAddResourceHelper { get; }

        protected IUserPreferenceStore UserPreferenceStore { get; }

        protected ICostEstimateClientHelperService CostEstimateClientHelperService { get; }

        protected IActivationContextExecuter ActivationContextExecuter { get; }

        protected ICostEstimateProvider CostEstimateProvider { get; }

        protected ICostEstimateCommandService CostEstimateCommandService { get; }

        protected UpdateCostEstimateLineOperation.Factory UpdateCostEstimateLineOperationFactory { get; }

        public IActivationContext ActivationContext { get; }

        public CostEstimateDragDropManager DragDropManager { get; }

        public ResourceLookupViewModel ResourceLookup { get; }

        public ResourceCategoryLookupViewModel ResourceCategoryLookup { get; }

        public MatrixItemLookupViewModel MatrixItemLookup { get; }

        public FormattingViewModel FormattingViewModel { get; }

        public UserOptionsViewModel UserOptions { get; }

        /// <summary>
        /// The pane shown beside the grid; created the first time it is asked for.
        /// </summary>
        public CostEstimatePropertiesViewModel PropertiesViewModel
        {
            get => _propertiesViewModel;
            private set
            {
                _propertiesViewModel = value;
                NotifyOfPropertyChange();
            }
        }

        IPropertiesPaneViewModel ISupportPropertiesPane.PropertiesViewModel => PropertiesViewModel;

        public BindableCollectionEx<CostEstimateLineViewModel> Lines => _costEstimateLines;

        /// <summary>
        /// The grid's focused line (its CurrentItem) and selected lines (its SelectedItems): the
        /// selection the screen's actions follow.
        /// </summary>
        public CostEstimateLineViewModel FocusedLine
        {
            get => _focusedLine;
            set
            {
                _focusedLine = value;
                NotifyOfPropertyChange();
                PublishSelection();
            }
        }

        public BindableCollectionEx<CostEstimateLineViewModel> SelectedLines { get; } = new BindableCollectionEx<CostEstimateLineViewModel>(false);

        private void PublishSelection() => PublishGridSelection(SelectedLines, _focusedLine, Lines);

        /// <summary>
        /// The id of the estimate as loaded; null before the first load.
        /// </summary>
        public Guid? CostEstimateId { get; private set; }

        public CostEstimateCalculationMode Mode { get; protected set; }

        public EstimateRepresents EstimateRepresents { get; protected set; }

        public IQuestionDefinesDataModel QuestionDefines { get; protected set; }

        public IManagedDefinesDataModel ManagedDefines { get; protected set; }

        public string ParentCode { get; protected set; }

        public decimal? ParentQuantity { get; protected set; }

        public virtual decimal? ParentEstimatedQuantity => ParentQuantity;

        public decimal? ParentDuration { get; protected set; }

        /// <summary>
        /// Whether the parent item is excluded from the project: its estimate still totals, but
        /// adds no resource usage.
        /// </summary>
        public virtual bool IsParentExcludedFromProject => false;

        /// <summary>
        /// The estimate's total as last calculated on the client.
        /// </summary>
        public decimal? Total
        {
            get => _total;
            set
            {
                if (_total == value) return;
                _total = value;
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// Matrix item lines are offered from the editions that include matrices.
        /// </summary>
        protected virtual bool HasMatrixItem => FeatureInspector.IsMatrixItemAvailable(_productEditionProvider.GetEdition());

        /// <summary>
        /// The duration new lines take for their duration-based formulas.
        /// </summary>
        protected virtual decimal? ScheduleItemDuration => ParentDuration;

        protected abstract ProjectMessageTypes.ProjectMessageSource ProjectMessageSource { get; }

        protected abstract UserMacroSectionContext GetMacroSectionContext { get; }

        protected abstract CostEstimateSource GetEstimateSource { get; }

        /// <summary>
        /// The estimate as the server holds it (bypassCache forces a fresh read).
        /// </summary>
        public abstract ICostEstimateDataModel GetCostEstimate(bool bypassCache = false);

        /// <summary>
        /// Sends the estimate to the server, with the change of the parent's state when one is
        /// asked for.
        /// </summary>
        protected abstract void Save(UpdateCostEstimateDto costEstimate, IChangeItemState stateChange);

        /// <summary>
        /// Loads the functions and defines the estimate's formulas can use.
        /// </summary>
        protected abstract void RefreshFunctionMetadata();

        /// <summary>
        /// Called when a loaded estimate has no lines, so there is a line to type into.
        /// </summary>
        protected virtual void AutomaticallyAddFirstLine()
        {
        }

        /// <summary>
        /// A new undo history (the scope changed, an estimate loaded, an autosave restored) is told
        /// to the scope as its changes are, so Undo, Redo and the drop-downs read the estimate again.
        /// </summary>
        public OperationHandler OperationHandler
        {
            get => _operationHandler;
            private set
            {
                _operationHandler = value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new UndoRedoChangedClientMessage(LockScope, value.CanUndo, value.CanRedo));
            }
        }

        public bool IsEditing
        {
            get => _isEditing;
            protected set
            {
                if (_isEditing == value) return;
                _isEditing = value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new IsEditingChangedClientMessage(LockScope, _isEditing));
            }
        }

        public bool IsDirty
        {
            get => _isDirty;
            protected set
            {
                if (_isDirty == value) return;
                _isDirty = value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new IsDirtyChangedClientMessage(LockScope, _isDirty));
            }
        }

        public bool CloseRoutineStartedExecution { get; set; }

        /// <summary>
        /// Whether the pane with the details of the estimate's parent item is shown beside the grid.
        /// </summary>
        public bool ShowItemDetails
        {
            get => _showItemDetails;
            set
            {
                if (_showItemDetails == value) return;
                _showItemDetails = value;
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// The helpers working for this screen follow it into the new scope; the undo history
        /// starts again there.
        /// </summary>
        public override void SetLockScope(Guid lockScope)
        {
            base.SetLockScope(lockScope);
            Calculator.SetLockScope(lockScope);
            FunctionMetadataProvider.SetLockScope(lockScope);
            ClipboardContext?.SetLockScope(lockScope);
            DragDropManager?.SetLockScope(lockScope);
            ActivationContextExecuter?.SetLockScope(lockScope);
            PropertiesViewModel?.SetLockScope(lockScope);
            _autosaver.SetLockScope(lockScope);
            OperationHandler = new OperationHandler(ClientEventBroker, lockScope);
        }

        public override IEnumerable<IResult> Initialize()
        {
            // The lock behaviour is attached and the screen made ready only after the estimate has
            // loaded. The estimate ribbons have no Edit action: an estimate that is not read only is
            // edited from then on, and one another user holds stays read only (the lock behaviour
            // shows who holds it).
            yield return AsyncTask.For(() => LoadCostEstimate(true), true).OnSuccess(() =>
            {
                _viewModelLockBehaviour.Attach(this);
                if (!IsReadOnly)
                {
                    IsReadOnly = !StartEditing();
                }

                IsReady = true;
            }).WithBusyMessage("Loading Cost Estimate");
        }

        /// <summary>
        /// Reads the estimate and replaces the lines with it; the undo history starts again.
        /// </summary>
        protected void LoadCostEstimate(bool bypassCache)
        {
            var costEstimate = GetCostEstimate(bypassCache);
            if (costEstimate == null)
            {
                return;
            }

            CostEstimateId = costEstimate.Id;
            Calculator.SetCostEstimateId(costEstimate.Id);
            Calculator.ProjectMessageSource = ProjectMessageSource;
            Mode = costEstimate.Mode;
            ParentCode = costEstimate.ParentCode;
            ParentQuantity = costEstimate.ParentQuantity;
            ParentDuration = costEstimate.ParentDuration;
            ManagedDefines = costEstimate.ManagedDefines;
            if (costEstimate is ICostScheduleCostEstimateDataModel scheduleCostEstimate)
            {
                EstimateRepresents = scheduleCostEstimate.EstimateRepresents;
                QuestionDefines = scheduleCostEstimate.QuestionDefines;
            }

            var lines = costEstimate.Lines
                .OrderBy(l => l.LineNumber)
                .Select(l => _lineItemFactory(LockScope, ToLineDataModel(l), Mode, false, HasMatrixItem, ScheduleItemDuration))
                .ToArray();
            // A loaded line's data holds only its resource's id: it names the resource as the resource provider holds it.
            foreach (var line in lines.Where(l => l.ResourceId.HasValue))
            {
                line.ResourceName = ResourceProvider.TryGetResourceModel(line.ResourceId.Value, out var resource) ? resource?.Name : null;
            }

            Execute.OnUIThread(() =>
            {
                _isLoading = true;
                try
                {
                    _costEstimateLines.ReplaceWith(lines);
                    if (!_costEstimateLines.Any())
                    {
                        AutomaticallyAddFirstLine();
                    }
                }
                finally
                {
                    _isLoading = false;
                }

                OperationHandler = new OperationHandler(ClientEventBroker, LockScope);
                IsDirty = false;
                NotifyOfPropertyChange(string.Empty);
            });

            RefreshFunctionMetadata();
            Calculate();
        }

        /// <summary>
        /// Recalculates the estimate on the client with the current defines.
        /// </summary>
        protected void Calculate()
        {
            Calculator.Calculate(FunctionMetadataProvider.GetGlobalDefines(), FunctionMetadataProvider.GetTakeOffDefines(), this);
        }

        /// <summary>
        /// Applies a value typed into the grid to the given lines through the update strategy
        /// registered for the field, so the change can be undone.
        /// </summary>
        public void UpdateLines(CostEstimateLineViewModel[] lines, CostEstimateLineFields field, object[] values, object[] oldValues = null)
        {
            var strategy = _updateStrategies.FirstOrDefault(s =>
                s.Metadata.FieldType == typeof(CostEstimateLineFields) && ((CostEstimateLineFields)s.Metadata.Field).HasFlag(field));
            if (strategy == null)
            {
                throw new InvalidOperationException($"No update strategy handles the cost estimate line field {field}.");
            }

            strategy.Value.Execute(LockScope, lines.Cast<object>().ToArray(), field, values, oldValues);
        }

        /// <summary>
        /// The estimate as it is sent to the server: the lines in their order with the estimate's
        /// mode.
        /// </summary>
        protected UpdateCostEstimateDto BuildUpdateCostEstimateDto()
        {
            return new UpdateCostEstimateDto
            {
                Mode = Mode,
                EstimateRepresents = EstimateRepresents,
                Lines = _costEstimateLines.OrderBy(l => l.LineNumber).Select(ToLineDto).ToList()
            };
        }

        /// <summary>
        /// Saves the edited estimate; fails (and says why) when a line does not validate.
        /// </summary>
        protected bool SaveCostEstimate(IChangeItemState stateChange)
        {
            var failures = _costEstimateLines
                .Select(l => l.ValidateAndRetrieveResults())
                .Where(r => !r.IsValid)
                .SelectMany(r => r.Results)
                .ToArray();
            if (failures.Any())
            {
                Alert.OfError(DisplayName, failures);
                return false;
            }

            Save(BuildUpdateCostEstimateDto(), stateChange);
            IsDirty = false;
            _autosaver.Stop();
            return true;
        }

        public void Handle(OperationHandlerClientRequest message)
        {
            message.OperationHandler = OperationHandler;
            message.IsHandled = true;
        }

        public void Handle(CostEstimateLinesClientRequest message)
        {
            message.Items = _costEstimateLines;
            message.Mode = Mode;
            message.IsHandled = true;
        }

        public void Handle(LastCostEstimateLineNumberClientRequest message)
        {
            message.LastLineNumber = _costEstimateLines.Any() ? _costEstimateLines.Max(l => l.LineNumber) : 0;
            message.IsHandled = true;
        }

        public void Handle(CostEstimateSaveClientRequest message)
        {
            message.IsHandled = true;
            message.Cancel = !SaveCostEstimate(message.StateChange);
        }

        /// <summary>
        /// Editing takes the estimate's lock; cancelling drops the changes by loading the estimate
        /// again and gives the lock back; after a save the estimate goes on being edited (its
        /// ribbons have no Edit action), and the close gives the lock back.
        /// </summary>
        public void Handle(ChangeIsEditingClientRequest message)
        {
            message.IsHandled = true;
            switch (message.Reason)
            {
                case ChangeIsEditingReason.StartEdit:
                    if (!StartEditing())
                    {
                        Alert.OfError(DisplayName, "The cost estimate could not be locked for editing: it is being edited by another user.");
                    }

                    return;
                case ChangeIsEditingReason.Save when IsEditing:
                    _autosaver.Start();
                    return;
                case ChangeIsEditingReason.CancelEdit:
                    _autosaver.Stop();
                    _viewModelLockBehaviour.Unlock();
                    IsEditing = false;
                    LoadCostEstimate(true);
                    return;
                default:
                    _autosaver.Stop();
                    _viewModelLockBehaviour.Unlock();
                    IsEditing = false;
                    return;
            }
        }

        /// <summary>
        /// Takes the estimate's lock and starts the autosaver; false when the lock can't be taken.
        /// </summary>
        protected bool StartEditing()
        {
            if (!_viewModelLockBehaviour.Lock())
            {
                return false;
            }

            IsEditing = true;
            _autosaver.Start();
            return true;
        }

        public void Handle(ShowCostEstimatePropertiesPaneClientRequest message)
        {
            if (PropertiesViewModel == null)
            {
                PropertiesViewModel = _propertiesPanelFactory(LockScope);
                PublishSelection();
            }

            PropertiesViewModel.DisplayPropertiesPane();
            // The Properties pane opens in the workspace as a tool window for this estimate; an open one is brought forward.
            ClientEventBroker.PublishClientRequest(new ViewClientRequest(typeof(PropertiesPaneViewModel), new ViewRequestParameter("parentViewModel", this)));
            message.IsHandled = true;
        }

        /// <summary>
        /// Gives the autosaver the estimate as it stands.
        /// </summary>
        public void Handle(AutosaveCostEstimateRequest message)
        {
            message.IsHandled = true;
            if (!CostEstimateId.HasValue)
            {
                message.FailReason = "The cost estimate has not been loaded.";
                return;
            }

            message.CostEstimate = new CostEstimateAutosaveStorageModel
            {
                Id = CostEstimateId.Value,
                ProjectId = CurrentProjectInformationProvider.ProjectId,
                LastChanged = DateTime.Now,
                CostEstimateAutosaves = new[]
                {
                    new CostEstimateAutosaveModel
                    {
                        ProjectId = CurrentProjectInformationProvider.ProjectId,
                        CostEstimateId = CostEstimateId.Value,
                        CreatedDate = DateTime.Now,
                        Mode = Mode,
                        EstimateRepresents = EstimateRepresents,
                        Lines = _costEstimateLines.OrderBy(l => l.LineNumber).Select(ToAutosaveLine).ToArray()
                    }
                }
            };
        }

        public void Handle(GetCostEstimateIdClientRequest message)
        {
            message.CostEstimateId = CostEstimateId ?? Guid.Empty;
            message.IsHandled = CostEstimateId.HasValue;
        }

        public void Handle(CostEstimateModeClientRequest message)
        {
            message.Mode = Mode;
            message.IsHandled = true;
        }

        /// <summary>
        /// Gives the estimate as it stands (before the change) and takes the new mode; the
        /// estimate calculates again in it.
        /// </summary>
        public void Handle(CostEstimateForModeChangeClientRequest message)
        {
            message.IsHandled = true;
            message.CostEstimate = new CostEstimateClientSideCalculator.ClientCostEstimate(CostEstimateId ?? Guid.Empty, this);
            Mode = message.Mode;
            NotifyOfPropertyChange(nameof(Mode));
            OnLinesChanged();
        }

        /// <summary>
        /// Gives the estimate as it stands (before the change) and the parent's quantity, and
        /// takes the new EstimateRepresents value.
        /// </summary>
        public void Handle(CostEstimateForEstimateRepresentsChangeClientRequest message)
        {
            message.IsHandled = true;
            message.CostEstimate = new CostEstimateClientSideCalculator.ClientCostEstimate(CostEstimateId ?? Guid.Empty, this);
            message.ParentScheduleItemQuantity = ParentQuantity;
            EstimateRepresents = message.EstimateRepresents;
            NotifyOfPropertyChange(nameof(EstimateRepresents));
            OnLinesChanged();
        }

        /// <summary>
        /// Go To Line: the line with that number becomes the grid's focused line.
        /// </summary>
        public void Handle(GoToLineNumberClientMessage message)
        {
            var line = _costEstimateLines.FirstOrDefault(l => l.LineNumber == message.LineNumber);
            if (line != null)
            {
                FocusedLine = line;
            }
        }

        /// <summary>
        /// Resources added, changed or removed (here, as by Clone Resource, or elsewhere): the
        /// resource cell's list is read again, on the UI thread that shows it, so it names the
        /// lines' resources.
        /// </summary>
        [HandleOnMainThread]
        public void Handle(ResourcesChangedClientMessage message)
        {
            ResourceLookup.Refresh();
        }

        /// <summary>
        /// Shows or hides the item details pane when asked to, and tells the state it shows.
        /// </summary>
        public void Handle(ShowItemDetailsClientRequest message)
        {
            if (message.Show.HasValue)
            {
                ShowItemDetails = message.Show.Value;
            }

            message.IsShown = ShowItemDetails;
            message.IsHandled = true;
        }

        /// <summary>
        /// Gives the line the resource (its id and name) through an undoable line update.
        /// </summary>
        public void Handle(SetCostEstimateLineResourceClientRequest message)
        {
            message.IsHandled = true;
            var line = _costEstimateLines.FirstOrDefault(l => l.Id == message.LineId);
            if (line == null)
            {
                return;
            }

            var builder = new UpdateCostEstimateLineOperationBuilder(UpdateCostEstimateLineOperationFactory);
            builder.AddChange(line.Id, CostEstimateLineFields.ResourceId, line.ResourceId, (Guid?)message.ResourceId);
            if (ResourceProvider.TryGetResourceModel(message.ResourceId, out var resource) && resource != null)
            {
                builder.AddChange(line.Id, CostEstimateLineFields.ResourceName, line.ResourceName, resource.Name);
            }

            if (builder.HasChanges)
            {
                OperationHandler.Execute(builder.GetOperation(LockScope));
            }
        }

        /// <summary>
        /// A resource name typed on the focused line that the cell's list did not match: a resource
        /// of the project of that name (trimmed, any case, as ResourceLookupEditEx matches it) is
        /// the line's; only a name that matches none opens the Add Resource dialog, prefilled with
        /// it, which makes the resource the line then takes.
        /// </summary>
        public IEnumerable<IResult> InitiateAddResource(ProcessNewValueEventArgs e)
        {
            var line = FocusedLine;
            if (line == null || !IsEditing)
            {
                return Enumerable.Empty<IResult>();
            }

            e.Handled = true;
            ResourceLookup.Refresh();
            var existing = ResourceLookup.Items.FirstOrDefault(i => i.Name.Equals(e.DisplayText.Trim(), StringComparison.InvariantCultureIgnoreCase));
            if (existing != null)
            {
                Handle(new SetCostEstimateLineResourceClientRequest(LockScope, line.Id, existing.Id));
                return Enumerable.Empty<IResult>();
            }

            InteractiveAddResourceHelper.SetResourceName(e.DisplayText);
            InteractiveAddResourceHelper.SetResourceForItemAction(resource =>
            {
                // The cell lists the new resource too.
                ResourceLookup.Refresh();
                Handle(new SetCostEstimateLineResourceClientRequest(LockScope, line.Id, resource.Id));
            });
            InteractiveAddResourceHelper.Execute();
            return Enumerable.Empty<IResult>();
        }

        /// <summary>
        /// Takes the autosave's mode and lines in place of the edited ones; the undo history
        /// starts again, as it does not apply to the restored lines.
        /// </summary>
        public void Handle(RestoreCostEstimateAutosaveClientRequest message)
        {
            message.IsHandled = true;
            if (message.Autosave == null)
            {
                return;
            }

            Mode = message.Autosave.Mode;
            EstimateRepresents = message.Autosave.EstimateRepresents;
            var lines = (message.Autosave.Lines ?? Array.Empty<CostEstimateLineAutosaveModel>())
                .OrderBy(l => l.LineNumber)
                .Select(l => _lineItemFactory(LockScope, new CostEstimateLineDataModel(l.ToDto()), Mode, true, HasMatrixItem, ScheduleItemDuration))
                .ToArray();

            _costEstimateLines.ReplaceWith(lines);
            OperationHandler = new OperationHandler(ClientEventBroker, LockScope);
            NotifyOfPropertyChange(nameof(Mode));
            NotifyOfPropertyChange(nameof(EstimateRepresents));
            RefreshFunctionMetadata();
        }

        /// <summary>
        /// Asks to save unsaved changes before closing; Cancel keeps the screen open. An edited
        /// estimate gives its lock back.
        /// </summary>
        public override IEnumerable<IResult> GetCloseRoutine()
        {
            if (!IsEditing)
            {
                yield break;
            }

            if (IsDirty)
            {
                var messageBox = new ShowMessageBox("Do you want to save the changes made to this cost estimate?", DisplayName,
                    MessageBoxButton.YesNoCancel, MessageBoxImage.None, MessageBoxResult.Yes);
                yield return messageBox;
                CloseRoutineStartedExecution = true;

                if (messageBox.Result == MessageBoxResult.Cancel)
                {
                    yield return Stop.Now();
                }

                if (messageBox.Result == MessageBoxResult.Yes)
                {
                    // A ribbon that holds Save & Close beside Save saves through it (both save alike; a
                    // request for SaveActionBase would match both); another through its one save action.
                    var saved = (GetAction<SaveAndCloseActionBase>() ?? GetAction<SaveActionBase>())?.DoSave() ?? SaveCostEstimate(null);
                    if (!saved)
                    {
                        yield return Stop.Now();
                    }
                }
            }

            _autosaver.Stop();
            _viewModelLockBehaviour.UnlockFromClose();
            IsEditing = false;
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            if (!close)
            {
                return;
            }

            _autosaver.Stop();
            Calculator.CancelCalculation();
            PropertiesViewModel?.Dispose();
            _costEstimateLines.CollectionChanged -= OnLinesCollectionChanged;
            _costEstimateLines.ItemChanged -= OnLineChanged;
            _lifetimeTracker?.RemoveReference(_lifetimeReference);
        }

        /// <summary>
        /// The values the calculator writes back (and the grid's editing flag) are no change to
        /// the estimate, so they neither dirty it nor calculate it again.
        /// </summary>
        private static readonly HashSet<string> CalculatedLineProperties = new HashSet<string>
        {
            nameof(CostEstimateLineViewModel.ResourceQuantity),
            nameof(CostEstimateLineViewModel.CompiledFormula),
            nameof(CostEstimateLineViewModel.FormulaError),
            nameof(CostEstimateLineViewModel.IsEditing)
        };

        private void OnLineChanged(object sender, NotifyCollectionItemChangeEventArgs<CostEstimateLineViewModel> e)
        {
            if (!string.IsNullOrEmpty(e.PropertyName) && CalculatedLineProperties.Contains(e.PropertyName))
            {
                return;
            }

            OnLinesChanged();
        }

        private void OnLinesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => OnLinesChanged();

        private void OnLinesChanged()
        {
            if (_isLoading)
            {
                return;
            }

            if (IsEditing)
            {
                IsDirty = true;
            }

            Calculate();
        }

        private static CostEstimateLineDataModel ToLineDataModel(ICostEstimateLineDataModel line)
        {
            return line as CostEstimateLineDataModel ?? new CostEstimateLineDataModel(new CostEstimateLineDto
            {
                Id = line.Id,
                LineNumber = line.LineNumber,
                Name = line.Name,
                Formula = line.Formula,
                Quantity = line.Quantity,
                Production = line.Production,
                Number = line.Number,
                ResourceId = line.ResourceId,
                IsExcluded = line.IsExcluded,
                MatrixItemIdentifier = line.MatrixItemIdentifier,
                Highlight = line.Highlight,
                IsBold = line.IsBold,
                IsUnderlined = line.IsUnderlined,
                IsItalics = line.IsItalics,
                Tags = line.Tags,
                ResourceUnit = line.ResourceUnit
            });
        }

        private static CostEstimateLineDto ToLineDto(CostEstimateLineViewModel line)
        {
            return new CostEstimateLineDto
            {
                Id = line.Id,
                LineNumber = line.LineNumber,
                Name = line.Description,
                Formula = line.Formula,
                Quantity = line.Quantity,
                Production = line.Production,
                Number = line.Number,
                ResourceId = line.ResourceId,
                IsExcluded = line.IsExcluded,
                MatrixItemIdentifier = line.MatrixItemIdentifier,
                Highlight = line.Highlight,
                IsBold = line.IsBold,
                IsUnderlined = line.IsUnderlined,
                IsItalics = line.IsItalics,
                Tags = line.Tags,
                ResourceUnit = line.ResourceUnit
            };
        }

        private static CostEstimateLineAutosaveModel ToAutosaveLine(CostEstimateLineViewModel line)
        {
            return new CostEstimateLineAutosaveModel
            {
                Id = line.Id,
                LineNumber = line.LineNumber,
                Description = line.Description,
                Formula = line.Formula,
                EnteredQuantity = line.Quantity,
                EnteredProduction = line.Production,
                EnteredNumber = line.Number,
                ResourceId = line.ResourceId,
                ResourceName = line.ResourceName,
                IsExcluded = line.IsExcluded,
                MatrixName = line.MatrixItemIdentifier?.MatrixName,
                MatrixItemName = line.MatrixItemIdentifier?.MatrixItemName,
                Highlight = line.Highlight.ToStorageColour(),
                IsBold = line.IsBold,
                IsUnderlined = line.IsUnderlined,
                IsItalics = line.IsItalics,
                Tags = line.Tags
            };
        }
    }
}
