/*
 * Binds the shared save-configuration behaviour of the base SaveReportConfigurationAction to the
 * ribbon of the spread nominations report view.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadNominations.Actions;

/// <summary>
/// The owner view id matches the RefreshDataAction in this folder, so both actions attach to one
/// view. The group index is 1 here.
/// </summary>
[RibbonOwnerViewId("78CD580D-00F5-4D8D-9324-4CF72562075B")]
[RibbonGroup(RibbonGroup.SpreadNomination, 1)]
public class SaveReportConfigurationAction : ViewModels.Actions.SaveReportConfigurationAction
{
  #region Constructors
  public SaveReportConfigurationAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
    : base(clientEventBroker, securityProvider, productEditionProvider)
  {
  }
  #endregion
}
