/*
 * Binds the shared save-configuration behaviour of the base SaveReportConfigurationAction to the
 * ribbon of the spread allocations report view.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadAllocation.Actions;

/// <summary>
/// The owner view id matches the RefreshDataAction in this folder, so both actions attach to one
/// view. The group index is 1 here.
/// </summary>
[RibbonOwnerViewId("7896C9E9-BE74-4E21-AB18-5A410B325EAB")]
[RibbonGroup(RibbonGroup.SpreadDistribution, 1)]
public class SaveReportConfigurationAction : ViewModels.Actions.SaveReportConfigurationAction
{
  #region Constructors
  public SaveReportConfigurationAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
    : base(clientEventBroker, securityProvider, productEditionProvider)
  {
  }
  #endregion
}
