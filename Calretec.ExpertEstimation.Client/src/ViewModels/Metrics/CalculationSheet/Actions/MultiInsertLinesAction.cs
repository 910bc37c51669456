/*
 * Ribbon and shortcut action, placed under the insert-line parent, that inserts a user-chosen
 * number of lines into the calculation sheet relative to the current selection. Selection messages
 * store the selected lines in a field, which also feeds CanExecuteFailedReasons with a
 * no-selection reason. BuildOperation asks for the count in a modal dialog and returns an
 * InsertLineOperation. It returns ReversibleOperationBase.Stop instead when nothing is selected,
 * when the dialog is not confirmed, or when the count is below one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.InsertMultipleItems;
using Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Manage.Metrics.CalculationSheet;
using ViewIds = Calretec.ExpertEstimation.Constants.ViewIds;
using ClientInfrastructureContent = Calretec.ExpertEstimation.ClientInfrastructure.Content;

namespace Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Actions;

[RibbonOwnerViewId(ViewIds.MetricCalculationSheets)]
[RibbonItemParent(typeof(InsertLineParentActionBase))]
[Privilege(typeof(MultiInsertLinePrivilege))]
[AppearsOnContextMenu(false)]
[RibbonGroup(RibbonGroup.HomeMetricCalculationSheetsEdit, 1)]
[RibbonKeyTip("M")]
[RibbonGlyph("InsertItem", ClientInfrastructureContent.IconSize.Size14)]
[RibbonCaption("Insert Multiple Lines")]
[RibbonToolTip("Create an arbitrary number of new lines above the selected line.")]
[Shortcut(ModifierKeys.Control | ModifierKeys.Shift, Key.Insert)]
public class MultiInsertLinesAction : ReadOnlyAwareReversibleActionBase, IHandle<SelectionChangedClientMessage<MetricCalculationSheetLineViewModel>>, IButtonAction
{
    private readonly IModalDialogProvider _modalDialogProvider;
    private readonly InsertLineOperation.Factory _insertOperationFactory;
    private readonly InsertMultipleItemsViewModel.Factory _insertMultipleItemsViewModelFactory;
    /// <summary>
    /// Null until the first selection message arrives, then replaced by each message.
    /// </summary>
    private MetricCalculationSheetLineViewModel[] _selectedLines;

    public MultiInsertLinesAction(
        IModalDialogProvider modalDialogProvider,
        InsertLineOperation.Factory insertOperationFactory,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider,
        InsertMultipleItemsViewModel.Factory insertMultipleItemsViewModelFactory)
        : base(securityProvider, productEditionProvider)
    {
        _modalDialogProvider = modalDialogProvider;
        _insertOperationFactory = insertOperationFactory;
        _insertMultipleItemsViewModelFactory = insertMultipleItemsViewModelFactory;
    }

    public override IEnumerable<string> CanExecuteFailedReasons
    {
        get
        {
            // Base reasons come first, followed by the no-selection message when nothing is
            // selected.
            var resasons = base.CanExecuteFailedReasons;
            foreach (var reason in resasons)
            {
                yield return reason;
            }

            if (_selectedLines.IsNullOrEmpty())
            {
                yield return Properties.Resources.NoItemSelectedErrorMessage;
            }
        }
    }

    public void Handle(SelectionChangedClientMessage<MetricCalculationSheetLineViewModel> clientMessage)
    {
        // Every message replaces the selection, even an identical one, and re-raises CanExecute so
        // the failure reasons are read again.
        _selectedLines = clientMessage.SelectedItems;
        NotifyCanExecuteChanged();
    }

    public override IReversibleOperation BuildOperation()
    {
        // The selection is copied first: a selection message handled while the dialog is open
        // replaces the field but not this copy.
        var selectedLine = _selectedLines.ToArray();
        if (selectedLine.IsNullOrEmpty())
        {
            return ReversibleOperationBase.Stop;
        }

        var viewModel = _insertMultipleItemsViewModelFactory("Line");
        var dialogResult = _modalDialogProvider.ShowModal(viewModel);
        // The count is read from the dialog's view model after ShowModal returns, before the
        // result is checked.
        var numberOfLinesToInsert = viewModel.NumberOfLinesToInsert;
        // Cancelling, or confirming with zero or a negative count, stops without inserting
        // anything.
        if (dialogResult is false || numberOfLinesToInsert < 1)
        {
            return ReversibleOperationBase.Stop;
        }

        var minFactorIndex = selectedLine.ToArray().Min(l => l.LineNumber);

        return _insertOperationFactory(LockScope, minFactorIndex, numberOfLinesToInsert);
    }
}
