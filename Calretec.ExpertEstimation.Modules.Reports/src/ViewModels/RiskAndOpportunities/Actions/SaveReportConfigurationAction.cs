/*
 * Binds the shared save-configuration behaviour of the base SaveReportConfigurationAction to the
 * ribbon of one report view, with no logic added.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.RiskAndOpportunities.Actions;

/// <summary>
/// The owner view id matches the RefreshDataAction in this folder. The group index is 1, where that
/// action uses 0.
/// </summary>
[RibbonOwnerViewId("18F62860-7667-480B-8535-B7BB3FAF93B1")]
[RibbonGroup(RibbonGroup.RiskAndOpportunities, 1)]
public class SaveReportConfigurationAction : ViewModels.Actions.SaveReportConfigurationAction
{
  #region Constructors
  /// <summary>
  /// The three services pass unchanged to the base constructor, which does all the work.
  /// </summary>
  public SaveReportConfigurationAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
    : base(clientEventBroker, securityProvider, productEditionProvider)
  {
  }
  #endregion
}
