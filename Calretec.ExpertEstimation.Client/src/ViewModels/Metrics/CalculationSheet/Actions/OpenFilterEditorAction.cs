/*
 * Filter editor command for the metric calculation sheets view.
 * OpenFilterEditorActionTableViewBase supplies all its behaviour; this class only attaches it to
 * that view's ribbon, in the layout group with order value 0, ahead of the column chooser and grid
 * search.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using ViewIds = Calretec.ExpertEstimation.Constants.ViewIds;

namespace Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Actions;

[RibbonOwnerViewId(ViewIds.MetricCalculationSheets)]
[RibbonGroup(RibbonGroup.ViewMetricCalculationSheetsLayout, 0)]
public class OpenFilterEditorAction : OpenFilterEditorActionTableViewBase
{
    /// <summary>
    /// All dependencies go unchanged to the base class; no state is kept here.
    /// </summary>
    public OpenFilterEditorAction(
        IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider)
        : base(clientEventBroker, securityProvider, productEditionProvider)
    {
    }
}
