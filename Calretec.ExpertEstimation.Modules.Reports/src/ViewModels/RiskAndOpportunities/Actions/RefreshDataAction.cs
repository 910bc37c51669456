/*
 * Binds the shared refresh behaviour of the base RefreshDataAction to the ribbon of one report
 * view, adding no behaviour of its own.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.RiskAndOpportunities.Actions;

/// <summary>
/// The same owner view id appears on the SaveReportConfigurationAction in this folder, so both
/// actions attach to one view. Their group indexes differ: 0 here, 1 there.
/// </summary>
[RibbonOwnerViewId("18F62860-7667-480B-8535-B7BB3FAF93B1")]
[RibbonGroup(RibbonGroup.RiskAndOpportunities, 0)]
public class RefreshDataAction : ViewModels.Actions.RefreshDataAction
{
  #region Constructors
  public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) 
    : base(clientEventBroker, securityProvider, productEditionProvider)
  {

  }
  #endregion
}
