/*
 * Code-behind for the overhead cost schedule grid. It sends grid edits and double clicks to the
 * OverheadCostScheduleViewModel in DataContext and answers event-aggregator messages that change
 * columns, cancel edits, move the selection or copy cells. Column usability flags from messages
 * are stored in fields, so the same Set…Visibility helpers can apply them again when a
 * layout-restored message arrives. User-defined columns are kept in one Guid-keyed dictionary,
 * which the Grid extension calls for generate, remove, update and index reset all share.
 */
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Infrastructure.Controls;
using Calretec.ExpertEstimation.Client.Providers.CostSchedule;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Application = System.Windows.Application;

namespace Calretec.ExpertEstimation.Client.Views.CostSchedules.Overhead
{
  /// <summary>
  ///     Interaction logic for OverheadCostScheduleView.xaml
  /// </summary>
  public partial class OverheadCostScheduleView : ICanCancelEditing, IHaveAGrid, IHaveLockScope, IToggleUnitQuantities, ICanHaveSavvyHelp, IHaveADataContext,
                                                  IHandle<CostScheduleLastItemSelectedClientMessage>, IHandle<CostScheduleCancelEditClientMessage>,
                                                  IHandle<CopySelectedCellsToClipboardClientRequest>, IHandle<OverheadResouceTypeValueColumnsVisibilityUpdatedClientMessage>,
                                                  IHandle<LayoutRestoredClientMessage>,
                                                  IHandle<BestFitOverheadLineNumberClientMessage>, IHandle<RefreshVisibleUserColumnsClientMessage>, IHandle<CancelEditClientMessage>,
                                                  IHandle<EstimatedQuantityColumnUsabilityUpdatedClientMessage>, IHandle<OverheadCostDurationColumnUsabilityUpdatedClientMessage>,
                                                  IHandle<RestoreDynamicColumnsClientRequest>,
                                                  IHandle<ToggleUnitQuantitySummaryColumnScopedClientMessage>, IHandle<ToggleFactorSummaryColumnScopedClientMessage>
  {
    private readonly IDictionary<string, string>                      _unitColumnIndexLookup = new Dictionary<string, string>();
    private readonly IProductEditionProvider                          _productEditionProvider;
    private readonly IUserColumnsProvider                             _userColumnsProvider;
    /// <summary>
    /// Shared record of the user-defined columns on the grid, keyed by Guid. The generate, remove
    /// and update helpers change it, and ResetUserDefinedColumnIndexes reads it after a layout
    /// restore.
    /// </summary>
    private readonly IDictionary<Guid, DevExpress.Xpf.Grid.GridColumn> _userColumns = new Dictionary<Guid, DevExpress.Xpf.Grid.GridColumn>();
    /// <summary>
    /// These flags hold the latest column usability sent by messages, so a layout restore can apply
    /// them again.
    /// </summary>
    private bool                                                      _isDurationColumnReadOnly;
    private bool                                                      _isDurationColumnShownInColumnChooser;
    private bool                                                      _isEstimatedQuantityColumnReadOnly;
    private bool                                                      _isEstimatedQuantityColumnShownInColumnChooser;
    private bool                                                      _isResourceTypeValueColumnsShownInColumnChooser;

    public OverheadCostScheduleView(IProductEditionProvider productEditionProvider, IUserColumnsProvider userColumnsProvider, HelpMeSavvyCommand helpMeSavvyCommand)
    {
      _productEditionProvider = productEditionProvider;
      _userColumnsProvider = userColumnsProvider;
      HelpMeSavvyCommand = helpMeSavvyCommand;

      InitializeComponent();

      // The column chooser is built by a custom factory that is given the same help command as the
      // view.
      CostScheduleItems.View.ColumnChooserFactory = new CustomColumnChooserFactory(helpMeSavvyCommand);

      // Only the estimated quantity flags get a start value. The duration and resource-type flags
      // stay false, so a layout restore before any usability message hides those columns and keeps
      // them out of the chooser.
      _isEstimatedQuantityColumnShownInColumnChooser = true;
      _isEstimatedQuantityColumnReadOnly = false;

      // Unhooked in the handler after its first run.
      Loaded += CostScheduleViewLoaded;
    }

    /// <summary>
    /// A double click opens the row's cost estimate.
    /// </summary>
    private void TableView_OnRowDoubleClick(object sender, RowDoubleClickEventArgs e)
    {
      (DataContext as OverheadCostScheduleViewModel)?.OpenCostEstimate(Grid.GetRow(e.HitInfo.RowHandle) as OverheadCostScheduleItemViewModel);
    }

    /// <summary>
    /// A cell opens only when the screen can change its field (an update strategy takes it), so
    /// no typed value stays on a row that the server never got.
    /// </summary>
    private void TableView_OnShowingEditor(object sender, ShowingEditorEventArgs e)
    {
      // The comparison with true also cancels the editor when DataContext is not an
      // OverheadCostScheduleViewModel, because the null-conditional call then yields null.
      e.Cancel = (DataContext as OverheadCostScheduleViewModel)?.CanEditField(e.Row as OverheadCostScheduleItemViewModel, e.Column.FieldName) != true;
    }

    /// <summary>
    /// The edited value goes to the screen, which hands it to the field's update strategy.
    /// </summary>
    private void TableView_OnCellValueChanged(object sender, CellValueChangedEventArgs e)
    {
      // Rows of any other type are ignored. The single row goes in a one-element array, along with
      // the old value.
      if (e.Row is OverheadCostScheduleItemViewModel row)
      {
        (DataContext as OverheadCostScheduleViewModel)?.UpdateField(new[] { row }, e.Column.FieldName, e.Value, e.OldValue);
      }
    }

    public void CancelEditing()
    {
      // Both steps run on the UI thread through Caliburn's Execute. The formula editor's changes
      // are discarded first, then the row edit is cancelled.
      Execute.OnUIThread(() =>
                    {
                      HandleFormulaEditorCancel();
                      CostScheduleItems.View.CancelRowEdit();
                    });
    }

    public ICommand HelpMeSavvyCommand { get; set; }

    public void Handle(BestFitOverheadLineNumberClientMessage clientMessage)
    {
      // Recomputes the line-number column's minimum width from the current nesting depth.
      ApplyLineNumberBestFit();
    }

    public void Handle(CancelEditClientMessage clientMessage)
    {
      // Unlike CostScheduleCancelEditClientMessage, this cancels the row edit directly, without
      // UI-thread marshalling and without discarding formula editor changes.
      Grid.View.CancelRowEdit();
    }

    public void Handle(CopySelectedCellsToClipboardClientRequest message)
    {
      // Marks the request as answered and returns the grid's own clipboard formats for the
      // selected cells.
      message.IsHandled = true;
      message.ClipboardFormats = Grid.GetSelectedContentsForClipboard();
    }

    public void Handle(CostScheduleCancelEditClientMessage clientMessage)
    {
      CancelEditing();
    }

    public void Handle(CostScheduleLastItemSelectedClientMessage clientMessage)
    {
      TableView.MoveLastRow();
    }

    public void Handle(LayoutRestoredClientMessage clientMessage)
    {
      // The line-number width, the cached column flags and the user-column indexes are all applied
      // again after a layout restore.
      ApplyLineNumberBestFit();
      SetResourceTypeValueColumnsVisibility();
      SetEstimatedQuantityColumnVisibility();
      SetDurationColumnVisibility();
      ResetUserDefinedColumnIndexes();
    }

    public void Handle(EstimatedQuantityColumnUsabilityUpdatedClientMessage clientMessage)
    {
      _isEstimatedQuantityColumnShownInColumnChooser = clientMessage.IsColumnInColumnChooser;
      _isEstimatedQuantityColumnReadOnly = clientMessage.IsColumnReadOnly;
      SetEstimatedQuantityColumnVisibility();
    }

    public void Handle(OverheadCostDurationColumnUsabilityUpdatedClientMessage clientMessage)
    {
      _isDurationColumnShownInColumnChooser = clientMessage.IsColumnInColumnChooser;
      _isDurationColumnReadOnly             = clientMessage.IsColumnReadOnly;
      SetDurationColumnVisibility();
    }

    public void Handle(OverheadResouceTypeValueColumnsVisibilityUpdatedClientMessage message)
    {
      _isResourceTypeValueColumnsShownInColumnChooser = message.IsColumnInColumnChooser;
      SetResourceTypeValueColumnsVisibility();
    }

    public void Handle(RefreshVisibleUserColumnsClientMessage message)
    {
      // Added columns are generated first, then removed ones are dropped, then the remaining ones
      // are updated, all against the shared _userColumns map.
      GenerateUserColumns(message.Added);
      RemoveUserColumns(message.Removed);
      UpdateUserColumns(message.Updated);
    }

    public ZoomableGridControl Grid
    {
      get { return CostScheduleItems; }
    }

    /// <summary>
    /// Only set through SetLockScope.
    /// </summary>
    public Guid LockScope { get; private set; }

    #region Implementation of IHaveLockScope

    public void SetLockScope(Guid lockScope)
    {
      LockScope = lockScope;
    }

    #endregion


    private void CostScheduleViewLoaded(object sender, RoutedEventArgs e)
    {
      // Unsubscribing makes the data refresh run only on the first Loaded, since WPF raises Loaded
      // again each time the view is re-attached to the visual tree.
      Loaded -= CostScheduleViewLoaded;

      Grid.RefreshData();
    }

    public void Handle(RestoreDynamicColumnsClientRequest message)
    {
      // Rebuilds the user columns from the provider's schedule columns instead of a message
      // payload, then marks the request handled.
      GenerateUserColumns(_userColumnsProvider.ScheduleUserColumns);
      message.IsHandled = true;
    }

    private void HandleFormulaEditorCancel()
    {
      var activeEditor = CostScheduleItems.View.ActiveEditor;
      // Only a FormulaEditor in the active cell gets its changes discarded. Other editors and a
      // missing editor are left alone.
      if (activeEditor?.EditCore is FormulaEditor formulaEditor)
      {
        formulaEditor.DisgardChanges();
      }
    }

    private void ResetUserDefinedColumnIndexes()
    {
      Grid.ResetUserDefinedColumnIndexes(_userColumns);
    }

    private void GenerateUserColumns(IEnumerable<UserColumnModel> columns)
    {
      Grid.GenerateUserColumns(columns, _userColumns, FindResource("UserColumnStyle") as Style);
    }

    private void RemoveUserColumns(IEnumerable<UserColumnModel> columns)
    {
      Grid.RemoveUserColumns(columns, _userColumns);
    }

    private void UpdateUserColumns(IEnumerable<UserColumnModel> columns)
    {
      Grid.UpdateUserColumns(columns, _userColumns);
    }

    private void SetResourceTypeValueColumnsVisibility()
    {
      // Hiding happens only when the columns leave the chooser. When they are allowed, Visible is
      // not touched, so the user's own choice stays in place.
      if (!_isResourceTypeValueColumnsShownInColumnChooser)
      {
        LabourRate.Visible = false;
        LabourTotal.Visible = false;
        MaterialRate.Visible = false;
        MaterialTotal.Visible = false;
        PlantRate.Visible = false;
        PlantTotal.Visible = false;
        SubcontractRate.Visible = false;
        SubcontractTotal.Visible = false;
        OtherRate.Visible = false;
        OtherTotal.Visible = false;
      }

      LabourRate.ShowInColumnChooser = _isResourceTypeValueColumnsShownInColumnChooser;
      LabourTotal.ShowInColumnChooser = _isResourceTypeValueColumnsShownInColumnChooser;
      MaterialRate.ShowInColumnChooser = _isResourceTypeValueColumnsShownInColumnChooser;
      MaterialTotal.ShowInColumnChooser = _isResourceTypeValueColumnsShownInColumnChooser;
      PlantRate.ShowInColumnChooser = _isResourceTypeValueColumnsShownInColumnChooser;
      PlantTotal.ShowInColumnChooser = _isResourceTypeValueColumnsShownInColumnChooser;
      SubcontractRate.ShowInColumnChooser = _isResourceTypeValueColumnsShownInColumnChooser;
      SubcontractTotal.ShowInColumnChooser = _isResourceTypeValueColumnsShownInColumnChooser;
      OtherRate.ShowInColumnChooser = _isResourceTypeValueColumnsShownInColumnChooser;
      OtherTotal.ShowInColumnChooser = _isResourceTypeValueColumnsShownInColumnChooser;
    }

    private void ApplyLineNumberBestFit()
    {
      // The hard cast requires DataContext to be an OverheadCostScheduleViewModel and throws
      // InvalidCastException otherwise. The width is 40 plus 16 per level below the first: depth 1
      // gives 40, and depth 3 gives 40 + 2 × 16 = 72.
      var depth = NestedItemHelper.GetMaxDepth(((OverheadCostScheduleViewModel)DataContext).Items);
      ((GridColumn)CostScheduleItems.Columns["Model.LineNumber"]).MinWidth = 40 + (depth - 1) * 16;
    }

    private void GettingStartedAddButton_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      var button = (FrameworkElement)sender;
      // Focus moves to the getting-started add button each time it becomes visible.
      if (button.IsVisible)
      {
        button.Focus();
      }
    }

    private void SetEstimatedQuantityColumnVisibility()
    {
      // Same pattern as the resource-type columns: hide only when the column leaves the chooser.
      // ReadOnly is set on its own from the second flag.
      if (!_isEstimatedQuantityColumnShownInColumnChooser)
      {
        EstimatedQuantity.Visible = false;
      }

      EstimatedQuantity.ShowInColumnChooser = _isEstimatedQuantityColumnShownInColumnChooser;
      EstimatedQuantity.ReadOnly = _isEstimatedQuantityColumnReadOnly;
    }

    private void SetDurationColumnVisibility()
    {
      if (!_isDurationColumnShownInColumnChooser)
      {
        // Duration and DurationType share both flags, so they are always hidden, offered or locked
        // together.
        Duration.Visible = false;
        DurationType.Visible = false;
      }
      Duration.ShowInColumnChooser = _isDurationColumnShownInColumnChooser;
      DurationType.ShowInColumnChooser = _isDurationColumnShownInColumnChooser;
      Duration.ReadOnly = _isDurationColumnReadOnly;
      DurationType.ReadOnly = _isDurationColumnReadOnly;
    }

    [HandleOnMainThread]
    public void Handle(ToggleUnitQuantitySummaryColumnScopedClientMessage message)
    {
      // FindResource throws if the key is missing. The as-cast yields null if the resource is not
      // a Style.
      var columnStyle = FindResource("CostScheduleUnitSummaryColumnStyle") as Style;

      // The unit, the rate-or-quantity choice and the checked state from the message decide which
      // summary column is toggled.
      CostScheduleItems.ToggleUnitSummaryColumn(message.Unit, message.IsRate, message.IsChecked, columnStyle);
    }

    [HandleOnMainThread]
    public void Handle(ToggleFactorSummaryColumnScopedClientMessage message)
    {
      // Factor summary columns use the carbon factor numeric style, not the unit summary style.
      var columnStyle = FindResource("CarbonFactorNumericColumnStyle") as Style;

      Grid.ToggleFactorSummaryColumn(message.Factor, message.IsChecked, columnStyle, false);
    }
  }
}
