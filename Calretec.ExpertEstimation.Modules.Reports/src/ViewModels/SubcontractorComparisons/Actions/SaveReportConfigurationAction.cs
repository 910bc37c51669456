/*
 * Mirrors RefreshDataAction for the save-report-configuration base action, inheriting all of its
 * behaviour and contributing only ribbon placement attributes plus a constructor that hands the
 * three services to the base.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Ribbon = Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisons.Actions
{
    /// <summary>
    /// Same group and owner view GUID as RefreshDataAction, which differs only in carrying 0 here.
    /// </summary>
    [Ribbon.Attributes.RibbonGroup(RibbonGroup.Column4, 1)]
    [Ribbon.Attributes.RibbonOwnerViewId("1975E806-D38C-41BD-8D67-AA43EE3559F6")]
    public class SaveReportConfigurationAction : ViewModels.Actions.SaveReportConfigurationAction
    {
        /// <summary>
        /// Nothing is stored here; the services go straight to the base action.
        /// </summary>
        public SaveReportConfigurationAction(
            IClientEventBroker clientEventBroker, 
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider) { }
    }
}
