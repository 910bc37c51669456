/*
 * Ties the shared refresh action to the project notes report through its attributes alone; the
 * constructor forwards its three services unchanged to the base class, which holds all behavior.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectNotes.Actions;

/// <summary>
/// The base name is qualified because a bare RefreshDataAction here would resolve to this class
/// itself; the view id matches this folder's save action.
/// </summary>
[RibbonOwnerViewId("D8F3BFD2-B02F-401A-917E-FC5557CE988C")]
[RibbonGroup(RibbonGroup.ReportingStandardReport, 0)]
public class RefreshDataAction : ViewModels.Actions.RefreshDataAction
{
    public RefreshDataAction(
        IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider
    )
        : base(clientEventBroker, securityProvider, productEditionProvider) { }
}
