/*
 * Reuses the reports module's save-configuration action for the code-set-values area through an
 * empty subclass. The base type is fully qualified because it shares this class's name;
 * unqualified, the name would resolve to this class itself.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetValues.Actions
{
	/// <summary>
	/// This is the same owner view id as on the refresh action beside it, so both actions carry the
	/// same owner value. Only the group index differs, 1 here against 0.
	/// </summary>
	[RibbonOwnerViewId("5A64EE29-3969-4771-8160-5CCEF55D80E6")]
	[RibbonGroup(RibbonGroup.Actions, 1)]
    public class SaveReportConfigurationAction : Modules.Reports.ViewModels.Actions.SaveReportConfigurationAction
    {
        /// <summary>
        ///  Initializes a new instance of the <see cref="SaveReportConfigurationAction"/> class.
        /// </summary>
        public SaveReportConfigurationAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) 
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {

        }
    }
}
