/*
 * Ties the shared save-configuration action to the project summary report through its attributes;
 * the constructor passes its three services unchanged to the base, where all behavior lives.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectSummary.Actions;

/// <summary>
/// Index 1 in the Reports group, against the summary refresh action's 0; the base is named in full
/// because the bare name would resolve to this class itself.
/// </summary>
[RibbonOwnerViewId("84D4992F-CD40-4015-B76F-ED13CA56E22B")]
[RibbonGroup(RibbonGroup.Reports, 1)]
public class SaveReportConfigurationAction : ViewModels.Actions.SaveReportConfigurationAction
{
    public SaveReportConfigurationAction(
        IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider
    )
        : base(clientEventBroker, securityProvider, productEditionProvider) { }
}
