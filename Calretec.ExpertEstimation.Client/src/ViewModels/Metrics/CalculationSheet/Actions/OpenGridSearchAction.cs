/*
 * Grid search command for the metric calculation sheets view. OpenGridSearchActionTableViewBase
 * supplies its behaviour; this class only attaches it to that view's ribbon, in the layout group
 * with order value 2, after the filter editor and the column chooser.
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
[RibbonGroup(RibbonGroup.ViewMetricCalculationSheetsLayout, 2)]
public class OpenGridSearchAction : OpenGridSearchActionTableViewBase
{
    /// <summary>
    /// Forwards its dependencies to the base class and keeps no state of its own.
    /// </summary>
    public OpenGridSearchAction(
        IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider)
        : base(clientEventBroker, securityProvider, productEditionProvider)
    {
    }
}
