/*
 * Toggles a coloured highlight on the selected calculation sheet lines and keeps the ribbon
 * button's checked state in step with them. Selection messages replace the cached line array.
 * Formatting messages only re-raise IsChecked, which is always computed from the lines and never
 * stored. Executing the action either clears the highlight or applies the current Highlight
 * colour, while changing Highlight recolours only those selected lines that are already
 * highlighted. Both paths go through RequestChange, which builds a SetLineHighlightOperation from
 * a map of lines to colours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using System.Windows.Input;
using System.Windows.Media;
using ViewIds = Calretec.ExpertEstimation.Constants.ViewIds;

namespace Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Actions;

[RibbonOwnerViewId(ViewIds.MetricCalculationSheets)]
[AppearsOnContextMenu(false)]
[RibbonGroup(RibbonGroup.HomeMetricCalculationSheetsLocalization, 3)]
[RibbonKeyTip("HC")]
[RibbonGlyph("Highlight", IconSize.Size20)]
[RibbonCaption("Highlight")]
[RibbonToolTip("Applies/removes a coloured highlight to the selected item(s).")]
[Shortcut(ModifierKeys.Control, Key.H, Order = 1)]
public sealed class IsHighlightAction : ReadOnlyAwareDirectActionBase, IColorEditAction, IHandle<SelectionChangedClientMessage<MetricCalculationSheetLineViewModel>>, IHandle<FormattingUpdatedClientMessage>
{
    private readonly SetLineHighlightOperation.Factory _operationFactory;
    private readonly IClientEventBroker _clientEventBroker;
    /// <summary>
    /// Starts as an empty array so that IsChecked and the Highlight setter have a selection to
    /// inspect before the first selection message arrives.
    /// </summary>
    private MetricCalculationSheetLineViewModel[] _selectedItems = Array.Empty<MetricCalculationSheetLineViewModel>();
    private Color _highlight;
    private Color _defaultHighlight;

    public IsHighlightAction(
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider,
        IClientEventBroker clientEventBroker,
        SetLineHighlightOperation.Factory operationFactory)
        : base(securityProvider, productEditionProvider)
    {
        _operationFactory = operationFactory;
        _clientEventBroker = clientEventBroker;
    }
        
    public Color DefaultHighlight
    {
        get => _defaultHighlight;
        set
        {
            if (Equals(_defaultHighlight, value))
            {
                return;
            }

            _defaultHighlight = value;
            NotifyOfPropertyChange();
        }
    }

    public bool IsChecked
    {
        // Derived through SameOrDefault over whether each selected line has a highlight; a null
        // selection array yields false.
        get => _selectedItems?.SameOrDefault(line => line.Highlight.HasValue) ?? false;
        set
        {
            // The setter stores nothing: a differing value written by a binding only raises a
            // notification, so the view re-reads the derived state.
            if (Equals(IsChecked, value))
            {
                return;
            }

            NotifyOfPropertyChange();
        }
    }

    public Color Highlight
    {
        get => _highlight;
        set
        {
            if (_highlight == value)
            {
                return;
            }

            _highlight = value;
            NotifyOfPropertyChange();

            // With no selection, or while the action cannot execute, the new colour is kept but is
            // applied to no line.
            if (_selectedItems.IsNullOrEmpty() || CanExecute is false)
            {
                return;
            }

            // Null entries are dropped and only lines that already carry a highlight are
            // recoloured. With three selected lines of which two are highlighted, the map holds
            // those two lines with the new colour, and the third stays unhighlighted.
            RequestChange(value, _selectedItems.WithoutNullElements() //NOSONAR
                                                .Where(line => line.Highlight.HasValue)
                                                .ToArray());
        }
    }
        
    public override void OnExecute()
    {
        // When IsChecked is true, every selected line is sent a null colour, which removes the
        // highlight; otherwise every selected line gets the current Highlight colour.
        var color = IsChecked
            ? default(Color?)
            : Highlight;

        RequestChange(color, _selectedItems);
    }

    private void RequestChange(Color? value, IEnumerable<MetricCalculationSheetLineViewModel> items)
    {
        if (items is null || items.None())
        {
            return;
        }

        // The request carries the action's LockScope and is published on the broker before its
        // OperationHandler executes the operation.
        var request = new OperationHandlerClientRequest(LockScope);
        _clientEventBroker.PublishClientRequest(request);
            
        // Every line maps to the same value, so one colour, or one removal, is applied to all of
        // them.
        var requests = items.ToDictionaryWithCapacity(i => i, i => value);
        var operation = _operationFactory(LockScope, requests);
        request.OperationHandler.Execute(operation);

        NotifyCanExecuteChanged();
        NotifyIsCheckedChanged();
    }

    private void NotifyIsCheckedChanged()
    {
        NotifyOfPropertyChange(() => IsChecked);
    }

    public void Handle(SelectionChangedClientMessage<MetricCalculationSheetLineViewModel> message)
    {
        // A selection that is identical element by element is ignored, so no redundant CanExecute
        // or IsChecked notifications are raised.
        if (_selectedItems.SequenceEqual(message.SelectedItems))
        {
            return;
        }

        _selectedItems = message.SelectedItems;
        NotifyCanExecuteChanged();
        NotifyIsCheckedChanged();
    }

    public void Handle(FormattingUpdatedClientMessage message)
    {
        // Formatting can change on the lines while the selection stays the same, so only the
        // derived checked state is refreshed.
        NotifyIsCheckedChanged();
    }
}
