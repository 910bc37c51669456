/*
 * Ribbon toggle, also bound to Ctrl+U, that applies or removes underline on the selected
 * calculation sheet lines. FormattingBaseAction tracks the selection and drives execution. This
 * class reports whether the selection is underlined and wraps the base class's requested flags in
 * an underline operation.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using SetLineUnderlinedOperation = Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Operations.SetLineUnderlinedOperation;
using ViewIds = Calretec.ExpertEstimation.Constants.ViewIds;

namespace Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Actions;

[RibbonOwnerViewId(ViewIds.MetricCalculationSheets)]
[RibbonGroup(RibbonGroup.HomeMetricCalculationSheetsLocalization, 2)]
[RibbonKeyTip("N")]
[RibbonGlyph("Underline", IconSize.Size20)]
[RibbonCaption("Underline")]
[RibbonToolTip("Applies/removes underline to the text of the selected line(s).")]
[Shortcut(ModifierKeys.Control, Key.U)]
public sealed class IsUnderlinedAction : FormattingBaseAction
{
    /// <summary>
    /// Builds the reversible underline change requested by the base class.
    /// </summary>
    private readonly SetLineUnderlinedOperation.Factory _setLineUnderlinedOperationFactory;

    public IsUnderlinedAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider, SetLineUnderlinedOperation.Factory setLineUnderlinedOperationFactory)
        : base(clientEventBroker, securityProvider, productEditionProvider)
    {
        _setLineUnderlinedOperationFactory = setLineUnderlinedOperationFactory;
    }

    public override bool IsChecked
    {
        // Computed from each selected line's IsUnderlined through SameOrDefault; with a null
        // SelectedItems it is false.
        get => SelectedItems?.SameOrDefault(line => line.IsUnderlined) ?? false;
        set
        {
            // Nothing is stored here: a differing value only raises a notification, so bindings
            // pick up the derived state again.
            if (Equals(IsChecked, value))
            {
                return;
            }

            NotifyOfPropertyChange();
        }
    }
        
    /// <summary>
    /// Each entry pairs a line with the underline flag it should get, and the operation is bound to
    /// the action's LockScope.
    /// </summary>
    protected override IReversibleOperation GetReversibleOperation(ReadOnlyDictionary<MetricCalculationSheetLineViewModel, bool> requests)
    {
        return _setLineUnderlinedOperationFactory(LockScope, requests);
    }
}
