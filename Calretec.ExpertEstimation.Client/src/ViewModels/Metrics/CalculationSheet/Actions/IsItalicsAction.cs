/*
 * Ribbon toggle, also bound to Ctrl+I, that applies or removes italics on the selected calculation
 * sheet lines and is gated by the italics privilege. Selection tracking and execution come from
 * FormattingBaseAction. This class supplies the checked state and turns the base class's map of
 * lines to flags into an italics operation.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Operations;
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
using Calretec.ExpertEstimation.Security.CostEstimate;
using ViewIds = Calretec.ExpertEstimation.Constants.ViewIds;


namespace Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Actions;

[RibbonOwnerViewId(ViewIds.MetricCalculationSheets)]
[RibbonGroup(RibbonGroup.HomeMetricCalculationSheetsLocalization, 1)]
[RibbonKeyTip("J")]
[RibbonGlyph("Italicize", IconSize.Size20)]
[RibbonCaption("Italicize")]
[RibbonToolTip("Applies/removes italics to the text of the selected line(s).")]
[Privilege(typeof(IsItalicsPrivilege))]
[Shortcut(ModifierKeys.Control, Key.I)]
public sealed class IsItalicsAction : FormattingBaseAction
{
    /// <summary>
    /// Used only in GetReversibleOperation to build the reversible italics change.
    /// </summary>
    private readonly SetLineItalicsOperation.Factory _setLineItalicsOperationFactory;

    public IsItalicsAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider, SetLineItalicsOperation.Factory setLineBoldOperationFactory)
        : base(clientEventBroker, securityProvider, productEditionProvider)
    {
        _setLineItalicsOperationFactory = setLineBoldOperationFactory;
    }
        
    /// <summary>
    /// Receives each line paired with its requested italics flag and returns an operation that
    /// shares this action's LockScope.
    /// </summary>
    protected override IReversibleOperation GetReversibleOperation(ReadOnlyDictionary<MetricCalculationSheetLineViewModel, bool> requests)
    {
        return _setLineItalicsOperationFactory(LockScope, requests);
    }
    
    public override bool IsChecked
    {
        // SameOrDefault over each selected line's IsItalics decides the state; a null
        // SelectedItems gives false.
        get => SelectedItems?.SameOrDefault(line => line.IsItalics) ?? false;
        set
        {
            // No value is stored, because the state is always derived from the lines; a differing
            // write only tells the view to re-read it.
            if (Equals(IsChecked, value))
            {
                return;
            }

            NotifyOfPropertyChange();
        }
    }
}
