/*
 * Column chooser command for the metric calculation sheets view. Its behaviour comes from
 * OpenColumnChooserActionTableViewBase; this class only attaches it to that view's ribbon, in the
 * layout group with order value 1, between the filter editor at 0 and grid search at 2.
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
[RibbonGroup(RibbonGroup.ViewMetricCalculationSheetsLayout, 1)]
public class OpenColumnChooserAction : OpenColumnChooserActionTableViewBase
{
    /// <summary>
    /// Hands its dependencies straight to the base class and adds no state of its own.
    /// </summary>
    public OpenColumnChooserAction(
        IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider)
        : base(clientEventBroker, securityProvider, productEditionProvider)
    {
    }
}
