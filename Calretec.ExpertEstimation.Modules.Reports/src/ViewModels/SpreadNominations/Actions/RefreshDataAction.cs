/*
 * Binds the shared refresh behaviour of the base RefreshDataAction to the ribbon of the spread
 * nominations report view, with nothing added.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadNominations.Actions;

/// <summary>
/// The owner view id matches the SaveReportConfigurationAction in this folder. Its SpreadNomination
/// group index is 0, where the save action uses 1.
/// </summary>
[RibbonOwnerViewId("78CD580D-00F5-4D8D-9324-4CF72562075B")]
[RibbonGroup(RibbonGroup.SpreadNomination, 0)]
public class RefreshDataAction : ViewModels.Actions.RefreshDataAction
{
  #region Constructors
  public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) 
    : base(clientEventBroker, securityProvider, productEditionProvider)
  {
  }
  #endregion
}
