/*
 * Code-behind for the resources grid and tree list. It reacts to event-aggregator messages by
 * setting column visibility, column-chooser presence and read-only state, by managing user-defined
 * and summary columns, and by moving tree focus. Cell edits are passed on to
 * ResourceExplorerViewModel. The flags that the column-visibility messages cache in fields are
 * applied again whenever a layout is restored. The two Loaded handlers run once and then detach,
 * and OnLoaded needs a DataContext that implements IHaveLockScope.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using DevExpress.Data.TreeList;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Models;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CashFlow.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp;

namespace Calretec.ExpertEstimation.Client.Views.Resources
{
    /// <summary>
    /// Interaction logic for ResourceExplorerView.xaml
    /// </summary>
    public partial class ResourceExplorerView :
        ICanCancelEditing,
        IHaveAGrid,
        IHaveLockScope,
        IHaveATreeList,
        ICanHaveSavvyHelp,
        IHaveADataContext,
        IToggleUnitQuantities,
        IHandle<CopySelectedCellsToClipboardClientRequest>,
        IHandle<ResourceExplorerSellRateColumnVisibilityUpdatedClientMessage>,
        IHandle<LayoutRestoredClientMessage>,
        IHandle<ResourceTypesChangedClientMessage>,
        IHandle<ResourcesUseTemplatesClientMessage>,
        IHandle<UsabilityUpdatedClientMessage>,
        IHandle<CashFlowScenarioOptionsUpdatedClientMessage>,
        IHandle<IsReadyChangedClientMessage>,
        IHandle<ResourceFoldersAboutToBeRemovedClientMessage>,
        IHandle<ResourceExplorerDurationColumnVisibilityUpdatedClientMessage>,
        IHandle<ResourceExplorerUnitsPerDayColumnVisibilityUpdatedClientMessage>,
        IHandle<ResourceExplorerSpreadsheetLinkColumnVisibilityUpdatedClientMessage>,
        IHandle<ToggleUnitQuantitySummaryColumnScopedClientMessage>,
        IHandle<ToggleFactorSummaryColumnScopedClientMessage>,
        IHandle<RestoreDynamicColumnsClientRequest>,
        IHandle<RefreshVisibleResourceUserColumnsClientMessage>
    {
        /// <summary>
        /// Source of the full set of resource user columns, read only when a
        /// RestoreDynamicColumnsClientRequest arrives.
        /// </summary>
        private readonly Providers.CostSchedule.IUserColumnsProvider _userColumnsProvider;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;

        /// <summary>
        /// Each ShownInColumnChooser/ReadOnly pair is cached from its visibility message and read
        /// by the matching Set*Visibility method, so a layout restore can apply the latest values
        /// again.
        /// </summary>
        private bool _isDurationColumnReadOnly;
        private bool _isDurationColumnsShownInColumnChooser;
        private bool _isSellRateColumnReadOnly;
        private bool _isSellRateColumnShownInColumnChooser;
        private bool _isSpreadsheetLinkColumnReadOnly;
        private bool _isSpreadsheetLinkColumnShownInColumnChooser;
        private bool _isUnitsPerDayColumnReadOnly;
        private bool _isUnitsPerDayColumnShownInColumnChooser;
        /// <summary>
        /// Map from user-column id to its grid column, shared by the grid extension calls that
        /// generate, remove, update and re-index user columns.
        /// </summary>
        private readonly IDictionary<Guid, GridColumn> _userColumns = new Dictionary<Guid, GridColumn>();

        /// <summary>
        /// Set by ResourceTypesChangedClientMessage and not cleared anywhere in this class, so
        /// every later resources-changed call refreshes the grid data.
        /// </summary>
        private bool _refreshGroupsRequired;
        /// <summary>
        /// Holds the last value applied by UpdateResourceCalculationColumnState, which the
        /// layout-restore handler applies again.
        /// </summary>
        private bool _showResourceCalculation;
        /// <summary>
        /// Inverse of the escalation flag, taken from the active cash-flow scenario only.
        /// </summary>
        private bool _hideEscalationColumns;

        public ResourceExplorerView(Providers.CostSchedule.IUserColumnsProvider userColumnsProvider, ICurrentProjectInformationProvider currentProjectInformationProvider,
            HelpMeSavvyCommand helpMeSavvyCommand)
        {
            _userColumnsProvider = userColumnsProvider;
            _currentProjectInformationProvider = currentProjectInformationProvider;
            // Named elements such as ProjectResources, SellRate and TreeList only exist after
            // InitializeComponent, so every later line depends on this call coming first.
            InitializeComponent();
            ProjectResources.View.ShowFilterPanelMode = ShowFilterPanelMode.ShowAlways;
            // Column chooser windows are built by a custom factory that receives the help command.
            ProjectResources.View.ColumnChooserFactory = new CustomColumnChooserFactory(helpMeSavvyCommand);
            Loaded += OnLoaded;
            Grid.Loaded += GridOnLoaded;
            HelpMeSavvyCommand = helpMeSavvyCommand;
        }

        public void CancelEditing()
        {
            // Marshalled to the UI thread so callers on any thread can cancel the grid's pending
            // row edit.
            Execute.OnUIThread(() => ProjectResources.View.CancelRowEdit());
        }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        public ICommand HelpMeSavvyCommand { get; set; }

        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            // Marks the request as handled and fills it with the grid's clipboard formats for the
            // selected cells.
            message.IsHandled = true;
            message.ClipboardFormats = Grid.GetSelectedContentsForClipboard();
        }

        public void Handle(CashFlowScenarioOptionsUpdatedClientMessage message)
        {
            // Messages for inactive scenarios are ignored. For the active one, enabling escalation
            // only updates the flag and leaves the two escalation columns as they are, and
            // disabling it hides both.
            if (!message.IsActiveScenario)
            {
                return;
            }
            _hideEscalationColumns = !message.IsEscalationEnabled;
            if (!_hideEscalationColumns)
            {
                return;
            }
            EscalationValue.Visible = false;
            ValueInProjectIncEscalation.Visible = false;
        }

        public void Handle(IsReadyChangedClientMessage clientMessage)
        {
            // Focuses the getting-started button only once the view is ready and the button is
            // actually on screen.
            if (clientMessage.IsReady && GettingStartedAddButton.IsVisible)
            {
                GettingStartedAddButton.Focus();
            }
        }

        public void Handle(LayoutRestoredClientMessage clientMessage)
        {
            // Applies the cached column flags again, then re-indexes the user columns, collapses
            // the tree and opens only the root. It then focuses the first visible node, which must
            // exist because its Content is read without a null check, and finally restores the
            // resource-calculation column state.
            SetSellRateColumnVisibility();
            SetDurationColumnVisibility();
            SetUnitsPerDayColumnVisibility();
            SetBaseRateSpreadsheetLinkColumnVisibility();
            SetSellRateSpreadsheetLinkColumnVisibility();
            ResetUserDefinedColumnIndexes();
            TreeList.CollapseAllNodes();
            ExpandRootNode(false);
            TreeListNode firstNode = TreeList.GetNodeByVisibleIndex(0);
            FocusNode(firstNode.Content);
            UpdateResourceCalculationColumnState(_showResourceCalculation);
        }

        public void Handle(ResourceExplorerDurationColumnVisibilityUpdatedClientMessage clientMessage)
        {
            // Each visibility handler stores the flags first and then applies them, so a later
            // layout restore can reuse the same values.
            _isDurationColumnsShownInColumnChooser = clientMessage.IsColumnInColumnChooser; 
            _isDurationColumnReadOnly = clientMessage.IsColumnReadOnly;
            SetDurationColumnVisibility();
        }

        public void Handle(ResourceExplorerSellRateColumnVisibilityUpdatedClientMessage clientMessage)
        {
            _isSellRateColumnShownInColumnChooser = clientMessage.IsColumnInColumnChooser;
            _isSellRateColumnReadOnly = clientMessage.IsColumnReadOnly;
            SetSellRateColumnVisibility();
        }

        public void Handle(ResourceExplorerSpreadsheetLinkColumnVisibilityUpdatedClientMessage clientMessage)
        {
            // One flag pair drives both the base-rate and the sell-rate spreadsheet-link columns.
            _isSpreadsheetLinkColumnShownInColumnChooser = clientMessage.IsColumnInColumnChooser;
            _isSpreadsheetLinkColumnReadOnly = clientMessage.IsColumnReadOnly;
            SetBaseRateSpreadsheetLinkColumnVisibility();
            SetSellRateSpreadsheetLinkColumnVisibility();
        }

        public void Handle(ResourceExplorerUnitsPerDayColumnVisibilityUpdatedClientMessage clientMessage)
        {
            _isUnitsPerDayColumnShownInColumnChooser = clientMessage.IsColumnInColumnChooser;
            _isUnitsPerDayColumnReadOnly = clientMessage.IsColumnReadOnly;
            SetUnitsPerDayColumnVisibility();
        }

        /// <summary>
        /// Refreshes the data on the UI thread, but only after resource types have changed at least
        /// once.
        /// </summary>
        public void HandleResourcesChangedClientMessage(ResourcesChangedClientMessage message)
        {
            if (_refreshGroupsRequired)
            {
                Execute.OnUIThread(() => ProjectResources.RefreshData());
            }
        }

        public void Handle(ResourcesUseTemplatesClientMessage message)
        {
            // Resource-template usage feeds the resource-calculation column state, as usability
            // updates do below.
            UpdateResourceCalculationColumnState(message.AreUsed);
        }

        public void Handle(ResourceTypesChangedClientMessage message)
        {
            _refreshGroupsRequired = true;
        }

        public void Handle(UsabilityUpdatedClientMessage message)
        {
            UpdateResourceCalculationColumnState(message.FeatureUsage.HasResourceCalculationTemplatesUsed);
        }


        /// <summary>
        /// When the selection is a folder that is not being removed, nothing happens. Otherwise
        /// focus moves to the nearest node that survives the removal, and if no such node exists
        /// focus is left where it is.
        /// </summary>
        public void Handle(ResourceFoldersAboutToBeRemovedClientMessage clientMessage)
        {
            var viewModel = TreeListControl.SelectedItem as FolderItemViewModel;
            if (viewModel != null && !clientMessage.Ids.Contains(viewModel.Id))
            {
                return;
            }
            var currentNode = TreeList.GetNodeByContent(viewModel);
            if (currentNode == null)
            {
                return;
            }
            var parentNode = GetNextLivingParentModel(currentNode, clientMessage.Ids);
            if (parentNode == null)
            {
                return;
            }
            TreeList.FocusNode(parentNode.Content);
        }

        /// <summary>
        /// Walks up from currentNode. A non-folder node is returned as is, a removed folder
        /// recurses to its parent, and passing above the root yields null. Example: removing {B, C}
        /// with C selected under B under A checks C, then B, and returns A.
        /// </summary>
        private TreeListNode GetNextLivingParentModel(TreeListNode currentNode, Guid[] removedIds)
        {
            if (currentNode == null)
            {
                return null;
            }

            if (!(currentNode.Content is FolderItemViewModel viewModel))
            {
                return currentNode;
            }

            if (removedIds.Contains(viewModel.Id))
            {
                return GetNextLivingParentModel(currentNode.ParentNode, removedIds);
            }
            return currentNode;
        }

        /// <summary>
        /// Grid and ProjectResources are the same control. Grid is the name used by IHaveAGrid
        /// callers and the grid extension methods.
        /// </summary>
        public ZoomableGridControl Grid => ProjectResources;

        public void CollapseRootNode(bool collapseAll)
        {
            TreeList.CollapseRootNode(collapseAll);
        }

        public void ExpandRootNode(bool expandAll)
        {
            TreeList.ExpandRootNode(expandAll);
        }

        public void ExpandNodeFor(object expandModel)
        {
            TreeList.ExpandNodeFor(expandModel);
        }

        public void FocusNode(object model)
        {
            TreeList.FocusNode(model);
        }

        public Guid LockScope { get; private set; }

        private void TableViewPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return is swallowed only when no cell editor is open. During editing, Enter still
            // reaches the grid's default handling.
            if (!(sender is DataViewBase dataView) || e.Key != Key.Return || dataView.IsEditing)
            {
                return;
            }
            e.Handled = true;
        }

        private void GridOnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Detaches itself so the summary columns are added only on the first load.
            Grid.Loaded -= GridOnLoaded;

            foreach (var column in Grid.Columns)
            {
                // Only columns tagged with non-rate unit data get a custom summary, formatted to
                // three decimals, for example 1234.5 shown as 1,234.500 in an en-US culture. The
                // total summary is recalculated once after the loop.
                var unitData = column.Tag as UnitRibbonActionData;
                if (unitData != null && !unitData.IsRate)
                {
                    Grid.AddCustomSummaryColumnToGrid(column, "{0:N3}");
                }
            }
            Grid.UpdateTotalSummary();
        }


        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Also detaches itself. The DataContext cast throws if the view model does not
            // implement IHaveLockScope.
            Loaded -= OnLoaded;
            LockScope = ((IHaveLockScope)DataContext).LockScope;

            // In editions without resource calculation, the column cannot be edited and its
            // visibility follows whether calculation templates are used in the project.
            if (!ViewModels.CostEstimates.FeatureInspector.IsResourceCalculationAvailable(_currentProjectInformationProvider.CurrentEdition))
            {
                ResourceCalculationResult.AllowEditing = DefaultBoolean.False;

                UpdateResourceCalculationColumnState(_currentProjectInformationProvider.FeatureUsageTotals.HasResourceCalculationTemplatesUsed);
            }
        }

        private void SetSellRateColumnVisibility()
        {
            // When the column is left out of the chooser it is also hidden, since the user could
            // not show it again. When it is in the chooser, its current visibility is left to the
            // user. The read-only state is set independently of both.
            if (!_isSellRateColumnShownInColumnChooser)
            {
                SellRate.Visible = false;
            }

            SellRate.ShowInColumnChooser = _isSellRateColumnShownInColumnChooser;
            SellRate.ReadOnly = _isSellRateColumnReadOnly;
        }

        private void SetDurationColumnVisibility()
        {
            // Duration and DurationType always share the same visibility, chooser and read-only
            // settings.
            if (!_isDurationColumnsShownInColumnChooser)
            {
                Duration.Visible = false;
                DurationType.Visible = false;
            }

            Duration.ShowInColumnChooser = _isDurationColumnsShownInColumnChooser;
            DurationType.ShowInColumnChooser = _isDurationColumnsShownInColumnChooser;
            Duration.ReadOnly = _isDurationColumnReadOnly;
            DurationType.ReadOnly = _isDurationColumnReadOnly;
        }

        private void UpdateResourceCalculationColumnState(bool showColumn)
        {
            // In editions that include resource calculation this returns at once, so the column
            // keeps its layout state and _showResourceCalculation is left unchanged.
            if (ViewModels.CostEstimates.FeatureInspector.IsResourceCalculationAvailable(_currentProjectInformationProvider.CurrentEdition))
            {
                return;
            }

            _showResourceCalculation = showColumn;
            ResourceCalculationResult.Visible = showColumn;
            ResourceCalculationResult.ShowInColumnChooser = showColumn;
        }

        private void TreeList_OnCustomColumnSort(object sender, TreeListCustomColumnSortEventArgs e)
        {
            // Sort order of resource categories is decided entirely by ResourceHelper.
            ResourceHelper.SortResourceCategories(e);
        }

        /// <summary>
        /// A folder's edited name goes to the screen, which hands it to the field's update strategy.
        /// </summary>
        private void TreeList_OnCellValueChanged(object sender, TreeListCellValueChangedEventArgs e)
        {
            // Only folder rows are forwarded here. Nothing is sent if the DataContext is not a
            // ResourceExplorerViewModel.
            if (e.Row is FolderItemViewModel folder)
            {
                (DataContext as ResourceExplorerViewModel)?.UpdateFolderField(folder, e.Column.FieldName, e.Value, e.OldValue);
            }
        }

        private void GettingStartedAddButton_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Focuses the button each time it becomes visible, in addition to the ready-state
            // handler above.
            var button = (FrameworkElement)sender;
            if (button.IsVisible)
            {
                button.Focus();
            }
        }

        private void SetUnitsPerDayColumnVisibility()
        {
            // Same rule as the sell-rate column: hidden when left out of the chooser, otherwise
            // visibility is left to the user.
            if (!_isUnitsPerDayColumnShownInColumnChooser)
            {
                UnitsPerDay.Visible = false;
            }

            UnitsPerDay.ShowInColumnChooser = _isUnitsPerDayColumnShownInColumnChooser;
            UnitsPerDay.ReadOnly = _isUnitsPerDayColumnReadOnly;
        }

        private void SetBaseRateSpreadsheetLinkColumnVisibility()
        {
            if (!_isSpreadsheetLinkColumnShownInColumnChooser)
            {
                // The base-rate and sell-rate spreadsheet-link methods apply the same flag pair
                // and are always called together.
                BaseRateSpreadSheetLink.Visible = false;
            }

            BaseRateSpreadSheetLink.ShowInColumnChooser = _isSpreadsheetLinkColumnShownInColumnChooser;
            BaseRateSpreadSheetLink.ReadOnly = _isSpreadsheetLinkColumnReadOnly;
        }

        private void SetSellRateSpreadsheetLinkColumnVisibility()
        {
            if (!_isSpreadsheetLinkColumnShownInColumnChooser)
            {
                SellRateSpreadSheetLink.Visible = false;
            }

            SellRateSpreadSheetLink.ShowInColumnChooser = _isSpreadsheetLinkColumnShownInColumnChooser;
            SellRateSpreadSheetLink.ReadOnly = _isSpreadsheetLinkColumnReadOnly;
        }

        public void Handle(RestoreDynamicColumnsClientRequest message)
        {
            // Regenerates every resource user column from the provider, then marks the request
            // handled.
            GenerateUserColumns(_userColumnsProvider.ResourceUserColumns);
            message.IsHandled = true;
        }

        private void ResetUserDefinedColumnIndexes()
        {
            // Re-indexes the tracked user columns, which the layout-restore handler does after
            // applying the column flags.
            Grid.ResetUserDefinedColumnIndexes(_userColumns);
        }

        private void GenerateUserColumns(IEnumerable<ClientInfrastructure.Models.ProjectProperties.UserColumnModel> columns)
        {
            // The style comes from a resource lookup. If that resource is not a Style, null is
            // passed on.
            Grid.GenerateUserColumns(columns, _userColumns, FindResource("ResourceUserColumnStyle") as Style);
        }

        private void RemoveUserColumns(IEnumerable<ClientInfrastructure.Models.ProjectProperties.UserColumnModel> columns)
        {
            Grid.RemoveUserColumns(columns, _userColumns);
        }

        private void UpdateUserColumns(IEnumerable<ClientInfrastructure.Models.ProjectProperties.UserColumnModel> columns)
        {
            Grid.UpdateUserColumns(columns, _userColumns);
        }

        [HandleOnMainThread]
        public void Handle(ToggleUnitQuantitySummaryColumnScopedClientMessage message)
        {
            // Unit summary columns are toggled with an unstyled summary style, and the unit, rate
            // flag and checked state are taken from the message.
            var unstyledSummaryStyle = FindResource("UnstyledUnitSummaryColumnStyle") as Style;
            Grid.ToggleUnitSummaryColumn(message.Unit, message.IsRate, message.IsChecked, unstyledSummaryStyle);
        }

        [HandleOnMainThread]
        public void Handle(ToggleFactorSummaryColumnScopedClientMessage message)
        {
            var numericColumnStyle = FindResource("CarbonFactorNumericColumnStyle") as Style;
            // Factor summary columns use the numeric style. The null and true arguments go
            // unchanged to the grid extension.
            Grid.ToggleFactorSummaryColumn(message.Factor, message.IsChecked, numericColumnStyle, null, true);
        }

        public void Handle(RefreshVisibleResourceUserColumnsClientMessage message)
        {
            // Applies the message in a fixed order: added columns first, then removed, then
            // updated, all against the same _userColumns map.
            GenerateUserColumns(message.Added);
            RemoveUserColumns(message.Removed);
            UpdateUserColumns(message.Updated);
        }

        private void ProjectResourcesOnCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs args)
        {
            // Only the carbon-profile allocations column is rewritten, and only when its value is
            // an allocation collection. Example: ("Steel", 1.5) and ("Concrete", no multiplier)
            // display as "Steel, 1.5;Concrete".
            if (args.Column == CarbonProfileAllocations)
            {
                if (args.Value is IReadOnlyCollection<ResourceCarbonProfileAllocationItemModel> allocations)
                {
                    args.DisplayText = string.Join(";", allocations
                        .Select(GetClipboardFormat));
                }
            }
        }

        private static string GetClipboardFormat(ResourceCarbonProfileAllocationItemModel item)
        {
            // Without a multiplier only the profile name is shown. The multiplier uses the
            // invariant culture, so its decimal separator is always "." whatever the user's
            // locale.
            if (!item.Multiplier.HasValue)
            {
                return item.CarbonProfileName;
            }

            return item.CarbonProfileName + ", " +
                   item.Multiplier.Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The edited value goes to the screen, which hands it to the field's update strategy.
        /// </summary>
        private void TableView_OnCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // A single edited row is wrapped in an array because UpdateField takes a collection of
            // rows.
            if (e.Row is ResourceItemViewModel row)
            {
                (DataContext as ResourceExplorerViewModel)?.UpdateField(new[] { row }, e.Column.FieldName, e.Value, e.OldValue);
            }
        }

        private void TableViewOnGetIsEditorActivationAction(object sender, GetIsEditorActivationActionEventArgs e)
        {
            // Only key-driven activation in the allocations column is adjusted. Space opens the
            // editor, and Escape cancels an activation the grid had already chosen.
            if (e.Column == CarbonProfileAllocations && e.KeyDownEventArgs != null)
            {
                var key = e.KeyDownEventArgs.Key;

                if (key == Key.Space)
                {
                    e.IsActivationAction = true;
                }
                else if (key == Key.Escape && e.IsActivationAction)
                {
                    e.IsActivationAction = false;
                }
            }
        }
    }
}
