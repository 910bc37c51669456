/*
 * Subclasses the shared Reports RefreshDataAction without adding behavior, so it differs from its
 * base only by the two ribbon attributes on the class.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisons.Actions
{
    /// <summary>
    /// Uses the same owner view id string as SaveReportConfigurationAction in this namespace, and
    /// passes 0 as the second group argument where that class passes 1.
    /// </summary>
    [RibbonGroupAttribute(RibbonGroup.Actions, 0)]
    [RibbonOwnerViewIdAttribute("89678F57-0509-4976-83C1-9E51EAD60E83")]
    public class RefreshDataAction : ViewModels.Actions.RefreshDataAction
    {
        /// <summary>
        /// Forwards all three dependencies unchanged to the base constructor and has no body of its
        /// own.
        /// </summary>
        public RefreshDataAction(
            IClientEventBroker clientEventBroker, 
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        { }
    }
}
