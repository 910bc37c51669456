/*
 * Ties the shared refresh action to the project summary report through its attributes alone; its
 * constructor forwards the three services unchanged to the base class.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectSummary.Actions;

/// <summary>
/// Shares its view id with the summary save action and sits in the Reports group, not the
/// standard-report group of the project notes actions, at index 0.
/// </summary>
[RibbonOwnerViewId("84D4992F-CD40-4015-B76F-ED13CA56E22B")]
[RibbonGroup(RibbonGroup.Reports, 0)]
public class RefreshDataAction : ViewModels.Actions.RefreshDataAction
{
    public RefreshDataAction(
        IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider
    )
        : base(clientEventBroker, securityProvider, productEditionProvider) { }
}
