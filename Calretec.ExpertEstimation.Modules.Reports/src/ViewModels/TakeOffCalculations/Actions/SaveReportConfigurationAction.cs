/*
 * Puts the general save-report-configuration action on the same ribbon view and group as the
 * refresh action, passing 1 rather than 0 as the group's second argument. Its constructor only
 * forwards its services to the base.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.TakeOffCalculations.Actions
{
    [RibbonOwnerViewId("BDB4C4A5-05F6-4A82-A8B5-0F150DA56ED0")]
    [RibbonGroup(RibbonGroup.M3Calculation, 1)]
    public class SaveReportConfigurationAction : ViewModels.Actions.SaveReportConfigurationAction
    {
        public SaveReportConfigurationAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
