/*
 * Binds the shared save-report-configuration action to the to-do list report's ribbon; the
 * subclass adds no behavior and passes its three dependencies unchanged to the base constructor.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using SaveReportConfigurationActionBase = Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.SaveReportConfigurationAction;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ToDoList.Actions
{
    /// <summary>
    /// Uses the same owner view identifier as this report's refresh action, with 1 instead of 0 as
    /// the second group argument.
    /// </summary>
    [RibbonGroup(RibbonGroup.ToDoListReport, 1), RibbonOwnerViewId("7B4B4990-3D8D-4A1F-B70B-CECD5B71482A")]
    public class SaveReportConfigurationAction : SaveReportConfigurationActionBase
    {
        public SaveReportConfigurationAction(IClientEventBroker clientEventBroker,
                                             ISecurityProvider securityProvider,
                                             IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
