/*
 * Makes the reports module's refresh action available in the code-set-values area by subclassing
 * it without adding behaviour. The constructor only passes the event broker, security provider and
 * edition provider to the base class, so all refresh logic stays there.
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
	/// The ribbon attributes are all this subclass adds. The owner view id is the same as on the
	/// save action here, and group index 0 differs from its 1.
	/// </summary>
	[RibbonOwnerViewId("5A64EE29-3969-4771-8160-5CCEF55D80E6")]
	[RibbonGroup(RibbonGroup.Actions, 0)]
    public class RefreshDataAction : Modules.Reports.ViewModels.Actions.RefreshDataAction
    {
        /// <summary>
        ///  Initializes a new instance of the <see cref="RefreshDataAction"/> class.
        /// </summary>
        public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) 
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {

        }
    }
}
