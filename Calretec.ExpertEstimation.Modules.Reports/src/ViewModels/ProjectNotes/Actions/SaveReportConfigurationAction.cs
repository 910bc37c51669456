/*
 * Ties the shared save-configuration action to the project notes report through its attributes
 * alone; the constructor hands its three services unchanged to the base class, which holds all
 * behavior.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectNotes.Actions;

/// <summary>
/// Same view id and group as the refresh action in this folder, but with index 1 instead of 0; the
/// base is named in full since the bare name would mean this class.
/// </summary>
[RibbonOwnerViewId("D8F3BFD2-B02F-401A-917E-FC5557CE988C")]
[RibbonGroup(RibbonGroup.ReportingStandardReport, 1)]
public class SaveReportConfigurationAction : ViewModels.Actions.SaveReportConfigurationAction
{
    public SaveReportConfigurationAction(
        IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider
    )
        : base(clientEventBroker, securityProvider, productEditionProvider) { }
}
