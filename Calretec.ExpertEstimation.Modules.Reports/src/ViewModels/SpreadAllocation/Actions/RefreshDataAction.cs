/*
 * Binds the shared refresh behaviour of the base RefreshDataAction to the ribbon of the spread
 * allocations report view, with nothing added.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadAllocation.Actions;

/// <summary>
/// The owner view id matches the SaveReportConfigurationAction in this folder. Its
/// SpreadDistribution group index is 0, where the save action uses 1.
/// </summary>
[RibbonOwnerViewId("7896C9E9-BE74-4E21-AB18-5A410B325EAB")]
[RibbonGroup(RibbonGroup.SpreadDistribution, 0)]
public class RefreshDataAction : ViewModels.Actions.RefreshDataAction
{
  #region Constructors
  public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) 
    : base(clientEventBroker, securityProvider, productEditionProvider)
  {
  }
  #endregion
}
