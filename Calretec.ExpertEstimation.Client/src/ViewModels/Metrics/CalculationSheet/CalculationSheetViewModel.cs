/*
 * Shows the lines of one metric's calculation sheet and handles the grid's edit events. LoadLines
 * fills the items when the screen initialises. A cell edit goes to a matching update strategy or
 * becomes an UpdateLineOperation run by the OperationHandler, and each edit, added line or
 * line-count operation sets _hasChanges. On close, Save runs if changes are pending and the screen
 * is not read-only. Broker requests are answered with the live line collection, the operation
 * handler or the screen itself, and each change to focus or selection republishes the grid
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.Metrics;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics.CalculationSheet;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels.Metrics;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.Dtos.MetricCalculationSheet;
using Calretec.ExpertEstimation.Dtos.Metrics;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Manage.Metrics;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Metrics;

namespace Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet
{
    /// <summary>
    /// The calculation sheet screen of one metric, opened with the parameter metricId. Lines come
    /// from the metric provider; edits are undoable client-side operations and the sheet is sent
    /// to the server, which works out the metric's result, when the screen closes. The result type
    /// combo of the ribbon changes the metric's result type on the server at once.
    /// </summary>
    [Privilege(typeof(ViewMetricCalculationSheetPrivilege))]
    [ViewId(ViewIdReference.MetricCalculationSheetViewModelViewId)]
    public class CalculationSheetViewModel : WindowWithUserSettingsViewModel, IHaveOperationHandler, IMetricCalculationSheetViewModel,
        IHandle<GetMetricCalculationSheetLinesClientRequest>,
        IHandle<GetLineItemsClientRequest<MetricCalculationSheetLineViewModel>>,
        IHandle<CalculationSheetClientRequest>,
        IHandle<LineCountRelatedOperationCompletedClientMessage>,
        IHandle<MetricCalculationSheetResultTypeSelectionChangedClientMessage>,
        ISupportPropertiesPane, IHandle<ShowPropertiesPaneClientRequest>
    {
        private readonly IMetricProvider _metricProvider;
        private readonly IMetricCommandService _metricCommandService;
        private readonly MetricCalculationSheetLineViewModel.Factory _lineFactory;
        private readonly InsertLineOperation.Factory _insertLineOperationFactory;
        private readonly UpdateLineOperation.Factory _updateLineOperationFactory;
        private readonly IEnumerable<Meta<IUpdateStrategy, IUpdateMetadata>> _updateStrategies;
        /// <summary>
        /// The same instance is handed out by both line requests, so code that receives it changes
        /// the grid's lines directly.
        /// </summary>
        private readonly BindableCollectionEx<MetricCalculationSheetLineViewModel> _items = new BindableCollectionEx<MetricCalculationSheetLineViewModel>();

        /// <summary>
        /// Guid.Empty when the metric or its sheet is missing. It is sent back as the sheet Id on
        /// save.
        /// </summary>
        private Guid _calculationSheetId;
        /// <summary>
        /// The cell value at the moment its editor opened. CellEditEnded compares the new value
        /// with it and uses it as the undo value.
        /// </summary>
        private object _lastBeginEditValue;
        /// <summary>
        /// Decides whether closing saves. It is cleared only after a successful Save.
        /// </summary>
        private bool _hasChanges;
        private MetricCalculationSheetLineViewModel _focusedItem;

        public CalculationSheetViewModel(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IMetricProvider metricProvider,
            IMetricCommandService metricCommandService,
            MetricCalculationSheetLineViewModel.Factory lineFactory,
            InsertLineOperation.Factory insertLineOperationFactory,
            UpdateLineOperation.Factory updateLineOperationFactory,
            IEnumerable<Meta<IUpdateStrategy, IUpdateMetadata>> updateStrategies,
            Guid metricId,
            CalculationSheetPropertiesViewModel.Factory propertiesViewModelFactory = null)
            : base(clientEventBroker, securityProvider)
        {
            // Built before any field is set, using the LockScope at construction time. Without a
            // factory it stays null, which is why every later use is null-conditional.
            SheetPropertiesViewModel = propertiesViewModelFactory?.Invoke(LockScope, metricId);
            _metricProvider = metricProvider;
            _metricCommandService = metricCommandService;
            _lineFactory = lineFactory;
            _insertLineOperationFactory = insertLineOperationFactory;
            _updateLineOperationFactory = updateLineOperationFactory;
            _updateStrategies = updateStrategies;
            MetricId = metricId;
            // The handler is bound to the lock scope current at construction.
            OperationHandler = new OperationHandler(clientEventBroker, LockScope);
            // Any change to the selected lines publishes the selection again.
            SelectedItems.CollectionChanged += (_, _) => PublishSelection();
        }

        public Guid MetricId { get; }

        public OperationHandler OperationHandler { get; }

        public BindableCollectionEx<MetricCalculationSheetLineViewModel> Items => _items;

        /// <summary>
        /// The grid's focused line (its CurrentItem) and selected lines (its SelectedItems): the
        /// selection the screen's actions follow.
        /// </summary>
        public MetricCalculationSheetLineViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                // Focus changes publish as well, so listeners always get the focused line together
                // with the selection.
                PublishSelection();
            }
        }

        public BindableCollectionEx<MetricCalculationSheetLineViewModel> SelectedItems { get; } = new BindableCollectionEx<MetricCalculationSheetLineViewModel>(false);

        private void PublishSelection() => PublishGridSelection(SelectedItems, _focusedItem, Items);

        /// <summary>
        /// A new list is built on each read.
        /// </summary>
        public List<IMetricCalculationSheetLineViewModel> Lines => _items.Cast<IMetricCalculationSheetLineViewModel>().ToList();

        public bool IsEmpty => _items.Count == 0;

        public override IEnumerable<IResult> Initialize()
        {
            foreach (var result in base.Initialize())
            {
                yield return result;
            }

            // Because Initialize is an iterator, LoadLines runs only once the base results have
            // been enumerated to the end. IsReady is set after the lines are in place.
            LoadLines();
            IsReady = true;
        }

        private void LoadLines()
        {
            var metric = _metricProvider.GetModelForId(MetricId);
            // For a metric named "Area" the title becomes "Calculation Sheet - Area".
            DisplayName = metric == null ? "Calculation Sheet" : $"Calculation Sheet - {metric.Name}";
            _calculationSheetId = metric?.CalculationSheet?.Id ?? Guid.Empty;

            // Clearing first makes a second load replace the lines instead of adding to them.
            _items.Clear();
            // Lines are sorted by LineNumber. A missing sheet yields an empty list.
            _items.AddRange((metric?.CalculationSheet?.Lines ?? Array.Empty<MetricCalculationSheetLineDto>())
                .OrderBy(l => l.LineNumber)
                .Select(l => _lineFactory(l)));
            // IsEmpty is computed, so its change has to be announced by hand.
            NotifyOfPropertyChange(nameof(IsEmpty));

            if (metric != null)
            {
                // Lets the ribbon's result-type selection start from the metric's stored value.
                // Nothing is published when the metric is missing.
                ClientEventBroker.PublishClientMessage(new MetricCalculationSheetResultTypeInitializedClientMessage(LockScope, metric.ResultType));
            }
        }

        /// <summary>
        /// Adds the first line to an empty sheet (the view's Add line button).
        /// </summary>
        public void AddInitialLine()
        {
            if (!IsEmpty || IsReadOnly)
            {
                return;
            }

            // Inserts one line at line number 1 through the handler, so the insertion can be
            // undone.
            OperationHandler.Execute(_insertLineOperationFactory(LockScope, 1, 1));
            _hasChanges = true;
            NotifyOfPropertyChange(nameof(IsEmpty));
            ClientEventBroker.PublishClientMessage(new InitialMetricCalculationSheetLineAddedClientMessage(LockScope));
        }

        public void BeginningEdit(ShowingEditorEventArgs e)
        {
            if (e.Row is not MetricCalculationSheetLineViewModel || IsReadOnly)
            {
                // Cancels editing for rows that are not sheet lines and for read-only screens.
                e.Cancel = true;
            }

            // Recorded even when the editor was cancelled.
            _lastBeginEditValue = e.Value;
        }

        public void CellEditEnded(EditorEventArgs e)
        {
            // Nothing is recorded when the row is not a line, when the value is unchanged (Equals
            // also treats two nulls as equal), or when the column's FieldName does not parse to a
            // line field.
            if (e.Row is not MetricCalculationSheetLineViewModel line || Equals(_lastBeginEditValue, e.Value) ||
                !Enum.TryParse(e.Column.FieldName, out MetricCalculationSheetLineFields field))
            {
                return;
            }

            // Takes the first strategy whose metadata targets the line-field enum and whose flags
            // include this field. A strategy registered for combined flags therefore covers each
            // field in them, and registration order decides between overlapping strategies.
            var strategy = _updateStrategies.FirstOrDefault(s =>
                s.Metadata.FieldType == typeof(MetricCalculationSheetLineFields) && ((MetricCalculationSheetLineFields)s.Metadata.Field).HasFlag(field));
            if (strategy != null)
            {
                // The strategy receives the new and the old value as one-element arrays that match
                // the single line.
                strategy.Value.Execute(LockScope, new object[] { line }, field, new[] { e.Value }, new[] { _lastBeginEditValue });
            }
            else
            {
                // Fallback: the first change carries the new value and the second carries the old
                // value for undo.
                OperationHandler.Execute(_updateLineOperationFactory(LockScope,
                    new[] { new UpdateLineOperation.LineChange(line.Id, field, e.Value) },
                    new[] { new UpdateLineOperation.LineChange(line.Id, field, _lastBeginEditValue) }));
            }

            // Set on both paths, whatever the strategy did.
            _hasChanges = true;
        }

        /// <summary>
        /// Sends the lines to the server; the metric's result comes back through the metric
        /// provider once the server has calculated it.
        /// </summary>
        public bool Save()
        {
            // Lines are sent in line-number order, under the sheet Id captured at load.
            var sheet = new MetricCalculationSheetDto(_items.OrderBy(l => l.LineNumber).Select(ToDto).ToArray()) { Id = _calculationSheetId };
            var response = _metricCommandService.UpdateMetricCalculationSheet(new UpdateMetricCalculationSheetRequest(MetricId, sheet));
            if (!response.Success)
            {
                // All error messages are joined with ", ". _hasChanges stays set after a failure.
                Alert.OfError(DisplayName, "The calculation sheet was not saved: " + string.Join(", ", response.ErrorMessages.Select(m => m.ToString())));
                return false;
            }

            _hasChanges = false;
            // Carries the calculation sheet id, not the metric id.
            ClientEventBroker.PublishClientMessage(new CalculationSheetSavedClientMessage(_calculationSheetId));
            return true;
        }

        public override IEnumerable<IResult> GetCloseRoutine()
        {
            if (_hasChanges && !IsReadOnly)
            {
                // Runs synchronously, before the base close routine is returned.
                Save();
            }

            return base.GetCloseRoutine();
        }

        private static MetricCalculationSheetLineDto ToDto(MetricCalculationSheetLineViewModel line)
        {
            // The arguments follow the DTO constructor's order, in which italics comes before
            // bold.
            return new MetricCalculationSheetLineDto(line.Id, line.LineNumber, line.Description, line.Total, line.Formula,
                line.IsItalics, line.IsBold, line.IsUnderlined, line.Highlight);
        }

        /// <summary>
        /// The sheet's metric and the selected lines' totals.
        /// </summary>
        public CalculationSheetPropertiesViewModel SheetPropertiesViewModel { get; }

        public IPropertiesPaneViewModel PropertiesViewModel => SheetPropertiesViewModel;

        public override void SetLockScope(Guid lockScope)
        {
            base.SetLockScope(lockScope);
            // Keeps the pane on the same scope as the sheet.
            SheetPropertiesViewModel?.SetLockScope(lockScope);
        }

        public void Handle(ShowPropertiesPaneClientRequest message)
        {
            SheetPropertiesViewModel?.DisplayPropertiesPane();
            message.IsHandled = true;
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
            if (close)
            {
                // The pane is disposed only when the screen closes, not when it is merely
                // deactivated.
                SheetPropertiesViewModel?.Dispose();
            }
        }

        public override IViewLayoutModel CreateDefaultLayoutModel(Guid viewId)
        {
            return new MetricCalculationSheetViewLayoutModel { ViewId = viewId };
        }

        public void Handle(OperationHandlerClientRequest message)
        {
            message.OperationHandler = OperationHandler;
            message.IsHandled = true;
        }

        public void Handle(GetMetricCalculationSheetLinesClientRequest message)
        {
            // Both line requests return the live collection, not a copy.
            message.Items = _items;
            message.IsHandled = true;
        }

        public void Handle(GetLineItemsClientRequest<MetricCalculationSheetLineViewModel> message)
        {
            message.Items = _items;
            message.IsHandled = true;
        }

        public void Handle(CalculationSheetClientRequest message)
        {
            message.Sheet = this;
            message.IsHandled = true;
        }

        public void Handle(LineCountRelatedOperationCompletedClientMessage message)
        {
            // Insert and remove operations report here. The line count may have changed, so
            // IsEmpty is announced again.
            _hasChanges = true;
            NotifyOfPropertyChange(nameof(IsEmpty));
        }

        public void Handle(MetricCalculationSheetResultTypeSelectionChangedClientMessage message)
        {
            // Messages for other sheets' lock scopes are ignored, as are all messages on a
            // read-only screen.
            if (message.LockScope != LockScope || IsReadOnly)
            {
                return;
            }

            // Sent to the server at once, without waiting for Save, as a single-entry request for
            // this metric.
            _metricCommandService.UpdateMetricResultTypes(new UpdateResultTypeRequest(new[]
            {
                new UpdateResultTypeRequestDto { Id = MetricId, ResultType = message.ResultType }
            }));
        }
    }
}
