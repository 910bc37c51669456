/*
 * Runs the take-off sets grid window. The rows come from the take-off set provider, and a
 * record-locking data behavior, an operation handler, a selection manager and the clipboard
 * context all share this window's lock scope. Event-broker requests for items, paste prerequisites
 * and the operation handler are answered from that shared state. A cell edit runs from
 * BeginningEdit, which claims an edit lock, to CellEditEnded, which validates the value, runs the
 * update strategy for the field and then ends the edit. Find-and-replace runs through
 * ExecuteReplace, which gathers every valid change into one update operation. A set created from
 * this screen opens once both its id is known and its row exists, whichever happens last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Autofac.Features.Metadata;
using Caliburn.Micro;

using DevExpress.Xpf.Grid;

using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.HelperServices.Replace;
using Calretec.ExpertEstimation.Client.Infrastructure.ActivationContextExecuter;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.Infrastructure.Locking;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.Providers.TakeOff;
using Calretec.ExpertEstimation.Client.ViewActivators.Takeoff;
using Calretec.ExpertEstimation.Client.ViewModels.Behaviors;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Operations;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOffSets;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ActivationContext;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.TakeOff.TakeOffSets;

using Serilog;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets {
  [Privilege(typeof(EditTakeOffSetsPrivilege))]
  [RibbonActivateView(typeof(RibbonLocations.HomeTab.MetricsGroup), "Take-Off Sets", 20, "TO", "Open the take-off sets of the project.")]
  [ViewId("02D0C62D-25E2-4387-8227-E5C052890B37")]
  [MinimumProductEdition(Editions.PLATINUM)]
  public class TakeOffSetsViewModel : WindowWithUserSettingsViewModel, IHaveOperationHandler, IHandle<OperationHandlerClientRequest>,
    IHaveSelectionManager, IHaveDataBehavior, IDataBehaviorConsumer, IHandle<GetLineItemsClientRequest<TakeOffSetItemViewModel>>,
    IHaveActivationContext, IHaveSearchArea, IMatchActivationContext, ISupportReplace,
    IHandle<TakeOffSetCancelEditClientMessage>, IHaveChildItems<TakeOffSetItemViewModel>, IHandle<GetPasteBuilderPrerequisitesClientRequest<TakeOffSetItemViewModel>>,
    IHandle<OpenCreatedTakeOffSetWhenLoadedScopedClientMessage>, IHandle<TakeOffSetAddedClientMessage> {
    public const int MaximumHeadingLength = 25;

    /// <summary>
    /// The provider's live collection. The locking manager, the selection manager and every request
    /// answer read this same instance, so rows are never copied.
    /// </summary>
    private readonly BindableCollectionEx<TakeOffSetItemViewModel> _items;
    private readonly LockingManager<TakeOffSetsViewModel, TakeOffSetItemViewModel> _lockingManager;
    /// <summary>
    /// Candidate strategies. CellEditEnded picks the first one whose metadata names the edited
    /// TakeOffSetFields member.
    /// </summary>
    private readonly IEnumerable<Meta<IUpdateStrategy, IUpdateMetadata>> _updateStrategies;
    private readonly IActivationContextExecuter _activationContextExecuter;
    private readonly UpdateTakeOffSetsOperation.Factory _updateTakeOffSetsFactory;

    /// <summary>
    /// The cell value captured when the editor opened. CellEditEnded uses it as the old value when
    /// comparing, reverting and updating.
    /// </summary>
    private object _lastBeginEditValue;
    private IDataBehavior _dataBehavior;
    private OperationHandler _operationHandler;
    private TakeOffSetItemViewModel _focusedItem;
    /// <summary>
    /// Guid.Empty means no created set is waiting to be opened.
    /// </summary>
    private Guid _createdTakeOffSetId;

    public TakeOffSetsViewModel(IClientEventBroker clientEventBroker, IEnumerable<Meta<IUpdateStrategy, IUpdateMetadata>> updateStrategies,
      ITakeOffSetProvider takeOffSetProvider, Func<IDataBehaviorConsumer, RecordLockingDataBehavior> dataBehaviorFactory,
      Func<TakeOffSetsViewModel, LockingManager<TakeOffSetsViewModel, TakeOffSetItemViewModel>> lockingManagerFactory, IClipboardContext<TakeOffSetItemViewModel, TakeOffSetClipboardModel[]> clipboardContext,
      ISecurityProvider securityProvider, IActivationContextExecuter activationContextExecuter, UpdateTakeOffSetsOperation.Factory updateTakeOffSetsFactory, IActivationContext activationContext = null)
      : base(clientEventBroker, securityProvider) {
      ActivationContext = activationContext;
      _updateStrategies = updateStrategies;
      _activationContextExecuter = activationContextExecuter;
      _updateTakeOffSetsFactory = updateTakeOffSetsFactory;
      // The factory receives this instance before the other members are set, so the locking
      // manager must not use them at construction.
      _lockingManager = lockingManagerFactory(this);
      DisplayName = Properties.Resources.TakeOffSetHeading;

      _items = takeOffSetProvider.GetTakeOffSets();
      clipboardContext.SetLockScope(LockScope);

      // Assigned before the selection manager is built, because the SelectionManager constructor
      // below is passed this DataBehavior and would otherwise get null.
      DataBehavior = dataBehaviorFactory(this);
      OperationHandler = new OperationHandler(clientEventBroker, LockScope);
      _selectionManager = new SelectionManager<TakeOffSetItemViewModel>(clientEventBroker, LockScope, _items, DataBehavior);

      _activationContextExecuter.SetLockScope(LockScope);
      // Any add or remove in the grid's selected rows republishes the selection, just as the
      // FocusedItem setter does.
      SelectedItems.CollectionChanged += (_, _) => PublishSelection();
    }

    public SearchArea WindowSearchArea => SearchArea.TakeOffSets;

    public SelectionManager<TakeOffSetItemViewModel> _selectionManager { get; }

    /// <summary>
    /// This property is to keep practice with all other windows
    /// </summary>
    public IActivationContext ActivationContext { get; }

    public ISelectionManager SelectionManager => _selectionManager;

    /// <summary>
    /// Any TakeOffSetsActivationContext matches, whatever its id, because this single window shows
    /// every set.
    /// </summary>
    public bool MatchesActivationContext(IActivationContext activationContext) {
      return activationContext is TakeOffSetsActivationContext;
    }

    /// <summary>
    /// Hands out the live Items collection itself, not a snapshot.
    /// </summary>
    public void Handle(GetLineItemsClientRequest<TakeOffSetItemViewModel> message) {
      message.Items = Items;
      message.IsHandled = true;
    }

    public void Handle(GetPasteBuilderPrerequisitesClientRequest<TakeOffSetItemViewModel> message) {
      message.AllItems = Items;

      // The direct cast throws InvalidCastException if the attached view does not implement
      // IHaveAGrid. The sort info is read from the grid on the UI thread.
      var view = (IHaveAGrid)GetView();
      Execute.OnUIThread(() => {
        message.SortInfo = view.Grid.GetSortInfo();
      });

      message.FocusedItemIndex = _selectionManager.FocusedItemIndex;
      message.FocusedColumnFieldName = _selectionManager.FocusedColumn.FieldName;
      message.AvailableFieldsForPaste = BuildAvailableTakeOffSetPasteFields();
      message.IsHandled = true;
    }

    public void Handle(OperationHandlerClientRequest message) {
      message.OperationHandler = OperationHandler;
      message.IsHandled = true;
    }

    public void Handle(TakeOffSetCancelEditClientMessage clientMessage) {
      CancelViewEditing();
    }

    /// <summary>
    /// The set just added from this screen opens, as its Take Off button opens a set, once it is
    /// among the rows (now, or when the set provider has added it).
    /// </summary>
    public void Handle(OpenCreatedTakeOffSetWhenLoadedScopedClientMessage message) {
      // Records the id, then tries to open the set now. If its row is not in Items yet, the id is
      // kept for the later TakeOffSetAdded message.
      _createdTakeOffSetId = message.TakeOffSetId;
      OpenCreatedTakeOffSet();
    }

    public void Handle(TakeOffSetAddedClientMessage message) {
      OpenCreatedTakeOffSet();
    }

    /// <summary>
    /// Example: id X is recorded but X is not yet in Items, so the method returns and X stays
    /// recorded. When TakeOffSetAdded arrives, X is found, the field is cleared and the view
    /// request is published. Clearing the field before publishing means later added messages do not
    /// open the set again.
    /// </summary>
    private void OpenCreatedTakeOffSet() {
      var created = _createdTakeOffSetId == Guid.Empty ? null : Items.FirstOrDefault(item => item.Id == _createdTakeOffSetId);
      if (created == null) {
        return;
      }

      _createdTakeOffSetId = Guid.Empty;
      ClientEventBroker.PublishClientRequest(ViewTakeOffCalculationsAction.ViewTakeOffRequest(created));
    }

    public BindableCollectionEx<TakeOffSetItemViewModel> Items => _items;

    /// <summary>
    /// The grid's focused set (its CurrentItem) and selected sets (its SelectedItems): the
    /// selection the screen's actions and its selection manager follow.
    /// </summary>
    public TakeOffSetItemViewModel FocusedItem {
      get => _focusedItem;
      set {
        _focusedItem = value;
        NotifyOfPropertyChange();
        // The selection is published on every set, even when the same item is assigned again.
        PublishSelection();
      }
    }

    public BindableCollectionEx<TakeOffSetItemViewModel> SelectedItems { get; } = new BindableCollectionEx<TakeOffSetItemViewModel>(false);

    private void PublishSelection() => PublishGridSelection(SelectedItems, _focusedItem, Items);

    public IDataBehavior DataBehavior {
      get { return _dataBehavior; }
      protected set {
        // Reference equality. Assigning the current behavior again raises no property change.
        if (_dataBehavior == value) {
          return;
        }

        _dataBehavior = value;
        NotifyOfPropertyChange(nameof(DataBehavior));
      }
    }

    public OperationHandler OperationHandler {
      get { return _operationHandler; }
      set {
        if (_operationHandler == value) {
          return;
        }

        _operationHandler = value;
        NotifyOfPropertyChange(nameof(OperationHandler));
      }
    }

    public override void PopulateData() {
      RefreshData();
    }

    /// <summary>
    /// Passes on every result from the base class. IsReady is set only after the caller has
    /// enumerated the whole sequence.
    /// </summary>
    public override IEnumerable<IResult> Initialize() {
      foreach (var result in base.Initialize()) {
        yield return result;
      }

      IsReady = true;
    }

    private void RefreshData() {
      _lockingManager.ApplyLocks();
    }

    /// <summary>
    /// The sets themselves come from the take-off set provider, which follows the server; a
    /// refresh only applies the record locks again.
    /// </summary>
    public IEnumerable<IResult> LoadDataChanges(Guid[] toRefresh) {
      RefreshData();
      yield break;
    }

    public IEnumerable<IResult> GridEnterPressedOrDoubleClick(System.Windows.RoutedEventArgs e) {
      var action = GetAction<ViewTakeOffCalculationsAction>();
      // Stops when the action cannot be found (the null falls through to true) or when it reports
      // any failure reason.
      if (action?.CanExecuteFailedReasons.Any() ?? true) {
        yield break;
      }

      // Stops while a cell editor is open, so a double-click or Enter inside an editor does not
      // open the take-off calculations.
      if (DataBehavior.IsCurrentlyEditing) {
        yield break;
      }

      action.Execute();
    }

    public virtual IEnumerable<IResult> OnCopyingToClipboard(CopyingToClipboardEventArgs e) {
      var copyAction = GetAction<CopyAction>();
      // Setting Handled to true suppresses the grid's copy. It does so when no CopyAction exists
      // or the action cannot execute. The method returns null rather than results.
      e.Handled = !(copyAction?.CanExecute ?? false);
      return null;
    }

    public void BeginningEdit(ShowingEditorEventArgs e) {
      // Refuses the editor for locked rows and for rows that are not take-off set items. Otherwise
      // it tries to claim the edit lock for that one id. If the claim fails, the edit is ended and
      // the grid's editing is cancelled.
      if (e.Row is not TakeOffSetItemViewModel item || item.IsLocked) {
        e.Cancel = true;
      } else {
        TaskHelpers.RunAndCatchExceptions(() => {
          if (!DataBehavior.TryBeginEditing(new[] { item.Id })) {
            DataBehavior.EndEdit();
            CancelViewEditing();
          }
        });
      }
      // Stored even when the editor was refused. CellEditEnded then sees this value as the old
      // value.
      _lastBeginEditValue = e.Value;
    }

    public IEnumerable<IResult> CellEditEnded(EditorEventArgs e) {
      if (e.Row is not TakeOffSetItemViewModel takeOffSet) {
        yield break;
      }

      var fieldName = e.Column.FieldName;

      var oldValue = _lastBeginEditValue;
      var newValue = e.Value;

      // If the takeoff is locked, we should not aim to save its data, as it is likely to not be valid and will quite rightly be denied by business rules
      if (takeOffSet.IsLocked) {
        yield return AsyncTask.For(() => DataBehavior.EndEdit(), true);
        Alert.OfWarning(Properties.Resources.TakeOffSetHeading, Properties.Resources.TakeOffSetEditError);
        yield break;
      }

      // When offline, or when the value did not change, the edit lock is released and nothing is
      // saved.
      if (IsOffline || Equals(oldValue, newValue)) {
        yield return AsyncTask.For(() => DataBehavior.EndEdit(), true);
        yield break;
      }

      // The column's FieldName must be the exact name of a TakeOffSetFields member, or Enum.Parse
      // throws.
      var updatedField = (TakeOffSetFields)Enum.Parse(typeof(TakeOffSetFields), fieldName);

      #region Duplicate Name Validation
      if (updatedField == TakeOffSetFields.Name) {
        // The new name is already on the edited row, so any group larger than one means a
        // duplicate. The check covers all rows, and the comparison is case-sensitive. Example:
        // rows "A" and "B"; editing "B" to "A" makes group "A" size 2, so the row reverts to "B"
        // and an error is shown.
        var takeOffSetNameGroups = Items.GroupBy(i => i.Name).ToList();
        if (takeOffSetNameGroups.Any(g => g.Count() > 1)) {
          takeOffSet.Name = oldValue as string;
          Alert.OfError(Properties.Resources.ValidationFailureHeading, Properties.Resources.NameNotUniqueError);
          DataBehavior.EndEdit();
          RefreshData();
          yield break;
        }
      }

      if (updatedField == TakeOffSetFields.ReferenceName) {
        // Reference names are compared after ToUpperInvariant, so "ab" and "AB" collide, unlike
        // names.
        var takeOffSetReferenceNameGroups = Items.GroupBy(i => i.ReferenceName.ToUpperInvariant()).ToList();
        if (takeOffSetReferenceNameGroups.Any(g => g.Count() > 1)) {
          takeOffSet.ReferenceName = oldValue as string;
          Alert.OfError(Properties.Resources.ValidationFailureHeading, Properties.Resources.NameNotUniqueError);
          DataBehavior.EndEdit();
          RefreshData();
          yield break;
        }
      }
      #endregion
      // Recheck that the TakeOffSet is still not locked after the DataBehavior checks have passed and before
      // we actually commit any changes
      if (takeOffSet.IsLocked) {
        // Repeats the lock check, because another user may have locked the set while the checks
        // above ran.
        yield return AsyncTask.For(() => DataBehavior.EndEdit(), true);
        Alert.OfWarning(Properties.Resources.TakeOffSetHeading, "Editing was cancelled due to someone else locking the TakeOff set");
        yield break;
      }
      if (IsOffline || Equals(oldValue, newValue)) {
        yield return AsyncTask.For(() => DataBehavior.EndEdit(), true);
        yield break;
      }

      try {
        //Execute commands
        _updateStrategies
          .First(m => m.Metadata.FieldType == updatedField.GetType() && EnumExtensions.HasFlag(m.Metadata.Field, updatedField))
          .Value.Execute(LockScope, new object[] { takeOffSet }, updatedField, new object[]{newValue}, new[]{oldValue});
      }
      finally {
        // Runs even when the strategy throws, so the edit lock is always released.
        DataBehavior.EndEdit();
      }
    }

    public override OnlineResult GoOnline() {
      // Cancels any open grid edit before reapplying locks, and only then goes online through the
      // base class.
      PerformUiUpdate(RefreshData);
      return base.GoOnline();
    }

    protected override void OnDeactivate(bool close) {
      PerformUiUpdate(() => {
        if (close) {
          // Only a closing window disposes its selection manager. A window that is merely
          // deactivated keeps it.
          SelectionManager.Dispose();
        }
        base.OnDeactivate(close);
      });
    }

    private void CancelViewEditing() {
      // Does nothing when the view is missing or does not implement ICanCancelEditing. Otherwise
      // the cancel runs on the UI thread.
      if (GetView() is ICanCancelEditing canCancelEditingView) {
        Execute.OnUIThread(canCancelEditingView.CancelEditing);
      }
    }

    /// <summary>
    /// Wraps the provided action in a CancelEditing call.
    /// Use when performing actions that require the grid to be refreshed (which, in this case, are all of them as we're dealing with locks).
    /// </summary>
    /// <param name="action">The actual action to perform</param>
    private void PerformUiUpdate(System.Action action) {
      CancelViewEditing();
      action();
    }

    /// <summary>
    /// Builds a list of TakeOffSetFields which can be pasted.  This is everything except 'None' and exclusions.
    /// </summary>
    private IEnumerable<string> BuildAvailableTakeOffSetPasteFields() {
      var temp = new List<string>();
      // Each enum member name is kept unless the member carries ExcludeFromSpecialPasteAttribute
      // or is named "None". The list is returned as an array.
      foreach (var o in Enum.GetValues(typeof(TakeOffSetFields))) {
        var mi = typeof(TakeOffSetFields).GetMember(o.ToString());
        var attribute = mi[0].GetCustomAttribute(typeof(ExcludeFromSpecialPasteAttribute), false);
        if (attribute == null && mi[0].Name != "None") {
          temp.Add(mi[0].Name);
        }
      }

      return temp.ToArray();
    }

    public override IViewLayoutModel CreateDefaultLayoutModel(Guid viewId) {
      return new TakeOffSetsViewLayoutModel { ViewId = viewId };
    }

    /// <summary>
    /// contexts and fields are parallel arrays: fields[i] is the field to change on the set for
    /// contexts[i], so fields must be at least as long as contexts. A context of the wrong type, an
    /// id not in Items, or an unreadable field adds an error and skips that entry, while the rest
    /// still go into a single operation. At most ten errors are shown. The method returns true in
    /// every case.
    /// </summary>
    public bool ExecuteReplace(IActivationContext[] contexts, string[] fields, string searchTerm, string replacementTerm) {
      var errors = new List<string>();

      var operationBuilder = new UpdateTakeOffSetsOperationBuilder(_updateTakeOffSetsFactory);

      for (var i = 0; i < contexts.Length; i++) {
        var context = contexts[i] as TakeOffSetsActivationContext;
        var fieldName = fields[i];

        if (context == null) {
          errors.Add($"{contexts[i].GetType().Name} was not of type {nameof(TakeOffSetsActivationContext)}.");
          continue;
        }

        var takeOffSet = Items.FirstOrDefault(line => line.Id == context.Id);
        if (takeOffSet == null) {
          errors.Add($"No Take Off Set found with Id: {context.Id}.");
          continue;
        }

        string currentValue;
        try {
          currentValue = GetFieldValue(takeOffSet, fieldName);
        }
        catch (Exception e) {
          Log.Error(e, e.Message);
          errors.Add(e.Message);
          continue;
        }

        var newValue = TextReplaceHelperService.ReplaceTextInString(currentValue, searchTerm, replacementTerm, true);

        // Spaces are removed before parsing, so a field given as "Reference Name" maps to
        // ReferenceName. The current value and the replaced value are recorded as the old and new
        // value.
        operationBuilder.AddChange(context.Id, (TakeOffSetFields)Enum.Parse(typeof(TakeOffSetFields), fieldName.Replace(" ", "")), currentValue, newValue);
      }

      if (operationBuilder.HasChanges) {
        // The operation is sent only when at least one entry produced a change.
        OperationHandler.Execute(operationBuilder.GetOperation(LockScope));
      }

      if (errors.Any()) {
        Alert.OfWarning("Replace", "Some values could not be replaced.\r\n" + string.Join(",\r\n", errors.Take(10)));
      }

      return true;
    }

    /// <summary>
    /// Only Name, Description and ReferenceName can be read. Any other valid field throws
    /// NotSupportedException, and ExecuteReplace catches it and logs it as an error.
    /// </summary>
    public string GetFieldValue(object vm, string fieldName) {
      if (vm is not TakeOffSetItemViewModel takeOffSetVm) {
        throw new ArgumentException($"{vm.GetType().Name} is not of type TakeOffSetViewModel.");
      }

      if (!TextReplaceHelperService.CheckField(fieldName, out TakeOffSetFields textField)) {
        throw new ArgumentException($"{fieldName} does not parse to a valid {nameof(TakeOffSetFields)} value.");
      }

      return textField switch {
        TakeOffSetFields.Name => takeOffSetVm.Name,
        TakeOffSetFields.Description => takeOffSetVm.Description,
        TakeOffSetFields.ReferenceName => takeOffSetVm.ReferenceName,
        _ => throw new NotSupportedException($"{textField} does not support replace")
      };
    }
  }
}
