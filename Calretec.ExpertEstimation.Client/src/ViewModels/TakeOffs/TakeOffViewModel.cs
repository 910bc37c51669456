/*
 * Shows the lines of one take-off set in a grid. It loads the line DTOs from the set provider in
 * LineNumber order, wraps each in a line view model, and runs the client-side calculator against
 * the global defines. A cell edit is routed by its field to an update strategy chosen by metadata
 * and run under this screen's LockScope. Each edit, and each completed line-count operation, sets
 * _hasChanges and recalculates. On close, pending changes are saved unless the screen is
 * read-only. Other client parts reach the lines, the attribute names and the operation handler
 * through client requests, which the Handle methods answer by filling the request and setting
 * IsHandled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.TakeOffs;
using Calretec.ExpertEstimation.Client.Providers.TakeOff;
using Calretec.ExpertEstimation.Client.ViewActivators.Takeoff;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffs.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.TakeOff;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.TakeOff.TakeOffSetCalculations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.TakeOff;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs
{
    /// <summary>
    /// The take-off (calculation lines) screen of one take-off set, opened with the parameters
    /// takeOffSetId, takeOffSetName and takeOffSetReference. Lines and attributes come from the
    /// take-off set provider; edits go through the update strategies as undoable client-side
    /// operations, the lines are calculated on the client against the global defines, and the
    /// changed take-off is sent to the server when the screen closes.
    /// </summary>
    [Privilege(typeof(ViewTakeOffCalculationsPrivilege))]
    [ViewId(ViewIdReference.TakeOffSetCalculationsViewModelViewId)]
    public class TakeOffViewModel : WindowWithUserSettingsViewModel, IHaveOperationHandler, ITakeOff, ITakeOffCalculationResult,
        IHaveAttributes<ITakeOffAttributeViewModel>,
        IHandle<TakeOffLinesClientRequest>,
        IHandle<TakeOffAttributesClientRequest>,
        IHandle<GetLineItemsClientRequest<TakeOffLineViewModel>>,
        IHandle<TakeOffLineCountRelatedOperationCompletedClientMessage>,
        IHandle<TakeOffAttributesAddedClientMessage>,
        IHandle<TakeOffAttributesRemovedClientMessage>,
        IHandle<TakeOffAttributeNameChangedClientMessage>,
        IMatchActivationContext
    {
        private readonly ITakeOffSetProvider _takeOffSetProvider;
        private readonly IGlobalDefinesProvider _globalDefinesProvider;
        private readonly ITakeOffClientSideCalculator _calculator;
        private readonly ITakeOffCommandService _takeOffCommandService;
        private readonly TakeOffLineViewModel.Factory _lineFactory;
        private readonly AddTakeOffLineOperation.Factory _addLineOperationFactory;
        /// <summary>
        /// CellEditEnded searches these in registration order and takes the first whose metadata
        /// accepts the edited field.
        /// </summary>
        private readonly IEnumerable<Meta<IUpdateStrategy, IUpdateMetadata>> _updateStrategies;
        /// <summary>
        /// Handle hands this same instance to requesters, so they see later Clear and AddRange
        /// calls made by LoadLines.
        /// </summary>
        private readonly BindableCollectionEx<TakeOffLineViewModel> _items = new BindableCollectionEx<TakeOffLineViewModel>();

        /// <summary>
        /// Holds the value seen when the last editor opened. It is recorded even when the edit is
        /// cancelled. CellEditEnded compares against it to skip unchanged edits and passes it on as
        /// the old value for undo.
        /// </summary>
        private object _lastBeginEditValue;
        /// <summary>
        /// Set by cell edits and line-count operations, and cleared only by a successful Save.
        /// GetCloseRoutine reads it to decide whether to save.
        /// </summary>
        private bool _hasChanges;
        private TakeOffLineViewModel _focusedItem;

        public TakeOffViewModel(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            ITakeOffSetProvider takeOffSetProvider,
            IGlobalDefinesProvider globalDefinesProvider,
            TakeOffClientSideCalculator.Factory calculatorFactory,
            ITakeOffCommandService takeOffCommandService,
            TakeOffLineViewModel.Factory lineFactory,
            AddTakeOffLineOperation.Factory addLineOperationFactory,
            IEnumerable<Meta<IUpdateStrategy, IUpdateMetadata>> updateStrategies,
            Guid takeOffSetId,
            string takeOffSetName,
            string takeOffSetReference)
            : base(clientEventBroker, securityProvider)
        {
            _takeOffSetProvider = takeOffSetProvider;
            _globalDefinesProvider = globalDefinesProvider;
            _takeOffCommandService = takeOffCommandService;
            _lineFactory = lineFactory;
            _addLineOperationFactory = addLineOperationFactory;
            _updateStrategies = updateStrategies;

            Id = takeOffSetId;
            TakeOffSetReferenceName = takeOffSetReference;
            DisplayName = takeOffSetName;

            // The calculator is bound to this screen's LockScope and given the take-off id before
            // Calculate can run.
            _calculator = calculatorFactory(LockScope);
            _calculator.SetTakeOffId(Id);
            OperationHandler = new OperationHandler(clientEventBroker, LockScope);
            // Selection changes republish the selection, as setting FocusedItem does, so listeners
            // always get the focused line and the selected lines together.
            SelectedItems.CollectionChanged += (_, _) => PublishSelection();
        }

        /// <summary>
        /// The take-off set's id, which is also the take-off's id.
        /// </summary>
        public Guid Id { get; }

        public string TakeOffSetReferenceName { get; }

        public OperationHandler OperationHandler { get; }

        public BindableCollectionEx<TakeOffLineViewModel> Items => _items;

        /// <summary>
        /// The grid's focused line (its CurrentItem) and selected lines (its SelectedItems): the
        /// selection the screen's actions follow.
        /// </summary>
        public TakeOffLineViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                PublishSelection();
            }
        }

        public BindableCollectionEx<TakeOffLineViewModel> SelectedItems { get; } = new BindableCollectionEx<TakeOffLineViewModel>(false);

        private void PublishSelection() => PublishGridSelection(SelectedItems, _focusedItem, Items);

        /// <summary>
        /// The attributes of the take-off set, one column each.
        /// </summary>
        public IEnumerable<ITakeOffAttributeViewModel> Attributes => _takeOffSetProvider.GetTakeOffAttributes(Id);

        public decimal Total { get; set; }

        public List<ITakeOffLineCalculationResult> LineResults { get; } = new List<ITakeOffLineCalculationResult>();

        IEnumerable<ITakeOffLine> ITakeOff.Lines => _items;

        /// <summary>
        /// Adding or removing items raises no change notification for this property, so LoadLines
        /// and the line-count handler raise it themselves.
        /// </summary>
        public bool IsEmpty => _items.Count == 0;

        /// <summary>
        /// This is the take-off of the set the context names (Take Off on that set).
        /// </summary>
        public bool MatchesActivationContext(IActivationContext activationContext)
        {
            return activationContext is TakeOffSetsActivationContext context && context.Id == Id;
        }

        public override IEnumerable<IResult> Initialize()
        {
            // This is an iterator, so nothing here runs until the caller enumerates it. Lines are
            // loaded, and IsReady is set, only after every base result has been yielded.
            foreach (var result in base.Initialize())
            {
                yield return result;
            }

            LoadLines();
            IsReady = true;
        }

        protected override void OnViewLoaded(object view)
        {
            // Attribute columns are added only once a view exists; a view without
            // IHaveAttributeColumns gets none.
            base.OnViewLoaded(view);
            (view as IHaveAttributeColumns)?.AddTakeOffAttributeColumns(Attributes.ToArray());
        }

        private void LoadLines()
        {
            var attributeNamesById = GetAttributeNamesById();
            // A null result from the provider is treated as a take-off with no lines.
            var lines = _takeOffSetProvider.GetTakeOffLines(Id) ?? Array.Empty<TakeOffLineDto>();

            _items.Clear();
            // OrderBy is stable, so lines with equal LineNumber keep the provider's order. Every
            // line shares one name map and starts as not deleted.
            _items.AddRange(lines
                .OrderBy(l => l.LineNumber)
                .Select(l => _lineFactory(LockScope, l, attributeNamesById, TakeOffSetReferenceName, false)));
            NotifyOfPropertyChange(nameof(IsEmpty));
            // Totals are calculated right after loading, so the grid never shows lines left
            // uncalculated.
            Calculate();
        }

        private IDictionary<Guid, string> GetAttributeNamesById()
        {
            // Attributes with a duplicate id keep the first name; a plain ToDictionary would throw
            // on the second one.
            return Attributes.GroupBy(a => a.Id).ToDictionary(g => g.Key, g => g.First().Name);
        }

        /// <summary>
        /// Calculates the lines on the client; the view refreshes on the completion message.
        /// </summary>
        public void Calculate()
        {
            // The global defines are copied into an array on each call, so every calculation gets
            // its own snapshot.
            _calculator.Calculate(this, _globalDefinesProvider.Defines.ToArray());
        }

        /// <summary>
        /// Adds the first line to an empty take-off (the view's Add line button).
        /// </summary>
        public void AddInitialLine()
        {
            // Acts only on an empty take-off that can be edited; in any other case the button does
            // nothing.
            if (!IsEmpty || IsReadOnly)
            {
                return;
            }

            // Runs through OperationHandler, so the added line can be undone; the message follows
            // only after the operation has run.
            OperationHandler.Execute(_addLineOperationFactory(LockScope));
            ClientEventBroker.PublishClientMessage(new InitialTakeOffLineAddedClientMessage(LockScope));
        }

        public void BeginningEdit(ShowingEditorEventArgs e)
        {
            // Cancelled when the row is not a line, the screen is read-only, or the line reports
            // the field read-only (Total, or any field of a deleted line).
            if (e.Row is not TakeOffLineViewModel line || IsReadOnly || line.IsFieldReadOnly(e.Column.FieldName))
            {
                e.Cancel = true;
            }

            _lastBeginEditValue = e.Value;
        }

        public void CellEditEnded(EditorEventArgs e)
        {
            // Equals also covers null on both sides. For example, clearing an already empty cell
            // ends here with no change recorded.
            if (e.Row is not TakeOffLineViewModel line || Equals(_lastBeginEditValue, e.Value))
            {
                return;
            }

            // Attribute columns carry the attribute id in Tag; their strategy takes the value
            // keyed by that id.
            TakeOffLineFields field;
            object value = e.Value;
            object oldValue = _lastBeginEditValue;
            // The Tag is checked first, so an attribute column is never treated as one of the
            // named text fields.
            if (e.Column.Tag is Guid attributeId)
            {
                field = TakeOffLineFields.TakeOffAttribute;
                value = new KeyValuePair<Guid, object>(attributeId, e.Value);
                oldValue = new KeyValuePair<Guid, object>(attributeId, _lastBeginEditValue);
            }
            else if (!Enum.TryParse(e.Column.FieldName, out field))
            {
                // Enum.TryParse without ignoreCase is case-sensitive. A column whose FieldName is
                // not a TakeOffLineFields name is skipped without an alert.
                return;
            }

            // The strategy's Field is treated as a set of flags. For example, a strategy
            // registered for Comment|Formula matches an edit of either field.
            var strategy = _updateStrategies.FirstOrDefault(s =>
                s.Metadata.FieldType == typeof(TakeOffLineFields) && ((TakeOffLineFields)s.Metadata.Field).HasFlag(field));
            if (strategy == null)
            {
                Alert.OfWarning(DisplayName, $"The field {field} can't be changed here.");
                return;
            }

            // The strategy receives one line with one new value and one old value, each wrapped in
            // an array.
            strategy.Value.Execute(LockScope, new object[] { line }, field, new[] { value }, new[] { oldValue });
            // The flag is set whatever the strategy did, and the take-off is recalculated after
            // each edit.
            _hasChanges = true;
            Calculate();
        }

        /// <summary>
        /// Sends the lines to the server; a rejected save is shown with the server's reasons.
        /// </summary>
        public bool Save()
        {
            // Every line in _items is sent in full through ToDto, not only the changed ones.
            var response = _takeOffCommandService.UpdateTakeOff(new UpdateTakeOffRequest
            {
                TakeOffSetId = Id,
                UpdatedTakeOff = new UpdateTakeOffDto { Lines = _items.Select(ToDto).ToArray() }
            });

            // A rejected save leaves _hasChanges set, so closing the screen tries to save again.
            if (!response.Success)
            {
                Alert.OfError(DisplayName, "The take-off was not saved: " + string.Join(", ", response.ReasonsWhySaveWasRejected));
                return false;
            }

            _hasChanges = false;
            // Announced only after the server accepted the save.
            ClientEventBroker.PublishClientMessage(new TakeOffSavedClientMessage(Id));
            return true;
        }

        public override IEnumerable<IResult> GetCloseRoutine()
        {
            // Save's result is ignored. A rejected save shows its error, and the base close
            // routine is still returned.
            if (_hasChanges && !IsReadOnly)
            {
                Save();
            }

            return base.GetCloseRoutine();
        }

        private static TakeOffLineDto ToDto(TakeOffLineViewModel line)
        {
            // Formatting is always filled in, even for a line whose DTO had none. Attributes
            // include every entry in the line's Attributes, with null where no value was set.
            return new TakeOffLineDto
            {
                Id = line.Id,
                LineNumber = line.LineNumber,
                Comment = line.Comment,
                Formula = line.Formula,
                Define = line.Define,
                Unit = line.Unit,
                Total = line.Total,
                Formatting = new ItemFormattingDto
                {
                    IsBold = line.IsBold,
                    IsItalics = line.IsItalics,
                    IsUnderlined = line.IsUnderlined,
                    Highlight = line.Highlight
                },
                Attributes = line.Attributes.Values
                    .Select(a => new TakeOffLineAttributeDto { Id = a.Id, Name = a.Name, Value = a.Value })
                    .ToArray()
            };
        }

        public override IViewLayoutModel CreateDefaultLayoutModel(Guid viewId)
        {
            return new TakeOffViewLayoutModel { ViewId = viewId };
        }

        public void Handle(OperationHandlerClientRequest message)
        {
            // Requesters get this screen's handler, so their operations share its LockScope and
            // undo history.
            message.OperationHandler = OperationHandler;
            message.IsHandled = true;
        }

        public void Handle(TakeOffLinesClientRequest message)
        {
            message.Items = _items;
            message.IsHandled = true;
        }

        public void Handle(GetLineItemsClientRequest<TakeOffLineViewModel> message)
        {
            // Answers with the same live collection as the TakeOffLinesClientRequest handler.
            message.Items = _items;
            message.IsHandled = true;
        }

        public void Handle(TakeOffAttributesClientRequest message)
        {
            // A new map is built on each request from the provider's current attributes.
            message.AttributeNamesById = GetAttributeNamesById();
            message.TakeOffSetReferenceName = TakeOffSetReferenceName;
            message.IsHandled = true;
        }

        public void Handle(TakeOffLineCountRelatedOperationCompletedClientMessage message)
        {
            // Lines were added or removed, so the take-off is marked changed, IsEmpty is announced
            // again and the totals are recalculated.
            _hasChanges = true;
            NotifyOfPropertyChange(nameof(IsEmpty));
            Calculate();
        }

        public void Handle(TakeOffAttributesAddedClientMessage message)
        {
            // Messages about other take-off sets are ignored.
            if (message.TakeOffSetId != Id)
            {
                return;
            }

            // Attributes are read again from the provider, so only added ids that the provider
            // already returns get a column.
            var added = Attributes.Where(a => message.AddedAttributeIds.Contains(a.Id)).ToArray();
            (GetView() as IHaveAttributeColumns)?.AddTakeOffAttributeColumns(added);
        }

        public void Handle(TakeOffAttributesRemovedClientMessage message)
        {
            if (message.TakeOffSetId != Id)
            {
                return;
            }

            var view = GetView() as IHaveAttributeColumns;
            foreach (var attributeId in message.RemovedAttributeIds)
            {
                view?.RemoveTakeOffAttributeColumn(attributeId);
            }

            // Unlike adding or renaming, removing an attribute is followed by a recalculation.
            Calculate();
        }

        public void Handle(TakeOffAttributeNameChangedClientMessage message)
        {
            if (message.TakeOffSetId != Id)
            {
                return;
            }

            // If the provider no longer returns the attribute, the rename is skipped.
            var attribute = Attributes.FirstOrDefault(a => a.Id == message.AttributeId);
            if (attribute != null)
            {
                (GetView() as IHaveAttributeColumns)?.RenameTakeOffAttributeColumn(attribute);
            }
        }
    }
}
